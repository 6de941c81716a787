/*
 * The update dialog that frmMain.SearchPlugins opens. It drives one clsDownload: Start checks the
 * lengths of school number and password, stores the school number in clsSettings and calls
 * clsDownload.Update, which also resumes after a cancel or a stop. Every event of clsDownload is
 * written into the log; the buttons follow clsDownload.IsDownloading.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
namespace ralriVel
{
    /// <summary>
    /// Dialog zur Aktualisierung der KT-Programme über das Schulportal
    /// </summary>
    public class frmDownload : Form
    {
        private Button btCancel;
        private Button btClose;
        private Button btStart;
        private IContainer components = null;
        /// <summary>
        /// A single instance lives as long as the dialog, so Login, Password and IsDownloading
        /// carry over between clicks of Start and Cancel and into closing.
        /// </summary>
        private clsDownload download = new clsDownload();
        private Label label1;
        private Label label2;
        private Label lblCurrentFile;
        private MaskedTextBox mtbPassword;
        private ProgressBar pbDownload;
        private TextBox tbLog;
        private TextBox tbSchoolNumber;

        public frmDownload()
        {
            InitializeComponent();
            // Every handler is subscribed once here, and each one ends in the log, the file label
            // or the progress bar.
            download.StatusMessage += new clsDownload.DownloadStatusEventHandler(download_StatusMessage);
            download.ErrorMessage += new clsDownload.MessageEventHandler(download_ErrorMessage);
            // Error details use the status handler, so they reach the log without the "FEHLER: "
            // prefix that download_ErrorMessage adds.
            download.ErrorDetailsMessage += new clsDownload.DownloadStatusEventHandler(download_StatusMessage);
            download.CurrentFileChanged += new clsDownload.MessageEventHandler(download_CurrentFileChanged);
            download.ProgressBarChaned += new ProgressChangedEventHandler(download_ProgressBarChaned);
            download.UpdateStarted += new EventHandler(download_UpdateStarted);
            download.UpdateContinued += new EventHandler(download_UpdateContinued);
            download.NothingToUpdate += new EventHandler(download_NothingToUpdate);
            download.UpdateFinished += new EventHandler(download_UpdateFinished);
            // The school number is prefilled from the settings, while the password field always
            // starts empty.
            tbSchoolNumber.Text = clsSettings.SettingsSchoolNumber;
            // Sets the buttons before the dialog is first shown, while no download is running yet.
            CheckGUI();
        }

        /// <summary>
        /// Schreibt eine Zeile in das Protokoll und prüft danach die Schaltflächen.
        /// </summary>
        private void AddLog(string message)
        {
            tbLog.AppendText(message + Environment.NewLine);
            // clsDownload changes IsDownloading after some of its events, so the check runs once
            // the event has been handled.
            if (IsHandleCreated)
            {
                // BeginInvoke throws without a window handle, for example before the form is
                // shown, hence the guard; without a handle the buttons are not refreshed from
                // here.
                BeginInvoke(new MethodInvoker(CheckGUI));
            }
        }

        /// <summary>
        /// Bricht die laufende Aktualisierung ab
        /// </summary>
        private void btCancel_Click(object sender, EventArgs e)
        {
            download.Cancel();
            // The buttons are not set directly here; they follow through the deferred CheckGUI in
            // AddLog.
            AddLog("Die Aktualisierung wurde abgebrochen.");
        }

        private void btClose_Click(object sender, EventArgs e)
        {
            Close();
        }

        /// <summary>
        /// Prüft die Anmeldedaten und startet oder setzt die Aktualisierung fort
        /// </summary>
        private void btStart_Click(object sender, EventArgs e)
        {
            // Both bounds are inclusive, so a length equal to the minimum or the maximum passes.
            if (tbSchoolNumber.Text.Length < clsSettings.constLoginLengthMin || tbSchoolNumber.Text.Length > clsSettings.constLoginLengthMax)
            {
                // The message is built from the same constants as the check, so its text always
                // matches the rule.
                MessageBox.Show("Die Schulnummer muss zwischen " + clsSettings.constLoginLengthMin + " und " + clsSettings.constLoginLengthMax + " Zeichen lang sein.", "KT-Programme aktualisieren");
                return;
            }
            if (mtbPassword.Text.Length < clsSettings.constPasswordLengthMin || mtbPassword.Text.Length > clsSettings.constPasswordLengthMax)
            {
                MessageBox.Show("Das Passwort muss zwischen " + clsSettings.constPasswordLengthMin + " und " + clsSettings.constPasswordLengthMax + " Zeichen lang sein.", "KT-Programme aktualisieren");
                return;
            }
            // The school number is saved before the update starts, so it is kept even if the
            // update fails; the password is never written to the settings.
            clsSettings.SettingsSchoolNumber = tbSchoolNumber.Text;
            // The credentials are handed over again on every click, just before Update, so edits
            // made between runs are used.
            download.Login = tbSchoolNumber.Text;
            download.Password = mtbPassword.Text;
            download.Update();
            // Reads IsDownloading as Update left it, right after the call returns.
            CheckGUI();
        }

        /// <summary>
        /// Aktiviert bzw. deaktiviert die Steuerelemente je nach Zustand des Downloads
        /// </summary>
        private void CheckGUI()
        {
            // Start and both credential fields are always enabled exactly when Cancel is not.
            btStart.Enabled = !download.IsDownloading;
            tbSchoolNumber.Enabled = !download.IsDownloading;
            mtbPassword.Enabled = !download.IsDownloading;
            btCancel.Enabled = download.IsDownloading;
        }

        private void download_CurrentFileChanged(object sender, clsDownload.MessageEventArgs e)
        {
            lblCurrentFile.Text = e.Message;
        }

        private void download_ErrorMessage(object sender, clsDownload.MessageEventArgs e)
        {
            AddLog("FEHLER: " + e.Message);
        }

        private void download_NothingToUpdate(object sender, EventArgs e)
        {
            AddLog("Es sind bereits alle KT-Programme aktualisiert.");
        }

        private void download_ProgressBarChaned(object sender, ProgressChangedEventArgs e)
        {
            // ProgressBar.Value throws outside Minimum..Maximum (0..100, left at default here), so
            // values are clamped; for example 130 becomes 100 and -5 becomes 0.
            pbDownload.Value = Math.Max(0, Math.Min(100, e.ProgressPercentage));
        }

        private void download_StatusMessage(object sender, clsDownload.DownloadStatusEventArgs e)
        {
            AddLog(e.Message);
        }

        private void download_UpdateContinued(object sender, EventArgs e)
        {
            AddLog("Die Aktualisierung wird fortgesetzt.");
        }

        /// <summary>
        /// Merkt sich den Zeitpunkt einer fehlerfreien Aktualisierung
        /// </summary>
        private void download_UpdateFinished(object sender, EventArgs e)
        {
            // Clears the name of the last file once the run ends, whether or not it had errors.
            lblCurrentFile.Text = "";
            if (download.HasErrors)
            {
                AddLog("Die Aktualisierung wurde mit Fehlern beendet.");
                return;
            }
            // The time is written only for a run without errors, in the current culture's default
            // format.
            clsSettings.SettingsLastUpdate = DateTime.Now.ToString();
            AddLog("Die Aktualisierung wurde erfolgreich beendet.");
        }

        private void download_UpdateStarted(object sender, EventArgs e)
        {
            AddLog("Die Aktualisierung wurde gestartet.");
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
        /// Ein laufender Download wird vor dem Schließen abgebrochen
        /// </summary>
        private void frmDownload_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (download.IsDownloading)
            {
                // Closing is not stopped, because e.Cancel is left untouched; the running download
                // is only told to cancel.
                download.Cancel();
            }
        }

        /// <summary>
        /// tbSchoolNumber.MaxLength comes from constLoginLengthMax, so typing cannot exceed it, but
        /// the minimum and the password bounds are checked only in btStart_Click.
        /// </summary>
        private void InitializeComponent()
        {
            this.label1 = new Label();
            this.tbSchoolNumber = new TextBox();
            this.label2 = new Label();
            this.mtbPassword = new MaskedTextBox();
            this.btStart = new Button();
            this.btCancel = new Button();
            this.pbDownload = new ProgressBar();
            this.lblCurrentFile = new Label();
            this.tbLog = new TextBox();
            this.btClose = new Button();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new Point(12, 15);
            this.label1.Name = "label1";
            this.label1.Size = new Size(73, 13);
            this.label1.TabIndex = 0;
            this.label1.Text = "Schulnummer:";
            // 
            // tbSchoolNumber
            // 
            this.tbSchoolNumber.Location = new Point(110, 12);
            this.tbSchoolNumber.MaxLength = clsSettings.constLoginLengthMax;
            this.tbSchoolNumber.Name = "tbSchoolNumber";
            this.tbSchoolNumber.Size = new Size(120, 20);
            this.tbSchoolNumber.TabIndex = 1;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new Point(12, 41);
            this.label2.Name = "label2";
            this.label2.Size = new Size(53, 13);
            this.label2.TabIndex = 2;
            this.label2.Text = "Passwort:";
            // 
            // mtbPassword
            // 
            this.mtbPassword.Location = new Point(110, 38);
            this.mtbPassword.Name = "mtbPassword";
            this.mtbPassword.PasswordChar = '*';
            this.mtbPassword.Size = new Size(120, 20);
            this.mtbPassword.TabIndex = 3;
            // 
            // btStart
            // 
            this.btStart.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.btStart.Location = new Point(282, 10);
            this.btStart.Name = "btStart";
            this.btStart.Size = new Size(150, 23);
            this.btStart.TabIndex = 4;
            this.btStart.Text = "Aktualisierung starten";
            this.btStart.UseVisualStyleBackColor = true;
            this.btStart.Click += new EventHandler(this.btStart_Click);
            // 
            // btCancel
            // 
            this.btCancel.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.btCancel.Location = new Point(282, 36);
            this.btCancel.Name = "btCancel";
            this.btCancel.Size = new Size(150, 23);
            this.btCancel.TabIndex = 5;
            this.btCancel.Text = "Abbrechen";
            this.btCancel.UseVisualStyleBackColor = true;
            this.btCancel.Click += new EventHandler(this.btCancel_Click);
            // 
            // pbDownload
            // 
            this.pbDownload.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.pbDownload.Location = new Point(12, 68);
            this.pbDownload.Name = "pbDownload";
            this.pbDownload.Size = new Size(420, 18);
            this.pbDownload.TabIndex = 6;
            // 
            // lblCurrentFile
            // 
            this.lblCurrentFile.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.lblCurrentFile.Location = new Point(12, 90);
            this.lblCurrentFile.Name = "lblCurrentFile";
            this.lblCurrentFile.Size = new Size(420, 16);
            this.lblCurrentFile.TabIndex = 7;
            // 
            // tbLog
            // 
            this.tbLog.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.tbLog.Location = new Point(12, 110);
            this.tbLog.Multiline = true;
            this.tbLog.Name = "tbLog";
            this.tbLog.ReadOnly = true;
            this.tbLog.ScrollBars = ScrollBars.Both;
            this.tbLog.Size = new Size(420, 190);
            this.tbLog.TabIndex = 8;
            this.tbLog.WordWrap = false;
            // 
            // btClose
            // 
            this.btClose.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.btClose.Location = new Point(343, 310);
            this.btClose.Name = "btClose";
            this.btClose.Size = new Size(89, 30);
            this.btClose.TabIndex = 9;
            this.btClose.Text = "Schließen";
            this.btClose.UseVisualStyleBackColor = true;
            this.btClose.Click += new EventHandler(this.btClose_Click);
            // 
            // frmDownload
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(444, 352);
            this.Controls.Add(this.btClose);
            this.Controls.Add(this.tbLog);
            this.Controls.Add(this.lblCurrentFile);
            this.Controls.Add(this.pbDownload);
            this.Controls.Add(this.btCancel);
            this.Controls.Add(this.btStart);
            this.Controls.Add(this.mtbPassword);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.tbSchoolNumber);
            this.Controls.Add(this.label1);
            this.MinimumSize = new Size(460, 390);
            this.Name = "frmDownload";
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "KT-Programme aktualisieren";
            this.FormClosing += new FormClosingEventHandler(this.frmDownload_FormClosing);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
