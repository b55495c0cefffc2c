using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlServerCe;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using MobileInventurTastaturScanner;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Startet das Programm wie Program.Main in einem eigenen Arbeitsordner und bedient seine Fenster
// aus dem Testthread; modale Meldungen und Dialoge schließt der Test selbst.
sealed class App
{
    /// <summary>
    /// Prefixed to export file names and quoted verbatim in program messages that tests compare
    /// against.
    /// </summary>
    public const string Pfad = @"\Application\MobileInventur\";
    public readonly string Ordner;
    Thread ui;
    Form[] alt;
    public formMaster Master;

    // Export: Dateiname (ohne Pfad) und Zeilen
    public App(Dictionary<string, string[]> export)
    {
        // A fresh folder per App keeps one test's database and files away from the next.
        Ordner = Path.Combine(Path.GetTempPath(), "inventur-" + Guid.NewGuid().ToString("N"));
        Directory.CreateDirectory(Ordner);
        foreach (var datei in export)
            File.WriteAllLines(Path.Combine(Ordner, Pfad + datei.Key), datei.Value, Encoding.GetEncoding(1252));
    }

    // Nur ein Programm zur Zeit: läuft die Nachrichtenschleife eines früheren Starts noch, nimmt sie
    // dem neuen Ereignisse vom X-Server weg, und Monos ScrollWindow (DataGrid) wartet ohne Ende darauf
    static Thread frueher;

    public App Start(string kultur = "")
    {
        // Aborts a still running earlier program and waits up to 20 s for its thread to end.
        if (frueher != null && frueher.IsAlive)
        {
            frueher.Abort();
            frueher.Join(20000);
        }
        // Windows already open are excluded, so Fenster finds only those of this start.
        alt = Offene();
        Master = null;
        // The program's relative paths, and the database path in StartTests, resolve inside
        // Ordner.
        Environment.CurrentDirectory = Ordner;
        frueher = ui = new Thread(() => typeof(formMaster).Assembly.EntryPoint.Invoke(null, null));
        // A hung message loop then does not keep the test process alive.
        ui.IsBackground = true;
        // An empty name gives the invariant culture.
        ui.CurrentCulture = new CultureInfo(kultur);
        ui.Start();
        return this;
    }

    // Start bis OK freigegeben ist
    public App Bereit(string kultur = "")
    {
        Start(kultur);
        Master = Fenster<formMaster>();
        // OK becomes enabled once loading has finished.
        Warte(() => Lies(() => Feld<Button>(Master, "btnOK").Enabled));
        return this;
    }

    // Das Programm ist beendet, wenn sein Thread endet oder sein Fenster geschlossen ist: nach dem
    // Schließen von formMaster kehrt Application.Run unter Mono auf einem weiteren Thread im selben
    // Prozess nicht immer zurück (WM_QUIT geht verloren); ein eigener Prozess je Start hat das nicht
    public bool Beendet(int ms = 20000)
    {
        Stopwatch sw = Stopwatch.StartNew();
        while (sw.ElapsedMilliseconds < ms)
            if (ui.Join(20) || (Master != null && Master.IsDisposed)) return true;
        return false;
    }

    public static T Warte<T>(Func<T> f)
    {
        Stopwatch sw = Stopwatch.StartNew();
        while (sw.ElapsedMilliseconds < 20000)
        {
            T v = f();
            // Null and false mean not yet; any other value, even 0, ends the wait; after 20 s a
            // TimeoutException follows.
            if (v != null && !v.Equals(false)) return v;
            Thread.Sleep(20);
        }
        throw new TimeoutException();
    }

    static Form[] Offene()
    {
        // Enumerating OpenForms while the UI thread changes it throws; the empty array lets Warte
        // poll again.
        try { return Application.OpenForms.Cast<Form>().Where(f => f.IsHandleCreated && f.Visible).ToArray(); }
        catch (InvalidOperationException) { return new Form[0]; }
    }

    public T Fenster<T>() where T : Form
    {
        return Warte(() => Offene().Except(alt).OfType<T>().FirstOrDefault());
    }

    // Der letzte Klick ist fertig, oder er hat ein neues Fenster geöffnet (Handler mit DoEvents
    // dürfen die nächsten Schritte des Tests nicht vorziehen)
    bool[] letzterKlick = { true };

    void Ruhe(Form[] vorher)
    {
        Warte(() => letzterKlick[0] || Offene().Except(vorher).Any());
    }

