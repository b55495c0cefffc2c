/*
 * Startup and shutdown form for a mobile inventory app. Load refuses to start while an exported
 * inventory file is still present, fills the warehouse combo box from a text file, checks that
 * each warehouse has its article file and builds a unit table. Shown then runs once: it opens a
 * SQL CE database, empties or creates the Artikel and Inventur tables, and imports every
 * warehouse's fixed-width article file with a progress bar, enabling OK and History only on
 * success. OK loads the selected warehouse's articles into static collections and opens the entry
 * dialog. Closing sums the Inventur rows per warehouse and article into the export file, which
 * then blocks the next start.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Text;
using System.Windows.Forms;
using System.Data.SqlServerCe;
using System.IO;
using System.Globalization;

namespace MobileInventurTastaturScanner
{
    public partial class formMaster : Form
    
    {
        /// <summary>
        /// Base folder for every file path below; its leading backslash makes the paths rooted at
        /// the device root.
        /// </summary>
        private static string sPfad = @"\Application\MobileInventur\";
        /// <summary>
        /// File name prefix without extension; the two-character warehouse number and ".txt" are
        /// appended, e.g. warehouse "01" gives
        /// "\Application\MobileInventur\MobileInventurArtikel01.txt".
        /// </summary>
        public static string sFileArtikelProv = sPfad + @"MobileInventurArtikel";
        public static string sFileLager = sPfad + @"MobileInventurLager.txt";
        /// <summary>
        /// Export file written on close. While it exists, formMaster_Load refuses to start, so a
        /// finished inventory must be processed before a new one begins.
        /// </summary>
        public static string sFileInventur = sPfad + "MobileInventur.txt";

        /// <summary>
        /// Connection and command are static and shared, and one command object is reused for every
        /// statement, so each use first resets CommandText and Parameters.
        /// </summary>
        public static SqlCeConnection _con;
        String sSQL;
        public static SqlCeCommand cmd;
        private SqlCeDataAdapter _da;
        private DataSet _ds;
        private SqlCeDataReader _dr;
        /// <summary>
        /// Filled by btnOK_Click with ArtikelNr, Bezeichnung and Karte for the selected warehouse;
        /// the column order matches that SELECT.
        /// </summary>
        public static DataTable tblArtikel;
        /// <summary>
        /// Article numbers of the selected warehouse in the same order as tblArtikel's rows;
        /// created on the first OK click, then cleared and refilled.
        /// </summary>
        public static List<int> iListArtikel;

        bool bInitialize;
        string sFileArtikel;
        StreamReader sr;
        StreamWriter sw;
        /// <summary>
        /// Unit table with 7 rows of [code, name, category, factor as text], filled in
        /// formMaster_Load.
        /// </summary>
        public static string[,] sArrayEinheiten;
        /// <summary>
        /// Two-character warehouse numbers in file order; index i matches combo box item i.
        /// </summary>
        List<string> sListLager;
        /// <summary>
        /// Per-file import counters used by Artikel_Einlesen to drive the progress bar.
        /// </summary>
        int iRowCount, iRowsInserted, iProzentGelesen, iProzentHuerde;

        public formMaster()
        {
            InitializeComponent();

            // Lets formMaster_Shown run its database setup only the first time the event fires.
            bInitialize = true;
            lblInitialize.Text = string.Empty;

            sListLager = new List<string>();           
            
            tblArtikel = new DataTable("Artikel");
            tblArtikel.Columns.Add("ArtikelNr", typeof(int));
            tblArtikel.Columns.Add("Bezeichnung", typeof(string));
            tblArtikel.Columns.Add("Karte", typeof(string));
            
            _da = new SqlCeDataAdapter();
            _ds = new DataSet();
        }

        /// <summary>
        /// Checks run in order and stop at the first failure: no pending export file, warehouse
        /// file present, at least one warehouse line, and an article file for each warehouse.
        /// </summary>
        private void formMaster_Load(object sender, EventArgs e)
        {

            // Do not start the program if a recently scanned inventory exists
            if (File.Exists(sFileInventur))
            {
                MessageBox.Show("Auf dem mobilen Gerät existiert bereits eine Datei '" + sFileInventur + "'. Bitte zuerst verarbeiten!");               
                Application.Exit();
            }

            // Check existance of MobileInventurLager.txt
            else if (!File.Exists(sFileLager))
            {
                MessageBox.Show("Datei nicht vorhanden: " + sFileLager);
                Application.Exit();
               
            }
            else // read MobileInventurLager.txt
            {
                try
                {
                    // Code page 1252 is used so that umlauts in the warehouse names are read
                    // correctly.
                    sr = new StreamReader(sFileLager, Encoding.GetEncoding(1252));

                    string sLine;
                    // Reading stops at the first empty line or at end of file, so lines after a
                    // blank line are ignored.
                    while (!String.IsNullOrEmpty(sLine = sr.ReadLine()))
                    {
                        // Each line holds a two-character warehouse number in columns 0-1, one
                        // skipped character, then the name. A line shorter than 3 characters makes
                        // Substring throw, which lands in the catch and exits.
                        comboBoxLager.Items.Add(sLine.Substring(0, 2) + " " + sLine.Substring(3));
                        sListLager.Add(sLine.Substring(0, 2));
                    }

                    sr.Close();
                }
                catch (Exception ex)
                {
                    try
                    {
                        sr.Close();
                    }
                    catch
                    {
                    }

                    MessageBox.Show(ex.Message);
                    Application.Exit();
                    return;
                }

                // Check Lagernr
                if (comboBoxLager.Items.Count > 0)
                {
                    // Preselects the first warehouse; btnOK_Click later takes the first two
                    // characters of this text as the LagerNr.
                    comboBoxLager.SelectedIndex = 0;
                }
                else
                {
                    MessageBox.Show("Kein Eintrag in MobileInventurLager.txt");                   
                    Application.Exit();
                    return;
                }

                // Check existence of MobileInventurArtikel*.txt
                for (int i = 0; i < sListLager.Count; i++)
                {
                    // Only checks existence here; the files are read in Artikel_Einlesen once the
                    // database is open.
                    sFileArtikel = sFileArtikelProv + sListLager[i] + ".txt";
                    if (!File.Exists(sFileArtikel))
                    {
                        MessageBox.Show("Datei nicht vorhanden: " + sFileArtikel);                       
                        Application.Exit();
                        return;
                    }
                }

                // Bestimme Mengeneinheiten
                sArrayEinheiten = new string[7, 4];
                // Column 3 is a multiplier within a category, so units of the same category
                // convert by ratio, e.g. Liter to Cl is 1000 / 10 = 100 and KG to GR is 1000 / 1 =
                // 1000.
                sArrayEinheiten[0, 0] = "GR";
                sArrayEinheiten[0, 1] = "Gramm";
                sArrayEinheiten[0, 2] = "Gewicht";
                sArrayEinheiten[0, 3] = "1";

                sArrayEinheiten[1, 0] = "KG";
                sArrayEinheiten[1, 1] = "Kilogramm";
                sArrayEinheiten[1, 2] = "Gewicht";
                sArrayEinheiten[1, 3] = "1000";

                sArrayEinheiten[2, 0] = "CL";
                sArrayEinheiten[2, 1] = "Cl";
                sArrayEinheiten[2, 2] = "Volumen";
                sArrayEinheiten[2, 3] = "10";

                sArrayEinheiten[3, 0] = "AL";
                sArrayEinheiten[3, 1] = "Achtel";
                sArrayEinheiten[3, 2] = "Volumen";
                sArrayEinheiten[3, 3] = "125";

                sArrayEinheiten[4, 0] = "VL";
                sArrayEinheiten[4, 1] = "Viertel";
                sArrayEinheiten[4, 2] = "Volumen";
                sArrayEinheiten[4, 3] = "250";

                sArrayEinheiten[5, 0] = "L";
                sArrayEinheiten[5, 1] = "Liter";
                sArrayEinheiten[5, 2] = "Volumen";
                sArrayEinheiten[5, 3] = "1000";

                sArrayEinheiten[6, 0] = "ST";
                sArrayEinheiten[6, 1] = "Stück";
                sArrayEinheiten[6, 2] = "Menge";
                sArrayEinheiten[6, 3] = "1";
            }
        }

        private void formMaster_Shown(object sender, EventArgs e)
        {
            // Setup runs in Shown rather than Load so the form and its status label are visible
            // while it runs. Artikel_Einlesen depends on OpenDatabase having set up _con and cmd.
            if (bInitialize)
            {
                bInitialize = false;

                // Open Database
                if (!OpenDatabase())
                {
                    Application.Exit();
                }

                // Read in Article Data
                else if (!Artikel_Einlesen())
                {
                    Application.Exit();
                }

                else
                {
                    lblInitialize.Text = String.Empty;
                    progressBar1.Visible = false;
                    progressBar1.Value = 0;
                }
            }
        }

        /// <summary>
        /// Returns false only when the connection fails or a CREATE TABLE error has an HResult
        /// other than the one tolerated below. Existing tables are emptied; missing ones are
        /// created.
        /// </summary>
        private bool OpenDatabase()
        {
            bool bReturn = true;

            lblInitialize.Text = "Open Database ...";
            // DoEvents lets the label repaint before the blocking open call.
            Application.DoEvents();

            // open connection to database
            try
            {
                _con = new SqlCeConnection("Data Source='Application\\MobileInventur\\MobInvDB.sdf';");
                _con.Open();
            }
            
            catch (SqlCeException sqle)
            {
                MessageBox.Show(sqle.Message);
                return false;
            }

            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
                return false;
            }

            // create db-tables
            cmd = new SqlCeCommand();
            cmd.Connection = _con;

            // empty existing tables
            try
            {
                // When both deletes succeed, both tables exist and are now empty, so the method
                // returns at once without running the CREATE statements.
                sSQL = "DELETE Artikel";
                cmd.CommandText = sSQL;
                cmd.ExecuteNonQuery();

                sSQL = "DELETE Inventur";
                cmd.CommandText = sSQL;
                cmd.ExecuteNonQuery();

                // A failed DELETE, for example because a table does not exist yet, is swallowed,
                // and control falls through to the CREATE statements.
                return true;
            }

            catch
            {
            }

            // create table for article properties - not existing
            try
            {
                sSQL = "CREATE TABLE Artikel (ArtikelNr INT, LagerNr NCHAR(2), Bezeichnung NVARCHAR(20), MengenEinh NVARCHAR(10), Inhalt FLOAT, InhaltEinh NVARCHAR(2), OffeneEinh NVARCHAR(2), EinhProGeb INT, EAN_1 NVARCHAR(13), EAN_2 NVARCHAR(13), EAN_3 NVARCHAR(13), EAN_4 NVARCHAR(13), EAN_5 NVARCHAR(13), IstBestGramm BIT, Leergewicht FLOAT, Gesamtgewicht FLOAT, Karte NVARCHAR(4), CONSTRAINT key_0 PRIMARY KEY (ArtikelNr, LagerNr))";
                cmd.CommandText = sSQL;
                cmd.ExecuteNonQuery();
            }

            catch (SqlCeException sqle)
            {
                // Errors with this particular HResult are ignored and leave bReturn unchanged; any
                // other database error is shown and makes the method return false.
                if (sqle.HResult != -2147217857)
                {
                    MessageBox.Show(sqle.Message);
                    bReturn = false;
                }
            }

            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
                bReturn = false;
            }

            // create table for inventory - not existing
            try
            {               
                // The identity ID lets several counts of the same article and warehouse be stored
                // as separate rows; Inventur_schreiben later sums them.
                sSQL = "CREATE TABLE Inventur (ID INT IDENTITY(1,1) PRIMARY KEY, ArtikelNr INT, LagerNr NCHAR(2), AnzGeb INT, AnzEinh INT, AnzOffene FLOAT, InvKlEinh FLOAT)";
                cmd.CommandText = sSQL;
                cmd.ExecuteNonQuery();
            }

            catch (SqlCeException sqle)
            {
                if (sqle.HResult != -2147217857)
                {
                    MessageBox.Show(sqle.Message);
                    bReturn = false;
                }
            }

            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
                bReturn = false;
            }

            return bReturn;
        }

        /// <summary>
        /// Normalises a 13-character EAN field through a long round-trip, so leading zeros and
        /// surrounding blanks are dropped, e.g. "0004006381333" becomes "4006381333". An all-blank
        /// field throws FormatException, which ends the import via the caller's catch.
        /// </summary>
        private static string EanText(string sWert)
        {
            return long.Parse(sWert, NumberStyles.Integer, CultureInfo.InvariantCulture).ToString(CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Imports each warehouse's article file into the Artikel table. Any parse or database
        /// error stops the whole import and returns false, and rows already inserted stay in the
        /// table.
        /// </summary>
        private bool Artikel_Einlesen()
        {
            lblInitialize.Text = "Lese Artikel ...";
            progressBar1.Visible = true;
            Application.DoEvents();

            // insert article records in the database               
            try
            {
                for (int i = 0; i < sListLager.Count; i++)
                {
                    // Counters are reset per file, so the progress bar restarts at 0 for each
                    // warehouse.
                    iRowCount = 0;
                    iRowsInserted = 0;
                    iProzentGelesen = 0;
                    iProzentHuerde = 1;
                    progressBar1.Value = 0;

                    sFileArtikel = sFileArtikelProv + sListLager[i] + ".txt";
                    // First pass only counts lines, up to the same blank-line or end-of-file stop
                    // as the insert pass, so the row count matches the rows inserted and the
                    // percentage can reach 100.
                    sr = new StreamReader(sFileArtikel, Encoding.GetEncoding(1252));

                    // count rows
                    while (!String.IsNullOrEmpty(sr.ReadLine()))
                    {
                        iRowCount++;
                    }
                    sr.Close();

                    sr = new StreamReader(sFileArtikel, Encoding.GetEncoding(1252));

                    string sData;
                    // Each line is padded to 156 characters, the end of the Karte field (152 + 4),
                    // so short lines yield blanks instead of throwing in Substring.
                    while (!String.IsNullOrEmpty(sData = sr.ReadLine()))
                    {
                        // fill string
                        sData = sData.PadRight(156, ' ');

                        sSQL = "INSERT INTO Artikel (" + 
                                                    "ArtikelNr, " +
                                                    "LagerNr, " +
                                                    "Bezeichnung, " +
                                                    "MengenEinh, " +
                                                    "Inhalt, " +
                                                    "InhaltEinh, " +
                                                    "OffeneEinh, " +
                                                    "EinhProGeb, " +
                                                    "EAN_1, " +
                                                    "EAN_2, " +
                                                    "EAN_3, " +
                                                    "EAN_4, " +
                                                    "EAN_5, " +
                                                    "IstBestGramm, " +
                                                    "Leergewicht, " +
                                                    "Gesamtgewicht, " +
                                                    "Karte) " +
                                "VALUES (" +
                                        "@ArtikelNr, " +
                                        "@LagerNr, " +
                                        "@Bezeichnung, " + 
                                        "@Mengeneinheit, " +                                      
                                        "@Inhalt, " +
                                        "@InhaltEinh, " +
                                        "@OffeneEinh, " +
                                        "@EinhProGeb, " +                                       
                                        "@EAN_1, " +
                                        "@EAN_2, " +
                                        "@EAN_3, " +
                                        "@EAN_4, " +
                                        "@EAN_5, " +
                                        "@IstBestGramm, " +
                                        "@Leergewicht, " +
                                        "@Gesamtgewicht, " +
                                        "@Karte)";
                      
                        cmd.CommandText = sSQL;
                        cmd.Parameters.Clear();
                        // Fixed-width layout with one separator column between fields: ArtikelNr
                        // 0-4, Bezeichnung 6-25, MengenEinh 27-36, Inhalt 38-46, and so on.
                        cmd.Parameters.Add("ArtikelNr", SqlDbType.Int).Value = int.Parse(sData.Substring(0, 5), NumberStyles.Integer, CultureInfo.InvariantCulture);
                        cmd.Parameters.Add("LagerNr", SqlDbType.NChar).Value = sListLager[i];
                        cmd.Parameters.Add("Bezeichnung", SqlDbType.NVarChar).Value = sData.Substring(6, 20).Trim();
                        cmd.Parameters.Add("Mengeneinheit", SqlDbType.NVarChar).Value = sData.Substring(27, 10).Trim();                    
                        // Numeric fields carry three implied decimals: inserting a point after the
                        // sixth digit turns "000012500" into "000012.500", which is 12.5.
                        cmd.Parameters.Add("Inhalt", SqlDbType.Float).Value = double.Parse(sData.Substring(38, 9).Insert(6, "."), NumberStyles.Float, CultureInfo.InvariantCulture);
                        cmd.Parameters.Add("InhaltEinh", SqlDbType.NVarChar).Value = sData.Substring(48, 2).Trim();
                        cmd.Parameters.Add("OffeneEinh", SqlDbType.NVarChar).Value = sData.Substring(51, 2).Trim();
                        cmd.Parameters.Add("EinhProGeb", SqlDbType.Int).Value = int.Parse(sData.Substring(54, 5), NumberStyles.Integer, CultureInfo.InvariantCulture);
                        cmd.Parameters.Add("EAN_1", SqlDbType.NVarChar).Value = EanText(sData.Substring(60, 13));
                        cmd.Parameters.Add("EAN_2", SqlDbType.NVarChar).Value = EanText(sData.Substring(74, 13));
                        cmd.Parameters.Add("EAN_3", SqlDbType.NVarChar).Value = EanText(sData.Substring(88, 13));
                        cmd.Parameters.Add("EAN_4", SqlDbType.NVarChar).Value = EanText(sData.Substring(102, 13));
                        cmd.Parameters.Add("EAN_5", SqlDbType.NVarChar).Value = EanText(sData.Substring(116, 13));
                        // A single digit flag; any non-zero digit is stored as true.
                        cmd.Parameters.Add("IstBestGramm", SqlDbType.Bit).Value = int.Parse(sData.Substring(130, 1), NumberStyles.Integer, CultureInfo.InvariantCulture) != 0;
                        cmd.Parameters.Add("Leergewicht", SqlDbType.Float).Value = double.Parse(sData.Substring(132, 9).Insert(6, "."), NumberStyles.Float, CultureInfo.InvariantCulture);
                        cmd.Parameters.Add("Gesamtgewicht", SqlDbType.Float).Value = double.Parse(sData.Substring(142, 9).Insert(6, "."), NumberStyles.Float, CultureInfo.InvariantCulture);
                        cmd.Parameters.Add("Karte", SqlDbType.NVarChar).Value = sData.Substring(152, 4).Trim();
                        cmd.ExecuteNonQuery();

                        iRowsInserted += 1;
                        // Convert.ToInt32 rounds the percentage. With 3 rows the values are 33, 67
                        // and 100, and each is at least the current threshold, so each one moves
                        // the bar; with many rows the threshold lets the bar move only when a new
                        // whole percent is reached.
                        iProzentGelesen = Convert.ToInt32(((double)iRowsInserted / iRowCount) * 100);
                        if (iProzentGelesen >= iProzentHuerde)
                        {
                            if (iProzentGelesen > 100) iProzentGelesen = 100;
                            progressBar1.Value = iProzentGelesen;
                            iProzentHuerde += 1;
                        }
                    }

                    // Sets the bar to 100 in case rounding left it below that.
                    progressBar1.Value = 100;

                    sr.Close();
                }

                // These buttons start disabled and are enabled only after every article file has
                // been imported.
                btnOK.Enabled = true;
                btnHistory.Enabled = true;

                return true;
            }
            
            catch (SqlCeException sqle)
            {
                // Closes the reader of the file that failed; the inner catch keeps an error here
                // from hiding the original message.
                try
                {
                    sr.Close();
                }
                catch
                {
                }

                MessageBox.Show(sqle.Message);
                return false;
            }
            
            catch (Exception ex)
            {
                try
                {
                    sr.Close();
                }
                catch
                {
                }

                MessageBox.Show(ex.Message);
                return false;
            }
        }

        /// <summary>
        /// Rebuilds the article list for the selected warehouse and then opens the entry dialog
        /// modally; the dialog is opened only if the query succeeded.
        /// </summary>
        private void btnOK_Click(object sender, EventArgs e)
        {

            // Lese Artikel aus Datenbank für DataGrid

            try
            {
                // Clearing instead of appending keeps repeated OK clicks from adding duplicate
                // rows.
                if (iListArtikel == null)
                    iListArtikel = new List<int>();
                else
                    iListArtikel.Clear();
                tblArtikel.Clear();

                // With "Kartenzuordnung" checked the query sorts by Karte and then ArtikelNr, e.g.
                // "... ORDER BY Karte, ArtikelNr"; otherwise it sorts by ArtikelNr only.
                sSQL = "SELECT ArtikelNr, Bezeichnung, Karte FROM Artikel WHERE LagerNr = @LagerNr ORDER BY ";
                if (rbSortKarte.Checked) sSQL += "Karte, ";
                sSQL += "ArtikelNr";

                cmd.CommandText = sSQL;
                cmd.Parameters.Clear();
                // The first two characters of the combo box text are the warehouse number added in
                // formMaster_Load.
                cmd.Parameters.Add("LagerNr", SqlDbType.NChar).Value = comboBoxLager.Text.Substring(0, 2);
                _dr = cmd.ExecuteReader();               

                while (_dr.Read())
                {
                    iListArtikel.Add(_dr.GetInt32(0));
                    tblArtikel.Rows.Add(new object[]{
                                                       _dr.GetInt32(0),
                                                       _dr.GetString(1),
                                                       _dr.GetString(2)
                                                      });
                }

                _dr.Close();
            }
           
            catch (SqlCeException sqle)
            {
                MessageBox.Show(sqle.Message);
                return;
            }

            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
                return;
            }

            // Verarbeitung ------------------------

            formEingabe eingabe = new formEingabe(true, comboBoxLager.Text, 0);
            eingabe.ShowDialog();
        }

        private void btnHistory_Click(object sender, EventArgs e)
        {        
            formHistorySelect history = new formHistorySelect();
            history.ShowDialog();          
        }

        private void btnBeenden_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        /// <summary>
        /// Does nothing if the database never opened. If the export fails or the user declines,
        /// setting e.Cancel keeps the form open and the connection stays open.
        /// </summary>
        private void formMaster_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            if (_con == null || _con.State != ConnectionState.Open) return;

            lblInitialize.Text = "Beenden ...";
            Application.DoEvents();

            if (!Inventur_schreiben())
            {
                e.Cancel = true;
                lblInitialize.Text = string.Empty;
                Application.DoEvents();
            }
            else
            {
                // close connection to database
                try
                {
                    _con.Close();
                }

                catch
                {
                }
            }
        }

        /// <summary>
        /// Returns true when there is nothing to export or the file was written. It returns false
        /// when the user answers No or an error occurs, which cancels the close.
        /// </summary>
        private bool Inventur_schreiben()
        {
            // Schreibe Inventur in Datei für Import in die X3000-Datenbank
            sSQL = "SELECT ArtikelNr, LagerNr, SUM(InvKlEinh) FROM Inventur GROUP BY LagerNr, ArtikelNr";
           
            try
            {             
                // The dataset fill is used only to find out whether any inventory rows exist.
                cmd.CommandText = sSQL;

                // use the command in the data adapter
                _da.SelectCommand = cmd;

                // refill the dataset
                _ds.Clear();
                _da.Fill(_ds, "Inventur");              

                if (_ds.Tables["Inventur"].Rows.Count > 0)
                {

                    DialogResult dlgResult = MessageBox.Show("Programm beenden? Bei eingegebener Inventur kann das " +
                                                             "Programm erst wieder gestartet werden, wenn die jetzige " +
                                                             "Inventur verarbeitet wurde!", "",
                                                             MessageBoxButtons.YesNo, MessageBoxIcon.Question,
                                                             MessageBoxDefaultButton.Button1);

                    // Answering No returns before any file is written.
                    if (dlgResult == DialogResult.No)
                    {
                        return false;
                    }
                 

                // read inventory values
                _dr = cmd.ExecuteReader();

                lblInitialize.Text = "Schreibe Inventur ...";
                Application.DoEvents();

                // Re-runs the same grouped query through a reader to write the rows. The file is
                // created only inside the rows-exist branch, so with no counts no export file
                // appears and the next start is not blocked.
                sw = new StreamWriter(sFileInventur);

                while (_dr.Read())
                { 
                    // Line format is ArtikelNr padded to 5 digits, "|", warehouse padded to 2,
                    // "|", and the sum with three decimals and the point removed, e.g. article
                    // 123, warehouse 01, sum 12.5 gives "00123|01|000000012500".
                    sw.WriteLine(_dr.GetValue(0).ToString().PadLeft(5, '0') + "|" +
                                 _dr.GetValue(1).ToString().PadLeft(2, '0') + "|" +
                                 Convert.ToDouble(_dr.GetValue(2)).ToString("000000000.000", CultureInfo.InvariantCulture).Replace(".", ""));
                }

                _dr.Close();

                sw.Close();
                }
                return true;
            }

            catch (SqlCeException sqle)
            {
                MessageBox.Show(sqle.Message);
                lblInitialize.Text = string.Empty;
                return false;
            }

            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
                lblInitialize.Text = string.Empty;
                return false;
            }
        }
    }
}
