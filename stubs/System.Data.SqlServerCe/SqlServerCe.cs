// Stand-in für System.Data.SqlServerCe (SQL Server Compact): SQL Server Compact läuft nur unter
// Windows und wird von keiner Paketquelle angeboten. Hier stehen nur die Member, die das Programm
// aufruft; die eigentliche Arbeit macht SQLite über Mono.Data.Sqlite (Debian: libmono-sqlite4.0-cil).
// Die SQL-Server-Formen, die die Anweisungen des Programms verwenden, werden für SQLite umgeschrieben.
using System;
using System.Collections.Generic;
using System.Data;
using System.Text.RegularExpressions;
using Mono.Data.Sqlite;

namespace System.Data.SqlServerCe
{
    public class SqlCeException : Exception
    {
        internal SqlCeException(SqliteException ex) : base(ex.Message, ex)
        {
            // DB_E_DUPLICATETABLEID: Tabelle existiert bereits
            if (ex.Message.Contains("already exists")) HResult = -2147217857;
        }

        internal static T Run<T>(Func<T> f)
        {
            try { return f(); }
            catch (SqliteException ex) { throw new SqlCeException(ex); }
        }
    }

    public class SqlCeConnection
    {
        internal SqliteConnection con;

        // Data Source='...': SQLite nähme die Anführungszeichen in den Dateinamen auf
        public SqlCeConnection(string connectionString)
        {
            con = new SqliteConnection(connectionString.Replace("'", ""));
        }

        public ConnectionState State { get { return con.State; } }

        public void Open()
        {
            SqlCeException.Run(() => { con.Open(); return 0; });
        }

        public void Close()
        {
            con.Close();
        }
    }

    public class SqlCeParameter
    {
        public string ParameterName { get; set; }
        public object Value { get; set; }

        public SqlCeParameter(string parameterName, object value)
        {
            ParameterName = parameterName;
            Value = value;
        }
    }

    public class SqlCeParameterCollection
    {
        internal List<SqlCeParameter> list = new List<SqlCeParameter>();

        /// <summary>
        /// The SqlDbType argument is ignored, and the new parameter gets a null value and no type,
        /// whereas SQL Server Compact sets the parameter's type from this argument.
        /// </summary>
        public SqlCeParameter Add(string parameterName, SqlDbType type)
        {
            return Add(new SqlCeParameter(parameterName, null));
        }

        public SqlCeParameter Add(SqlCeParameter parameter)
        {
            list.Add(parameter);
            return parameter;
        }

        public void Clear()
        {
            list.Clear();
        }
    }

    public class SqlCeCommand
    {
        public SqlCeConnection Connection { get; set; }
        public string CommandText { get; set; }
        public SqlCeParameterCollection Parameters { get; } = new SqlCeParameterCollection();

        public int ExecuteNonQuery()
        {
            using (SqliteCommand c = SqliteCommand())
                return SqlCeException.Run(() => c.ExecuteNonQuery());
        }

        public SqlCeDataReader ExecuteReader()
        {
            SqliteCommand c = SqliteCommand();
            return new SqlCeDataReader(c, SqlCeException.Run(() => c.ExecuteReader()));
        }

        internal SqliteCommand SqliteCommand()
        {
            SqliteCommand c = new SqliteCommand(Sqlite(CommandText), Connection.con);
            foreach (SqlCeParameter p in Parameters.list)
                c.Parameters.Add(new SqliteParameter(p.ParameterName.StartsWith("@") ? p.ParameterName : "@" + p.ParameterName, p.Value));
            return c;
        }

        // DELETE ohne FROM, INT IDENTITY(1,1), STR(Zahl, Länge, Dezimalen) und Verkettung mit +
        // in SQLite-Form, nur außerhalb der Zeichenketten
        static string Sqlite(string sql)
        {
            string[] teile = sql.Split('\'');
            for (int i = 0; i < teile.Length; i += 2)
            {
                string s = Regex.Replace(teile[i], @"^\s*DELETE\s+(?!FROM\b)", "DELETE FROM ", RegexOptions.IgnoreCase);
                s = Regex.Replace(s, @"\bINT\s+IDENTITY\s*\(\s*1\s*,\s*1\s*\)", "INTEGER", RegexOptions.IgnoreCase);
                s = s.Replace("+", "||");
                teile[i] = Regex.Replace(s, @"\bSTR\(([^,()]+),\s*(\d+),\s*(\d+)\)", "printf('%$2.$3f', $1)", RegexOptions.IgnoreCase);
            }
            return string.Join("'", teile);
        }
    }

    public class SqlCeDataReader
    {
        SqliteCommand cmd;
        SqliteDataReader dr;

        internal SqlCeDataReader(SqliteCommand command, SqliteDataReader reader)
        {
            cmd = command;
            dr = reader;
        }

        public bool Read() { return SqlCeException.Run(() => dr.Read()); }
        public int GetInt32(int i) { return dr.GetInt32(i); }
        public string GetString(int i) { return dr.GetString(i); }
        public double GetDouble(int i) { return dr.GetDouble(i); }
        public bool GetBoolean(int i) { return dr.GetBoolean(i); }
        public object GetValue(int i) { return dr.GetValue(i); }

        /// <summary>
        /// Closing this reader also disposes the command that produced it, which the SQL Server
        /// Compact reader's Close does not do.
        /// </summary>
        public void Close()
        {
            dr.Close();
            cmd.Dispose();
        }
    }

    public class SqlCeDataAdapter
    {
        public SqlCeCommand SelectCommand { get; set; }

        public int Fill(DataSet dataSet, string srcTable)
        {
            using (SqliteCommand c = SelectCommand.SqliteCommand())
            using (SqliteDataAdapter da = new SqliteDataAdapter(c))
                return SqlCeException.Run(() => da.Fill(dataSet, srcTable));
        }
    }
}
