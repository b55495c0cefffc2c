using System.Windows.Forms;
using System.ComponentModel;
using System.Drawing;

namespace MobileInventurTastaturScanner
{
    public partial class formMaster
    {
        /// <summary> 
        /// Erforderliche Designervariable.
        /// </summary>
        private IContainer components = null;

        /// <summary> 
        /// Verwendete Ressourcen bereinigen.
        /// </summary>
        /// <param name="disposing">True, wenn verwaltete Ressourcen gelöscht werden sollen; andernfalls False.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Vom Windows Form-Designer generierter Code

        /// <summary>
        /// Erforderliche Methode für die Designerunterstützung.
        /// Der Inhalt der Methode darf nicht mit dem Code-Editor geändert werden.
        /// </summary>
        private void InitializeComponent()
        {
            this.mainMenu1 = new System.Windows.Forms.MainMenu();
            comboBoxLager = new System.Windows.Forms.ComboBox();
            this.label1 = new System.Windows.Forms.Label();
            this.btnOK = new System.Windows.Forms.Button();
            this.btnBeenden = new System.Windows.Forms.Button();
            this.btnHistory = new System.Windows.Forms.Button();
            this.lblInitialize = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.rbSortNr = new System.Windows.Forms.RadioButton();
            this.rbSortKarte = new System.Windows.Forms.RadioButton();
            this.progressBar1 = new System.Windows.Forms.ProgressBar();
            this.SuspendLayout();
            // 
            // comboBoxLager
            // 
            comboBoxLager.Location = new System.Drawing.Point(27, 29);
            comboBoxLager.Name = "comboBoxLager";
            comboBoxLager.Size = new System.Drawing.Size(190, 22);
            comboBoxLager.TabIndex = 0;
            // 
            // label1
            // 
            this.label1.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold);
            this.label1.Location = new System.Drawing.Point(27, 12);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(185, 20);
            this.label1.Text = "Inventureingabe Lager:";
            // 
            // btnOK
            // 
            this.btnOK.Enabled = false;
            this.btnOK.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Bold);
            this.btnOK.Location = new System.Drawing.Point(27, 57);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(190, 30);
            this.btnOK.TabIndex = 2;
            this.btnOK.Text = "OK";
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            // 
            // btnBeenden
            // 
            this.btnBeenden.Location = new System.Drawing.Point(27, 221);
            this.btnBeenden.Name = "btnBeenden";
            this.btnBeenden.Size = new System.Drawing.Size(190, 30);
            this.btnBeenden.TabIndex = 3;
            this.btnBeenden.Text = "Beenden";
            this.btnBeenden.Click += new System.EventHandler(this.btnBeenden_Click);
            // 
            // btnHistory
            // 
            this.btnHistory.Enabled = false;
            this.btnHistory.Location = new System.Drawing.Point(27, 159);
            this.btnHistory.Name = "btnHistory";
            this.btnHistory.Size = new System.Drawing.Size(190, 30);
            this.btnHistory.TabIndex = 5;
            this.btnHistory.Text = "History / Korrektur";
            this.btnHistory.Click += new System.EventHandler(this.btnHistory_Click);
            // 
            // lblInitialize
            // 
            this.lblInitialize.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold);
            this.lblInitialize.ForeColor = System.Drawing.Color.Red;
            this.lblInitialize.Location = new System.Drawing.Point(27, 198);
            this.lblInitialize.Name = "lblInitialize";
            this.lblInitialize.Size = new System.Drawing.Size(190, 20);
            this.lblInitialize.Text = "lblInitialize";
            // 
            // label2
            // 
            this.label2.Location = new System.Drawing.Point(27, 90);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(190, 20);
            this.label2.Text = "Sortierung bei Blättern:";
            // 
            // rbSortNr
            // 
            this.rbSortNr.Checked = true;
            this.rbSortNr.Location = new System.Drawing.Point(27, 108);
            this.rbSortNr.Name = "rbSortNr";
            this.rbSortNr.Size = new System.Drawing.Size(45, 20);
            this.rbSortNr.TabIndex = 8;
            this.rbSortNr.Text = "Nr";
            // 
            // rbSortKarte
            // 
            this.rbSortKarte.Location = new System.Drawing.Point(78, 108);
            this.rbSortKarte.Name = "rbSortKarte";
            this.rbSortKarte.Size = new System.Drawing.Size(137, 20);
            this.rbSortKarte.TabIndex = 9;
            this.rbSortKarte.TabStop = false;
            this.rbSortKarte.Text = "Kartenzuordnung";
            // 
            // progressBar1
            // 
            this.progressBar1.Location = new System.Drawing.Point(132, 198);
            this.progressBar1.Name = "progressBar1";
            this.progressBar1.Size = new System.Drawing.Size(85, 12);
            this.progressBar1.Visible = false;
            // 
            // formMaster
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.AutoScroll = true;
            this.ClientSize = new System.Drawing.Size(240, 268);
            this.Controls.Add(this.progressBar1);
            this.Controls.Add(this.rbSortKarte);
            this.Controls.Add(this.rbSortNr);
            this.Controls.Add(this.label2);
            this.Controls.Add(comboBoxLager);
            this.Controls.Add(this.lblInitialize);
            this.Controls.Add(this.btnHistory);
            this.Controls.Add(this.btnBeenden);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.label1);
            this.Menu = this.mainMenu1;
            this.MinimizeBox = false;
            this.Name = "formMaster";
            this.Text = "X3000 Mobile Inventur";
            this.Load += new System.EventHandler(this.formMaster_Load);
            this.Closing += new System.ComponentModel.CancelEventHandler(this.formMaster_Closing);
            this.Shown += new System.EventHandler(this.formMaster_Shown);
            this.ResumeLayout(false);
        }

        #endregion

        private MainMenu mainMenu1;
        private Label label1;       
        public static ComboBox comboBoxLager;
        private Button btnOK;
        private Button btnBeenden;
        private Button btnHistory;
        private Label lblInitialize;
        private Label label2;
        private RadioButton rbSortNr;
        private RadioButton rbSortKarte;
        private ProgressBar progressBar1;

    }
}
