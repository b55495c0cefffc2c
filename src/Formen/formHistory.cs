/*
 * Lists inventory entries from the Inventur table, left-joined to Artikel on article and storage
 * number, and lets the user correct or delete them. The constructor stores a storage filter, an
 * article number or EAN, a mode iKomp and a sort key. Load takes the shared command and unit table
 * from formMaster and calls Grid_refresh, which rebuilds the SQL, the dataset and the grid style
 * from those values. Mode 1 shows every single entry with a hidden ID. Other modes group by
 * article and storage and turn the summed small-unit quantity into packs, units and open amounts
 * through clsHelper. Korrigieren opens formEingabe and refreshes if it reports a change, while
 * Löschen deletes one entry in mode 1 or all entries of an article in a storage in mode 2.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlServerCe;
using System.Drawing;
using System.Windows.Forms;

namespace MobileInventurTastaturScanner {
    public class formHistory : System.Windows.Forms.Form {
        private SqlCeCommand cmd;
        private string sSQL;
        private SqlCeDataAdapter _da;
        private DataSet _ds;
        private string sLagerNr;
        /// <summary>
        /// Values of 0 or less add no article filter; up to five digits count as an article number,
        /// longer values as an EAN matched against EAN_1 to EAN_5.
        /// </summary>
        private long i64ArtikelNrEAN;
        /// <summary>
        /// In mode 1, 1 orders by ID, 2 by storage then article, 3 by article then storage; in
        /// grouped modes 2 puts storage first in GROUP BY and any other value puts article first.
        /// </summary>
        private int iSort;
        private int iKomp;
        /// <summary>
        /// Unit table from formMaster: column 0 is matched against a unit name and column 3 is
        /// parsed as its integer factor.
        /// </summary>
        private string[,] sArrayEinheiten;
        /// <summary>
        /// Fields rather than locals, so a row whose unit has no match in sArrayEinheiten reuses
        /// the factor from an earlier row, or 0 before any match.
        /// </summary>
        private int iFaktorEinh;
        private int iFaktorOffene;
        private MainMenu mainMenu1;
        private DataGrid dataGrid1;
        private Button btnKorr;
        private Button btnLoeschen;
        private System.ComponentModel.IContainer components = null;
        public formHistory(string LagerNr, long ArtikelNrEAN, int Komp, int Sort) {
            sLagerNr = LagerNr;
            i64ArtikelNrEAN = ArtikelNrEAN;
            iKomp = Komp;
            iSort = Sort;
            this.InitializeComponent();
        }

        private void formHistory_Load(object sender, EventArgs e) {
            cmd = formMaster.cmd;
            _da = new SqlCeDataAdapter();
            _ds = new DataSet();
            // Row highlighting is wired here, so it only starts once the form has loaded.
            this.dataGrid1.CurrentCellChanged += new System.EventHandler(this.dataGrid1_CurrentCellChanged);
            sArrayEinheiten = formMaster.sArrayEinheiten;
            Grid_refresh();
            // Mode 2 hides Korrigieren and mode 3 also hides Löschen, so mode 3 is view-only.
            if (iKomp == 2) {
                this.btnKorr.Visible = false;
            }
            if (iKomp == 3) {
                this.btnKorr.Visible = false;
                this.btnLoeschen.Visible = false;
            }
        }

        private void dataGrid1_CurrentCellChanged(object sender, EventArgs e) {
            dataGrid1.Select(dataGrid1.CurrentCell.RowNumber);
        }

        /// <summary>
        /// Rebuilds the query, refills _ds and replaces the grid style. It is called on load and
        /// after every correction or delete.
        /// </summary>
        private void Grid_refresh() {
            // Grid holen
            try {
                // Mode 1 formats quantities in SQL; for example AnzGeb 2 and EinhProGeb 6 give "2
                // à 6", and AnzOffene 1.5 gives "1.500" followed by the unit.
                if (iKomp == 1) {
                    // Datagrid wird eingerichtet
                    sSQL = "SELECT ID, Inventur.ArtikelNr AS Nr, Artikel.Bezeichnung AS Bez, Inventur.LagerNr AS La, " +
                        "LTRIM(STR(AnzGeb, 3, 0)) + ' à ' + LTRIM(STR(Artikel.EinhProGeb, 5, 0)) AS Geb, " +
                        "LTRIM(STR(AnzEinh, 6, 0)) + ' ' + Artikel.MengenEinh AS Einh, " +
                        "LTRIM(STR(AnzOffene, 8, 3)) + ' ' + Artikel.OffeneEinh AS Offen " +
                        "FROM Inventur LEFT JOIN Artikel ON Inventur.ArtikelNr = Artikel.ArtikelNr AND Inventur.LagerNr = Artikel.LagerNr ";

                    // The number is put into the text directly: 12345 gives an ArtikelNr filter,
                    // while 123456 or longer is compared as a string with the five EAN columns.
                    if (i64ArtikelNrEAN > 0) {
                        // Artikelnr
                        if (i64ArtikelNrEAN.ToString().Length <= 5) sSQL += "WHERE Inventur.ArtikelNr = " + i64ArtikelNrEAN + " ";

                        // EAN
                        else {
                            sSQL += "WHERE (EAN_1 = '" + i64ArtikelNrEAN + "' OR " +
                            "EAN_2 = '" + i64ArtikelNrEAN + "' OR " +
                            "EAN_3 = '" + i64ArtikelNrEAN + "' OR " +
                            "EAN_4 = '" + i64ArtikelNrEAN + "' OR " +
                            "EAN_5 = '" + i64ArtikelNrEAN + "') ";
                        }
                        // Uses AND here because the article or EAN filter has already opened the
                        // WHERE clause.
                        if (!String.IsNullOrEmpty(sLagerNr)) {
                            sSQL += "AND Inventur.LagerNr = @LagerNr ";
                        }
                    } else {
                        if (!String.IsNullOrEmpty(sLagerNr)) {
                            sSQL += "WHERE Inventur.LagerNr = @LagerNr ";
                        }
                    }

                    sSQL += "ORDER BY ";
                    if (iSort == 1) sSQL += "ID";
                    if (iSort == 2) sSQL += "Inventur.LagerNr, Inventur.ArtikelNr";
                    if (iSort == 3) sSQL += "Inventur.ArtikelNr, Inventur.LagerNr";

                    cmd.CommandText = sSQL;
                    cmd.Parameters.Clear();
                    if (!String.IsNullOrEmpty(sLagerNr)) cmd.Parameters.Add(new SqlCeParameter("@LagerNr", sLagerNr));
                    _da.SelectCommand = cmd;
                    // Mode 1 always returns the same columns, so emptying the rows before
                    // refilling is enough.
                    _ds.Clear();
                    _da.Fill(_ds, "Inventur");
                    cmd.Parameters.Clear();
                } else {
                    // Sums InvKlEh per article, storage and article attributes; the unit columns
                    // are fetched only to do the conversion below.
                    sSQL = "SELECT Inventur.ArtikelNr AS Nr, Artikel.Bezeichnung AS Bez, Inventur.LagerNr AS La, " +
                        "MengenEinh, Inhalt, EinhProGeb, InhaltEinh, OffeneEinh, SUM(InvKlEinh) AS KlEh FROM Inventur " +
                        "LEFT JOIN Artikel ON Inventur.ArtikelNr = Artikel.ArtikelNr AND Inventur.LagerNr = Artikel.LagerNr ";

                    if (i64ArtikelNrEAN > 0) {
                        // Artikelnr
                        if (i64ArtikelNrEAN.ToString().Length <= 5) sSQL += "WHERE Inventur.ArtikelNr = " + i64ArtikelNrEAN + " ";

                        // EAN
                        else {
                            sSQL += "WHERE (EAN_1 = '" + i64ArtikelNrEAN + "' OR " +
                            "EAN_2 = '" + i64ArtikelNrEAN + "' OR " +
                            "EAN_3 = '" + i64ArtikelNrEAN + "' OR " +
                            "EAN_4 = '" + i64ArtikelNrEAN + "' OR " +
                            "EAN_5 = '" + i64ArtikelNrEAN + "') ";
                        }
                        if (!string.IsNullOrEmpty(sLagerNr)) {
                            sSQL += "AND Inventur.LagerNr = @LagerNr ";
                        }
                    } else {
                        if (!String.IsNullOrEmpty(sLagerNr)) {
                            sSQL += "WHERE Inventur.LagerNr = @LagerNr ";
                        }
                    }
                    if (iSort == 2) sSQL += "GROUP BY Inventur.LagerNr, Inventur.ArtikelNr, Artikel.Bezeichnung, ";
                    else sSQL += "GROUP BY Inventur.ArtikelNr, Inventur.LagerNr, Artikel.Bezeichnung, ";

                    sSQL += "MengenEinh, Inhalt, EinhProGeb, InhaltEinh, OffeneEinh";

                    cmd.CommandText = sSQL;
                    cmd.Parameters.Clear();
                    if (!String.IsNullOrEmpty(sLagerNr)) cmd.Parameters.Add(new SqlCeParameter("@LagerNr", sLagerNr));
                    _da.SelectCommand = cmd;
                    // Drops the whole table, because the previous refresh added Geb, Einh and
                    // Offen and removed the source columns; refilling that table would bring back
                    // KlEh and the like, and adding Geb again would then throw.
                    _ds.Tables.Clear();
                    _da.Fill(_ds, "Inventur");
                    cmd.Parameters.Clear();

                    // Neue Spalten
                    _ds.Tables["Inventur"].Columns.Add("Geb", typeof(string));
                    _ds.Tables["Inventur"].Columns.Add("Einh", typeof(string));
                    _ds.Tables["Inventur"].Columns.Add("Offen", typeof(string));
                    double[] dArr;
                    for (int i = 0; i < _ds.Tables["Inventur"].Rows.Count; i++) {
                        // Umrechnungsfaktoren holen
                        for (int j = 0; j < sArrayEinheiten.GetLength(0); j++) {
                            if (sArrayEinheiten[j, 0] == _ds.Tables["Inventur"].Rows[i]["InhaltEinh"].ToString()) iFaktorEinh = int.Parse(sArrayEinheiten[j, 3]);
                            if (sArrayEinheiten[j, 0] == _ds.Tables["Inventur"].Rows[i]["OffeneEinh"].ToString()) iFaktorOffene = int.Parse(sArrayEinheiten[j, 3]);
                        }
                        // The result is used as packs (index 0), units (1) and open amount (2). A
                        // row with no matching Artikel leaves Inhalt or EinhProGeb as DBNull,
                        // Convert throws, and the general catch below shows the message.
                        dArr = clsHelper.KlEinhUmrechnenInGebEinhOffene(Convert.ToDouble(_ds.Tables["Inventur"].Rows[i]["KlEh"]),
                                                                        Convert.ToDouble(_ds.Tables["Inventur"].Rows[i]["Inhalt"]),
                                                                        Convert.ToInt32(_ds.Tables["Inventur"].Rows[i]["EinhProGeb"]),
                                                                        iFaktorEinh,
                                                                        iFaktorOffene);
                        // For example, 3 packs with EinhProGeb 6 give "3 à 6", and an open amount
                        // of 0.25 gives "0.250" plus the unit, with the decimal mark following the
                        // current culture.
                        _ds.Tables["Inventur"].Rows[i]["Geb"] = String.Format("{0:0}", dArr[0]) + " à " + _ds.Tables["Inventur"].Rows[i]["EinhProGeb"].ToString();
                        _ds.Tables["Inventur"].Rows[i]["Einh"] = String.Format("{0:0}", dArr[1]) + " " + _ds.Tables["Inventur"].Rows[i]["MengenEinh"].ToString();
                        _ds.Tables["Inventur"].Rows[i]["Offen"] = String.Format("{0:0.000}", dArr[2]) + " " + _ds.Tables["Inventur"].Rows[i]["OffeneEinh"].ToString();
                    }
                    // Spalten entfernen
                    _ds.Tables["Inventur"].Columns.Remove("MengenEinh");
                    _ds.Tables["Inventur"].Columns.Remove("Inhalt");
                    _ds.Tables["Inventur"].Columns.Remove("EinhProGeb");
                    _ds.Tables["Inventur"].Columns.Remove("InhaltEinh");
                    _ds.Tables["Inventur"].Columns.Remove("OffeneEinh");
                    _ds.Tables["Inventur"].Columns.Remove("KlEh");
                }

                dataGrid1.DataSource = _ds.Tables["Inventur"];
            }
            catch (SqlCeException ex) {
                MessageBox.Show(ex.Message);
                return;
            }
            catch (Exception ex) {
                MessageBox.Show(ex.Message);
                return;
            }

            // DataGrid bauen
            DataGridTableStyle dataGridTableStyle1 = new DataGridTableStyle();
            // Must match the "Inventur" table name used in Fill for the style to apply.
            dataGridTableStyle1.MappingName = "Inventur";

            // At the designed width 230 pixels remain; the shares floor to 29, 43, 16, 39, 46 and
            // 55 pixels. ID gets width 0, so it is hidden but still takes grid column 0.
            int iTableWidth = dataGrid1.Width - 10;

            // ID
            DataGridTextBoxColumn IDColumn = null;
            if (iKomp == 1) {
                IDColumn = new DataGridTextBoxColumn();
                IDColumn.Width = 0;
                IDColumn.MappingName = _ds.Tables["Inventur"].Columns["ID"].ColumnName;
                IDColumn.HeaderText = IDColumn.MappingName;
            }

            // Nr
            DataGridTextBoxColumn NrColumn = new DataGridTextBoxColumn();
            NrColumn.Width = (int)(Math.Floor(iTableWidth * 0.13));
            NrColumn.MappingName = _ds.Tables["Inventur"].Columns["Nr"].ColumnName;
            NrColumn.HeaderText = NrColumn.MappingName;

            // Bez
            DataGridTextBoxColumn BezColumn = new DataGridTextBoxColumn();
            BezColumn.Width = (int)(Math.Floor(iTableWidth * 0.19));
            BezColumn.MappingName = _ds.Tables["Inventur"].Columns["Bez"].ColumnName;
            BezColumn.HeaderText = BezColumn.MappingName;

            // La
            DataGridTextBoxColumn LaColumn = new DataGridTextBoxColumn();
            LaColumn.Width = (int)(Math.Floor(iTableWidth * 0.07));
            LaColumn.MappingName = _ds.Tables["Inventur"].Columns["La"].ColumnName;
            LaColumn.HeaderText = LaColumn.MappingName;

            // Geb
            DataGridTextBoxColumn GebColumn = new DataGridTextBoxColumn();
            GebColumn.Width = (int)(Math.Floor(iTableWidth * 0.17));
            GebColumn.MappingName = _ds.Tables["Inventur"].Columns["Geb"].ColumnName;
            GebColumn.HeaderText = GebColumn.MappingName;

            // Einh
            DataGridTextBoxColumn EinhColumn = new DataGridTextBoxColumn();
            EinhColumn.Width = (int)(Math.Floor(iTableWidth * 0.2));
            EinhColumn.MappingName = _ds.Tables["Inventur"].Columns["Einh"].ColumnName;
            EinhColumn.HeaderText = EinhColumn.MappingName;

            // OffeneEinh
            DataGridTextBoxColumn OffenColumn = new DataGridTextBoxColumn();
            OffenColumn.Width = (int)(Math.Floor(iTableWidth * 0.24));
            OffenColumn.MappingName = _ds.Tables["Inventur"].Columns["Offen"].ColumnName;
            OffenColumn.HeaderText = OffenColumn.MappingName;

            // With ID present, Nr, Bez and La are grid columns 1 to 3; without it they are 0 to 2,
            // which is why the handlers below use different indexes per mode.
            if (iKomp == 1) dataGridTableStyle1.GridColumnStyles.Add(IDColumn);
            dataGridTableStyle1.GridColumnStyles.Add(NrColumn);
            dataGridTableStyle1.GridColumnStyles.Add(BezColumn);
            dataGridTableStyle1.GridColumnStyles.Add(LaColumn);
            dataGridTableStyle1.GridColumnStyles.Add(GebColumn);
            dataGridTableStyle1.GridColumnStyles.Add(EinhColumn);
            dataGridTableStyle1.GridColumnStyles.Add(OffenColumn);

            dataGrid1.TableStyles.Clear();
            dataGrid1.TableStyles.Add(dataGridTableStyle1);

            try {
                dataGrid1.Select(dataGrid1.CurrentCell.RowNumber);
            }
            catch { }
        }

        private void btnKorr_Click(object sender, EventArgs e) {
            // CurrentRowIndex is -1 when the grid has no current row.
            if (dataGrid1.CurrentRowIndex < 0) return;
            int row = dataGrid1.CurrentRowIndex;

            // Lager holen
            string sLager = String.Empty;
            // Picks the first storage entry whose text begins with the row's value in grid column
            // 3; if none matches, sLager stays empty.
            for (int i = 0; i < formMaster.comboBoxLager.Items.Count; i++) {
                if (formMaster.comboBoxLager.Items[i].ToString().StartsWith(dataGrid1[row, 3].ToString())) {
                    sLager = formMaster.comboBoxLager.Items[i].ToString();
                    break;
                }
            }

            // The value in grid column 0 is parsed as the integer argument; in mode 1 this is the
            // hidden ID.
            formEingabe f1 = new formEingabe(false, sLager, int.Parse(dataGrid1[row, 0].ToString()));
            f1.ShowDialog();
            if (f1.bRefresh) Grid_refresh();
            // Grid_refresh highlights the current row after rebinding, so row 0 is unselected and
            // the row index the user was on is selected again.
            dataGrid1.UnSelect(0);
            dataGrid1.Select(row);
            dataGrid1.CurrentRowIndex = row;
        }

        private void btnLoeschen_Click(object sender, EventArgs e) {
            // Wenn keine Zeile, zurück
            if (dataGrid1.CurrentRowIndex < 0) return;

            // Mode 1 confirms with Nr, Bez and La from columns 1 to 3, then deletes the single
            // entry whose ID is in column 0.
            if (iKomp == 1) {
                // Wirklich löschen?
                DialogResult dialogResult1 = MessageBox.Show("Einzelne Eingabe von Artikel " + dataGrid1[dataGrid1.CurrentRowIndex, 1].ToString() +
                    " " + dataGrid1[dataGrid1.CurrentRowIndex, 2].ToString() + " in Lager " + dataGrid1[dataGrid1.CurrentRowIndex, 3].ToString() + " löschen?", "",
                                                             MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1);
                if (dialogResult1 == System.Windows.Forms.DialogResult.No) return;

                sSQL = "DELETE Inventur WHERE ID = " + dataGrid1[dataGrid1.CurrentRowIndex, 0].ToString();
                try {
                    cmd.CommandText = sSQL;
                    cmd.ExecuteNonQuery();
                    // The grid is refreshed only if the delete succeeds; on an error only the
                    // message is shown.
                    Grid_refresh();
                }
                catch (SqlCeException ex) {
                    MessageBox.Show(ex.Message);
                }
                catch (Exception ex) {
                    MessageBox.Show(ex.Message);
                }
            }

            // Mode 2 has no ID column, so Nr, Bez and La are columns 0 to 2, and every Inventur
            // row of that article in that storage is deleted.
            if (iKomp == 2) {
                // Wirklich löschen?
                DialogResult dialogResult1 = MessageBox.Show("Sämtliche Eingaben von Artikel " + dataGrid1[dataGrid1.CurrentRowIndex, 0].ToString() +
                    " " + dataGrid1[dataGrid1.CurrentRowIndex, 1].ToString() + " in Lager " + dataGrid1[dataGrid1.CurrentRowIndex, 2].ToString() + " löschen?", "",
                                                             MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1);
                if (dialogResult1 == System.Windows.Forms.DialogResult.No) return;

                sSQL = "DELETE Inventur WHERE ArtikelNr = " + dataGrid1[dataGrid1.CurrentRowIndex, 0].ToString() + " AND LagerNr = @LagerNr";
                try {
                    cmd.CommandText = sSQL;
                    cmd.Parameters.Clear();
                    cmd.Parameters.Add(new SqlCeParameter("@LagerNr", dataGrid1[dataGrid1.CurrentRowIndex, 2].ToString()));
                    cmd.ExecuteNonQuery();
                    cmd.Parameters.Clear();
                    Grid_refresh();
                }
                catch (SqlCeException ex) {
                    MessageBox.Show(ex.Message);
                }
                catch (Exception ex) {
                    MessageBox.Show(ex.Message);
                }
            }
        }

        protected override void Dispose(bool disposing) {
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent() {
            this.mainMenu1 = new System.Windows.Forms.MainMenu();
            this.dataGrid1 = new System.Windows.Forms.DataGrid();
            this.btnKorr = new System.Windows.Forms.Button();
            this.btnLoeschen = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // dataGrid1
            // 
            this.dataGrid1.BackColor = System.Drawing.SystemColors.ControlLight;
            this.dataGrid1.BackgroundColor = System.Drawing.SystemColors.ControlLight;
            this.dataGrid1.Font = new System.Drawing.Font("Tahoma", 7F, System.Drawing.FontStyle.Regular);
            this.dataGrid1.GridLineColor = System.Drawing.SystemColors.ControlDark;
            this.dataGrid1.HeaderBackColor = System.Drawing.SystemColors.ControlDark;
            this.dataGrid1.Location = new System.Drawing.Point(0, 0);
            this.dataGrid1.Name = "dataGrid1";
            this.dataGrid1.PreferredRowHeight = 14;
            this.dataGrid1.RowHeadersVisible = false;
            this.dataGrid1.SelectionBackColor = System.Drawing.SystemColors.Control;
            this.dataGrid1.SelectionForeColor = System.Drawing.Color.Red;
            this.dataGrid1.Size = new System.Drawing.Size(240, 239);
            this.dataGrid1.TabIndex = 0;
            // 
            // btnKorr
            // 
            this.btnKorr.Location = new System.Drawing.Point(3, 245);
            this.btnKorr.Name = "btnKorr";
            this.btnKorr.Size = new System.Drawing.Size(81, 22);
            this.btnKorr.TabIndex = 1;
            this.btnKorr.Text = "Korrigieren";
            this.btnKorr.Click += new System.EventHandler(this.btnKorr_Click);
            // 
            // btnLoeschen
            // 
            this.btnLoeschen.Location = new System.Drawing.Point(156, 245);
            this.btnLoeschen.Name = "btnLoeschen";
            this.btnLoeschen.Size = new System.Drawing.Size(81, 22);
            this.btnLoeschen.TabIndex = 2;
            this.btnLoeschen.Text = "Löschen";
            this.btnLoeschen.Click += new System.EventHandler(this.btnLoeschen_Click);
            // 
            // formHistory
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.AutoScroll = true;
            this.ClientSize = new System.Drawing.Size(240, 268);
            this.Controls.Add(this.btnLoeschen);
            this.Controls.Add(this.btnKorr);
            this.Controls.Add(this.dataGrid1);
            this.Menu = this.mainMenu1;
            this.MinimizeBox = false;
            this.Name = "formHistory";
            this.Text = "Ausgabe";
            this.Load += new System.EventHandler(this.formHistory_Load);
            this.ResumeLayout(false);
        }

    }

}
