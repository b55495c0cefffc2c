/*
 * Tests drive the inventory app's start through the App helper: each builds an in-memory export of
 * location and article text files, starts the app on it, then checks the Artikel and Inventur
 * tables, the message shown and whether the app ended. A refused start must neither create the
 * database nor empty existing tables.
 */
using System.Linq;
using System.Collections.Generic;
using System.Data.SqlServerCe;
using System.IO;
using System.Windows.Forms;
using MobileInventurTastaturScanner;
using Xunit;

public class StartTests
{
    /// <summary>
    /// Two locations; article 951 is in both article files, so Artikel gets three rows, two for
    /// "01" and one for "02".
    /// </summary>
    static Dictionary<string, string[]> Export()
    {
        return new Dictionary<string, string[]>
        {
            { "MobileInventurLager.txt", new[] { "01 Hauptlager", "02 Getränkelager" } },
            { "MobileInventurArtikel01.txt", new[] { App.Artikel(77, "Kaugummi", "Stück", 1, "ST", "ST", 0), App.Artikel(951, "Pils", "Flasche", 0.5, "L", "CL", 20, 4012345678901) } },
            { "MobileInventurArtikel02.txt", new[] { App.Artikel(951, "Pils", "Flasche", 0.5, "L", "CL", 20, 4012345678901) } },
        };
    }

    [Fact]
    public void Start_liest_Export_in_Artikel_und_gibt_OK_frei()
    {
        App app = new App(Export()).Bereit();

        // Rows are flattened in LagerNr order into location and count pairs; COUNT returns long,
        // hence 2L and 1L.
        Assert.Equal(new object[] { "01", 2L, "02", 1L }, app.Abfrage("SELECT LagerNr, COUNT(*) FROM Artikel GROUP BY LagerNr ORDER BY LagerNr").Select().SelectMany(r => r.ItemArray));
        app.Klick(app.Master, "btnBeenden");
        Assert.True(app.Beendet());
    }

    [Fact]
    public void Start_verweigert_bei_unverarbeiteter_Inventurdatei_ohne_Tabellen_zu_leeren()
    {
        App app = new App(Export()).Bereit();
        // With this counted row pending, ending asks for confirmation, and after Yes the next
        // start finds an unprocessed inventory file.
        app.Ausfuehren("INSERT INTO Inventur (ArtikelNr, LagerNr, AnzGeb, AnzEinh, AnzOffene, InvKlEinh) VALUES (77, '01', 0, 3, 0, 3)");
        app.Klick(app.Master, "btnBeenden");
        Assert.StartsWith("Programm beenden?", app.Meldung(DialogResult.Yes));
        Assert.True(app.Beendet());

        app.Start();
        Assert.Equal("Auf dem mobilen Gerät existiert bereits eine Datei '" + App.Pfad + "MobileInventur.txt'. Bitte zuerst verarbeiten!", app.Meldung());
        Assert.True(app.Beendet());

        // The database is read directly to prove the refused start kept all 3 Artikel rows and the
        // 1 Inventur row.
        SqlCeConnection con = new SqlCeConnection("Data Source='Application\\MobileInventur\\MobInvDB.sdf';");
        con.Open();
        SqlCeCommand cmd = new SqlCeCommand { Connection = con, CommandText = "SELECT (SELECT COUNT(*) FROM Artikel), COUNT(*) FROM Inventur" };
        SqlCeDataReader dr = cmd.ExecuteReader();
        dr.Read();
        Assert.Equal(new object[] { 3L, 1L }, new[] { dr.GetValue(0), dr.GetValue(1) });
        dr.Close();
        con.Close();
    }

    [Theory]
    [InlineData("MobileInventurLager.txt", null, "Datei nicht vorhanden: " + App.Pfad + "MobileInventurLager.txt")]
    [InlineData("MobileInventurLager.txt", "", "Kein Eintrag in MobileInventurLager.txt")]
    [InlineData("MobileInventurArtikel02.txt", null, "Datei nicht vorhanden: " + App.Pfad + "MobileInventurArtikel02.txt")]
    public void Start_verweigert_ohne_Lager_oder_Artikeldatei(string datei, string inhalt, string meldung)
    {
        Dictionary<string, string[]> export = Export();
        // A null content drops the file entirely, while an empty string keeps the file with no
        // lines.
        if (inhalt == null) export.Remove(datei);
        else export[datei] = new string[0];
        App app = new App(export).Start();

        Assert.Equal(meldung, app.Meldung());
        Assert.True(app.Beendet());
        // Missing input must stop the start before the database file exists.
        Assert.False(File.Exists(Path.Combine(app.Ordner, "Application\\MobileInventur\\MobInvDB.sdf")));
    }
}
