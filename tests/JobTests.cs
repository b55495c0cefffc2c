using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using MobileInventurTastaturScanner;
using Xunit;

public class JobTests
{
    // Lager 01 in Nummernfolge 77, 120, 200, 951 und in Kartenfolge 120, 200, 77, 951;
    // Lager 02 mit Fehlerfällen, Lager 03 ohne Artikel
    static App Programm()
    {
        return new App(new Dictionary<string, string[]>
        {
            { "MobileInventurLager.txt", new[] { "01 Hauptlager", "02 Getränkelager", "03 Leer" } },
            { "MobileInventurArtikel01.txt", new[] {
                App.Artikel(77, "Kaugummi", "Stück", 1, "ST", "ST", 0, 4001234500077, karte: "C"),
                App.Artikel(120, "Rotwein", "Flasche", 0.75, "L", "AL", 6, karte: "A"),
                App.Artikel(200, "Gouda", "Laib", 12, "KG", "GR", 0, gramm: 1, leer: 350, gesamt: 12350, karte: "B"),
                App.Artikel(951, "Pils", "Flasche", 0.5, "L", "CL", 20, 4012345678901, karte: "D") } },
            { "MobileInventurArtikel02.txt", new[] {
                App.Artikel(951, "Pils", "Flasche", 0.5, "L", "CL", 20, 4012345678901),
                App.Artikel(500, "Kaese", "Laib", 5, "KG", "L", 0),
                App.Artikel(501, "Saft", "Flasche", 1, "L", "GR", 0),
                App.Artikel(502, "Riegel", "Stück", 1, "ST", "CL", 0),
                App.Artikel(600, "Salami", "Stange", 2, "KG", "GR", 0, gramm: 1, gesamt: 2500) } },
            { "MobileInventurArtikel03.txt", new string[0] },
        }).Bereit();
    }

    static formEingabe Eingabe(App app, int lager = 0, bool karte = false)
    {
        app.Lies(() => formMaster.comboBoxLager.SelectedIndex = lager);
        app.Lies(() => App.Feld<RadioButton>(app.Master, karte ? "rbSortKarte" : "rbSortNr").Checked = true);
        app.Klick(app.Master, "btnOK");
        return app.Fenster<formEingabe>();
    }

    static void Artikel(App app, formEingabe f, string nrEan)
    {
        app.Tippe(f, "tbEingabe", nrEan);
        app.Klick(f, "btnOK");
    }

    static object[] Zeilen(App app, string sql)
    {
        return app.Abfrage(sql).Select().Select(r => (object)string.Join("|", r.ItemArray)).ToArray();
    }

    static void Ende(App app, Form f)
    {
        app.Klick(f, "btnSchliessen");
        app.Klick(app.Master, "btnBeenden");
        Assert.StartsWith("Programm beenden?", app.Meldung(DialogResult.Yes));
        Assert.True(app.Beendet());
    }

    const string Inventur = "SELECT ArtikelNr, LagerNr, AnzGeb, AnzEinh, AnzOffene, InvKlEinh FROM Inventur ORDER BY ID";

    [Fact]
    public void Zaehlen_nach_Nummer_mit_Gebinden_Einheiten_Offenen_und_nach_EAN()
    {
        App app = Programm();
        formEingabe f = Eingabe(app);

        Artikel(app, f, "951");
        Assert.Equal("Pils", app.Text(f, "lblBezeichnung"));
        app.Tippe(f, "tbGebinde", "2");
        app.Tippe(f, "tbEinheiten", "3");
        app.Tippe(f, "tbOffene", "2.5");
        app.Klick(f, "btnOK");

        Artikel(app, f, "4012345678901");
        app.Tippe(f, "tbEinheiten", "25");
        app.Klick(f, "btnOK");

        Assert.Equal(new object[] { "951|01|2|3|2.5|21525", "951|01|1|5|0|12500" }, Zeilen(app, Inventur));
        Ende(app, f);
    }

    [Fact]
    public void Zaehlen_nach_Gewicht_mit_Tara()
    {
        App app = Programm();
        formEingabe f = Eingabe(app);

        Artikel(app, f, "200");
        app.Tippe(f, "tbEinheiten", "1");
        app.Tippe(f, "tbGramm", "5000");
        app.Klick(f, "btnOK");

        // zu wenig Tara für das Gesamtgewicht: wird auf 3 erhöht
        Artikel(app, f, "200");
        app.Tippe(f, "tbGramm", "30000");
        app.Tippe(f, "tbAnzTara", "1");
        app.Klick(f, "btnOK");
        Assert.StartsWith("Anzahl Tara (1) ist zu gering für ein Gesamtgewicht von 30000.\nAnzahl Tara wird erhöht auf 3.", app.Meldung());

        Assert.Equal(new object[] { "200|01|0|1|4650|16650", "200|01|0|2|4950|28950" }, Zeilen(app, Inventur));
        Ende(app, f);
    }

    [Fact]
    public void Blaettern_in_Nummernfolge_und_Kartenzuordnung()
    {
        App app = Programm();
        foreach (bool karte in new[] { false, true })
        {
            formEingabe f = Eingabe(app, 0, karte);
            Artikel(app, f, karte ? "120" : "77");
            List<string> folge = new List<string> { app.Text(f, "lblArtNr") };
            foreach (string knopf in new[] { "btnVor", "btnVor", "btnZurueck" })
            {
                app.Klick(f, knopf);
                folge.Add(app.Text(f, "lblArtNr"));
            }
            Assert.Equal(karte ? new[] { "120", "200", "77", "200" } : new[] { "77", "120", "200", "120" }, folge);
            app.Klick(f, "btnSchliessen");
        }
        app.Klick(app.Master, "btnBeenden");
        Assert.True(app.Beendet());
    }

    [Fact]
    public void Uebersicht_uebernimmt_gewaehlten_Artikel_und_verlangt_eine_Zeile()
    {
        App app = Programm();
        formEingabe f = Eingabe(app);
        app.Klick(f, "btnUebersicht");
        formArtikel a = app.Fenster<formArtikel>();
        app.Lies(() => App.Feld<DataGrid>(a, "dataGridArtikel").CurrentCell = new DataGridCell(2, 0));
        app.Klick(a, "btnUebernehmen");
        Assert.Equal("Gouda", app.Text(f, "lblBezeichnung"));
        app.Klick(f, "btnSchliessen");

        f = Eingabe(app, 2);
        app.Klick(f, "btnUebersicht");
        a = app.Fenster<formArtikel>();
        app.Klick(a, "btnUebernehmen");
        Assert.Equal("Bitte Zeile auswählen", app.Meldung());
        app.Klick(a, "btnAbbrechen");
        Assert.Equal("Bezeichnung", app.Text(f, "lblBezeichnung"));
        app.Klick(f, "btnSchliessen");
        app.Klick(app.Master, "btnBeenden");
        Assert.True(app.Beendet());
    }
}
