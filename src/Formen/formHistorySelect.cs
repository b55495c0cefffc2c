/*
 * Collects the filters and display choices for the history view, then opens formHistory modally
 * with them. The constructor copies the Lager list from formMaster, so that list must already be
 * filled, and puts "Alle" in front of it. On click, the choices become four values: a
 * two-character Lager number, an article number or EAN, and two codes from 1 to 3 for display mode
 * and sort order. After the dialog closes, this form stays open for another query.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace MobileInventurTastaturScanner {
    public class formHistorySelect : System.Windows.Forms.Form {
        private MainMenu mainMenu1;
        private Label lblLager;
        private ComboBox comboBoxLager;
        private Label lblArtikel;
        private TextBox tbArtikelNrEAN;
        private Label lblKomp;
        private Panel panelKomp;
        private RadioButton rbEinzeln;
        private RadioButton rbSumme;
        private RadioButton rbSummeAnsicht;
        private Label lblSort;
        private Panel panelSort;
        private RadioButton rbSortEingabe;
        private RadioButton rbSortLager;
        private RadioButton rbSortArtikel;
        private Button btnAnzeigen;
        private System.ComponentModel.IContainer components = null;

        public formHistorySelect() {
            InitializeComponent();

            // Lager: alle oder eines aus formMaster
            comboBoxLager.Items.Add("Alle");
            // Entries keep formMaster's order, shifted by one behind "Alle", so index 1 here is
            // the first Lager there.
            for (int i = 0; i < formMaster.comboBoxLager.Items.Count; i++) {
                comboBoxLager.Items.Add(formMaster.comboBoxLager.Items[i]);
            }
            comboBoxLager.SelectedIndex = 0;
        }

        private void btnAnzeigen_Click(object sender, EventArgs e) {
            // Lager leer = alle
            string sLagerNr = String.Empty;
            // Index 0 leaves the number empty, meaning all Lager; otherwise the first two
            // characters of the entry are used, e.g. "01 Hauptlager" gives "01".
            if (comboBoxLager.SelectedIndex > 0) sLagerNr = comboBoxLager.Text.Substring(0, 2);

            // Artikelnr oder EAN, leer = alle
            long i64ArtikelNrEAN = 0;
            try {
                // An empty field keeps 0, meaning all articles; a non-numeric entry shows the
                // parse error and returns without opening the history.
                if (tbArtikelNrEAN.Text != String.Empty) i64ArtikelNrEAN = long.Parse(tbArtikelNrEAN.Text);
            }
            catch (Exception ex) {
                MessageBox.Show(ex.Message);
                return;
            }

            // Each panel holds one group of radio buttons, so at most one later check applies;
            // with neither checked, the default 1 stands for Einzeln or Eingabe.
            int iKomp = 1;
            if (rbSumme.Checked) iKomp = 2;
            if (rbSummeAnsicht.Checked) iKomp = 3;

            int iSort = 1;
            if (rbSortLager.Checked) iSort = 2;
            if (rbSortArtikel.Checked) iSort = 3;

            formHistory history = new formHistory(sLagerNr, i64ArtikelNrEAN, iKomp, iSort);
            history.ShowDialog();
            history.Dispose();
        }

        protected override void Dispose(bool disposing) {
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent() {
            this.mainMenu1 = new System.Windows.Forms.MainMenu();
            this.lblLager = new System.Windows.Forms.Label();
            this.comboBoxLager = new System.Windows.Forms.ComboBox();
            this.lblArtikel = new System.Windows.Forms.Label();
            this.tbArtikelNrEAN = new System.Windows.Forms.TextBox();
            this.lblKomp = new System.Windows.Forms.Label();
            this.panelKomp = new System.Windows.Forms.Panel();
            this.rbEinzeln = new System.Windows.Forms.RadioButton();
            this.rbSumme = new System.Windows.Forms.RadioButton();
            this.rbSummeAnsicht = new System.Windows.Forms.RadioButton();
            this.lblSort = new System.Windows.Forms.Label();
            this.panelSort = new System.Windows.Forms.Panel();
            this.rbSortEingabe = new System.Windows.Forms.RadioButton();
            this.rbSortLager = new System.Windows.Forms.RadioButton();
            this.rbSortArtikel = new System.Windows.Forms.RadioButton();
            this.btnAnzeigen = new System.Windows.Forms.Button();
            this.panelKomp.SuspendLayout();
            this.panelSort.SuspendLayout();
            this.SuspendLayout();
            // 
            // lblLager
            // 
            this.lblLager.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold);
            this.lblLager.Location = new System.Drawing.Point(3, 3);
            this.lblLager.Name = "lblLager";
            this.lblLager.Size = new System.Drawing.Size(234, 18);
            this.lblLager.Text = "Lager:";
            // 
            // comboBoxLager
            // 
            this.comboBoxLager.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxLager.Location = new System.Drawing.Point(3, 21);
            this.comboBoxLager.Name = "comboBoxLager";
            this.comboBoxLager.Size = new System.Drawing.Size(234, 22);
            this.comboBoxLager.TabIndex = 0;
            // 
            // lblArtikel
            // 
            this.lblArtikel.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold);
            this.lblArtikel.Location = new System.Drawing.Point(3, 49);
            this.lblArtikel.Name = "lblArtikel";
            this.lblArtikel.Size = new System.Drawing.Size(234, 18);
            this.lblArtikel.Text = "Artikel-Nr/EAN (leer = alle):";
            // 
            // tbArtikelNrEAN
            // 
            this.tbArtikelNrEAN.Location = new System.Drawing.Point(3, 67);
            this.tbArtikelNrEAN.MaxLength = 13;
            this.tbArtikelNrEAN.Name = "tbArtikelNrEAN";
            this.tbArtikelNrEAN.Size = new System.Drawing.Size(234, 21);
            this.tbArtikelNrEAN.TabIndex = 1;
            // 
            // lblKomp
            // 
            this.lblKomp.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold);
            this.lblKomp.Location = new System.Drawing.Point(3, 96);
            this.lblKomp.Name = "lblKomp";
            this.lblKomp.Size = new System.Drawing.Size(130, 18);
            this.lblKomp.Text = "Anzeige:";
            // 
            // panelKomp
            // 
            this.panelKomp.Controls.Add(this.rbSummeAnsicht);
            this.panelKomp.Controls.Add(this.rbSumme);
            this.panelKomp.Controls.Add(this.rbEinzeln);
            this.panelKomp.Location = new System.Drawing.Point(3, 114);
            this.panelKomp.Name = "panelKomp";
            this.panelKomp.Size = new System.Drawing.Size(130, 66);
            // 
            // rbEinzeln
            // 
            this.rbEinzeln.Checked = true;
            this.rbEinzeln.Location = new System.Drawing.Point(0, 0);
            this.rbEinzeln.Name = "rbEinzeln";
            this.rbEinzeln.Size = new System.Drawing.Size(130, 20);
            this.rbEinzeln.TabIndex = 2;
            this.rbEinzeln.Text = "Einzeln";
            // 
            // rbSumme
            // 
            this.rbSumme.Location = new System.Drawing.Point(0, 22);
            this.rbSumme.Name = "rbSumme";
            this.rbSumme.Size = new System.Drawing.Size(130, 20);
            this.rbSumme.TabIndex = 3;
            this.rbSumme.Text = "Summe";
            // 
            // rbSummeAnsicht
            // 
            this.rbSummeAnsicht.Location = new System.Drawing.Point(0, 44);
            this.rbSummeAnsicht.Name = "rbSummeAnsicht";
            this.rbSummeAnsicht.Size = new System.Drawing.Size(130, 20);
            this.rbSummeAnsicht.TabIndex = 4;
            this.rbSummeAnsicht.Text = "Summe ansehen";
            // 
            // lblSort
            // 
            this.lblSort.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold);
            this.lblSort.Location = new System.Drawing.Point(136, 96);
            this.lblSort.Name = "lblSort";
            this.lblSort.Size = new System.Drawing.Size(101, 18);
            this.lblSort.Text = "Sortierung:";
            // 
            // panelSort
            // 
            this.panelSort.Controls.Add(this.rbSortArtikel);
            this.panelSort.Controls.Add(this.rbSortLager);
            this.panelSort.Controls.Add(this.rbSortEingabe);
            this.panelSort.Location = new System.Drawing.Point(136, 114);
            this.panelSort.Name = "panelSort";
            this.panelSort.Size = new System.Drawing.Size(101, 66);
            // 
            // rbSortEingabe
            // 
            this.rbSortEingabe.Checked = true;
            this.rbSortEingabe.Location = new System.Drawing.Point(0, 0);
            this.rbSortEingabe.Name = "rbSortEingabe";
            this.rbSortEingabe.Size = new System.Drawing.Size(101, 20);
            this.rbSortEingabe.TabIndex = 5;
            this.rbSortEingabe.Text = "Eingabe";
            // 
            // rbSortLager
            // 
            this.rbSortLager.Location = new System.Drawing.Point(0, 22);
            this.rbSortLager.Name = "rbSortLager";
            this.rbSortLager.Size = new System.Drawing.Size(101, 20);
            this.rbSortLager.TabIndex = 6;
            this.rbSortLager.Text = "Lager, Artikel";
            // 
            // rbSortArtikel
            // 
            this.rbSortArtikel.Location = new System.Drawing.Point(0, 44);
            this.rbSortArtikel.Name = "rbSortArtikel";
            this.rbSortArtikel.Size = new System.Drawing.Size(101, 20);
            this.rbSortArtikel.TabIndex = 7;
            this.rbSortArtikel.Text = "Artikel, Lager";
            // 
            // btnAnzeigen
            // 
            this.btnAnzeigen.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Bold);
            this.btnAnzeigen.Location = new System.Drawing.Point(3, 221);
            this.btnAnzeigen.Name = "btnAnzeigen";
            this.btnAnzeigen.Size = new System.Drawing.Size(234, 30);
            this.btnAnzeigen.TabIndex = 8;
            this.btnAnzeigen.Text = "Anzeigen";
            this.btnAnzeigen.Click += new System.EventHandler(this.btnAnzeigen_Click);
            // 
            // formHistorySelect
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.AutoScroll = true;
            this.ClientSize = new System.Drawing.Size(240, 268);
            this.Controls.Add(this.btnAnzeigen);
            this.Controls.Add(this.panelSort);
            this.Controls.Add(this.lblSort);
            this.Controls.Add(this.panelKomp);
            this.Controls.Add(this.lblKomp);
            this.Controls.Add(this.tbArtikelNrEAN);
            this.Controls.Add(this.lblArtikel);
            this.Controls.Add(this.comboBoxLager);
            this.Controls.Add(this.lblLager);
            this.Menu = this.mainMenu1;
            this.MinimizeBox = false;
            this.Name = "formHistorySelect";
            this.Text = "History / Korrektur";
            this.panelKomp.ResumeLayout(false);
            this.panelSort.ResumeLayout(false);
            this.ResumeLayout(false);
        }
    }
}
