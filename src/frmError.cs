/*
 * Shows an error that clsExecute recorded: the message and its details. frmMain.ShowError opens it
 * modally and reads TryToIgnore afterwards: true only when the user chose to ignore the error, so
 * any other way of closing the dialog ends the program.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
namespace ralriVel
{
    /// <summary>
    /// Dialog zur Anzeige eines Fehlers
    /// </summary>
    public class frmError : Form
    {
        private Button btExit;
        private Button btIgnore;
        private IContainer components = null;
        private GroupBox groupBox1;
        private Label lblMessage;
        private TextBox tbDescription;
        /// <summary>
        /// Starts false, so closing the window by its title bar reads as a request to end the
        /// program.
        /// </summary>
        private bool tryToIgnore = false;

        /// <summary>
        /// Erstellt den Dialog mit Fehlermeldung und Details.
        /// </summary>
        /// <param name="message">Fehlermeldung.</param>
        /// <param name="description">Details zum Fehler.</param>
        /// <param name="allowIgnore">Darf der Fehler ignoriert werden?</param>
        public frmError(string message, string description, bool allowIgnore)
        {
            InitializeComponent();
            lblMessage.Text = message;
            tbDescription.Text = description;
            // Without allowIgnore, the only ways out are the exit button and the title bar, and
            // both leave TryToIgnore false.
            btIgnore.Enabled = allowIgnore;
        }

        /// <summary>
        /// Gibt an, ob der Benutzer den Fehler ignorieren und fortfahren möchte.
        /// </summary>
        public bool TryToIgnore
        {
            get
            {
                return tryToIgnore;
            }
        }

        /// <summary>
        /// Schließt den Dialog, das Programm wird beendet
        /// </summary>
        private void btExit_Click(object sender, EventArgs e)
        {
            // Set explicitly so that the value read after ShowDialog is false whenever this button
            // closed the dialog.
            tryToIgnore = false;
            Close();
        }

        /// <summary>
        /// Schließt den Dialog, das Programm wird fortgesetzt
        /// </summary>
        private void btIgnore_Click(object sender, EventArgs e)
        {
            // The only place that sets the flag to true, so only this button lets the caller
            // continue.
            tryToIgnore = true;
            Close();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.lblMessage = new Label();
            this.groupBox1 = new GroupBox();
            this.tbDescription = new TextBox();
            this.btIgnore = new Button();
            this.btExit = new Button();
            this.groupBox1.SuspendLayout();
            this.SuspendLayout();
            // 
            // lblMessage
            // 
            this.lblMessage.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.lblMessage.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Bold);
            this.lblMessage.Location = new Point(12, 9);
            this.lblMessage.Name = "lblMessage";
            this.lblMessage.Size = new Size(418, 45);
            this.lblMessage.TabIndex = 0;
            // 
            // groupBox1
            // 
            this.groupBox1.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.groupBox1.Controls.Add(this.tbDescription);
            this.groupBox1.Location = new Point(12, 57);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new Size(418, 130);
            this.groupBox1.TabIndex = 1;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Details";
            // 
            // tbDescription
            // 
            this.tbDescription.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.tbDescription.Location = new Point(7, 19);
            this.tbDescription.Multiline = true;
            this.tbDescription.Name = "tbDescription";
            this.tbDescription.ReadOnly = true;
            this.tbDescription.ScrollBars = ScrollBars.Both;
            this.tbDescription.Size = new Size(404, 104);
            this.tbDescription.TabIndex = 0;
            // 
            // btIgnore
            // 
            this.btIgnore.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.btIgnore.Location = new Point(192, 197);
            this.btIgnore.Name = "btIgnore";
            this.btIgnore.Size = new Size(119, 30);
            this.btIgnore.TabIndex = 2;
            this.btIgnore.Text = "Ignorieren";
            this.btIgnore.UseVisualStyleBackColor = true;
            this.btIgnore.Click += new EventHandler(this.btIgnore_Click);
            // 
            // btExit
            // 
            this.btExit.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.btExit.Location = new Point(317, 197);
            this.btExit.Name = "btExit";
            this.btExit.Size = new Size(113, 30);
            this.btExit.TabIndex = 3;
            this.btExit.Text = "Programm beenden";
            this.btExit.UseVisualStyleBackColor = true;
            this.btExit.Click += new EventHandler(this.btExit_Click);
            // 
            // frmError
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(442, 239);
            this.Controls.Add(this.btExit);
            this.Controls.Add(this.btIgnore);
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.lblMessage);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmError";
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "Fehler";
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.ResumeLayout(false);
        }
    }
}
