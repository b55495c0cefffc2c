/*
 * Lets the user pick one article from the shared article table of formMaster and hands its number
 * back through the public field iArtikelNr. The constructor binds the grid to
 * formMaster.tblArtikel, Load puts a style over the table's first three columns, and every cell
 * change highlights the whole row. Übernehmen reads the first column of the current row into
 * iArtikelNr and closes, while Abbrechen closes without setting it, so the caller reads the field
 * after the dialog has closed.
 */
using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;

namespace MobileInventurTastaturScanner
{
    public class formArtikel : System.Windows.Forms.Form
    {
        private MainMenu mainMenu1;
        private DataGrid dataGridArtikel;
        private Button btnUebernehmen;
        private Button btnAbbrechen;

        /// <summary>
        /// Stays 0 from the constructor unless Übernehmen manages to convert the first cell of the
        /// current row.
        /// </summary>
        public int iArtikelNr;

        protected override void Dispose(bool disposing) {
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent() {
            this.mainMenu1 = new System.Windows.Forms.MainMenu();
            this.dataGridArtikel = new System.Windows.Forms.DataGrid();
            this.btnUebernehmen = new System.Windows.Forms.Button();
            this.btnAbbrechen = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // dataGridArtikel
            // 
            this.dataGridArtikel.BackColor = System.Drawing.SystemColors.ControlLight;
            this.dataGridArtikel.BackgroundColor = System.Drawing.SystemColors.ControlLight;
            this.dataGridArtikel.Font = new System.Drawing.Font("Tahoma", 7F, System.Drawing.FontStyle.Regular);
            this.dataGridArtikel.GridLineColor = System.Drawing.SystemColors.ControlDark;
            this.dataGridArtikel.HeaderBackColor = System.Drawing.SystemColors.ControlDark;
            this.dataGridArtikel.Location = new System.Drawing.Point(0, 0);
            this.dataGridArtikel.Name = "dataGridArtikel";
            this.dataGridArtikel.PreferredRowHeight = 14;
            this.dataGridArtikel.RowHeadersVisible = false;
            this.dataGridArtikel.SelectionBackColor = System.Drawing.SystemColors.Control;
            this.dataGridArtikel.SelectionForeColor = System.Drawing.Color.Red;
            this.dataGridArtikel.Size = new System.Drawing.Size(240, 239);
            this.dataGridArtikel.TabIndex = 1;
            this.dataGridArtikel.CurrentCellChanged += new System.EventHandler(this.dataGridArtikel_CurrentCellChanged);
            // 
            // btnUebernehmen
            // 
            this.btnUebernehmen.Location = new System.Drawing.Point(3, 245);
            this.btnUebernehmen.Name = "btnUebernehmen";
            this.btnUebernehmen.Size = new System.Drawing.Size(89, 22);
            this.btnUebernehmen.TabIndex = 2;
            this.btnUebernehmen.Text = "Übernehmen";
            this.btnUebernehmen.Click += new System.EventHandler(this.btnUebernehmen_Click);
            // 
            // btnAbbrechen
            // 
            this.btnAbbrechen.Location = new System.Drawing.Point(148, 245);
            this.btnAbbrechen.Name = "btnAbbrechen";
            this.btnAbbrechen.Size = new System.Drawing.Size(89, 22);
            this.btnAbbrechen.TabIndex = 3;
            this.btnAbbrechen.Text = "Abbrechen";
            this.btnAbbrechen.Click += new System.EventHandler(this.btnAbbrechen_Click);
            // 
            // formArtikel
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.AutoScroll = true;
            this.ClientSize = new System.Drawing.Size(240, 268);
            this.Controls.Add(this.btnAbbrechen);
            this.Controls.Add(this.btnUebernehmen);
            this.Controls.Add(this.dataGridArtikel);
            this.Menu = this.mainMenu1;
            this.Name = "formArtikel";
            this.Text = "formArtikel";
            this.Load += new System.EventHandler(this.formArtikel_Load);
            this.ResumeLayout(false);
        }

        private System.ComponentModel.IContainer components = null;
        #region Sonstiges
        public formArtikel() {
            InitializeComponent();
            
            this.dataGridArtikel.DataSource = formMaster.tblArtikel;
            iArtikelNr = 0;
        }

        private void formArtikel_Load(object sender, EventArgs e) {
            // DataGrid bauen
            DataGridTableStyle dataGridTableStyle1 = new DataGridTableStyle();
            // The grid uses this style only if the bound table's TableName is "Artikel"; otherwise
            // it falls back to its default columns.
            dataGridTableStyle1.MappingName = "Artikel";

            // At the designed width of 240 this leaves 230 pixels, and the shares 0.21, 0.56 and
            // 0.18 floor to 48, 128 and 41 pixels.
            int iTableWidth = dataGridArtikel.Width - 10;

            // ArtikelNr
            DataGridTextBoxColumn ArtikelNrColumn = new DataGridTextBoxColumn();
            ArtikelNrColumn.Width = (int)(Math.Floor(iTableWidth * 0.21));
            // Columns are taken by position, so the table's first three columns decide what is
            // shown, and each header is just the column name.
            ArtikelNrColumn.MappingName = formMaster.tblArtikel.Columns[0].ColumnName;
            ArtikelNrColumn.HeaderText = ArtikelNrColumn.MappingName;

            // Bez
            DataGridTextBoxColumn BezColumn = new DataGridTextBoxColumn();
            BezColumn.Width = (int)(Math.Floor(iTableWidth * 0.56));
            BezColumn.MappingName = formMaster.tblArtikel.Columns[1].ColumnName;
            BezColumn.HeaderText = BezColumn.MappingName;

            // Karte
            DataGridTextBoxColumn KarteColumn = new DataGridTextBoxColumn();
            KarteColumn.Width = (int)(Math.Floor(iTableWidth * 0.18));
            KarteColumn.MappingName = formMaster.tblArtikel.Columns[2].ColumnName;
            KarteColumn.HeaderText = KarteColumn.MappingName;

            dataGridTableStyle1.GridColumnStyles.Add(ArtikelNrColumn);
            dataGridTableStyle1.GridColumnStyles.Add(BezColumn);
            dataGridTableStyle1.GridColumnStyles.Add(KarteColumn);

            dataGridArtikel.TableStyles.Clear();
            dataGridArtikel.TableStyles.Add(dataGridTableStyle1);

            // If highlighting the first row fails, for example because there are no rows, the
            // error is swallowed so the form still opens.
            try {
                dataGridArtikel.Select(dataGridArtikel.CurrentCell.RowNumber);
            }
            catch { }
        }

        private void dataGridArtikel_CurrentCellChanged(object sender, EventArgs e) {
            dataGridArtikel.Select(dataGridArtikel.CurrentCell.RowNumber);
        }

        private void btnUebernehmen_Click(object sender, EventArgs e) {
            try {
                // If the cell can't be read or converted, the catch asks for a row and keeps the
                // form open with iArtikelNr unchanged.
                iArtikelNr = Convert.ToInt32(dataGridArtikel[dataGridArtikel.CurrentCell.RowNumber, 0]);
            }
            catch {
                MessageBox.Show("Bitte Zeile auswählen");
                return;
            }
            Close();
        }

        private void btnAbbrechen_Click(object sender, EventArgs e) {
            Close();
        }
        #endregion
    }
}