    // Nächste Meldung lesen und beantworten
    public string Meldung(DialogResult antwort = DialogResult.OK)
    {
        // Relies on the type name and a private field of the message box form of the Winforms
        // implementation in use.
        Form box = Warte(() => Offene().FirstOrDefault(f => f.GetType().Name == "MessageBoxForm"));
        string text = (string)box.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(box);
        Schliesse(box, antwort);
        return text;
    }

    // Modales Fenster schließen; mit BeginInvoke, denn ein Invoke, das eine modale Schleife beendet,
    // lässt unter Mono Application.Run beim Beenden nicht mehr zurückkehren
    public void Schliesse(Form f, DialogResult ergebnis = DialogResult.Cancel)
    {
        Form[] vorher = Offene();
        f.BeginInvoke((Action)(() => f.DialogResult = ergebnis));
        Warte(() => !Offene().Contains(f));
        Ruhe(vorher);
    }

    public static T Feld<T>(object o, string name)
    {
        return (T)o.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance).GetValue(o);
    }

    // auf dem Thread der Fenster, über formMaster, dessen Fenster bis zum Ende besteht
    public T Lies<T>(Func<T> f)
    {
        // BeginInvoke with a bounded wait turns a hung UI thread into a TimeoutException instead
        // of blocking the test.
        IAsyncResult r = Master.BeginInvoke(f);
        if (!r.AsyncWaitHandle.WaitOne(20000)) throw new TimeoutException();
        return (T)Master.EndInvoke(r);
    }

    // Klick wie der Benutzer: Fokus auf den Knopf, dann Click; schnell getippt bleibt der Fokus im Feld
    public void Klick(Form f, string knopf, bool fokus = true)
    {
        Button b = Feld<Button>(f, knopf);
        // A fresh array per click, so an earlier click finishing late cannot mark this one done.
        bool[] fertig = letzterKlick = new[] { false };
        Form[] vorher = Offene();
        // PerformClick blocks while a handler shows a modal dialog; Ruhe then ends on the new
        // window instead.
        Master.BeginInvoke((Action)(() => { if (fokus) b.Focus(); b.PerformClick(); fertig[0] = true; }));
        Ruhe(vorher);
    }

    // Ziffern über den Ziffernblock in ein Eingabefeld
    public void Tippe(Form f, string feld, string ziffern, bool fokus = true)
    {
        // Digit buttons type into the focused field.
        Lies(() => Feld<TextBox>(f, feld).Focus());
        foreach (char c in ziffern)
            Klick(f, c == '.' ? "btnZiffer_Dec" : "btnZiffer_" + c, fokus);
    }

    public string Text(Control f, string feld)
    {
        return Lies(() => Feld<Control>(f, feld).Text);
    }

    // Abfrage über die Verbindung des Programms
    public DataTable Abfrage(string sql)
    {
        return Lies(() =>
        {
            DataSet ds = new DataSet();
            // Runs on the UI thread through the program's shared command; parameters the program
            // left on it are cleared.
            formMaster.cmd.CommandText = sql;
            formMaster.cmd.Parameters.Clear();
            new SqlCeDataAdapter { SelectCommand = formMaster.cmd }.Fill(ds, "T");
            return ds.Tables["T"];
        });
    }

    public int Ausfuehren(string sql)
    {
        return Lies(() =>
        {
            formMaster.cmd.CommandText = sql;
            formMaster.cmd.Parameters.Clear();
            return formMaster.cmd.ExecuteNonQuery();
        });
    }

    // Artikelzeile in den Spalten, die Artikel_Einlesen liest
    public static string Artikel(int nr, string bez, string einh, double inhalt, string inhaltEinh, string offeneEinh, int einhProGeb,
                                 long ean = 0, int gramm = 0, double leer = 0, double gesamt = 0, string karte = "")
    {
        // Fixed-width line with quantities in thousandths, e.g. inhalt 0.75 becomes 000000750 and
        // leer 350 becomes 000350000.
        return string.Format("{0:00000} {1,-20} {2,-10} {3:000000000} {4,-2} {5,-2} {6:00000} {7:0000000000000} {8} {8} {8} {8} {9} {10:000000000} {11:000000000} {12,-4}",
            nr, bez, einh, Math.Round(inhalt * 1000), inhaltEinh, offeneEinh, einhProGeb, ean, new string('0', 13), gramm,
            Math.Round(leer * 1000), Math.Round(gesamt * 1000), karte);
    }
}
