/*
 * Imports an update archive (an already decrypted package, *.ktc) into the data folder, the same
 * target the update list package of clsDownload is unpacked into. frmMain reloads its lists only
 * when HasErrors is false, which is the case once an archive has been unpacked.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
namespace ralriVel
{
    /// <summary>
    /// Dialog zum Import von KT-Programmen aus einem Updatearchiv
    /// </summary>
    public class frmImport : Form
    {
        private Button btCancel;
        private Button btImport;
        private Button btSearch;
        private IContainer components = null;
        /// <summary>
        /// Starts true and turns false only after a successful unpack, so Cancel or closing the
        /// window reports that nothing was imported.
        /// </summary>
        private bool hasErrors = true;
        private Label label1;
        private OpenFileDialog ofdArchive;
        private TextBox tbFile;

        public frmImport()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Gibt an, ob kein Updatearchiv importiert wurde.
        /// </summary>
        public bool HasErrors
        {
            get
            {
                return hasErrors;
            }
        }

        /// <summary>
        /// Schließt den Dialog ohne Import
        /// </summary>
        private void btCancel_Click(object sender, EventArgs e)
        {
            Close();
        }

        /// <summary>
        /// Entpackt das ausgewählte Updatearchiv in das Datenverzeichnis
        /// </summary>
        private void btImport_Click(object sender, EventArgs e)
        {
            // Reset at the start of each attempt, so the flag is false only when the current
            // attempt has succeeded.
            hasErrors = true;
            // A count of zero covers both an unreadable file and an empty archive, and the method
            // stops before anything is written.
            if (clsExecute.CountNumberOfFilesInZipArchive(tbFile.Text) == 0)
            {
                MessageBox.Show("Die Datei ist kein gültiges Updatearchiv oder enthält keine Dateien.", "KT-Programme importieren");
                return;
            }
            // The target is the data folder with a trailing backslash appended.
            if (!clsExecute.UncompressZipArchive(tbFile.Text, clsSettings.ApplicationDataFolder + "\\"))
            {
                // The error text comes from static fields of clsExecute and is shown once.
                MessageBox.Show(clsExecute.ErrorMessage + Environment.NewLine + clsExecute.ErrorDescription, "KT-Programme importieren");
                // Resets the static error state to false and empty strings; the dialog then stays
                // open for another try.
                clsExecute.HasErrors = false;
                clsExecute.ErrorMessage = "";
                clsExecute.ErrorDescription = "";
                return;
            }
            hasErrors = false;
            // Closes only after success, so a failed attempt keeps the chosen file in the box.
            Close();
        }

        /// <summary>
        /// Wählt ein Updatearchiv aus
        /// </summary>
        private void btSearch_Click(object sender, EventArgs e)
        {
            // Browsing starts in the download folder each time the button is pressed.
            ofdArchive.InitialDirectory = clsSettings.GetSettingFolderDataDownload;
            if (ofdArchive.ShowDialog() == DialogResult.OK)
            {
                tbFile.Text = ofdArchive.FileName;
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// The dialog's file filter is built from constFileExtentionCompressedNotEncrypted, so only
        /// files with that extension are offered.
        /// </summary>
        private void InitializeComponent()
        {
            this.label1 = new Label();
            this.tbFile = new TextBox();
            this.btSearch = new Button();
            this.btImport = new Button();
            this.btCancel = new Button();
            this.ofdArchive = new OpenFileDialog();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.Location = new Point(12, 9);
            this.label1.Name = "label1";
            this.label1.Size = new Size(418, 30);
            this.label1.TabIndex = 0;
            this.label1.Text = "Bitte wählen Sie ein Updatearchiv aus und drücken Sie die Schaltfläche 'Importieren'.";
            // 
            // tbFile
            // 
            this.tbFile.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.tbFile.Location = new Point(12, 44);
            this.tbFile.Name = "tbFile";
            this.tbFile.Size = new Size(322, 20);
            this.tbFile.TabIndex = 1;
            // 
            // btSearch
            // 
            this.btSearch.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.btSearch.Location = new Point(340, 42);
            this.btSearch.Name = "btSearch";
            this.btSearch.Size = new Size(90, 23);
            this.btSearch.TabIndex = 2;
            this.btSearch.Text = "Durchsuchen...";
            this.btSearch.UseVisualStyleBackColor = true;
            this.btSearch.Click += new EventHandler(this.btSearch_Click);
            // 
            // btImport
            // 
            this.btImport.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.btImport.Location = new Point(246, 84);
            this.btImport.Name = "btImport";
            this.btImport.Size = new Size(89, 30);
            this.btImport.TabIndex = 3;
            this.btImport.Text = "Importieren";
            this.btImport.UseVisualStyleBackColor = true;
            this.btImport.Click += new EventHandler(this.btImport_Click);
            // 
            // btCancel
            // 
            this.btCancel.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.btCancel.Location = new Point(341, 84);
            this.btCancel.Name = "btCancel";
            this.btCancel.Size = new Size(89, 30);
            this.btCancel.TabIndex = 4;
            this.btCancel.Text = "Abbrechen";
            this.btCancel.UseVisualStyleBackColor = true;
            this.btCancel.Click += new EventHandler(this.btCancel_Click);
            // 
            // ofdArchive
            // 
            this.ofdArchive.Filter = "Updatearchiv (*" + clsSettings.constFileExtentionCompressedNotEncrypted + ")|*" + clsSettings.constFileExtentionCompressedNotEncrypted;
            this.ofdArchive.Title = "Updatearchiv auswählen";
            // 
            // frmImport
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(442, 126);
            this.Controls.Add(this.btCancel);
            this.Controls.Add(this.btImport);
            this.Controls.Add(this.btSearch);
            this.Controls.Add(this.tbFile);
            this.Controls.Add(this.label1);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmImport";
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "KT-Programme aus 'Updatearchiv' importieren";
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
