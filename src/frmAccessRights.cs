/*
 * Shows the access rights of the data folder and of every folder below it, one AccessLight a
 * folder. CheckAccessRights.manualCheckFolder writes, reads and deletes a test file; a folder
 * whose subfolders cannot be listed is shown as unknown.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
namespace ralriVel
{
    /// <summary>
    /// Dialog zur Anzeige der Benutzerrechte im Datenverzeichnis
    /// </summary>
    public class frmAccessRights : Form
    {
        private Button btCheck;
        private Button btClose;
        private ColumnHeader chFolder;
        private ColumnHeader chReason;
        private IContainer components = null;
        /// <summary>
        /// Root of every check; it is set once in the constructor, and each run of ShowAccessLights
        /// walks from here downward.
        /// </summary>
        private string folder;
        private ImageList ilLights;
        private Label label1;
        private ListView lvFolders;

        /// <summary>
        /// Erstellt den Dialog für einen Ordner.
        /// </summary>
        /// <param name="folder">Ordner, dessen Benutzerrechte geprüft werden.</param>
        public frmAccessRights(string folder)
        {
            InitializeComponent();
            this.folder = folder;
            // Images are added in this order, so index 0 is green, 1 is red and 2 is gray; the
            // index chosen in ShowAccessLights depends on this order.
            ilLights.Images.Add(CreateLight(Color.Green));
            ilLights.Images.Add(CreateLight(Color.Red));
            ilLights.Images.Add(CreateLight(Color.Gray));
            // The first check runs inside the constructor, so the list is already filled when the
            // dialog appears; btCheck repeats the same walk.
            ShowAccessLights();
        }

        private void btCheck_Click(object sender, EventArgs e)
        {
            ShowAccessLights();
        }

        private void btClose_Click(object sender, EventArgs e)
        {
            Close();
        }

        /// <summary>
        /// Prüft einen Ordner und alle Ordner darunter.
        /// </summary>
        private static void CheckFolder(string path, List<AccessLight> lights)
        {
            AccessLight light = new AccessLight();
            light.path = path;
            // The entry is added before its subfolders are visited, so the list is in pre-order
            // and each folder comes before everything below it.
            lights.Add(light);
            string[] directories;
            try
            {
                directories = Directory.GetDirectories(path);
            }
            catch (Exception err)
            {
                // When the subfolders cannot be listed, the folder gets no test and its subtree is
                // not walked, so the whole branch shows as this one gray row.
                light.Unknown = true;
                light.Reason = "Die Rechte konnten nicht geprüft werden.";
                light.Details = err.Message;
                return;
            }
            // The test runs only after listing has succeeded, and its single result sets both the
            // read and the write flags.
            bool success = CheckAccessRights.manualCheckFolder(path);
            light.allowRead = light.allowWrite = success;
            light.denyRead = light.denyWrite = !success;
            light.Reason = success ? "Lese- und Schreibrechte vorhanden." : "Lese- oder Schreibrechte fehlen.";
            light.Details = path;
            foreach (string directory in directories)
            {
                // Recursion depth follows folder depth, and every level appends to the same list.
                CheckFolder(directory, lights);
            }
        }

        /// <summary>
        /// Zeichnet ein Lämpchen in der angegebenen Farbe.
        /// </summary>
        private static Bitmap CreateLight(Color color)
        {
            Bitmap light = new Bitmap(16, 16);
            using (Graphics g = Graphics.FromImage(light))
            using (Brush brush = new SolidBrush(color))
            {
                // A 12-pixel circle at offset 2 leaves a 2-pixel margin inside the 16×16 image
                // size that ilLights is set to.
                g.FillEllipse(brush, 2, 2, 12, 12);
            }
            return light;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                // ilLights was created with this container, so it is disposed here as well.
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Prüft die Rechte und füllt die Liste mit einer Zeile je Ordner.
        /// </summary>
        private void ShowAccessLights()
        {
            List<AccessLight> lights = new List<AccessLight>();
            CheckFolder(folder, lights);
            // Old rows are cleared only after the whole walk has finished, and that walk runs on
            // the UI thread.
            lvFolders.Items.Clear();
            foreach (AccessLight light in lights)
            {
                // Unknown gives index 2 (gray); otherwise allowWrite picks 0 (green) or 1 (red).
                // For example, a folder whose test fails gets allowWrite false and shows red.
                ListViewItem item = new ListViewItem(light.path, light.Unknown ? 2 : (light.allowWrite ? 0 : 1));
                item.SubItems.Add(light.Reason);
                // Details holds the folder path after a test, or the exception message when
                // listing failed.
                item.ToolTipText = light.Details;
                lvFolders.Items.Add(item);
            }
        }

        private void InitializeComponent()
        {
            this.components = new Container();
            this.label1 = new Label();
            this.lvFolders = new ListView();
            this.chFolder = new ColumnHeader();
            this.chReason = new ColumnHeader();
            this.ilLights = new ImageList(this.components);
            this.btCheck = new Button();
            this.btClose = new Button();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.Location = new Point(12, 9);
            this.label1.Name = "label1";
            this.label1.Size = new Size(518, 30);
            this.label1.TabIndex = 0;
            this.label1.Text = "In allen Ordnern der Anwendungsdaten werden Lese- und Schreibrechte benötigt. Grün: Rechte vorhanden, Rot: Rechte fehlen, Grau: unbekannt.";
            // 
            // lvFolders
            // 
            this.lvFolders.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.lvFolders.Columns.AddRange(new ColumnHeader[] { this.chFolder, this.chReason });
            this.lvFolders.FullRowSelect = true;
            this.lvFolders.Location = new Point(12, 42);
            this.lvFolders.Name = "lvFolders";
            this.lvFolders.ShowItemToolTips = true;
            this.lvFolders.Size = new Size(518, 220);
            this.lvFolders.SmallImageList = this.ilLights;
            this.lvFolders.TabIndex = 1;
            this.lvFolders.View = View.Details;
            // 
            // chFolder
            // 
            this.chFolder.Text = "Ordner";
            this.chFolder.Width = 300;
            // 
            // chReason
            // 
            this.chReason.Text = "Ergebnis";
            this.chReason.Width = 210;
            // 
            // ilLights
            // 
            this.ilLights.ColorDepth = ColorDepth.Depth24Bit;
            this.ilLights.ImageSize = new Size(16, 16);
            // 
            // btCheck
            // 
            this.btCheck.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.btCheck.Location = new Point(321, 272);
            this.btCheck.Name = "btCheck";
            this.btCheck.Size = new Size(114, 30);
            this.btCheck.TabIndex = 2;
            this.btCheck.Text = "Erneut prüfen";
            this.btCheck.UseVisualStyleBackColor = true;
            this.btCheck.Click += new EventHandler(this.btCheck_Click);
            // 
            // btClose
            // 
            this.btClose.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.btClose.Location = new Point(441, 272);
            this.btClose.Name = "btClose";
            this.btClose.Size = new Size(89, 30);
            this.btClose.TabIndex = 3;
            this.btClose.Text = "Schließen";
            this.btClose.UseVisualStyleBackColor = true;
            this.btClose.Click += new EventHandler(this.btClose_Click);
            // 
            // frmAccessRights
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(542, 314);
            this.Controls.Add(this.btClose);
            this.Controls.Add(this.btCheck);
            this.Controls.Add(this.lvFolders);
            this.Controls.Add(this.label1);
            this.MinimumSize = new Size(450, 250);
            this.Name = "frmAccessRights";
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "Einstellungen zu den Benutzerrechten";
            this.ResumeLayout(false);
        }
    }
}
