/*
 * Main window logic: it lists the test programs held in clsExecute, shows generated HTML pages in
 * the embedded browser and starts the selected program. On first show it runs
 * clsExecute.StartupProcedure, fills the list and may open the download dialog. After a download,
 * import or visibility toggle it calls StartupProcedure again (import and download only), then
 * LoadPluginList, then CheckGUI, so the list indices match the clsExecute lists when
 * GetSelectedPlugin maps them back. Errors are passed through the shared clsExecute.HasErrors
 * flag, which ShowError reports and then clears.
 */
using System;
using System.Windows.Forms;

namespace ralriVel
{
    /// <summary>
    /// Hauptformular der Anwendung.
    /// </summary>
    public partial class frmMain : Form
    {
        #region Constructor

        /// <summary>
        /// Constructor für die Klasse frmMain.
        /// </summary>
        public frmMain()
        {
            //
            // The InitializeComponent() call is required for Windows Forms designer support.
            //
            InitializeComponent();
        }

        #endregion

        #region Button events

        private void btClose_Click(object sender, EventArgs e)
        {
            ExitForm();
        }

        private void btExit_Click(object sender, EventArgs e)
        {
            ExitForm();
        }

        private void btRunPlugin_Click(object sender, EventArgs e)
        {
            ExecutePlugin();
        }

        private void btSeachPlugins_Click(object sender, EventArgs e)
        {
            SearchPlugins();
        }

        #endregion

        #region Private Members

