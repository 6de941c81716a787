namespace ralriVel
{
    partial class frmMain
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private global::System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Method required for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            global::System.ComponentModel.ComponentResourceManager resources = new global::System.ComponentModel.ComponentResourceManager(typeof(frmMain));
            this.btSeachPlugins = new global::System.Windows.Forms.Button();
            this.btRunPlugin = new global::System.Windows.Forms.Button();
            this.lbPlugins = new global::System.Windows.Forms.ListBox();
            this.splMain = new global::System.Windows.Forms.SplitContainer();
            this.tableLayoutPanel1 = new global::System.Windows.Forms.TableLayoutPanel();
            this.lblPluginHeadline = new global::System.Windows.Forms.Label();
            this.label1 = new global::System.Windows.Forms.Label();
            this.tableLayoutPanel2 = new global::System.Windows.Forms.TableLayoutPanel();
            this.wbMain = new global::System.Windows.Forms.WebBrowser();
            this.btClose = new global::System.Windows.Forms.Button();
            this.mmMain = new global::System.Windows.Forms.MenuStrip();
            this.mmiFile = new global::System.Windows.Forms.ToolStripMenuItem();
            this.miFileInternetOptions = new global::System.Windows.Forms.ToolStripMenuItem();
            this.miFileUserRights = new global::System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem1 = new global::System.Windows.Forms.ToolStripSeparator();
            this.mmiFileShowFolder_SchoolData = new global::System.Windows.Forms.ToolStripMenuItem();
            this.mmiFileShowFolder_Upload = new global::System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem4 = new global::System.Windows.Forms.ToolStripSeparator();
            this.mmiFileExit = new global::System.Windows.Forms.ToolStripMenuItem();
            this.mmiUpdate = new global::System.Windows.Forms.ToolStripMenuItem();
            this.mmiUpdateOpenForm = new global::System.Windows.Forms.ToolStripMenuItem();
            this.mmiUpdateShowOld = new global::System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem2 = new global::System.Windows.Forms.ToolStripSeparator();
            this.mmiUpdateFromFile = new global::System.Windows.Forms.ToolStripMenuItem();
            this.mmiHelp = new global::System.Windows.Forms.ToolStripMenuItem();
            this.mmiHelpShow = new global::System.Windows.Forms.ToolStripMenuItem();
            this.mmiHelSupport = new global::System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem5 = new global::System.Windows.Forms.ToolStripSeparator();
            this.mmiHelpAbout = new global::System.Windows.Forms.ToolStripMenuItem();
            this.ssMain = new global::System.Windows.Forms.StatusStrip();
            this.tslbl_Update = new global::System.Windows.Forms.ToolStripStatusLabel();
            this.lblVersion = new global::System.Windows.Forms.ToolStripStatusLabel();
            this.panel5 = new global::System.Windows.Forms.Panel();
            this.pnlMain = new global::System.Windows.Forms.Panel();
            this.panel6 = new global::System.Windows.Forms.Panel();
            this.panel9 = new global::System.Windows.Forms.Panel();
            this.panel8 = new global::System.Windows.Forms.Panel();
            this.panel7 = new global::System.Windows.Forms.Panel();
            this.hpMain = new global::System.Windows.Forms.HelpProvider();
            this.splMain.Panel1.SuspendLayout();
            this.splMain.Panel2.SuspendLayout();
            this.splMain.SuspendLayout();
            this.tableLayoutPanel1.SuspendLayout();
            this.tableLayoutPanel2.SuspendLayout();
            this.mmMain.SuspendLayout();
            this.panel5.SuspendLayout();
            this.pnlMain.SuspendLayout();
            this.panel6.SuspendLayout();
            this.panel8.SuspendLayout();
            this.SuspendLayout();
            // 
            // btSeachPlugins
            // 
            this.btSeachPlugins.Anchor = ((global::System.Windows.Forms.AnchorStyles)(((global::System.Windows.Forms.AnchorStyles.Bottom | global::System.Windows.Forms.AnchorStyles.Left)
                        | global::System.Windows.Forms.AnchorStyles.Right)));
            this.btSeachPlugins.BackColor = global::System.Drawing.SystemColors.Control;
            this.btSeachPlugins.Location = new global::System.Drawing.Point(6, 6);
            this.btSeachPlugins.Name = "btSeachPlugins";
            this.btSeachPlugins.Size = new global::System.Drawing.Size(499, 30);
            this.btSeachPlugins.TabIndex = 4;
            this.btSeachPlugins.Text = "KT-Programme aktualisieren";
            this.btSeachPlugins.UseVisualStyleBackColor = false;
            this.btSeachPlugins.Click += new global::System.EventHandler(this.btSeachPlugins_Click);
            // 
            // btRunPlugin
            // 
            this.btRunPlugin.BackColor = global::System.Drawing.SystemColors.Control;
            this.btRunPlugin.Dock = global::System.Windows.Forms.DockStyle.Fill;
            this.btRunPlugin.Location = new global::System.Drawing.Point(6, 159);
            this.btRunPlugin.Name = "btRunPlugin";
            this.btRunPlugin.Size = new global::System.Drawing.Size(219, 53);
            this.btRunPlugin.TabIndex = 5;
            this.btRunPlugin.Text = "Start";
            this.btRunPlugin.UseVisualStyleBackColor = false;
            this.btRunPlugin.Click += new global::System.EventHandler(this.btRunPlugin_Click);
            // 
            // lbPlugins
            // 
            this.lbPlugins.BackColor = global::System.Drawing.Color.White;
            this.lbPlugins.Dock = global::System.Windows.Forms.DockStyle.Fill;
            this.lbPlugins.FormattingEnabled = true;
            this.lbPlugins.Location = new global::System.Drawing.Point(6, 75);
            this.lbPlugins.Name = "lbPlugins";
            this.lbPlugins.ScrollAlwaysVisible = true;
            this.lbPlugins.Size = new global::System.Drawing.Size(219, 69);
            this.lbPlugins.TabIndex = 9;
            this.lbPlugins.MouseDoubleClick += new global::System.Windows.Forms.MouseEventHandler(this.lbPlugins_MouseDoubleClick);
            this.lbPlugins.SelectedIndexChanged += new global::System.EventHandler(this.lbPlugins_SelectedIndexChanged);
            // 
            // splMain
            // 
            this.splMain.Anchor = ((global::System.Windows.Forms.AnchorStyles)((((global::System.Windows.Forms.AnchorStyles.Top | global::System.Windows.Forms.AnchorStyles.Bottom)
                        | global::System.Windows.Forms.AnchorStyles.Left)
                        | global::System.Windows.Forms.AnchorStyles.Right)));
            this.splMain.Location = new global::System.Drawing.Point(5, 27);
            this.splMain.Name = "splMain";
            // 
            // splMain.Panel1
            // 
            this.splMain.Panel1.Controls.Add(this.tableLayoutPanel1);
            this.splMain.Panel1MinSize = 224;
            // 
            // splMain.Panel2
            // 
            this.splMain.Panel2.Controls.Add(this.tableLayoutPanel2);
            this.splMain.Panel2MinSize = 100;
            this.splMain.Size = new global::System.Drawing.Size(593, 218);
            this.splMain.SplitterDistance = 231;
            this.splMain.TabIndex = 13;
            // 
            // tableLayoutPanel1
            // 
            this.tableLayoutPanel1.CellBorderStyle = global::System.Windows.Forms.TableLayoutPanelCellBorderStyle.InsetDouble;
            this.tableLayoutPanel1.ColumnCount = 1;
            this.tableLayoutPanel1.ColumnStyles.Add(new global::System.Windows.Forms.ColumnStyle(global::System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel1.Controls.Add(this.lblPluginHeadline, 0, 0);
            this.tableLayoutPanel1.Controls.Add(this.btRunPlugin, 0, 3);
            this.tableLayoutPanel1.Controls.Add(this.lbPlugins, 0, 2);
            this.tableLayoutPanel1.Controls.Add(this.label1, 0, 1);
            this.tableLayoutPanel1.Dock = global::System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel1.Location = new global::System.Drawing.Point(0, 0);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.RowCount = 4;
            this.tableLayoutPanel1.RowStyles.Add(new global::System.Windows.Forms.RowStyle(global::System.Windows.Forms.SizeType.Absolute, 20F));
            this.tableLayoutPanel1.RowStyles.Add(new global::System.Windows.Forms.RowStyle(global::System.Windows.Forms.SizeType.Absolute, 43F));
            this.tableLayoutPanel1.RowStyles.Add(new global::System.Windows.Forms.RowStyle(global::System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel1.RowStyles.Add(new global::System.Windows.Forms.RowStyle(global::System.Windows.Forms.SizeType.Absolute, 59F));
            this.tableLayoutPanel1.Size = new global::System.Drawing.Size(231, 218);
            this.tableLayoutPanel1.TabIndex = 11;
            // 
            // lblPluginHeadline
            // 
            this.lblPluginHeadline.AutoSize = true;
            this.lblPluginHeadline.Dock = global::System.Windows.Forms.DockStyle.Fill;
            this.lblPluginHeadline.Font = new global::System.Drawing.Font("Microsoft Sans Serif", 8.25F, global::System.Drawing.FontStyle.Bold, global::System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblPluginHeadline.Location = new global::System.Drawing.Point(6, 3);
            this.lblPluginHeadline.Name = "lblPluginHeadline";
            this.lblPluginHeadline.Size = new global::System.Drawing.Size(219, 20);
            this.lblPluginHeadline.TabIndex = 7;
            this.lblPluginHeadline.Text = "Was wollen Sie tun ...";
            this.lblPluginHeadline.TextAlign = global::System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Dock = global::System.Windows.Forms.DockStyle.Fill;
            this.label1.Location = new global::System.Drawing.Point(6, 26);
            this.label1.Name = "label1";
            this.label1.Size = new global::System.Drawing.Size(219, 43);
            this.label1.TabIndex = 10;
            this.label1.Text = "Bitte wählen Sie aus der folgenden Liste ein KT-Programm und drücken Sie die Schal" +
                "tfläche \'Start\'.";
            this.label1.TextAlign = global::System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // tableLayoutPanel2
            // 
            this.tableLayoutPanel2.CellBorderStyle = global::System.Windows.Forms.TableLayoutPanelCellBorderStyle.InsetDouble;
            this.tableLayoutPanel2.ColumnCount = 1;
            this.tableLayoutPanel2.ColumnStyles.Add(new global::System.Windows.Forms.ColumnStyle(global::System.Windows.Forms.SizeType.Percent, 50F));
            this.tableLayoutPanel2.Controls.Add(this.wbMain, 0, 0);
            this.tableLayoutPanel2.Dock = global::System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel2.Location = new global::System.Drawing.Point(0, 0);
            this.tableLayoutPanel2.Name = "tableLayoutPanel2";
            this.tableLayoutPanel2.RowCount = 1;
            this.tableLayoutPanel2.RowStyles.Add(new global::System.Windows.Forms.RowStyle(global::System.Windows.Forms.SizeType.Percent, 50F));
            this.tableLayoutPanel2.Size = new global::System.Drawing.Size(358, 218);
            this.tableLayoutPanel2.TabIndex = 1;
            // 
            // wbMain
            // 
            this.wbMain.AllowWebBrowserDrop = false;
            this.wbMain.Dock = global::System.Windows.Forms.DockStyle.Fill;
            this.wbMain.Location = new global::System.Drawing.Point(6, 6);
            this.wbMain.MinimumSize = new global::System.Drawing.Size(20, 20);
            this.wbMain.Name = "wbMain";
            this.wbMain.Size = new global::System.Drawing.Size(346, 206);
            this.wbMain.TabIndex = 0;
            this.wbMain.WebBrowserShortcutsEnabled = false;
            // 
            // btClose
            // 
            this.btClose.Anchor = ((global::System.Windows.Forms.AnchorStyles)((global::System.Windows.Forms.AnchorStyles.Bottom | global::System.Windows.Forms.AnchorStyles.Right)));
            this.btClose.BackColor = global::System.Drawing.SystemColors.Control;
            this.btClose.Location = new global::System.Drawing.Point(511, 6);
            this.btClose.Name = "btClose";
            this.btClose.Size = new global::System.Drawing.Size(83, 30);
            this.btClose.TabIndex = 10;
            this.btClose.Text = "Beenden";
            this.btClose.UseVisualStyleBackColor = false;
            this.btClose.Click += new global::System.EventHandler(this.btClose_Click);
            // 
            // mmMain
            // 
            this.mmMain.Items.AddRange(new global::System.Windows.Forms.ToolStripItem[] {
            this.mmiFile,
            this.mmiUpdate,
            this.mmiHelp});
            this.mmMain.Location = new global::System.Drawing.Point(0, 0);
            this.mmMain.Name = "mmMain";
            this.hpMain.SetShowHelp(this.mmMain, true);
            this.mmMain.Size = new global::System.Drawing.Size(598, 24);
            this.mmMain.TabIndex = 14;
            this.mmMain.Text = "menuStrip1";
            // 
            // mmiFile
            // 
            this.mmiFile.DropDownItems.AddRange(new global::System.Windows.Forms.ToolStripItem[] {
            this.miFileInternetOptions,
            this.miFileUserRights,
            this.toolStripMenuItem1,
            this.mmiFileShowFolder_SchoolData,
            this.mmiFileShowFolder_Upload,
            this.toolStripMenuItem4,
            this.mmiFileExit});
            this.mmiFile.Name = "mmiFile";
            this.mmiFile.Size = new global::System.Drawing.Size(46, 20);
            this.mmiFile.Text = "Datei";
            // 
            // miFileInternetOptions
            // 
            this.miFileInternetOptions.Name = "miFileInternetOptions";
            this.miFileInternetOptions.Size = new global::System.Drawing.Size(349, 22);
            this.miFileInternetOptions.Text = "Einstellungen zum Internetzugang";
            this.miFileInternetOptions.Click += new global::System.EventHandler(this.miFileInternetOptions_Click);
            // 
            // miFileUserRights
            // 
            this.miFileUserRights.Name = "miFileUserRights";
            this.miFileUserRights.Size = new global::System.Drawing.Size(349, 22);
            this.miFileUserRights.Text = "Einstellungen zu den Benutzerrechten";
            this.miFileUserRights.Click += new global::System.EventHandler(this.miFileUserRights_Click);
            // 
            // toolStripMenuItem1
            // 
            this.toolStripMenuItem1.Name = "toolStripMenuItem1";
            this.toolStripMenuItem1.Size = new global::System.Drawing.Size(346, 6);
            // 
            // mmiFileShowFolder_SchoolData
            // 
            this.mmiFileShowFolder_SchoolData.Name = "mmiFileShowFolder_SchoolData";
            this.mmiFileShowFolder_SchoolData.Size = new global::System.Drawing.Size(349, 22);
            this.mmiFileShowFolder_SchoolData.Text = "Ordner \'Schuldaten\' anzeigen";
            this.mmiFileShowFolder_SchoolData.Click += new global::System.EventHandler(this.mmiFileShowFolder_SchoolData_Click);
            // 
            // mmiFileShowFolder_Upload
            // 
            this.mmiFileShowFolder_Upload.Name = "mmiFileShowFolder_Upload";
            this.mmiFileShowFolder_Upload.Size = new global::System.Drawing.Size(349, 22);
            this.mmiFileShowFolder_Upload.Text = "Ordner \'Upload\' anzeigen";
            this.mmiFileShowFolder_Upload.Click += new global::System.EventHandler(this.mmiFileShowFolder_Upload_Click);
            // 
            // toolStripMenuItem4
            // 
            this.toolStripMenuItem4.Name = "toolStripMenuItem4";
            this.toolStripMenuItem4.Size = new global::System.Drawing.Size(346, 6);
            // 
            // mmiFileExit
            // 
            this.mmiFileExit.Name = "mmiFileExit";
            this.mmiFileExit.Size = new global::System.Drawing.Size(349, 22);
            this.mmiFileExit.Text = "Erhebungsprogramm \'Kompetenztest.NET\' beenden";
            this.mmiFileExit.Click += new global::System.EventHandler(this.mmiFileExit_Click);
            // 
            // mmiUpdate
            // 
            this.mmiUpdate.DropDownItems.AddRange(new global::System.Windows.Forms.ToolStripItem[] {
            this.mmiUpdateOpenForm,
            this.mmiUpdateShowOld,
            this.toolStripMenuItem2,
            this.mmiUpdateFromFile});
            this.mmiUpdate.Name = "mmiUpdate";
            this.mmiUpdate.Size = new global::System.Drawing.Size(87, 20);
            this.mmiUpdate.Text = "Aktualisieren";
            // 
            // mmiUpdateOpenForm
            // 
            this.mmiUpdateOpenForm.Name = "mmiUpdateOpenForm";
            this.mmiUpdateOpenForm.Size = new global::System.Drawing.Size(321, 22);
            this.mmiUpdateOpenForm.Text = "KT-Programme aktualisieren";
            this.mmiUpdateOpenForm.Click += new global::System.EventHandler(this.mmiUpdateOpenForm_Click);
            // 
            // mmiUpdateShowOld
            // 
            this.mmiUpdateShowOld.Name = "mmiUpdateShowOld";
            this.mmiUpdateShowOld.Size = new global::System.Drawing.Size(321, 22);
            this.mmiUpdateShowOld.Text = "Veraltete KT-Programme anzeigen";
            this.mmiUpdateShowOld.Click += new global::System.EventHandler(this.mmiUpdateShowOld_Click);
            // 
            // toolStripMenuItem2
            // 
            this.toolStripMenuItem2.Name = "toolStripMenuItem2";
            this.toolStripMenuItem2.Size = new global::System.Drawing.Size(318, 6);
            // 
            // mmiUpdateFromFile
            // 
            this.mmiUpdateFromFile.Name = "mmiUpdateFromFile";
            this.mmiUpdateFromFile.Size = new global::System.Drawing.Size(321, 22);
            this.mmiUpdateFromFile.Text = "KT-Programme aus \'Updatearchiv\' importieren";
            this.mmiUpdateFromFile.Click += new global::System.EventHandler(this.mmiUpdateFromFile_Click);
            // 
            // mmiHelp
            // 
            this.mmiHelp.DropDownItems.AddRange(new global::System.Windows.Forms.ToolStripItem[] {
            this.mmiHelpShow,
            this.mmiHelSupport,
            this.toolStripMenuItem5,
            this.mmiHelpAbout});
            this.mmiHelp.Name = "mmiHelp";
            this.mmiHelp.Size = new global::System.Drawing.Size(44, 20);
            this.mmiHelp.Text = "Hilfe";
            // 
            // mmiHelpShow
            // 
            this.mmiHelpShow.Name = "mmiHelpShow";
            this.mmiHelpShow.Size = new global::System.Drawing.Size(180, 22);
            this.mmiHelpShow.Text = "Hilfe Anzeigen";
            this.mmiHelpShow.Click += new global::System.EventHandler(this.mmiHelpShow_Click);
            // 
            // mmiHelSupport
            // 
            this.mmiHelSupport.Name = "mmiHelSupport";
            this.mmiHelSupport.Size = new global::System.Drawing.Size(180, 22);
            this.mmiHelSupport.Text = "Supportseite";
            this.mmiHelSupport.Click += new global::System.EventHandler(this.mmiHelSupport_Click);
            // 
            // toolStripMenuItem5
            // 
            this.toolStripMenuItem5.Name = "toolStripMenuItem5";
            this.toolStripMenuItem5.Size = new global::System.Drawing.Size(177, 6);
            // 
            // mmiHelpAbout
            // 
            this.mmiHelpAbout.Name = "mmiHelpAbout";
            this.mmiHelpAbout.Size = new global::System.Drawing.Size(180, 22);
            this.mmiHelpAbout.Text = "Über das Programm";
            this.mmiHelpAbout.Click += new global::System.EventHandler(this.mmiHelpAbout_Click);
            // 
            // ssMain
            // 
            this.ssMain.Items.AddRange(new global::System.Windows.Forms.ToolStripItem[] {
            this.tslbl_Update,
            this.lblVersion});
            this.ssMain.Location = new global::System.Drawing.Point(0, 411);
            this.ssMain.Name = "ssMain";
            this.ssMain.Size = new global::System.Drawing.Size(612, 22);
            this.ssMain.TabIndex = 11;
            this.ssMain.Text = "ssMain";
            // 
            // tslbl_Update
            // 
            this.tslbl_Update.Name = "tslbl_Update";
            this.tslbl_Update.Size = new global::System.Drawing.Size(545, 17);
            this.tslbl_Update.Spring = true;
            this.tslbl_Update.Text = "Noch nicht aktualisiert.";
            this.tslbl_Update.TextAlign = global::System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lblVersion
            // 
            this.lblVersion.Name = "lblVersion";
            this.lblVersion.Size = new global::System.Drawing.Size(52, 17);
            this.lblVersion.Text = "lblVersion";
            // 
            // panel5
            // 
            this.panel5.Anchor = ((global::System.Windows.Forms.AnchorStyles)((((global::System.Windows.Forms.AnchorStyles.Top | global::System.Windows.Forms.AnchorStyles.Bottom)
                        | global::System.Windows.Forms.AnchorStyles.Left)
                        | global::System.Windows.Forms.AnchorStyles.Right)));
            this.panel5.BackColor = global::System.Drawing.Color.White;
            this.panel5.BorderStyle = global::System.Windows.Forms.BorderStyle.Fixed3D;
            this.panel5.Controls.Add(this.pnlMain);
            this.panel5.Controls.Add(this.panel6);
            this.panel5.Controls.Add(this.panel9);
            this.panel5.Controls.Add(this.panel8);
            this.panel5.Location = new global::System.Drawing.Point(0, 0);
            this.panel5.Name = "panel5";
            this.panel5.Size = new global::System.Drawing.Size(611, 412);
            this.panel5.TabIndex = 15;
            // 
            // pnlMain
            // 
            this.pnlMain.Anchor = ((global::System.Windows.Forms.AnchorStyles)((((global::System.Windows.Forms.AnchorStyles.Top | global::System.Windows.Forms.AnchorStyles.Bottom)
                        | global::System.Windows.Forms.AnchorStyles.Left)
                        | global::System.Windows.Forms.AnchorStyles.Right)));
            this.pnlMain.BackColor = global::System.Drawing.SystemColors.Control;
            this.pnlMain.BorderStyle = global::System.Windows.Forms.BorderStyle.Fixed3D;
            this.pnlMain.Controls.Add(this.splMain);
            this.pnlMain.Controls.Add(this.mmMain);
            this.pnlMain.Location = new global::System.Drawing.Point(3, 110);
            this.pnlMain.Name = "pnlMain";
            this.pnlMain.Size = new global::System.Drawing.Size(602, 252);
            this.pnlMain.TabIndex = 0;
            // 
            // panel6
            // 
            this.panel6.Anchor = ((global::System.Windows.Forms.AnchorStyles)(((global::System.Windows.Forms.AnchorStyles.Bottom | global::System.Windows.Forms.AnchorStyles.Left)
                        | global::System.Windows.Forms.AnchorStyles.Right)));
            this.panel6.BackgroundImage = ((global::System.Drawing.Image)(resources.GetObject("panel6.BackgroundImage")));
            this.panel6.Controls.Add(this.btClose);
            this.panel6.Controls.Add(this.btSeachPlugins);
            this.panel6.Location = new global::System.Drawing.Point(3, 363);
            this.panel6.Name = "panel6";
            this.panel6.Size = new global::System.Drawing.Size(600, 42);
            this.panel6.TabIndex = 8;
            // 
            // panel9
            // 
            this.panel9.BackgroundImage = ((global::System.Drawing.Image)(resources.GetObject("panel9.BackgroundImage")));
            this.panel9.Location = new global::System.Drawing.Point(3, 3);
            this.panel9.Name = "panel9";
            this.panel9.Size = new global::System.Drawing.Size(583, 108);
            this.panel9.TabIndex = 6;
            // 
            // panel8
            // 
            this.panel8.Anchor = ((global::System.Windows.Forms.AnchorStyles)(((global::System.Windows.Forms.AnchorStyles.Top | global::System.Windows.Forms.AnchorStyles.Left)
                        | global::System.Windows.Forms.AnchorStyles.Right)));
            this.panel8.BackgroundImage = ((global::System.Drawing.Image)(resources.GetObject("panel8.BackgroundImage")));
            this.panel8.Controls.Add(this.panel7);
            this.panel8.Location = new global::System.Drawing.Point(3, 3);
            this.panel8.Name = "panel8";
            this.panel8.Size = new global::System.Drawing.Size(602, 108);
            this.panel8.TabIndex = 7;
            // 
            // panel7
            // 
            this.panel7.Anchor = ((global::System.Windows.Forms.AnchorStyles)((global::System.Windows.Forms.AnchorStyles.Top | global::System.Windows.Forms.AnchorStyles.Right)));
            this.panel7.BackgroundImage = ((global::System.Drawing.Image)(resources.GetObject("panel7.BackgroundImage")));
            this.panel7.Location = new global::System.Drawing.Point(591, 0);
            this.panel7.Name = "panel7";
            this.panel7.Size = new global::System.Drawing.Size(10, 108);
            this.panel7.TabIndex = 7;
            // 
            // frmMain
            // 
            this.ClientSize = new global::System.Drawing.Size(612, 433);
            this.Controls.Add(this.ssMain);
            this.Controls.Add(this.panel5);
            this.HelpButton = true;
            this.Icon = ((global::System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MinimumSize = new global::System.Drawing.Size(620, 460);
            this.Name = "frmMain";
            this.Text = "Erhebungsprogramm \'Kompetenztest.NET\'";
            this.Shown += new global::System.EventHandler(this.frmMain_Shown);
            this.splMain.Panel1.ResumeLayout(false);
            this.splMain.Panel2.ResumeLayout(false);
            this.splMain.ResumeLayout(false);
            this.tableLayoutPanel1.ResumeLayout(false);
            this.tableLayoutPanel1.PerformLayout();
            this.tableLayoutPanel2.ResumeLayout(false);
            this.mmMain.ResumeLayout(false);
            this.mmMain.PerformLayout();
            this.panel5.ResumeLayout(false);
            this.pnlMain.ResumeLayout(false);
            this.pnlMain.PerformLayout();
            this.panel6.ResumeLayout(false);
            this.panel8.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private global::System.Windows.Forms.Button btSeachPlugins;
        private global::System.Windows.Forms.Button btClose;
        private global::System.Windows.Forms.Button btRunPlugin;
        private global::System.Windows.Forms.Label lblPluginHeadline;
        private global::System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
        private global::System.Windows.Forms.Label label1;
        private global::System.Windows.Forms.ListBox lbPlugins;
        private global::System.Windows.Forms.SplitContainer splMain;
        private global::System.Windows.Forms.TableLayoutPanel tableLayoutPanel2;
        private global::System.Windows.Forms.WebBrowser wbMain;
        private global::System.Windows.Forms.MenuStrip mmMain;
        private global::System.Windows.Forms.ToolStripMenuItem mmiFile;
        private global::System.Windows.Forms.ToolStripMenuItem mmiFileExit;
        private global::System.Windows.Forms.ToolStripMenuItem mmiHelp;
        private global::System.Windows.Forms.ToolStripMenuItem mmiHelpAbout;
        private global::System.Windows.Forms.ToolStripMenuItem mmiHelpShow;
        private global::System.Windows.Forms.ToolStripSeparator toolStripMenuItem1;
        private global::System.Windows.Forms.ToolStripMenuItem mmiFileShowFolder_SchoolData;
        private global::System.Windows.Forms.ToolStripMenuItem mmiFileShowFolder_Upload;
        private global::System.Windows.Forms.ToolStripSeparator toolStripMenuItem4;
        private global::System.Windows.Forms.StatusStrip ssMain;
        private global::System.Windows.Forms.ToolStripMenuItem mmiUpdate;
        private global::System.Windows.Forms.ToolStripMenuItem mmiUpdateOpenForm;
        private global::System.Windows.Forms.ToolStripMenuItem mmiUpdateShowOld;
        private global::System.Windows.Forms.ToolStripSeparator toolStripMenuItem2;
        private global::System.Windows.Forms.ToolStripMenuItem mmiUpdateFromFile;
        private global::System.Windows.Forms.ToolStripStatusLabel lblVersion;
        private global::System.Windows.Forms.ToolStripStatusLabel tslbl_Update;
        private global::System.Windows.Forms.ToolStripMenuItem miFileInternetOptions;
        private global::System.Windows.Forms.ToolStripMenuItem miFileUserRights;
        private global::System.Windows.Forms.ToolStripMenuItem mmiHelSupport;
        private global::System.Windows.Forms.ToolStripSeparator toolStripMenuItem5;
        private global::System.Windows.Forms.HelpProvider hpMain;
        private global::System.Windows.Forms.Panel panel5;
        private global::System.Windows.Forms.Panel pnlMain;
        private global::System.Windows.Forms.Panel panel6;
        private global::System.Windows.Forms.Panel panel9;
        private global::System.Windows.Forms.Panel panel8;
        private global::System.Windows.Forms.Panel panel7;
    }
}
