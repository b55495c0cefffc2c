/*
 * Records inventory counts for one article in one storage location on a Windows Forms screen
 * backed by a SQL Server Compact database, either as a new entry or as a correction of one
 * existing row. In entry mode, OK has two phases that bWaitForScan switches between. In the first,
 * ArtikelLesen looks up the number or EAN typed into tbEingabe and enables the quantity boxes. In
 * the second, btnOK_Click validates the quantities, EingabeUmrechnenInKlEinh converts them to a
 * smallest-unit total, and the row is inserted into Inventur. Correction mode loads row iID first
 * and updates it on OK. The on-screen keypad edits whichever box last had focus, using the
 * selection saved when that box lost focus.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Data;
using System.Windows.Forms;
using System.Data.SqlServerCe;
using System.Threading;

namespace MobileInventurTastaturScanner
{
    public class formEingabe : System.Windows.Forms.Form
    {
        // SQL-String
        string sSQL;

        // SQL-Befehl
        SqlCeCommand cmd;

        // DataReader-Instanz
        SqlCeDataReader _dr;

        /// <summary>
        /// Full storage-location text, shown in the title; its first two characters become
        /// sLagerNr.
        /// </summary>
        string sLager;
        string sLagerNr;
        /// <summary>
        /// Read once from the current culture so the keypad button, the format strings and
        /// double.Parse all use the same separator.
        /// </summary>
        string sDecSep; // decimal separator

        /// <summary>
        /// Box that had focus before tBoxAktuell; only used to reformat the value it holds when
        /// focus moves away from it.
        /// </summary>
        TextBox tBoxAlt;
        /// <summary>
        /// Box the keypad writes into; set by textBox_GotFocus and stays set after the box loses
        /// focus to a keypad button.
        /// </summary>
        TextBox tBoxAktuell;

        // Anzahl maximaler Vor-/Nachkommastellen
        int iVorkommaMax = 0;
        /// <summary>
        /// Digit limits for the box in tBoxAktuell, set in textBox_GotFocus and enforced by
        /// btnZiffer_Click.
        /// </summary>
        int iNachkommaMax = 0;

        // SelectionStart + SelectionLength speichern
        int iSelStart;
        /// <summary>
        /// Captured on LostFocus because tapping a keypad button takes focus from the box;
        /// btnZiffer_Click inserts at this saved position.
        /// </summary>
        int iSelLenght;

        // für korrekte Weitergabe von OK-Button-/Eingabe-Events
        List<String> sListEingabe;

        // Einheitenumrechnung
        string[,] sArrayEinheiten;
        /// <summary>
        /// Row indices into sArrayEinheiten for the content unit and the open-quantity unit; column
        /// 3 of each row is parsed as the integer factor to the smallest unit, and an unmatched
        /// unit leaves the index at 0.
        /// </summary>
        int iEinheitInhaltIndex;
        int iEinheitOffeneIndex;

        // Artikeleigenschaften
        int iArtikelNr;
        /// <summary>
        /// Content unit code; ArtikelLesen rejects articles whose open unit is from a different
        /// group (weight, volume, piece).
        /// </summary>
        string sInhaltEinh;
        string sOffeneEinh;
        /// <summary>
        /// Total stock in the smallest unit, stored as InvKlEinh and rounded to three decimals by
        /// EingabeUmrechnenInKlEinh.
        /// </summary>
        double dblKlEinheiten;
        /// <summary>
        /// Units per container; 0 hides the container box and drops the container term from the
        /// conversion formula.
        /// </summary>
        int iEinhProGeb;
        /// <summary>
        /// Content per single unit, multiplied by the unit count and the content-unit factor.
        /// </summary>
        double dblInhalt;

        // Eingaben
        double dblAnzGeb;
        /// <summary>
        /// Parsed from the quantity boxes, then overwritten with the split returned by clsHelper,
        /// and saved from there.
        /// </summary>
        double dblAnzEinh;
        double dblAnzOffene;
        /// <summary>
        /// Gram weight and tare container count are read only when the article is counted in grams
        /// (cbInvInGramm checked).
        /// </summary>
        int iGramm;
        int iAnzTara;

        // Leergewicht und Gesamtgewicht von Karte holen
        double dblLeergewicht;
        /// <summary>
        /// Both weights must be nonzero before a gram input is accepted; shown with three decimals
        /// next to the gram boxes.
        /// </summary>
        double dblGesamtgewicht;

        /// <summary>
        /// Result of clsHelper.KlEinhUmrechnenInGebEinhOffene: [0] containers, [1] units, [2] open
        /// quantity; the correction UPDATE binds these values.
        /// </summary>
        double[] dblArrayGebEinOffen;

        /// <summary>
        /// True while tbEingabe is active and OK means "look up article"; false while the quantity
        /// boxes are active and OK means "save".
        /// </summary>
        bool bWaitForScan;
        /// <summary>
        /// Fixed at construction: true inserts new Inventur rows, false updates row iID.
        /// </summary>
        bool bEingabe;
        /// <summary>
        /// Inventur primary key, used only in correction mode to load and update that row.
        /// </summary>
        int iID;
        /// <summary>
        /// Public and set to true only after a successful correction update, so code holding the
        /// form can read it after the form closes.
        /// </summary>
        public bool bRefresh;

        private Button btnZiffer_1;
        private Button btnZiffer_2;
        private Button btnZiffer_3;
        private Button btnZiffer_4;
        private Button btnZiffer_5;
        private Button btnZiffer_6;
        private Button btnZiffer_7;
        private Button btnZiffer_8;
        private Button btnZiffer_9;
        private Button btnZiffer_Dec;
        private Button btnZiffer_0;
        private Button btnZiffer_C;
        private Button btnOK;
        private TextBox tbEingabe;
        private TextBox tbEinheiten;
        private TextBox tbGramm;
        private TextBox tbAnzTara;
        private Button btnSchliessen;
        private Button btnAbbrechen;
        private TextBox tbGebinde;
        private Label lblBezeichnung;
        private Label lblMengenEinh;
        private Label lblAnzTara;
        private Label lblEinheiten;
        private Label lblGramm;
        private Label label9;
        private CheckBox cbInvInGramm;
        private Label lblGebinde;
        private Label lblInhalt;
        private TextBox tbOffene;
        private Label lblOffene;
        private Button btnZiffer_Back;
        private Label lblLeergewicht;
        private Label lblGesamtgewicht;
        private Label lblLeergewWert;
        private Label lblGesamtgewWert;
        private Button btnZurueck;
        private Button btnVor;
        private Label lblKarte;
        private MainMenu mainMenu1;
        private Label lblArtNr;
        /// <summary>
        /// Created on first use in btnUebersicht_Click and reused for later openings.
        /// </summary>
        private formArtikel _frmArtikel;
        private Button btnUebersicht;

        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Stores the mode and location; the title starts with "Inventur" for entry and "Korrektur"
        /// for correction.
        /// </summary>
        public formEingabe(bool Eingabe, string Lager, int ID)
        {
            InitializeComponent();

            bEingabe = Eingabe;
            sLager = Lager;
            iID = ID;
            bRefresh = false;
            if (bEingabe)
                this.Text = "Inventur " + sLager;
            else
                this.Text = "Korrektur " + sLager;

            // Lager must be at least two characters long, otherwise Substring throws here.
            sLagerNr = sLager.Substring(0, 2);

            // For example, "," under a German culture and "." under en-US; the keypad's decimal
            // button is relabelled to match.
            sDecSep = System.Globalization.NumberFormatInfo.CurrentInfo.NumberDecimalSeparator;
            btnZiffer_Dec.Text = sDecSep;
        }

        protected override void Dispose( bool disposing )
        {
            if(disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        // Windows Form-Designer generierter Code
		private void InitializeComponent()
        {
            this.mainMenu1 = new System.Windows.Forms.MainMenu();
            this.lblArtNr = new System.Windows.Forms.Label();
            this.btnZiffer_1 = new System.Windows.Forms.Button();
            this.btnZiffer_2 = new System.Windows.Forms.Button();
            this.btnZiffer_3 = new System.Windows.Forms.Button();
            this.btnZiffer_4 = new System.Windows.Forms.Button();
            this.btnZiffer_5 = new System.Windows.Forms.Button();
            this.btnZiffer_6 = new System.Windows.Forms.Button();
            this.btnZiffer_7 = new System.Windows.Forms.Button();
            this.btnZiffer_8 = new System.Windows.Forms.Button();
            this.btnZiffer_9 = new System.Windows.Forms.Button();
            this.btnZiffer_Dec = new System.Windows.Forms.Button();
            this.btnZiffer_0 = new System.Windows.Forms.Button();
            this.btnZiffer_C = new System.Windows.Forms.Button();
            this.btnOK = new System.Windows.Forms.Button();
            this.tbEingabe = new System.Windows.Forms.TextBox();
            this.tbEinheiten = new System.Windows.Forms.TextBox();
            this.tbGramm = new System.Windows.Forms.TextBox();
            this.tbAnzTara = new System.Windows.Forms.TextBox();
            this.btnSchliessen = new System.Windows.Forms.Button();
            this.btnAbbrechen = new System.Windows.Forms.Button();
            this.tbGebinde = new System.Windows.Forms.TextBox();
            this.lblBezeichnung = new System.Windows.Forms.Label();
            this.lblMengenEinh = new System.Windows.Forms.Label();
            this.lblAnzTara = new System.Windows.Forms.Label();
            this.lblEinheiten = new System.Windows.Forms.Label();
            this.lblGramm = new System.Windows.Forms.Label();
            this.label9 = new System.Windows.Forms.Label();
            this.cbInvInGramm = new System.Windows.Forms.CheckBox();
            this.lblGebinde = new System.Windows.Forms.Label();
            this.lblInhalt = new System.Windows.Forms.Label();
            this.tbOffene = new System.Windows.Forms.TextBox();
            this.lblOffene = new System.Windows.Forms.Label();
            this.btnZiffer_Back = new System.Windows.Forms.Button();
            this.lblLeergewicht = new System.Windows.Forms.Label();
            this.lblGesamtgewicht = new System.Windows.Forms.Label();
            this.lblLeergewWert = new System.Windows.Forms.Label();
            this.lblGesamtgewWert = new System.Windows.Forms.Label();
            this.btnZurueck = new System.Windows.Forms.Button();
            this.btnVor = new System.Windows.Forms.Button();
            this.lblKarte = new System.Windows.Forms.Label();
            this.btnUebersicht = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // lblArtNr
            // 
            this.lblArtNr.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold);
            this.lblArtNr.Location = new System.Drawing.Point(3, 32);
            this.lblArtNr.Name = "lblArtNr";
            this.lblArtNr.Size = new System.Drawing.Size(67, 20);
            this.lblArtNr.Text = "Artikel-Nr";
            this.lblArtNr.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // btnZiffer_1
            // 
            this.btnZiffer_1.Location = new System.Drawing.Point(156, 95);
            this.btnZiffer_1.Name = "btnZiffer_1";
            this.btnZiffer_1.Size = new System.Drawing.Size(22, 22);
            this.btnZiffer_1.TabIndex = 8;
            this.btnZiffer_1.Text = "1";
            this.btnZiffer_1.Click += new System.EventHandler(this.btnZiffer_Click);
            // 
            // btnZiffer_2
            // 
            this.btnZiffer_2.Location = new System.Drawing.Point(181, 95);
            this.btnZiffer_2.Name = "btnZiffer_2";
            this.btnZiffer_2.Size = new System.Drawing.Size(22, 22);
            this.btnZiffer_2.TabIndex = 9;
            this.btnZiffer_2.Text = "2";
            this.btnZiffer_2.Click += new System.EventHandler(this.btnZiffer_Click);
            // 
            // btnZiffer_3
            // 
            this.btnZiffer_3.Location = new System.Drawing.Point(206, 95);
            this.btnZiffer_3.Name = "btnZiffer_3";
            this.btnZiffer_3.Size = new System.Drawing.Size(22, 22);
            this.btnZiffer_3.TabIndex = 10;
            this.btnZiffer_3.Text = "3";
            this.btnZiffer_3.Click += new System.EventHandler(this.btnZiffer_Click);
            // 
            // btnZiffer_4
            // 
            this.btnZiffer_4.Location = new System.Drawing.Point(156, 120);
            this.btnZiffer_4.Name = "btnZiffer_4";
            this.btnZiffer_4.Size = new System.Drawing.Size(22, 22);
            this.btnZiffer_4.TabIndex = 11;
            this.btnZiffer_4.Text = "4";
            this.btnZiffer_4.Click += new System.EventHandler(this.btnZiffer_Click);
            // 
            // btnZiffer_5
            // 
            this.btnZiffer_5.Location = new System.Drawing.Point(181, 120);
            this.btnZiffer_5.Name = "btnZiffer_5";
            this.btnZiffer_5.Size = new System.Drawing.Size(22, 22);
            this.btnZiffer_5.TabIndex = 12;
            this.btnZiffer_5.Text = "5";
            this.btnZiffer_5.Click += new System.EventHandler(this.btnZiffer_Click);
            // 
            // btnZiffer_6
            // 
            this.btnZiffer_6.Location = new System.Drawing.Point(206, 120);
            this.btnZiffer_6.Name = "btnZiffer_6";
            this.btnZiffer_6.Size = new System.Drawing.Size(22, 22);
            this.btnZiffer_6.TabIndex = 13;
            this.btnZiffer_6.Text = "6";
            this.btnZiffer_6.Click += new System.EventHandler(this.btnZiffer_Click);
            // 
            // btnZiffer_7
            // 
            this.btnZiffer_7.Location = new System.Drawing.Point(156, 145);
            this.btnZiffer_7.Name = "btnZiffer_7";
            this.btnZiffer_7.Size = new System.Drawing.Size(22, 22);
            this.btnZiffer_7.TabIndex = 14;
            this.btnZiffer_7.Text = "7";
            this.btnZiffer_7.Click += new System.EventHandler(this.btnZiffer_Click);
            // 
            // btnZiffer_8
            // 
            this.btnZiffer_8.Location = new System.Drawing.Point(181, 145);
            this.btnZiffer_8.Name = "btnZiffer_8";
            this.btnZiffer_8.Size = new System.Drawing.Size(22, 22);
            this.btnZiffer_8.TabIndex = 15;
            this.btnZiffer_8.Text = "8";
            this.btnZiffer_8.Click += new System.EventHandler(this.btnZiffer_Click);
            // 
            // btnZiffer_9
            // 
            this.btnZiffer_9.Location = new System.Drawing.Point(206, 145);
            this.btnZiffer_9.Name = "btnZiffer_9";
            this.btnZiffer_9.Size = new System.Drawing.Size(22, 22);
            this.btnZiffer_9.TabIndex = 16;
            this.btnZiffer_9.Text = "9";
            this.btnZiffer_9.Click += new System.EventHandler(this.btnZiffer_Click);
            // 
            // btnZiffer_Dec
            // 
            this.btnZiffer_Dec.Location = new System.Drawing.Point(156, 170);
            this.btnZiffer_Dec.Name = "btnZiffer_Dec";
            this.btnZiffer_Dec.Size = new System.Drawing.Size(22, 22);
            this.btnZiffer_Dec.TabIndex = 17;
            this.btnZiffer_Dec.Text = ",";
            this.btnZiffer_Dec.Click += new System.EventHandler(this.btnZiffer_Click);
            // 
            // btnZiffer_0
            // 
            this.btnZiffer_0.Location = new System.Drawing.Point(181, 170);
            this.btnZiffer_0.Name = "btnZiffer_0";
            this.btnZiffer_0.Size = new System.Drawing.Size(22, 22);
            this.btnZiffer_0.TabIndex = 18;
            this.btnZiffer_0.Text = "0";
            this.btnZiffer_0.Click += new System.EventHandler(this.btnZiffer_Click);
            // 
            // btnZiffer_C
            // 
            this.btnZiffer_C.Location = new System.Drawing.Point(206, 170);
            this.btnZiffer_C.Name = "btnZiffer_C";
            this.btnZiffer_C.Size = new System.Drawing.Size(31, 22);
            this.btnZiffer_C.TabIndex = 19;
            this.btnZiffer_C.Text = "C";
            this.btnZiffer_C.Click += new System.EventHandler(this.btnZiffer_Click);
            // 
            // btnOK
            // 
            this.btnOK.Font = new System.Drawing.Font("Tahoma", 16F, System.Drawing.FontStyle.Bold);
            this.btnOK.Location = new System.Drawing.Point(156, 195);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(81, 35);
            this.btnOK.TabIndex = 20;
            this.btnOK.Text = "OK";
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            // 
            // tbEingabe
            // 
            this.tbEingabe.Location = new System.Drawing.Point(120, 3);
            this.tbEingabe.MaxLength = 13;
            this.tbEingabe.Name = "tbEingabe";
            this.tbEingabe.Size = new System.Drawing.Size(117, 21);
            this.tbEingabe.TabIndex = 0;
            this.tbEingabe.GotFocus += new System.EventHandler(this.textBox_GotFocus);
            this.tbEingabe.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.textBox_KeyPress);
            this.tbEingabe.LostFocus += new System.EventHandler(this.textBox_LostFocus);
            // 
            // tbEinheiten
            // 
            this.tbEinheiten.Location = new System.Drawing.Point(75, 119);
            this.tbEinheiten.MaxLength = 5;
            this.tbEinheiten.Multiline = true;
            this.tbEinheiten.Name = "tbEinheiten";
            this.tbEinheiten.Size = new System.Drawing.Size(78, 21);
            this.tbEinheiten.TabIndex = 3;
            this.tbEinheiten.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.tbEinheiten.GotFocus += new System.EventHandler(this.textBox_GotFocus);
            this.tbEinheiten.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.textBox_KeyPress);
            this.tbEinheiten.LostFocus += new System.EventHandler(this.textBox_LostFocus);
            // 
            // tbGramm
            // 
            this.tbGramm.Location = new System.Drawing.Point(75, 170);
            this.tbGramm.MaxLength = 5;
            this.tbGramm.Multiline = true;
            this.tbGramm.Name = "tbGramm";
            this.tbGramm.Size = new System.Drawing.Size(78, 21);
            this.tbGramm.TabIndex = 5;
            this.tbGramm.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.tbGramm.GotFocus += new System.EventHandler(this.textBox_GotFocus);
            this.tbGramm.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.textBox_KeyPress);
            this.tbGramm.LostFocus += new System.EventHandler(this.textBox_LostFocus);
            // 
            // tbAnzTara
            // 
            this.tbAnzTara.Location = new System.Drawing.Point(75, 194);
            this.tbAnzTara.MaxLength = 5;
            this.tbAnzTara.Multiline = true;
            this.tbAnzTara.Name = "tbAnzTara";
            this.tbAnzTara.Size = new System.Drawing.Size(78, 21);
            this.tbAnzTara.TabIndex = 6;
            this.tbAnzTara.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.tbAnzTara.GotFocus += new System.EventHandler(this.textBox_GotFocus);
            this.tbAnzTara.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.textBox_KeyPress);
            this.tbAnzTara.LostFocus += new System.EventHandler(this.textBox_LostFocus);
            // 
            // btnSchliessen
            // 
            this.btnSchliessen.Location = new System.Drawing.Point(165, 245);
            this.btnSchliessen.Name = "btnSchliessen";
            this.btnSchliessen.Size = new System.Drawing.Size(72, 22);
            this.btnSchliessen.TabIndex = 22;
            this.btnSchliessen.Text = "Schließen";
            this.btnSchliessen.Click += new System.EventHandler(this.btnSchliessen_Click);
            // 
            // btnAbbrechen
            // 
            this.btnAbbrechen.Location = new System.Drawing.Point(79, 245);
            this.btnAbbrechen.Name = "btnAbbrechen";
            this.btnAbbrechen.Size = new System.Drawing.Size(80, 22);
            this.btnAbbrechen.TabIndex = 21;
            this.btnAbbrechen.Text = "Abbrechen";
            this.btnAbbrechen.Click += new System.EventHandler(this.btnAbbrechen_Click);
            // 
            // tbGebinde
            // 
            this.tbGebinde.Location = new System.Drawing.Point(75, 95);
            this.tbGebinde.Multiline = true;
            this.tbGebinde.Name = "tbGebinde";
            this.tbGebinde.Size = new System.Drawing.Size(78, 21);
            this.tbGebinde.TabIndex = 2;
            this.tbGebinde.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.tbGebinde.GotFocus += new System.EventHandler(this.textBox_GotFocus);
            this.tbGebinde.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.textBox_KeyPress);
            this.tbGebinde.LostFocus += new System.EventHandler(this.textBox_LostFocus);
            // 
            // lblBezeichnung
            // 
            this.lblBezeichnung.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold);
            this.lblBezeichnung.Location = new System.Drawing.Point(79, 32);
            this.lblBezeichnung.Name = "lblBezeichnung";
            this.lblBezeichnung.Size = new System.Drawing.Size(158, 20);
            this.lblBezeichnung.Text = "Bezeichnung";
            // 
            // lblMengenEinh
            // 
            this.lblMengenEinh.Location = new System.Drawing.Point(3, 50);
            this.lblMengenEinh.Name = "lblMengenEinh";
            this.lblMengenEinh.Size = new System.Drawing.Size(74, 20);
            this.lblMengenEinh.Text = "MengenEinh";
            // 
            // lblAnzTara
            // 
            this.lblAnzTara.Location = new System.Drawing.Point(3, 197);
            this.lblAnzTara.Name = "lblAnzTara";
            this.lblAnzTara.Size = new System.Drawing.Size(68, 20);
            this.lblAnzTara.Text = "Anz. Tara";
            // 
            // lblEinheiten
            // 
            this.lblEinheiten.Location = new System.Drawing.Point(3, 122);
            this.lblEinheiten.Name = "lblEinheiten";
            this.lblEinheiten.Size = new System.Drawing.Size(68, 20);
            this.lblEinheiten.Text = "Anz. Einh.";
            // 
            // lblGramm
            // 
            this.lblGramm.Location = new System.Drawing.Point(3, 173);
            this.lblGramm.Name = "lblGramm";
            this.lblGramm.Size = new System.Drawing.Size(68, 20);
            this.lblGramm.Text = "Gramm";
            // 
            // label9
            // 
            this.label9.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold);
            this.label9.Location = new System.Drawing.Point(3, 6);
            this.label9.Name = "label9";
            this.label9.Size = new System.Drawing.Size(111, 20);
            this.label9.Text = "Eingabe Nr/EAN:";
            // 
            // cbInvInGramm
            // 
            this.cbInvInGramm.Enabled = false;
            this.cbInvInGramm.Location = new System.Drawing.Point(3, 68);
            this.cbInvInGramm.Name = "cbInvInGramm";
            this.cbInvInGramm.Size = new System.Drawing.Size(139, 20);
            this.cbInvInGramm.TabIndex = 1;
            this.cbInvInGramm.Text = "Eingabe in Gramm";
            // 
            // lblGebinde
            // 
            this.lblGebinde.Location = new System.Drawing.Point(3, 98);
            this.lblGebinde.Name = "lblGebinde";
            this.lblGebinde.Size = new System.Drawing.Size(68, 20);
            this.lblGebinde.Text = "Geb. à ...";
            // 
            // lblInhalt
            // 
            this.lblInhalt.Location = new System.Drawing.Point(83, 50);
            this.lblInhalt.Name = "lblInhalt";
            this.lblInhalt.Size = new System.Drawing.Size(101, 20);
            this.lblInhalt.Text = "Inhalt pro Einheit";
            // 
            // tbOffene
            // 
            this.tbOffene.Location = new System.Drawing.Point(75, 143);
            this.tbOffene.MaxLength = 5;
            this.tbOffene.Multiline = true;
            this.tbOffene.Name = "tbOffene";
            this.tbOffene.Size = new System.Drawing.Size(78, 21);
            this.tbOffene.TabIndex = 4;
            this.tbOffene.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.tbOffene.GotFocus += new System.EventHandler(this.textBox_GotFocus);
            this.tbOffene.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.textBox_KeyPress);
            this.tbOffene.LostFocus += new System.EventHandler(this.textBox_LostFocus);
            // 
            // lblOffene
            // 
            this.lblOffene.Location = new System.Drawing.Point(3, 146);
            this.lblOffene.Name = "lblOffene";
            this.lblOffene.Size = new System.Drawing.Size(68, 20);
            this.lblOffene.Text = "Offene";
            // 
            // btnZiffer_Back
            // 
            this.btnZiffer_Back.Location = new System.Drawing.Point(206, 70);
            this.btnZiffer_Back.Name = "btnZiffer_Back";
            this.btnZiffer_Back.Size = new System.Drawing.Size(22, 22);
            this.btnZiffer_Back.TabIndex = 7;
            this.btnZiffer_Back.Text = "<-";
            this.btnZiffer_Back.Visible = false;
            this.btnZiffer_Back.Click += new System.EventHandler(this.btnZiffer_Click);
            // 
            // lblLeergewicht
            // 
            this.lblLeergewicht.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Regular);
            this.lblLeergewicht.Location = new System.Drawing.Point(3, 215);
            this.lblLeergewicht.Name = "lblLeergewicht";
            this.lblLeergewicht.Size = new System.Drawing.Size(35, 20);
            this.lblLeergewicht.Text = "Leer";
            // 
            // lblGesamtgewicht
            // 
            this.lblGesamtgewicht.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Regular);
            this.lblGesamtgewicht.Location = new System.Drawing.Point(3, 229);
            this.lblGesamtgewicht.Name = "lblGesamtgewicht";
            this.lblGesamtgewicht.Size = new System.Drawing.Size(35, 20);
            this.lblGesamtgewicht.Text = "Ges.";
            // 
            // lblLeergewWert
            // 
            this.lblLeergewWert.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Regular);
            this.lblLeergewWert.Location = new System.Drawing.Point(34, 215);
            this.lblLeergewWert.Name = "lblLeergewWert";
            this.lblLeergewWert.Size = new System.Drawing.Size(69, 20);
            this.lblLeergewWert.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lblGesamtgewWert
            // 
            this.lblGesamtgewWert.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Regular);
            this.lblGesamtgewWert.Location = new System.Drawing.Point(34, 229);
            this.lblGesamtgewWert.Name = "lblGesamtgewWert";
            this.lblGesamtgewWert.Size = new System.Drawing.Size(69, 20);
            this.lblGesamtgewWert.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // btnZurueck
            // 
            this.btnZurueck.Location = new System.Drawing.Point(0, 245);
            this.btnZurueck.Name = "btnZurueck";
            this.btnZurueck.Size = new System.Drawing.Size(22, 22);
            this.btnZurueck.TabIndex = 36;
            this.btnZurueck.Text = "<-";
            this.btnZurueck.Click += new System.EventHandler(this.btnZurueck_Click);
            // 
            // btnVor
            // 
            this.btnVor.Location = new System.Drawing.Point(25, 245);
            this.btnVor.Name = "btnVor";
            this.btnVor.Size = new System.Drawing.Size(22, 22);
            this.btnVor.TabIndex = 37;
            this.btnVor.Text = "->";
            this.btnVor.Click += new System.EventHandler(this.btnVor_Click);
            // 
            // lblKarte
            // 
            this.lblKarte.Location = new System.Drawing.Point(190, 50);
            this.lblKarte.Name = "lblKarte";
            this.lblKarte.Size = new System.Drawing.Size(47, 20);
            this.lblKarte.Text = "Karte";
            // 
            // btnUebersicht
            // 
            this.btnUebersicht.Location = new System.Drawing.Point(51, 245);
            this.btnUebersicht.Name = "btnUebersicht";
            this.btnUebersicht.Size = new System.Drawing.Size(22, 22);
            this.btnUebersicht.TabIndex = 54;
            this.btnUebersicht.Text = "?";
            this.btnUebersicht.Click += new System.EventHandler(this.btnUebersicht_Click);
            // 
            // formEingabe
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.AutoScroll = true;
            this.ClientSize = new System.Drawing.Size(240, 268);
            this.Controls.Add(this.btnUebersicht);
            this.Controls.Add(this.lblKarte);
            this.Controls.Add(this.btnVor);
            this.Controls.Add(this.btnZurueck);
            this.Controls.Add(this.tbAnzTara);
            this.Controls.Add(this.btnAbbrechen);
            this.Controls.Add(this.lblGesamtgewWert);
            this.Controls.Add(this.lblLeergewWert);
            this.Controls.Add(this.lblGesamtgewicht);
            this.Controls.Add(this.lblLeergewicht);
            this.Controls.Add(this.btnZiffer_Back);
            this.Controls.Add(this.tbOffene);
            this.Controls.Add(this.lblOffene);
            this.Controls.Add(this.lblInhalt);
            this.Controls.Add(this.tbGebinde);
            this.Controls.Add(this.lblGebinde);
            this.Controls.Add(this.cbInvInGramm);
            this.Controls.Add(this.tbEingabe);
            this.Controls.Add(this.label9);
            this.Controls.Add(this.tbGramm);
            this.Controls.Add(this.tbEinheiten);
            this.Controls.Add(this.lblGramm);
            this.Controls.Add(this.lblEinheiten);
            this.Controls.Add(this.lblAnzTara);
            this.Controls.Add(this.lblMengenEinh);
            this.Controls.Add(this.lblBezeichnung);
            this.Controls.Add(this.btnSchliessen);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.btnZiffer_C);
            this.Controls.Add(this.btnZiffer_0);
            this.Controls.Add(this.btnZiffer_Dec);
            this.Controls.Add(this.btnZiffer_9);
            this.Controls.Add(this.btnZiffer_8);
            this.Controls.Add(this.btnZiffer_7);
            this.Controls.Add(this.btnZiffer_6);
            this.Controls.Add(this.btnZiffer_5);
            this.Controls.Add(this.btnZiffer_4);
            this.Controls.Add(this.btnZiffer_3);
            this.Controls.Add(this.btnZiffer_2);
            this.Controls.Add(this.btnZiffer_1);
            this.Controls.Add(this.lblArtNr);
            this.KeyPreview = true;
            this.Menu = this.mainMenu1;
            this.MinimizeBox = false;
            this.Name = "formEingabe";
            this.Text = "Inventur";
            this.Load += new System.EventHandler(this.formEingabe_Load);
            this.ResumeLayout(false);
        }

        /// <summary>
        /// Takes the shared command object and unit table from formMaster, then puts the form into
        /// scan-wait state. In correction mode, it then reads the Inventur row and the article it
        /// refers to.
        /// </summary>
        private void formEingabe_Load(object sender, System.EventArgs e)
        {
            // Every query in this form reassigns CommandText on this shared command before
            // executing it.
            cmd = formMaster.cmd;
            sArrayEinheiten = formMaster.sArrayEinheiten;

            sListEingabe = new List<String>();
            sListEingabe.Add("0");
            sListEingabe.Add("1");
            sListEingabe.Add("2");
            sListEingabe.Add("3");
            sListEingabe.Add("4");
            sListEingabe.Add("5");
            sListEingabe.Add("6");
            sListEingabe.Add("7");
            sListEingabe.Add("8");
            sListEingabe.Add("9");
            sListEingabe.Add("\b");
            sListEingabe.Add(sDecSep);

            // All flags false: quantity controls disabled, tbEingabe enabled and focused,
            // bWaitForScan true, and no text or labels cleared.
            Reset_Controls(false, false, false, false, false);

            if (bEingabe)
            {
                // No earlier article exists at the start of entry mode.
                this.btnZurueck.Enabled = false;
            }
            else  // Korrektur
            {
                tbEingabe.Enabled = false;
                btnAbbrechen.Visible = false;
                btnSchliessen.Text = "Abbrechen";
                // Order matters: InventureintragLesen writes the row's ArtikelNr into tbEingabe,
                // which ArtikelLesen reads on the next line.
                InventureintragLesen();
                ArtikelLesen(tbEingabe.Text);
                // Navigation and the overview are hidden so a correction stays on row iID.
                btnZurueck.Visible = false; // disabled bringt nix
                btnVor.Visible = false;
                btnUebersicht.Visible = false;
            }
        }

        #region Textboxen

        // aktuelle Textbox bekommt Fokus => alte Textbox:Hintergr.weiß, Textboxen prüfen
        private void textBox_GotFocus(object sender, System.EventArgs e)
        {
            // The previous box becomes tBoxAlt and loses its highlight before the sender is
            // highlighted.
            if (tBoxAktuell != null)
            {
                tBoxAlt = tBoxAktuell;
                tBoxAlt.BackColor = SystemColors.Window;
            }

            tBoxAktuell = (TextBox)sender;
            tBoxAktuell.BackColor = Color.LightCyan;

            // Runs before the switch below, so iNachkommaMax still holds the limit of the box
            // being left; for example, leaving tbEinheiten with "2" formats it to three decimals.
            // Moving the switch above this would format the old box with the new box's decimals.
            // tbEingabe is excluded so the article number is never reformatted.
            if (tBoxAlt != tbEingabe && tBoxAktuell != tbEingabe && tBoxAktuell != tBoxAlt && tBoxAlt != null)
            {
                textBox_Formatieren(tBoxAlt, iNachkommaMax);
            }
            // For example, tbEinheiten allows 6 integer digits and 3 decimals, while tbAnzTara
            // allows 2 digits and no decimals.
            switch (tBoxAktuell.Name)
            {
                case "tbEingabe":
                    iVorkommaMax = 13; iNachkommaMax = 0;
                    break;
                case "tbGebinde":
                    iVorkommaMax = 5; iNachkommaMax = 0;
                    break;
                case "tbEinheiten":
                    iVorkommaMax = 6; iNachkommaMax = 3;
                    break;
                case "tbOffene":
                    iVorkommaMax = 4; iNachkommaMax = 3;
                    break;
                case "tbGramm":
                    iVorkommaMax = 6; iNachkommaMax = 0;
                    break;
                case "tbAnzTara":
                    iVorkommaMax = 2; iNachkommaMax = 0;
                    break;
            }
        }

        // Selection speichern für Cursorposition in Ziffernblock
        private void textBox_LostFocus(object sender, System.EventArgs e)
        {
            // Reads tBoxAktuell rather than sender; btnZiffer_Click also calls this directly when
            // the box still has focus, to refresh the saved selection.
            iSelStart = tBoxAktuell.SelectionStart;
            iSelLenght = tBoxAktuell.SelectionLength;
        }

        // Inhalte Formatieren
        void textBox_Formatieren(TextBox tb, int NachkommaMax)
        {
            // Empty becomes "0", and a bare leading or trailing separator is padded with "0", so
            // double.Parse below accepts the text; for example, ",5" becomes "0,5".
            if (tb.Text == string.Empty) tb.Text = "0";
            if (tb.Text.StartsWith(sDecSep)) tb.Text = "0" + tb.Text;
            if (tb.Text.EndsWith(sDecSep)) tb.Text = tb.Text + "0";
            // Builds "{0:0}" for 0 decimals or "{0:0.000}" for 3; in .NET custom formats, "."
            // prints the culture's separator. With 0 decimals, "2,7" is rounded to "3".
            string sFormat = "{0:0";
            if (NachkommaMax > 0)
            {
                sFormat = sFormat + ".";
                for (int i = 0; i < NachkommaMax; i++)
                {
                    sFormat = sFormat + "0";
                }
            }
            sFormat = sFormat + "}";

            tb.Text = string.Format(sFormat, double.Parse(tb.Text));
        }

        void textBox_Alle_Formatieren()
        {
            // Formats only enabled boxes other than tbEingabe, using fixed decimals per box rather
            // than iNachkommaMax; disabled gram boxes keep their text, even when empty.
            foreach (Control c in this.Controls)
            {
                if (!(c is TextBox)) continue;
                if (c == tbEingabe) continue;
                if (!c.Enabled) continue;

                switch (c.Name)
                {
                    case "tbGebinde": textBox_Formatieren(tbGebinde, 0); break;
                    case "tbEinheiten": textBox_Formatieren(tbEinheiten, 3); break;
                    case "tbOffene": textBox_Formatieren(tbOffene, 3); break;
                    case "tbGramm": textBox_Formatieren(tbGramm, 0); break;
                    case "tbAnzTara": textBox_Formatieren(tbAnzTara, 0); break;
                }
            }
        }

        #endregion

        #region Datenbank-Zugriffe

        /// <summary>
        /// Loads one article into labels and fields and switches to quantity input. On any failure
        /// it shows a message and leaves the form in scan mode.
        /// </summary>
        private void ArtikelLesen(string ArtNrEAN)
        {
            // Empty input only returns focus to tbEingabe, without touching the database.
            if (String.IsNullOrEmpty(ArtNrEAN))
            {
                tbEingabe.Focus();
                return;
            }

            // Everything from the previous article is zeroed first, so a failed lookup leaves no
            // stale values for the conversion.
            iArtikelNr = 0;
            sInhaltEinh = String.Empty;
            sOffeneEinh = String.Empty;
            iEinheitInhaltIndex = 0;
            iEinheitOffeneIndex = 0;
            dblKlEinheiten = 0;
            iEinhProGeb = 0;
            dblInhalt = 0;

            dblAnzGeb = 0;
            dblAnzEinh = 0;
            dblAnzOffene = 0;
            iGramm = 0;
            iAnzTara = 0;

            dblLeergewicht = 0;
            dblGesamtgewicht = 0;

            sSQL = "SELECT ArtikelNr, Bezeichnung, MengenEinh, Karte, Inhalt, InhaltEinh, OffeneEinh, EinhProGeb, EAN_1, IstBestGramm, Leergewicht, Gesamtgewicht FROM Artikel ";

            // Length decides the search: more than 5 characters is matched against all five EAN
            // columns, otherwise it is an article number; "00951" has length 5 and is looked up as
            // ArtikelNr 951.
            if (ArtNrEAN.Length > 5)
            {
                sSQL = sSQL + "WHERE (EAN_1 = @EAN OR EAN_2 = @EAN OR EAN_3 = @EAN OR EAN_4 = @EAN OR EAN_5 = @EAN)";
            }
            else
            {
                sSQL = sSQL + "WHERE ArtikelNr = @ArtikelNr";
            }
            sSQL = sSQL + " AND LagerNr = @LagerNr";

            try
            {
                cmd.CommandText = sSQL;
                cmd.Parameters.Clear();
                // Leading zeros are trimmed before int.Parse; an input of "0" or "00" trims to an
                // empty string, int.Parse throws, and the general catch shows the message.
                if (ArtNrEAN.Length > 5)
                    cmd.Parameters.Add("EAN", SqlDbType.NVarChar).Value = ArtNrEAN;
                else
                    cmd.Parameters.Add("ArtikelNr", SqlDbType.Int).Value = int.Parse(VornullenEntfernen(ArtNrEAN));
                cmd.Parameters.Add("LagerNr", SqlDbType.NChar).Value = sLagerNr;
                _dr = cmd.ExecuteReader();

                // No row found: show a message, then reset labels, quantity boxes, tbEingabe and
                // the checkbox while staying in scan mode.
                if (!_dr.Read())
                {
                    _dr.Close();
                    MessageBox.Show("Artikel nicht vorhanden!");
                    Reset_Controls(false, true, true, true, true);
                    return;
                }

                // Ordinals follow the SELECT list; the typed getters need matching non-null column
                // types, otherwise they throw into the catch below.
                iArtikelNr = _dr.GetInt32(0);

                lblArtNr.Text = _dr.GetValue(0).ToString();
                lblBezeichnung.Text = _dr.GetValue(1).ToString();
                lblMengenEinh.Text = "ME: " + _dr.GetValue(2).ToString();
                lblKarte.Text = _dr.GetValue(3).ToString();

                dblInhalt = _dr.GetDouble(4);
                sInhaltEinh = _dr.GetValue(5).ToString();
                lblInhalt.Text = "Inhalt: " + _dr.GetValue(4).ToString() + " " + _dr.GetValue(5).ToString();

                sOffeneEinh = _dr.GetValue(6).ToString();
                lblOffene.Text = "Offen: " + _dr.GetValue(6).ToString();

                // The container box is shown only when EinhProGeb is positive; otherwise
                // iEinhProGeb stays 0 from the reset above.
                if (_dr.GetInt32(7) > 0)
                {
                    tbGebinde.Visible = true;
                    lblGebinde.Visible = true;
                    iEinhProGeb = _dr.GetInt32(7);
                    lblGebinde.Text = "Geb. à " + _dr.GetValue(7).ToString();
                }
                else
                {
                    tbGebinde.Visible = false;
                    lblGebinde.Visible = false;
                }

                lblEinheiten.Text = "Anz. " + _dr.GetValue(2).ToString();

                // The checkbox is disabled in the designer and only mirrors the article's
                // IstBestGramm flag; the gram controls are enabled here only when it is set.
                cbInvInGramm.Checked = _dr.GetBoolean(9);

                dblLeergewicht = _dr.GetDouble(10);
                dblGesamtgewicht = _dr.GetDouble(11);

                if (cbInvInGramm.Checked)
                {
                    tbGramm.Enabled = true;
                    tbAnzTara.Enabled = true;
                    lblGramm.Enabled = true;
                    lblAnzTara.Enabled = true;
                    lblLeergewicht.Enabled = true;
                    lblGesamtgewicht.Enabled = true;
                    lblLeergewWert.Enabled = true;
                    lblGesamtgewWert.Enabled = true;
                    lblLeergewWert.Text = string.Format("{0:0.000}", dblLeergewicht) + " g";
                    lblGesamtgewWert.Text = string.Format("{0:0.000}", dblGesamtgewicht) + " g";
                }
                else
                {
                    lblLeergewWert.Text = string.Empty;
                    lblGesamtgewWert.Text = string.Empty;
                }

                // Closed before the unit checks, because those checks can return early and
                // Reset_Controls focuses controls.
                _dr.Close();

                // Content unit and open unit must belong to the same group, since both are scaled
                // by factors from one table and summed; unit codes outside the three groups listed
                // are not checked.
                if (sInhaltEinh == "GR" || sInhaltEinh == "KG")
                {
                    if (sOffeneEinh != "GR" && sOffeneEinh != "KG")
                    {
                        MessageBox.Show("Inhalt ist in " + sInhaltEinh + " angegeben.\nBitte verwenden Sie auch bei 'Offene anzeigen als' eine Gewichtseinheit (Gramm oder Kilogramm)");
                        Reset_Controls(false, true, true, true, true);
                        return;
                    }
                }

                if (sInhaltEinh == "L" || sInhaltEinh == "CL")
                {
                    if (sOffeneEinh != "L" && sOffeneEinh != "CL" && sOffeneEinh != "AL" && sOffeneEinh != "VL")
                    {
                        MessageBox.Show("Inhalt ist in " + sInhaltEinh + " angegeben.\nBitte verwenden Sie auch bei 'Offene anzeigen als' eine Volumeneinheit (Liter, Cl, Achtel, Viertel)");
                        Reset_Controls(false, true, true, true, true);
                        return;
                    }
                }

                if (sInhaltEinh == "ST")
                {
                    if (sOffeneEinh != "ST")
                    {
                        MessageBox.Show("Inhalt ist in " + sInhaltEinh + " angegeben.\nBitte verwenden Sie auch bei 'Offene anzeigen als' eine Mengeneinheit (Stück)");
                        Reset_Controls(false, true, true, true, true);
                        return;
                    }
                }

                // Linear scan of column 0; if a code appears twice the last row wins, and an
                // unmatched code keeps index 0.
                for (int i = 0; i < sArrayEinheiten.GetLength(0); i++)
                {
                    if (sArrayEinheiten[i, 0] == sInhaltEinh) iEinheitInhaltIndex = i;
                    if (sArrayEinheiten[i, 0] == sOffeneEinh) iEinheitOffeneIndex = i;
                }

                // Entry mode clears the quantity boxes for a fresh count, while correction keeps
                // the values InventureintragLesen loaded; both set bWaitForScan to false, so the
                // next OK saves.
                if (bEingabe)
                    Reset_Controls(true, false, true, false, false);
                else
                    Reset_Controls(true, false, false, false, false);

                //  für buttonZurück + buttonWeiter wichtig
                if (formMaster.iListArtikel.IndexOf(iArtikelNr) == 0)
                {
                    this.btnZurueck.Enabled = false;
                    this.btnVor.Enabled = true;
                }
                // Uses the position in formMaster.iListArtikel. In a one-element list both tests
                // match and this second one wins, leaving back enabled and forward disabled; an
                // article missing from the list (IndexOf -1) leaves both buttons as they were.
                if (formMaster.iListArtikel.IndexOf(iArtikelNr) == formMaster.iListArtikel.Count - 1)
                {
                    this.btnZurueck.Enabled = true;
                    this.btnVor.Enabled = false;
                }

                if (tbGebinde.Visible)
                    tbGebinde.Focus();
                else
                    tbEinheiten.Focus();
            }
            catch (SqlCeException SqlCeEx)
            {
                MessageBox.Show(SqlCeEx.Message);
                // The reader may already be closed or never opened in this call, so Close is
                // attempted and its own failure ignored.
                try { _dr.Close(); }
                catch { }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
                try { _dr.Close(); }
                catch { }
            }
        }

        /// <summary>
        /// Fills tbEingabe with the row's article number and the three quantity boxes with
        /// formatted stored counts; Read's result is not checked, so a missing ID throws on
        /// GetValue and is shown as a message.
        /// </summary>
        private void InventureintragLesen()
        {
            // iID is an int, so the concatenated SQL contains only its digits.
            sSQL = "SELECT ArtikelNr, AnzGeb, AnzEinh, AnzOffene FROM Inventur WHERE ID = " + iID;

            try
            {
                cmd.CommandText = sSQL;
                _dr = cmd.ExecuteReader();

                _dr.Read();

                tbEingabe.Text = _dr.GetValue(0).ToString();
                tbGebinde.Text = _dr.GetValue(1).ToString();
                tbEinheiten.Text = _dr.GetValue(2).ToString();
                tbOffene.Text = _dr.GetValue(3).ToString();
                _dr.Close();

                textBox_Formatieren(tbGebinde, 0);
                textBox_Formatieren(tbEinheiten, 3);
                textBox_Formatieren(tbOffene, 3);
            }
            catch (SqlCeException SqlCeEx)
            {
                MessageBox.Show(SqlCeEx.Message);
                try { _dr.Close(); }
                catch { }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
                try { _dr.Close(); }
                catch { }
            }
        }

        #endregion

        #region EventsTastenfelder

        // führende Nullen entfernen z.B. (0951 = 00951 = 951)
        private string VornullenEntfernen(string s)
        {
            // For example, "0951" and "00951" both become "951", and "000" becomes an empty
            // string.
            return s.TrimStart('0');
        }

        // Komma nur als 1-maliges Trennzeichen nach Vorkommastellen
        private void btnZiffer_Click(object sender, System.EventArgs e)
        {
            // The clicked button's Text is the character inserted: a digit, sDecSep or "C".
            Button btnClicked = (Button)sender;
            // When the box still has focus (a hardware key or repeated tap), the saved selection
            // is refreshed; otherwise the values stored on LostFocus are used.
            if (tBoxAktuell.Focused) textBox_LostFocus(tBoxAktuell, e);

            if (btnClicked.Text == "C")
            {
                tBoxAktuell.Text = String.Empty;
                tBoxAktuell.Focus();
            }
            else
            {
                // 1.2) Komma bei Vorkomma-Zahlen entfernen
                if (btnClicked.Text == sDecSep)
                {
                    // A separator in an integer-only box is ignored and the caret restored.
                    if (iNachkommaMax == 0) // z.B. bei Stück : Anz Geb
                    {
                        tBoxAktuell.Focus();
                        tBoxAktuell.SelectionStart = iSelStart;
                        return;
                    }
                    // A separator already exists: with nothing selected, a second one is rejected.
                    // With a selection that contains it, String.Replace swaps every occurrence of
                    // the selected text for one separator; for example, "12,34" with "2,3"
                    // selected becomes "1,4". Any other selection is rejected.
                    if (tBoxAktuell.Text.Contains(sDecSep))
                    {
                        if (tBoxAktuell.SelectionLength == 0) // Cursor direkt hinter Dec-Zeichen
                        {
                            tBoxAktuell.Focus();
                            tBoxAktuell.SelectionStart = iSelStart;
                            return;
                        }

                        // X markieren und dann auf '.'
                        else if (tBoxAktuell.Text.Substring(tBoxAktuell.SelectionStart, tBoxAktuell.SelectionLength).Contains(sDecSep))
                        {
                            tBoxAktuell.Text = tBoxAktuell.Text.Replace(tBoxAktuell.Text.Substring(tBoxAktuell.SelectionStart, tBoxAktuell.SelectionLength), sDecSep);
                            // A result like ",4" is padded to "0,4" and the caret is placed after
                            // the separator.
                            if (tBoxAktuell.Text.StartsWith(sDecSep))
                            {
                                tBoxAktuell.Text = "0" + tBoxAktuell.Text;
                            }
                            tBoxAktuell.Focus();
                            tBoxAktuell.SelectionStart = tBoxAktuell.Text.IndexOf(sDecSep) + 1;
                            return;
                        }
                        else
                        {
                            tBoxAktuell.Focus();
                            tBoxAktuell.SelectionStart = iSelStart;
                            return;
                        }
                    }
                }

                // 1.3) Führende "0" bei 2. "0"-Eingabe nicht zulassen
                if (tBoxAktuell.Text == "0" && btnClicked.Text == "0")
                {
                    tBoxAktuell.Focus();
                    tBoxAktuell.SelectionStart = iSelStart;
                }
                else
                {
                    // 2.1) max. Länge prüfen vor Decimal-Zeichen
                    // wirkt nur, wenn Dec nicht in Text oder keine Nachkommastellen erlaubt
                    if (iNachkommaMax == 0 || !tBoxAktuell.Text.Contains(sDecSep))
                    {
                        // Integer part full: for tbGebinde (max 5), "12345" rejects a sixth digit,
                        // while tbEinheiten at "123456" still accepts the separator.
                        if (tBoxAktuell.Text.Length >= iVorkommaMax && btnClicked.Text != sDecSep) // Komma soll immer gehen
                        {
                            tBoxAktuell.Focus();
                            tBoxAktuell.SelectionStart = iSelStart;
                            return;
                        }
                    }
                    // 2.2) max. Länge prüfen nach Decimal-Zeichen
                    else
                    {
                        // With a separator present, the live caret decides which side is checked.
                        // For tbOffene "1234,567", a digit before the separator hits the 4-digit
                        // integer limit, and a digit after it hits the 3-decimal limit.
                        if (tBoxAktuell.Text.Contains(sDecSep))
                        {
                            // Cursor vor Dec-Zeichen => Zeichen vor Dec prüfen
                            if (tBoxAktuell.SelectionStart <= tBoxAktuell.Text.LastIndexOf(sDecSep) && tBoxAktuell.Text.Substring(0, tBoxAktuell.Text.LastIndexOf(sDecSep)).Length == iVorkommaMax)
                            {
                                tBoxAktuell.Focus();
                                tBoxAktuell.SelectionStart = iSelStart;
                                return;
                            }

                            // Cursor hinter Dec-Zeichen => Zeichen nach Dec prüfen
                            else if (tBoxAktuell.SelectionStart > tBoxAktuell.Text.LastIndexOf(sDecSep) && tBoxAktuell.Text.Substring(tBoxAktuell.Text.LastIndexOf(sDecSep) + 1).Length == iNachkommaMax)
                            {
                                tBoxAktuell.Focus();
                                tBoxAktuell.SelectionStart = iSelStart;
                                return;
                            }
                        }
                    }

                    // 3.1) Leere Textbox => Zeichen vor Dec einfügen
                    if (tBoxAktuell.Text == string.Empty && btnClicked.Text == sDecSep)
                    {
                        // An empty box turns a separator press into "0" plus the separator, with
                        // the caret after both characters.
                        tBoxAktuell.Text = "0" + sDecSep;
                        tBoxAktuell.Focus();
                        tBoxAktuell.SelectionStart = 2;
                    }
                    else
                    {
                        // 3.2) Zeichen eifügen mit Berücksichtigung Selectionstart + Length
                        tBoxAktuell.Focus();
                        // The saved selection is removed and the key text inserted at its start;
                        // setting Text resets the caret, so it is placed afterwards. For example,
                        // "125" with the caret at 1 and key 7 gives "1725" with the caret at 2.
                        tBoxAktuell.Text = tBoxAktuell.Text.Remove(iSelStart, iSelLenght);
                        tBoxAktuell.Text = tBoxAktuell.Text.Insert(iSelStart, btnClicked.Text);
                        tBoxAktuell.SelectionStart = iSelStart + 1;
                    }
                }
            }
        }

        /// <summary>
        /// In entry mode, OK either looks up an article (bWaitForScan) or validates and inserts
        /// counts. In correction mode it converts and updates row iID, with no gram plausibility
        /// checks.
        /// </summary>
        private void btnOK_Click(object sender, System.EventArgs e)
        {
            if (bEingabe)
            {
                if (bWaitForScan)
                {
                    ArtikelLesen(tbEingabe.Text);
                }
                else
                {
                    // bei Inv. in Gramm: Prüfung auf Zuordnung von Leer/Gesamtgewicht
                    textBox_Alle_Formatieren();

                    if (cbInvInGramm.Checked)
                    {
                        iGramm = int.Parse(tbGramm.Text);
                        iAnzTara = int.Parse(tbAnzTara.Text);

                        // Grams without a tare count are taken as one container, and the box is
                        // updated to match.
                        if (iGramm > 0 && iAnzTara == 0)
                        {
                            tbAnzTara.Text = "1";
                            iAnzTara = 1;
                        }

                        if (iGramm == 0 && iAnzTara > 0)
                        {
                            MessageBox.Show("Bitte Gramm angeben oder Anzahl Tara löschen");
                            tbGramm.Focus();
                            tbGramm.SelectAll();
                            return;
                        }

                        if (iGramm > 0 && iAnzTara > 0)
                        {
                            if (dblLeergewicht == 0)
                            {
                                MessageBox.Show("Leergewicht = 0.\nGrammeingabe nicht möglich.");
                                tbGramm.Focus();
                                tbGramm.SelectAll();
                                return;
                            }
                            if (dblGesamtgewicht == 0)
                            {
                                MessageBox.Show("Gesamtgewicht = 0.\nGrammeingabe nicht möglich.");
                                tbGramm.Focus();
                                tbGramm.SelectAll();
                                return;
                            }

                            // Net weight must be positive: with a 250 g empty weight and 2 tares,
                            // 500 g is rejected and 501 g passes.
                            if (iGramm <= iAnzTara * dblLeergewicht) // wenn gleich ==> darf auch nicht sein
                            {
                                string sMsg = "Inventurgewicht (" + iGramm + "g) darf nicht kleiner gleich Leergewicht (";
                                if (iAnzTara == 1)
                                    sMsg = sMsg + dblLeergewicht + "g) sein!";
                                else
                                    sMsg = sMsg + iAnzTara + " x " + dblLeergewicht + " = " + (iAnzTara * dblLeergewicht) + "g) sein!";
                                MessageBox.Show(sMsg);
                                tbGramm.Focus();
                                tbGramm.SelectAll();
                                return;
                            }

                            // Average weight per container exceeds the full weight, so a new count
                            // of ceil(grams / full weight) is proposed: 2500 g with 2 tares and a
                            // 1000 g full weight proposes 3. The message shows the old count;
                            // Cancel returns with the new count already in the box, and OK adopts
                            // it.
                            if ((double)iGramm / iAnzTara > dblGesamtgewicht)
                            {
                                tbAnzTara.Text = string.Format("{0:0}", Math.Ceiling(iGramm / dblGesamtgewicht));
                                DialogResult result = MessageBox.Show("Anzahl Tara (" + iAnzTara + ") ist zu gering für ein Gesamtgewicht von " + iGramm + ".\nAnzahl Tara wird erhöht auf " + tbAnzTara.Text + ".\nFortfahren (OK) oder Eingabe korrigieren (Abbrechen)?", "Anzahl Tara", MessageBoxButtons.OKCancel, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1);
                                if (result == DialogResult.Cancel)
                                {
                                    tbAnzTara.Focus();
                                    tbAnzTara.SelectAll();
                                    return;
                                }
                                iAnzTara = int.Parse(tbAnzTara.Text);
                            }
                        }
                    }

                    // Zero check covers containers only when visible and grams only when enabled;
                    // the short-circuits keep hidden or disabled boxes from being parsed.
                    if ((!tbGebinde.Visible || (tbGebinde.Visible && int.Parse(tbGebinde.Text) == 0))
                            && double.Parse(tbEinheiten.Text) == 0 && double.Parse(tbOffene.Text) == 0
                            && (!tbGramm.Enabled || int.Parse(tbGramm.Text) == 0)
                            )
                    {
                        // Answering No clears all quantity boxes and returns without saving.
                        DialogResult result = MessageBox.Show("Wirklich 0 eingeben?", "", MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1);
                        if (result == DialogResult.No)
                        {
                            tbGebinde.Text = string.Empty;
                            tbEinheiten.Text = string.Empty;
                            tbOffene.Text = string.Empty;
                            tbGramm.Text = string.Empty;
                            tbAnzTara.Text = string.Empty;
                            if (tbGebinde.Visible)
                                tbGebinde.Focus();
                            else
                                tbEinheiten.Focus();
                            return;
                        }
                    }

                    // Eingabe => KLEINSTE EINHEIT und Anzahl Tara in Gramm
                    EingabeUmrechnenInKlEinh();

                    // Gesamtbestand (KLEINSTE EINHEIT) in Inventurtabelle speichern
                    sSQL = "INSERT INTO Inventur (ArtikelNr, LagerNr, AnzGeb, AnzEinh, AnzOffene, InvKlEinh) VALUES (@ArtikelNr, @LagerNr, @AnzGeb, @AnzEinh, @AnzOffene, @InvKlEinh)";
                    // Binds the values after EingabeUmrechnenInKlEinh has normalised them; the
                    // container and unit counts are cast to int, dropping any fraction.
                    try
                    {
                        cmd.CommandText = sSQL;
                        cmd.Parameters.Clear();
                        cmd.Parameters.Add("ArtikelNr", SqlDbType.Int).Value = iArtikelNr;
                        cmd.Parameters.Add("LagerNr", SqlDbType.NChar).Value = sLagerNr;
                        cmd.Parameters.Add("AnzGeb", SqlDbType.Int).Value = (int)dblAnzGeb;
                        cmd.Parameters.Add("AnzEinh", SqlDbType.Int).Value = (int)dblAnzEinh;
                        cmd.Parameters.Add("AnzOffene", SqlDbType.Float).Value = dblAnzOffene;
                        cmd.Parameters.Add("InvKlEinh", SqlDbType.Float).Value = dblKlEinheiten;
                        cmd.ExecuteNonQuery();
                    }
                    catch (SqlCeException SqlCeEx)
                    {
                        MessageBox.Show(SqlCeEx.Message);
                        // On failure, the form stays in quantity mode with the input intact, so OK
                        // can be pressed again.
                        return;
                    }
                    catch (Exception ex)
                    {
                        MessageBox.Show(ex.Message);
                        return;
                    }

                    // After a successful insert, only tbEingabe is cleared and scan mode is
                    // entered; the next lookup clears the quantity boxes.
                    SpeichernGrafAnzeigen();
                    Reset_Controls(false, false, false, true, false);
                }
            }
            else // Korrektur
            {
                textBox_Alle_Formatieren();
                if (cbInvInGramm.Checked)
                {
                    // tbGramm and tbAnzTara were formatted to integer text just above, so they
                    // parse as int.
                    iGramm = int.Parse(tbGramm.Text);
                    iAnzTara = int.Parse(tbAnzTara.Text);
                }
                EingabeUmrechnenInKlEinh();

                // The ID is concatenated as an int; the values come from the clsHelper split, the
                // same values shown in the boxes.
                sSQL = "UPDATE Inventur SET AnzGeb = @Gebinde, AnzEinh = @Einheiten, AnzOffene = @Offene, InvKlEinh = @KlEinh WHERE ID = " + iID;
                try
                {
                    cmd.CommandText = sSQL;
                    cmd.Parameters.Clear();
                    cmd.Parameters.Add("Gebinde", SqlDbType.Int).Value = (int)dblArrayGebEinOffen[0];
                    cmd.Parameters.Add("Einheiten", SqlDbType.Int).Value = (int)dblArrayGebEinOffen[1];
                    cmd.Parameters.Add("Offene", SqlDbType.Float).Value = dblArrayGebEinOffen[2];
                    cmd.Parameters.Add("KlEinh", SqlDbType.Float).Value = dblKlEinheiten;
                    cmd.ExecuteNonQuery();

                    bRefresh = true;

                    SpeichernGrafAnzeigen();

                    // After the update, everything is locked except the close button, which is
                    // relabelled "Schließen"; Reset_Controls re-enables tbEingabe, so it is
                    // disabled again explicitly.
                    Reset_Controls(false, false, false, false, false);
                    btnSchliessen.Text = "Schließen";
                    tbEingabe.Enabled = false;
                    foreach (Control c in this.Controls)
                    {
                        if (c is Button && c != btnSchliessen) c.Enabled = false;
                    }
                }
                catch (SqlCeException SqlCeEx)
                {
                    MessageBox.Show(SqlCeEx.Message);
                }
                catch (Exception ex)
                {
                    MessageBox.Show(ex.Message);
                }
            }
        }

        private void SpeichernGrafAnzeigen()
        {
            // OK-Btn zeigt Speicherung
            btnOK.BackColor = SystemColors.Window;
            btnOK.ForeColor = Color.LimeGreen;
            // DoEvents repaints the green button before Sleep blocks the UI thread for 400 ms;
            // without it the colour change would never be drawn.
            Application.DoEvents(); // Control muss sich verändern bei Speicherung
            System.Threading.Thread.Sleep(400);
            btnOK.BackColor = SystemColors.Control;
            btnOK.ForeColor = SystemColors.ControlText;
        }

        /// <summary>
        /// Requires parseable text in the boxes, so both callers format first. The container box is
        /// read only when containers exist; otherwise dblAnzGeb keeps the 0 set by ArtikelLesen.
        /// </summary>
        private void EingabeUmrechnenInKlEinh()
        {
            // Eingabe in dblArray --> falls leer: eine leere Textbox => Fehler bei Parse
            if (iEinhProGeb > 0) dblAnzGeb = double.Parse(tbGebinde.Text);
            dblAnzEinh = double.Parse(tbEinheiten.Text);
            dblAnzOffene = double.Parse(tbOffene.Text);

            // Total = content × (containers × units per container + units) × content factor + open
            // quantity × open factor. With content 0.7, factors 1000 and 1, 2 containers of 6, 3
            // units and 200 open: 0.7 × 15 × 1000 + 200 = 10700.
            dblKlEinheiten =
                dblInhalt * (dblAnzGeb * iEinhProGeb + dblAnzEinh) * int.Parse(sArrayEinheiten[iEinheitInhaltIndex, 3])
                + dblAnzOffene * int.Parse(sArrayEinheiten[iEinheitOffeneIndex, 3]);
            if (cbInvInGramm.Checked)
            {
                // Net grams are added to the total without a unit factor: 1500 g with 2 tares at
                // 250 g adds 1000.
                dblKlEinheiten = dblKlEinheiten + (iGramm - (iAnzTara * dblLeergewicht));
            }
            dblKlEinheiten = Math.Round(dblKlEinheiten, 3);

            // The rounded total is split back into containers, units and open quantity, which
            // replace the typed values in the fields and boxes.
            dblArrayGebEinOffen = clsHelper.KlEinhUmrechnenInGebEinhOffene(dblKlEinheiten, dblInhalt, iEinhProGeb, int.Parse(sArrayEinheiten[iEinheitInhaltIndex, 3]), int.Parse(sArrayEinheiten[iEinheitOffeneIndex, 3]));
            dblAnzGeb = dblArrayGebEinOffen[0];
            dblAnzEinh = dblArrayGebEinOffen[1];
            dblAnzOffene = dblArrayGebEinOffen[2];

            if (iEinhProGeb > 0) tbGebinde.Text = dblAnzGeb.ToString();
            tbEinheiten.Text = dblAnzEinh.ToString();
            tbOffene.Text = dblAnzOffene.ToString();

            // The grams are now part of the split, so the gram boxes are set to 0.
            if (cbInvInGramm.Checked)
            {
                this.tbGramm.Text = "0";
                this.tbAnzTara.Text = "0";
            }

            textBox_Alle_Formatieren();
        }

        // Enable: enable Artikeldaten + disable Kartencode
        // ResetLabels: Label-Texte zurücksetzen
        // ClearTextBoxes: Eingabe + Artikel-TextBoxen zurücksetzen
        // Clear_tbEingabe: Eingabe-TextBoxen zurücksetzen
        // Clear_CheckBox: Grammeingabe-CheckBox zurücksetzen
        private void Reset_Controls(bool Enable, bool ResetLabels, bool ClearTextBoxes, bool Clear_tbEingabe, bool Clear_CheckBox)
        {
            // Enable switches to quantity mode by enabling only the three quantity boxes;
            // ArtikelLesen enables the gram controls itself. Not enabling returns to scan mode and
            // disables every quantity and gram control.
            if (Enable)
            {
                tbEingabe.Enabled = false;
                tbGebinde.Enabled = true;
                tbEinheiten.Enabled = true;
                tbOffene.Enabled = true;

                bWaitForScan = false;

                if (tbGebinde.Visible)
                    tbGebinde.Focus();
                else
                    tbEinheiten.Focus();
            }
            else
            {
                tbGebinde.Enabled = false;
                tbEinheiten.Enabled = false;
                tbOffene.Enabled = false;
                lblGramm.Enabled = false;
                tbGramm.Enabled = false;
                lblAnzTara.Enabled = false;
                tbAnzTara.Enabled = false;
                lblLeergewicht.Enabled = false;
                lblLeergewWert.Enabled = false;
                lblGesamtgewicht.Enabled = false;
                lblGesamtgewWert.Enabled = false;

                tbEingabe.Enabled = true;

                bWaitForScan = true;

                tbEingabe.Focus();
            }

            // Restores the placeholder texts that the designer sets.
            if (ResetLabels)
            {
                lblArtNr.Text = "Artikel-Nr";
                lblBezeichnung.Text = "Bezeichnung";
                lblMengenEinh.Text = "MengenEinh";
                lblKarte.Text = "Karte";
                lblInhalt.Text = "Inhalt";
                lblGebinde.Text = "Geb. à ...";
                lblEinheiten.Text = "Anz. Einh.";
                lblOffene.Text = "Offene";
                lblLeergewicht.Text = "Leer";
                lblGesamtgewicht.Text = "Ges.";
                lblLeergewWert.Text = string.Empty;
                lblGesamtgewWert.Text = string.Empty;
            }

            if (ClearTextBoxes)
            {
                tbGebinde.Text = string.Empty;
                tbEinheiten.Text = string.Empty;
                tbOffene.Text = string.Empty;
                tbGramm.Text = string.Empty;
                tbAnzTara.Text = string.Empty;
            }

            if (Clear_tbEingabe)
            {
                tbEingabe.Text = string.Empty;
            }

            if (Clear_CheckBox)
            {
                cbInvInGramm.Checked = false;
            }
        }

        // alle keypresse außer Return abfangen
        private void textBox_KeyPress(object sender, KeyPressEventArgs e)
        {
            // Enter (character 13) runs the OK handler directly; every other character is marked
            // handled, so the box ignores it and text changes only through the keypad or code.
            if (e.KeyChar == (char)13)
            {
                btnOK_Click(this.btnOK, new EventArgs());
            }
            else
            {
                e.Handled = true; //Diese Taste wird von der Funktion textBox_KeyPress nicht mehr behandelt. Die Textbox bekommt die Taste nicht mehr gesendet
            }
        }

        #endregion

        #region Navigationsbuttons

        /// <summary>
        /// Loads the previous article in iListArtikel through the OK handler's lookup branch. It is
        /// blocked at the first position and while any enabled quantity box holds text.
        /// </summary>
        private void btnZurueck_Click(object sender, EventArgs e)
        {
            try
            {
                if (formMaster.iListArtikel.IndexOf(iArtikelNr) == 0)
                {
                    this.btnZurueck.Enabled = false;
                    return;
                }

                // EingabeFelderLeer is false when an enabled box has text, so unsaved input stays
                // and focus returns to the first quantity box.
                if (!EingabeFelderLeer())
                {
                    if (tbGebinde.Visible)
                        tbGebinde.Focus();
                    else
                        tbEinheiten.Focus();
                    return;
                }

                this.btnVor.Enabled = true;
                // If the current article is not in the list, IndexOf gives -1, the index -2
                // throws, and the catch shows the message.
                this.tbEingabe.Text = (formMaster.iListArtikel[formMaster.iListArtikel.IndexOf(iArtikelNr) - 1]).ToString();
                // Forced to true, so the OK call below performs a lookup even when the form is in
                // quantity mode.
                bWaitForScan = true;
                btnOK_Click(this.btnOK, new EventArgs());
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }

        /// <summary>
        /// Mirrors btnZurueck_Click in the other direction; an article missing from the list gives
        /// IndexOf -1, so forward loads the list's first article.
        /// </summary>
        private void btnVor_Click(object sender, EventArgs e)
        {
            try
            {
                if (formMaster.iListArtikel.IndexOf(iArtikelNr) == formMaster.iListArtikel.Count - 1)
                {
                    this.btnVor.Enabled = false;
                    return;
                }

                if (!EingabeFelderLeer())
                {
                    if (tbGebinde.Visible)
                        tbGebinde.Focus();
                    else
                        tbEinheiten.Focus();
                    return;
                }

                this.btnZurueck.Enabled = true;
                this.tbEingabe.Text = (formMaster.iListArtikel[formMaster.iListArtikel.IndexOf(iArtikelNr) + 1]).ToString();
                bWaitForScan = true;
                btnOK_Click(this.btnOK, new EventArgs());
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }

        /// <summary>
        /// Lets the user pick an article from formArtikel, guarded by the same unsaved-input check;
        /// an iArtikelNr of 0 after the dialog means no selection, and nothing changes.
        /// </summary>
        private void btnUebersicht_Click(object sender, EventArgs e)
        {
            if (!EingabeFelderLeer())
            {
                if (tbGebinde.Visible)
                    tbGebinde.Focus();
                else
                    tbEinheiten.Focus();
                return;
            }

            if (_frmArtikel == null) _frmArtikel = new formArtikel();
            _frmArtikel.ShowDialog();
            if (_frmArtikel.iArtikelNr == 0) return;

            this.tbEingabe.Text = _frmArtikel.iArtikelNr.ToString(); // .Text ist string!!
            bWaitForScan = true;
            btnOK_Click(this.btnOK, new EventArgs());
        }

        // prüfen, ob Eingabe-Felder leer sind
        private bool EingabeFelderLeer()
        {
            // && binds tighter than || and ?: is applied last: any enabled box with text gives
            // false, and disabled boxes are ignored whatever they contain.
            return tbGebinde.Enabled && tbGebinde.Text != String.Empty ||
                    tbEinheiten.Enabled && tbEinheiten.Text != String.Empty ||
                    tbOffene.Enabled && tbOffene.Text != String.Empty ||
                    (tbGramm.Enabled && tbGramm.Text != String.Empty ||
                    tbAnzTara.Enabled && tbAnzTara.Text != String.Empty)
                    ? false : true;
        }
        #endregion

        #region Abbrechen / Beenden

        /// <summary>
        /// Full reset to scan mode, clearing labels, quantity boxes, tbEingabe and the gram
        /// checkbox.
        /// </summary>
        private void btnAbbrechen_Click(object sender, System.EventArgs e)
        {
            Reset_Controls(false, true, true, true, true);
        }

        /// <summary>
        /// In correction mode this button reads "Abbrechen" until a save succeeds, so closing
        /// before that leaves row iID unchanged.
        /// </summary>
        private void btnSchliessen_Click(object sender, System.EventArgs e)
        {
            this.Close();
        }
        #endregion
    }
}