        /// <summary>
        /// Prüft die Aktivierung der GUI-Elemente.
        /// </summary>
        private void CheckGUI()
        {
            // Informationen laden
            mmiUpdateShowOld.Checked = clsSettings.SettingsShowOldPlugins;
            // Start stays disabled unless the selection below resolves to a program with a file
            // name, so the separator row and the placeholder row never enable it.
            btRunPlugin.Enabled = false;
            tslbl_Update.Text = "Letzte Aktualisierung: " + clsSettings.SettingsLastUpdate;

            // Hilfedateien erstellen
            clsExecute.hlp_WriteFile(clsExecute.hlp_Create_CSS(), "ralrivel.css");
            // The index page is the default view; when a valid program is selected it is replaced
            // with plugin.html further down.
            ShowHelpFileInBrowser(clsExecute.hlp_Create_IndexPage(), "index.html");

            // Error checks follow each group of clsExecute calls so a failure is reported before
            // the next step runs.
            if (clsExecute.HasErrors)
            {
                ShowError();
            }

            // Wenn Plugins vorhanden sind, dann ...
            if (clsExecute.listActivePlugins.Count != 0 || mmiUpdateShowOld.Checked)
            {
                // Wird ein Plugin in der Liste ausgewählt ...
                if (lbPlugins.SelectedIndex != -1)
                {
                    // GetSelectedPlugin returns an empty ktVersionFile for the separator row, so
                    // its Filename is tested before anything is shown.
                    clsSettings.ktVersionFile pnFile = this.GetSelectedPlugin();

                    // ... dann wird die Beschreibung dazu geladen
                    if (pnFile.Filename != "")
                    {
                        ShowHelpFileInBrowser(clsExecute.hlp_Create_DescriptionPage(pnFile), "plugin.html");
                        btRunPlugin.Enabled = true;
                    }
                }
            }
            else
            {
                // Sonst wird der Hinweis aufgerufen, das keine Plugins vor handen sind
                ShowHelpFileInBrowser(clsExecute.hlp_Create_NoPluginsPage(), "plugin.html");
            }

            // Catches errors raised while writing plugin.html or the no-programs page.
            if (clsExecute.HasErrors)
            {
                ShowError();
            }

            // Einstellungen zum Laufwerk der Anwendungsdaten
            // nur unter Windows-Betriebssystemen aktivieren.
            miFileUserRights.Enabled = false;

            // The exception is swallowed, so if the platform query throws, the access-rights item
            // just stays disabled.
            try
            {
                if (System.Environment.OSVersion.Platform == System.PlatformID.Win32NT)
                {
                    miFileUserRights.Enabled = true;
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Startet das ausgewählte Plugin
        /// </summary>
        private void ExecutePlugin()
        {
            // Wird ein Plugin in der Liste ausgewählt ...
            if (lbPlugins.SelectedIndex != -1)
            {
                clsSettings.ktVersionFile pnFile = this.GetSelectedPlugin();

                // ... dann wird das Plugin ausgeführt
                if (pnFile.Filename != "")
                {
                    // The main window is hidden for the length of the RunPlugin call and shown
                    // again once it returns.
                    this.Visible = false;
                    clsExecute.RunPlugin(pnFile);
                    this.Visible = true;

                    if (clsExecute.HasErrors)
                    {
                        ShowError();
                    }
                }
            }
        }

        /// <summary>
        /// Das Hauptformular wird verlassen.
        /// </summary>
        private void ExitForm()
        {
            Close();
        }

        /// <summary>
        /// Ereignis, dass in der Sequenz eines Formularaufrufs nach "Load" aufgerufen wird
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void frmMain_Shown(object sender, EventArgs e)
        {
            // Startup order: StartupProcedure, then ClearTempFolder, then LoadPluginList, then
            // CheckGUI, and only then the optional update search, so the list exists before any
            // refresh replaces it.
            clsExecute.StartupProcedure();

            if (clsExecute.HasErrors)
            {
                ShowError();
            }

            clsExecute.ClearTempFolder();

            if (clsExecute.HasErrors)              
            {
                ShowError();
            }

            // Geladene Plugins in der ListBox anzeigen
            LoadPluginList();
            CheckGUI();
            lblVersion.Text = "Version: " + clsSettings.ApplicationVersion;

            if (clsSettings.SettingUpdateOnProgramStart)
            {
                // The download dialog opens from Shown, so the main window is already visible
                // behind it.
                SearchPlugins();
            }
        }

        /// <summary>
        /// Hole das ausgewählte Plugin aus der Pluginliste
        /// </summary>
        /// <returns></returns>
        private clsSettings.ktVersionFile GetSelectedPlugin()
        {
            if (lbPlugins.SelectedIndex == -1)
            {
                // Empty ktVersionFile objects mean "nothing to run"; callers check Filename before
                // using them.
                return new clsSettings.ktVersionFile();
            }

            // Wenn der Index kleiner als die Anzahl aktueller Plugins ist, 
            // dann wurde ein GÜLTIGER(!!!) Eintrag aus der Liste ausgewählt.
            if (lbPlugins.SelectedIndex < clsExecute.listActivePlugins.Count)
            {
                // List rows 0 to Count-1 of the active list correspond directly to
                // listActivePlugins.
                return clsExecute.listActivePlugins[lbPlugins.SelectedIndex] as clsSettings.ktVersionFile;
            }

            // Wenn der Index größer Null und größer Anzahl aktueller Plugins ist, so wurde
            // ein veraltetes Plugin aus der Liste ausgewählt.
            // Beachte, in der Liste wird ein Zeilenumbruch eingefügt (--- Veraltet ---)
            if ((lbPlugins.SelectedIndex - clsExecute.listActivePlugins.Count) > 0)
            {
                // One row past the active programs holds the separator, so it is skipped: with 3
                // active programs, row 3 is the separator and row 4 maps to listOutdatedPlugins[4
                // - 3 - 1] = [0].
                return clsExecute.listOutdatedPlugins[lbPlugins.SelectedIndex - clsExecute.listActivePlugins.Count - 1] as clsSettings.ktVersionFile;
            }

            // Reached for the separator row, and for the "(Keine veralteten ...)" placeholder,
            // where the difference is exactly 0.
            return new clsSettings.ktVersionFile();
        }

        private void lbPlugins_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            ExecutePlugin();
        }

        private void lbPlugins_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Each selection change rebuilds the browser page and the Start button state.
            CheckGUI();
        }

        /// <summary>
        /// Lade die Liste der verfügbaren Programme. Alle Programme bzw. nur die aktuellen
        /// und entsprechend der Sichtbarkeitseinstellung
        /// </summary>
        private void LoadPluginList()
        {
            // Shows any error left by the StartupProcedure or import call that ran before the list
            // is rebuilt.
            if (clsExecute.HasErrors)
            {
                ShowError();
            }

            // Löschen des Elements lbPlugins.Items
            lbPlugins.Items.Clear();

            // Als erstes werden alle aktuellen Programme geladen
            if (clsExecute.listActivePlugins.Count > 0)
            {
                for (Int32 i = 0; i < clsExecute.listActivePlugins.Count; i++)
                {
                    // Active programs appear by name only, in list order, which GetSelectedPlugin
                    // relies on for its index mapping.
                    lbPlugins.Items.Add((clsExecute.listActivePlugins[i] as clsSettings.ktVersionFile).Name);
                }
            }

            // Sind die veralteten Programme nicht auszublenden?
            if (clsSettings.SettingsShowOldPlugins)
            {
                if (clsExecute.listOutdatedPlugins.Count > 0)
                {
                    // This separator row shifts every outdated entry down by one, which is why
                    // GetSelectedPlugin subtracts an extra 1.
                    lbPlugins.Items.Add("--- Veraltete KT-Programme ---");

                    for (Int32 i = 0; i < clsExecute.listOutdatedPlugins.Count; i++)
                    {
                        // Outdated entries add their version in brackets so they can be told apart
                        // from current programs with the same name.
                        lbPlugins.Items.Add((clsExecute.listOutdatedPlugins[i] as clsSettings.ktVersionFile).Name + " (" + (clsExecute.listOutdatedPlugins[i] as clsSettings.ktVersionFile).Version + ")");
                    }
                }
                else
                {
                    // Placeholder row at the same position the separator would take, so
                    // GetSelectedPlugin returns an empty entry for it.
                    lbPlugins.Items.Add("(Keine veralteten KT-Programme vorhanden.)");
                }
            }
        }

        private void miFileInternetOptions_Click(object sender, EventArgs e)
        {
            frmInternetSettings f = new frmInternetSettings();
            f.ShowDialog();
        }

        private void miFileUserRights_Click(object sender, EventArgs e)
        {
            // Im Gegensatz zu Mac und Linux gibt es nur unter Windows eine Aufteilung
            // zwischen Programmen und Benutzerdaten
            frmAccessRights accessRighs = new frmAccessRights(clsSettings.ApplicationDataFolder);
            // The dialog receives the application data folder, the folder whose access rights it
            // manages.
            accessRighs.ShowDialog();
        }

        /// <summary>
        /// Sendet einen Aufruf zum Beenden des Formulars frmMain.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void mmiFileExit_Click(object sender, EventArgs e)
        {
            ExitForm();
        }

        private void mmiFileShowFolder_SchoolData_Click(object sender, EventArgs e)
        {
            clsExecute.OpenFolder(clsSettings.GetSettingFolderDataSchool);
        }

        private void mmiFileShowFolder_Upload_Click(object sender, EventArgs e)
        {
            clsExecute.OpenFolder(clsSettings.GetSettingFolderDataUpload);
        }

        /// <summary>
        /// Zeige die "Über das Porgramm"-Seite an.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void mmiHelpAbout_Click(object sender, EventArgs e)
        {
            ShowHelpFileInBrowser(clsExecute.hlp_Create_AboutPage(), "about.html");
        }

        /// <summary>
        /// Zeigt die Hilfeseiten an
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void mmiHelpShow_Click(object sender, EventArgs e)
        {
            // The online help page is chosen when a web connection is found; otherwise the offline
            // page is written and the local help file is opened as well.
            if (clsExecute.IsConnectToWeb())
            {
                ShowHelpFileInBrowser(clsExecute.hlp_Create_HelpOnlinePage(), "help.html");
            }
            else
            {
                // Die Hilfe als CHM-Datei
                ShowHelpFileInBrowser(clsExecute.hlp_Create_HelpOfflinePage(), "help.html");
                // Path joined with a backslash, the Windows separator, onto ApplicationDataFolder.
                Help.ShowHelp(this, clsSettings.ApplicationDataFolder + "\\ralrivel.chm");
            }
        }

        /// <summary>
        /// Hilfe bezüglich des technischen Supports
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void mmiHelSupport_Click(object sender, EventArgs e)
        {
            ShowHelpFileInBrowser(clsExecute.hlp_Create_SupportPage(), "help.html");
        }

        /// <summary>
        /// Plugins aus dem Ordner Akualisieren importieren
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void mmiUpdateFromFile_Click(object sender, EventArgs e)
        {
            frmImport f = new frmImport();
            // ShowDialog blocks until the import dialog closes, so the refresh below sees its
            // result.
            f.ShowDialog();

            // Nur auffrischen wenn ohne Fehler geschlossen wurde.
            if (f.HasErrors == false)
            {
                // The program lists are reloaded from disk before the list box is rebuilt from
                // them.
                clsExecute.StartupProcedure();
                LoadPluginList();
                CheckGUI();
            }
        }

        /// <summary>
        /// Geladenes Formular "frmDownload" zeigen
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void mmiUpdateOpenForm_Click(object sender, EventArgs e)
        {
            SearchPlugins();
        }

        /// <summary>
        /// Veraltete Programme anzeigen.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void mmiUpdateShowOld_Click(object sender, EventArgs e)
        {
            // Only the stored setting is flipped; CheckGUI copies it back into the menu check
            // mark.
            clsSettings.SettingsShowOldPlugins = !clsSettings.SettingsShowOldPlugins;
            LoadPluginList();
            CheckGUI();
        }

        /// <summary>
        /// Pläne für erwartete Updates suchen ...
        /// </summary>
        private void SearchPlugins()
        {
            frmDownload f = new frmDownload();
            // After the modal dialog closes, the lists are reloaded and redrawn whatever the
            // dialog's outcome was.
            f.ShowDialog();

            clsExecute.StartupProcedure();
            
            // Geladene Plugins in der ListBox anzeigen
            LoadPluginList();
            CheckGUI();
        }

        /// <summary>
        /// Lade Formular "frmError".
        /// </summary>
        private void ShowError()
        {
            frmError errorForm = new frmError(clsExecute.ErrorMessage, clsExecute.ErrorDescription, true);
            // The dialog is modal, so the next checks wait for the user's choice.
            errorForm.ShowDialog();

            if (errorForm.TryToIgnore == false)
            {
                // Application.Exit asks the message loop to end, but it returns to this method
                // first, so the reset below still runs.
                Application.Exit();
            }

            // The shared error state is cleared so the next HasErrors check does not show the same
            // message again.
            clsExecute.HasErrors = false;
            clsExecute.ErrorDescription = "";
            clsExecute.ErrorMessage = "";
        }

        /// <summary>
        /// Lädt eine Hilfedatei zur Anzeige in WebBrowser
        /// </summary>
        /// <param name="content"></param>
        /// <param name="file"></param>
        public void ShowHelpFileInBrowser(string content, string file)
        {
            // The page is written to disk first; the browser then loads that file instead of
            // receiving the HTML string directly.
            clsExecute.hlp_WriteFile(content, file);

            if (clsExecute.HasErrors)
            {
                ShowError();
            }

            try
            {
                // The URL is built by plain concatenation, so GetSettingFolderTemp must already
                // end with a path separator. If building the Uri fails, the exception is swallowed
                // and the browser keeps its previous page.
                wbMain.Url = new Uri(clsSettings.GetSettingFolderTemp + file);
            }
            catch
            {
            }
        }

        #endregion
    }
}
