/*
 * End-to-end tests that start the inventory program through App with fixed export files and drive
 * its forms by clicking keypad and form buttons. They check labels, message texts, grid rows and
 * the Inventur table. Each test builds its own instance with Programm, counts entries or inserts
 * them by SQL, and ends through Ende or btnBeenden. Every control access runs on the form thread
 * via Lies. Rows are compared as strings with their values joined by "|".
 */
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using MobileInventurTastaturScanner;
using Xunit;

public class InventurTests
{
    // Lager 01 in Nummernfolge 77, 120, 200, 951 und in Kartenfolge 120, 200, 77, 951;
    // Lager 02 mit Fehlerfällen, Lager 03 ohne Artikel
    static App Programm(string kultur = "")
    {
        // Lager 01, 02 and 03 sit at indexes 0, 1 and 2 of formMaster's combo, and the tests pass
        // these indexes; in formHistorySelect the same Lager are one index higher, behind "Alle".
        // Article 951 exists in Lager 01 and 02 with the same EAN.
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
        }).Bereit(kultur);
    }

    static formEingabe Eingabe(App app, int lager = 0, bool karte = false)
    {
        // comboBoxLager is a static field of formMaster, so it is reached through the type, and it
        // is set on the form thread.
        app.Lies(() => formMaster.comboBoxLager.SelectedIndex = lager);
        // The two radio buttons choose between number order and card order for browsing in
        // formEingabe.
        app.Lies(() => App.Feld<RadioButton>(app.Master, karte ? "rbSortKarte" : "rbSortNr").Checked = true);
        app.Klick(app.Master, "btnOK");
        return app.Fenster<formEingabe>();
    }

    static void Artikel(App app, formEingabe f, string nrEan)
    {
        // The digits go through the keypad into tbEingabe, and OK then looks up the article by
        // number or EAN.
        app.Tippe(f, "tbEingabe", nrEan);
        app.Klick(f, "btnOK");
    }

    static object[] Zeilen(App app, string sql)
    {
        return Zeilen(app.Abfrage(sql));
    }

    static object[] Zeilen(DataTable t)
    {
        // Each row becomes its values joined with "|", e.g. "951|01|2|3|2.5|21525", so expected
        // rows can be written as plain strings.
        return t.Select().Select(r => (object)string.Join("|", r.ItemArray)).ToArray();
    }

    // History / Korrektur: Auswahl in formHistorySelect, dann formHistory
    static formHistory History(App app, int lager, string artikel, string komp, string sort)
    {
        app.Klick(app.Master, "btnHistory");
        formHistorySelect s = app.Fenster<formHistorySelect>();
        app.Lies(() =>
        {
            // Index 0 is "Alle", so 1 filters on Lager 01.
            App.Feld<ComboBox>(s, "comboBoxLager").SelectedIndex = lager;
            App.Feld<TextBox>(s, "tbArtikelNrEAN").Text = artikel;
            App.Feld<RadioButton>(s, komp).Checked = true;
            // Lies needs a result, so the value of the last assignment is returned.
            return App.Feld<RadioButton>(s, sort).Checked = true;
        });
        app.Klick(s, "btnAnzeigen");
        return app.Fenster<formHistory>();
    }

    static object[] Grid(App app, formHistory h)
    {
        // The table bound to the grid is read on the form thread. App.Start gave that thread the
        // invariant culture by default, so decimals print with a point.
        return app.Lies(() => Zeilen((DataTable)App.Feld<DataGrid>(h, "dataGrid1").DataSource));
    }

    static void Schliessen(App app, params Form[] fenster)
    {
        // Schliesse cancels each form in the given order, so a modal formHistory must come before
        // its formHistorySelect.
        foreach (Form f in fenster) app.Schliesse(f);
    }

    // 1: 951/01, 2: 951/02, 3: 120/01, 4: 951/01, 5: 600/02
    static void Eintraege(App app)
    {
        // IDs 1 to 5 follow insert order, and the history, correction and delete tests rely on
        // them. The InvKlEinh values are given directly here, not derived by the program.
        foreach (string werte in new[] { "951, '01', 1, 0, 0, 10000", "951, '02', 0, 4, 0, 2000", "120, '01', 0, 2, 1, 1625",
                                         "951, '01', 0, 2, 5, 1050", "600, '02', 0, 1, 0, 2000" })
            app.Ausfuehren("INSERT INTO Inventur (ArtikelNr, LagerNr, AnzGeb, AnzEinh, AnzOffene, InvKlEinh) VALUES (" + werte + ")");
    }

    // formEingabe über Schließen, die Fenster ohne eigenen Knopf wie über die Titelleiste
    static void Ende(App app, params Form[] fenster)
    {
        // formEingabe is closed with its own button; the others are closed like the title bar's
        // close box.
        foreach (Form f in fenster)
            if (f is formEingabe) app.Klick(f, "btnSchliessen");
            else app.Schliesse(f);
        app.Klick(app.Master, "btnBeenden");
        // The quit question must be answered Yes, and the program must then end within the default
        // 20 seconds.
        Assert.StartsWith("Programm beenden?", app.Meldung(DialogResult.Yes));
        Assert.True(app.Beendet());
    }

    /// <summary>
    /// Rows come in insert order, so each test can list its expected entries in the order they were
    /// counted.
    /// </summary>
    const string Inventur = "SELECT ArtikelNr, LagerNr, AnzGeb, AnzEinh, AnzOffene, InvKlEinh FROM Inventur ORDER BY ID";

    [Fact]
    public void Zaehlen_nach_Nummer_mit_Gebinden_Einheiten_Offenen_und_nach_EAN()
    {
        App app = Programm();
        formEingabe f = Eingabe(app);

        // Article 951 is Pils: 0.5 L per Flasche, 20 per Gebinde, open amounts in CL.
        Artikel(app, f, "951");
        Assert.Equal("Pils", app.Text(f, "lblBezeichnung"));
        app.Tippe(f, "tbGebinde", "2");
        app.Tippe(f, "tbEinheiten", "3");
        app.Tippe(f, "tbOffene", "2.5");
        app.Klick(f, "btnOK");

        Artikel(app, f, "4012345678901");
        // Without focus on the button, the focus stays in the field, as with fast typing.
        app.Tippe(f, "tbEinheiten", "25", fokus: false);
        app.Klick(f, "btnOK");

        // The expected first row fits (2 × 20 + 3) × 500 + 2.5 CL as 25 = 21525. In the second,
        // the 25 Einheiten were split into 1 Gebinde and 5 Einheiten, with 25 × 500 = 12500.
        Assert.Equal(new object[] { "951|01|2|3|2.5|21525", "951|01|1|5|0|12500" }, Zeilen(app, Inventur));
        Ende(app, f);
    }

    [Fact]
    public void Zaehlen_nach_Gewicht_mit_Tara()
    {
        App app = Programm();
        formEingabe f = Eingabe(app);

        // Gouda has 12 KG content, 350 g tare and a total weight of 12350 g per piece.
        Artikel(app, f, "200");
        app.Tippe(f, "tbEinheiten", "1");
        app.Tippe(f, "tbGramm", "5000");
        app.Klick(f, "btnOK");

        // zu wenig Tara für das Gesamtgewicht: wird auf 3 erhöht
        Artikel(app, f, "200");
        app.Tippe(f, "tbGramm", "30000");
        app.Tippe(f, "tbAnzTara", "1");
        app.Klick(f, "btnOK");
        // 30000 g exceeds 2 × 12350, so 3 tare pieces are needed.
        Assert.StartsWith("Anzahl Tara (1) ist zu gering für ein Gesamtgewicht von 30000.\nAnzahl Tara wird erhöht auf 3.", app.Meldung());

        // The expected rows fit 5000 − 350 = 4650 and 12000 + 4650 = 16650; for the second row,
        // 30000 − 3 × 350 = 28950, split into 2 full pieces plus 4950.
        Assert.Equal(new object[] { "200|01|0|1|4650|16650", "200|01|0|2|4950|28950" }, Zeilen(app, Inventur));
        Ende(app, f);
    }

    [Fact]
    public void Blaettern_in_Nummernfolge_und_Kartenzuordnung()
    {
        App app = Programm();
        foreach (bool karte in new[] { false, true })
        {
            // The run without karte browses numbers 77, 120, 200; with karte it follows the card
            // letters A, B, C, D, i.e. 120, 200, 77.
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
        // Row 2 in number order is 200 Gouda.
        app.Lies(() => App.Feld<DataGrid>(a, "dataGridArtikel").CurrentCell = new DataGridCell(2, 0));
        app.Klick(a, "btnUebernehmen");
        Assert.Equal("Gouda", app.Text(f, "lblBezeichnung"));
        app.Klick(f, "btnSchliessen");

        // Lager 03 has no articles, so the overview has no row to take over.
        f = Eingabe(app, 2);
        app.Klick(f, "btnUebersicht");
        a = app.Fenster<formArtikel>();
        app.Klick(a, "btnUebernehmen");
        Assert.Equal("Bitte Zeile auswählen", app.Meldung());
        app.Klick(a, "btnAbbrechen");
        // After cancelling, the label still shows its initial text, meaning no article was taken
        // over.
        Assert.Equal("Bezeichnung", app.Text(f, "lblBezeichnung"));
        app.Klick(f, "btnSchliessen");
        app.Klick(app.Master, "btnBeenden");
        Assert.True(app.Beendet());
    }

    [Fact]
    public void History_einzeln_und_summiert_mit_Lager_und_EAN_Filter_und_Sortierung()
    {
        App app = Programm();
        Eintraege(app);

        // Lager 01 und EAN: nur die Einträge aus Lager 01, in Eingabefolge
        formHistory h = History(app, 1, "4012345678901", "rbEinzeln", "rbSortEingabe");
        // Only entries 1 and 4 are 951 in Lager 01. Each row shows ID, article, Lager, Gebinde
        // with the pack size, Einheiten, and the open amount in its unit.
        Assert.Equal(new object[] { "1|951|Pils|01|1 à 20|0 Flasche|0.000 CL", "4|951|Pils|01|0 à 20|2 Flasche|5.000 CL" }, Grid(app, h));
        Schliessen(app, h, app.Fenster<formHistorySelect>());

        h = History(app, 0, "", "rbSumme", "rbSortLager");
        // The summed rows are sorted by Lager, then article: the two 951 entries in Lager 01 add
        // up to 1 Gebinde, 2 Flaschen and 5 CL, and summed rows offer no correction.
        Assert.Equal(new object[] { "120|Rotwein|01|0 à 6|2 Flasche|1.000 AL", "951|Pils|01|1 à 20|2 Flasche|5.000 CL",
                                    "600|Salami|02|0 à 0|1 Stange|0.000 GR", "951|Pils|02|0 à 20|4 Flasche|0.000 CL" }, Grid(app, h));
        Assert.False(app.Lies(() => App.Feld<Button>(h, "btnKorr").Visible));
        Schliessen(app, h, app.Fenster<formHistorySelect>());

        h = History(app, 0, "", "rbSummeAnsicht", "rbSortArtikel");
        // Only the article and Lager columns are compared, to check the article-then-Lager order;
        // this mode allows neither correction nor deletion.
        Assert.Equal(new object[] { "120|01", "600|02", "951|01", "951|02" }, Grid(app, h).Select(z => (object)string.Join("|", ((string)z).Split('|').Where((t, i) => i == 0 || i == 2))));
        Assert.False(app.Lies(() => App.Feld<Button>(h, "btnKorr").Visible || App.Feld<Button>(h, "btnLoeschen").Visible));
        Ende(app, h, app.Fenster<formHistorySelect>());
    }

    [Fact]
    public void Korrektur_eines_Eintrags()
    {
        App app = Programm();
        app.Klick(Eingabe(app), "btnSchliessen"); // gezählt wird nach OK, das die Artikelliste des Lagers liest
        Eintraege(app);
        // This weight article becomes entry 6.
        app.Ausfuehren("INSERT INTO Inventur (ArtikelNr, LagerNr, AnzGeb, AnzEinh, AnzOffene, InvKlEinh) VALUES (200, '01', 0, 1, 0, 12000)");
        formHistory h = History(app, 0, "", "rbEinzeln", "rbSortEingabe");
        app.Klick(h, "btnKorr");
        formEingabe f = app.Fenster<formEingabe>();
        // The selected first row is entry 1, so the form opens with 1 Gebinde and 0 Einheiten.
        Assert.Equal(new[] { "Korrektur 01 Hauptlager", "1", "0.000" }, new[] { app.Lies(() => f.Text), app.Text(f, "tbGebinde"), app.Text(f, "tbEinheiten") });
        // C is pressed on the keypad before the digit, so the expected result is 3 Einheiten and
        // no open amount.
        app.Tippe(f, "tbEinheiten", "C3");
        app.Tippe(f, "tbOffene", "C");
        app.Klick(f, "btnOK");
        app.Klick(f, "btnSchliessen");

        // Gewichtsartikel: Gramm mit Tara zählen mit
        app.Lies(() => App.Feld<DataGrid>(h, "dataGrid1").CurrentRowIndex = 5);
        app.Klick(h, "btnKorr");
        f = app.Fenster<formEingabe>();
        app.Tippe(f, "tbGramm", "5000");
        app.Tippe(f, "tbAnzTara", "1");
        app.Klick(f, "btnOK");
        app.Klick(f, "btnSchliessen");

        Assert.Equal("1|951|Pils|01|1 à 20|3 Flasche|0.000 CL", Grid(app, h)[0]);
        // The expected rows fit (1 × 20 + 3) × 500 = 11500 for entry 1, and for entry 6 the same
        // 4650 g net and 16650 as in the tare test.
        Assert.Equal(new object[] { "951|01|1|3|0|11500", "200|01|0|1|4650|16650" }, Zeilen(app, Inventur.Replace("ORDER BY", "WHERE ID IN (1, 6) ORDER BY")));
        Ende(app, h, app.Fenster<formHistorySelect>());
    }

    [Fact]
    public void Loeschen_eines_Eintrags_und_aller_Eintraege_eines_Artikels()
    {
        App app = Programm();
        Eintraege(app);
        formHistory h = History(app, 0, "", "rbEinzeln", "rbSortEingabe");
        // Row index 2 is entry 3, 120 Rotwein.
        app.Lies(() => App.Feld<DataGrid>(h, "dataGrid1").CurrentRowIndex = 2);
        app.Klick(h, "btnLoeschen");
        Assert.Equal("Einzelne Eingabe von Artikel 120 Rotwein in Lager 01 löschen?", app.Meldung(DialogResult.Yes));
        Assert.Equal(4, Grid(app, h).Length);
        Schliessen(app, h, app.Fenster<formHistorySelect>());

        h = History(app, 0, "", "rbSumme", "rbSortLager");
        // In Lager order the first summed row is 951 in Lager 01, and deleting it removes entries
        // 1 and 4. Entry 3 is already gone, so only IDs 2 and 5 remain.
        app.Klick(h, "btnLoeschen");
        Assert.Equal("Sämtliche Eingaben von Artikel 951 Pils in Lager 01 löschen?", app.Meldung(DialogResult.Yes));
        Assert.Equal(new object[] { "2", "5" }, Zeilen(app, "SELECT ID FROM Inventur ORDER BY ID"));
        Ende(app, h, app.Fenster<formHistorySelect>());
    }

    [Fact]
    public void Beenden_schreibt_Inventur_mit_Nachkommastellen_erst_nach_Ja()
    {
        // The program's form thread runs under de-DE, yet the file must keep its fractions in the
        // expected form.
        App app = Programm("de-DE");
        formEingabe f = Eingabe(app);
        Artikel(app, f, "77");
        app.Tippe(f, "tbEinheiten", "12");
        app.Tippe(f, "tbOffene", ".5");
        app.Klick(f, "btnOK");
        app.Klick(f, "btnSchliessen");
        app.Ausfuehren("INSERT INTO Inventur (ArtikelNr, LagerNr, AnzGeb, AnzEinh, AnzOffene, InvKlEinh) VALUES (951, '02', 0, 4, 0, 2000)");
        app.Ausfuehren("INSERT INTO Inventur (ArtikelNr, LagerNr, AnzGeb, AnzEinh, AnzOffene, InvKlEinh) VALUES (951, '02', 0, 1, 0.05, 500.5)");
        string datei = Path.Combine(app.Ordner, App.Pfad + "MobileInventur.txt");

        app.Klick(app.Master, "btnBeenden");
        app.Meldung(DialogResult.No);
        // After No, the program must still run after 500 ms and no file may exist.
        Assert.False(app.Beendet(500) || File.Exists(datei));

        app.Klick(app.Master, "btnBeenden");
        app.Meldung(DialogResult.Yes);
        Assert.True(app.Beendet());
        // Each line holds article, Lager and the summed amount with three implied decimals, e.g.
        // 2000 + 500.5 for 951 in Lager 02 gives 2500.5, written as 000002500500.
        Assert.Equal(new[] { "00077|01|000000012500", "00951|02|000002500500" }, File.ReadAllLines(datei));
    }

    [Fact]
    public void Unbekannter_Artikel_und_unpassende_Einheiten_werden_abgewiesen()
    {
        App app = Programm();
        // Index 1 is Lager 02, which has no article 77.
        formEingabe f = Eingabe(app, 1);
        Artikel(app, f, "77");
        Assert.Equal("Artikel nicht vorhanden!", app.Meldung());
        foreach (string nr in new[] { "500", "501", "502" })
        {
            Artikel(app, f, nr);
            // 500 has KG content with L as open unit, 501 L with GR, 502 ST with CL; the expected
            // message names the kind of unit the content requires.
            Assert.Contains(nr == "500" ? "eine Gewichtseinheit" : nr == "501" ? "eine Volumeneinheit" : "eine Mengeneinheit", app.Meldung());
            // After each rejection, input is enabled again and no article is shown.
            Assert.Equal(new[] { "True", "Bezeichnung" }, new[] { app.Lies(() => App.Feld<TextBox>(f, "tbEingabe").Enabled.ToString()), app.Text(f, "lblBezeichnung") });
        }
        app.Klick(f, "btnSchliessen");
        app.Klick(app.Master, "btnBeenden");
        Assert.True(app.Beendet());
    }

    [Fact]
    public void Gewichtspruefungen_und_Nulleingabe()
    {
        App app = Programm();
        formEingabe f = Eingabe(app);
        Artikel(app, f, "200");
        app.Tippe(f, "tbAnzTara", "2");
        app.Klick(f, "btnOK");
        // A tare count without grams is refused.
        Assert.Equal("Bitte Gramm angeben oder Anzahl Tara löschen", app.Meldung());
        app.Tippe(f, "tbGramm", "300");
        // C clears the tare count before 1 is typed; 300 g is then below the 350 g tare.
        app.Tippe(f, "tbAnzTara", "C1");
        app.Klick(f, "btnOK");
        Assert.Equal("Inventurgewicht (300g) darf nicht kleiner gleich Leergewicht (350g) sein!", app.Meldung());
        app.Klick(f, "btnAbbrechen");

        Artikel(app, f, "77");
        app.Klick(f, "btnOK");
        // Confirming with no amounts asks first: No stores nothing, Yes stores the zero row.
        Assert.Equal("Wirklich 0 eingeben?", app.Meldung(DialogResult.No));
        app.Klick(f, "btnOK");
        Assert.Equal("Wirklich 0 eingeben?", app.Meldung(DialogResult.Yes));
        app.Klick(f, "btnSchliessen");

        f = Eingabe(app, 1);
        Artikel(app, f, "600");
        app.Tippe(f, "tbGramm", "100");
        app.Klick(f, "btnOK");
        // Salami has no tare weight, so grams cannot be entered for it.
        Assert.Equal("Leergewicht = 0.\nGrammeingabe nicht möglich.", app.Meldung());

        // Only the confirmed zero entry was stored; every rejected input left the table unchanged.
        Assert.Equal(new object[] { "77|01|0|0|0|0" }, Zeilen(app, Inventur));
        Ende(app, f);
    }
}
