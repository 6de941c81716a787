/*
 * Exercises frmMain in two ways: built directly with Ui.ShowMain on a prepared data folder, or
 * started through the program's private Main by StartProgram. The tests check the list rows, the
 * status bar, settings.ktx, and the HTML pages the window writes into the Temp folder. Those pages
 * serve as its readable output. Buttons and menu items are pressed through their private fields.
 * Any dialog the window opens is handled by a WhenShown timer that is registered before the click
 * that triggers it.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Xunit;

namespace ralriVel.Tests
{
    public class MainWindowTests
    {
        /// <summary>
        /// Name, exe name, folder and version, in the order Ui.UpdateList expects.
        /// </summary>
        private static readonly string[] pluginA = { "Programm A", "ktA", "ktAV1", "1.0.0.0" };

        /// <summary>Starts Program.Main with a data folder of its own below a new XDG_CONFIG_HOME.</summary>
        private static string StartProgram(string settings, Action<frmMain> act)
        {
            // Each call gets a new XDG_CONFIG_HOME, and the data folder is then taken as the
            // parent of Application.UserAppDataPath. Settings and help files are written there
            // before Main starts.
            Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", Path.Combine(Path.GetTempPath(), "ralriVel-tests", Guid.NewGuid().ToString("N")));
            string data = Directory.GetParent(Application.UserAppDataPath).ToString();
            // Update on start is switched off, so Main shows no update dialog. The caller's
            // elements are added inside LocalSettings.
            File.WriteAllText(Path.Combine(data, "settings.ktx"), "<LocalSettings><UpdateOnProgramStart>false</UpdateOnProgramStart>" + settings + "</LocalSettings>");
            // An old help file and a .ktnew file with different contents let the start test see
            // whether the new one replaced the old.
            File.WriteAllText(Path.Combine(data, "ralrivel.chm"), "alt");
            File.WriteAllText(Path.Combine(data, "ralrivel.chm.ktnew"), "neu");
            Ui.Run(() =>
            {
                Ui.WhenShown<frmMain>(main =>
                {
                    // The handler waits for index.html, which marks the main window as fully
                    // shown, before it acts.
                    Ui.Until(() => Ui.Temp("index.html") != "");
                    act(main);
                });
                // Main is non-public, so it is found by reflection and invoked on the UI thread.
                // act is expected to close the window so that the call can return.
                typeof(frmMain).Assembly.GetType("ralriVel.Program").GetMethod("Main", BindingFlags.NonPublic | BindingFlags.Static).Invoke(null, null);
            });
            return data;
        }

        [Fact]
        public void Start_ReplacesKtnewFilesLoadsSettingsAndShowsTheMainWindow()
        {
            string status = null;
            // The date from settings.ktx is expected back in the status bar label.
            string data = StartProgram("<LastUpdate>01.02.2026</LastUpdate>", main =>
            {
                status = Ui.Get<ToolStripStatusLabel>(main, "tslbl_Update").Text;
                main.Close();
            });
            // The .ktnew contents now stand in the help file, and the .ktnew file itself is gone.
            Assert.Equal("neu", File.ReadAllText(Path.Combine(data, "ralrivel.chm")));
            Assert.False(File.Exists(Path.Combine(data, "ralrivel.chm.ktnew")));
            Assert.True(Directory.Exists(Path.Combine(data, "KT-Programme")));
            Assert.Equal("Letzte Aktualisierung: 01.02.2026", status);
        }

        [Fact]
        public void Exit_SavesTheChangedSetting()
        {
            string data = StartProgram("<ShowOldPlugins>false</ShowOldPlugins>", main =>
            {
                // This turns ShowOldPlugins from false to true. Exiting through the menu must then
                // write the new value to settings.ktx.
                Ui.Click(main, "mmiUpdateShowOld");
                Ui.Click(main, "mmiFileExit");
            });
            Assert.Contains("<ShowOldPlugins>true</ShowOldPlugins>", File.ReadAllText(Path.Combine(data, "settings.ktx")));
        }

        [Fact]
        public void Startup_FillsListAndStatusBarClearsTempAndOpensTheUpdateDialog()
        {
            string data = Ui.NewDataFolder();
            // These are set after NewDataFolder, which resets them. UpdateOnProgramStart true
            // makes the shown window open frmDownload.
            clsSettings.SettingsLastUpdate = "01.02.2026";
            clsSettings.SettingUpdateOnProgramStart = true;
            Ui.Plugin("ktAV1", "ktA", "Programm A", "1.0.0.0");
            Ui.UpdateList(pluginA);
            // A leftover file in Temp that start-up is expected to delete.
            File.WriteAllText(Path.Combine(data, "Temp", "alt.txt"), "");
            bool updateDialogShown = false;
            Ui.Run(() =>
            {
                Ui.WhenShown<frmDownload>(dialog =>
                {
                    updateDialogShown = true;
                    dialog.Close();
                });
                frmMain main = Ui.ShowMain();
                Ui.Until(() => updateDialogShown);
                StatusStrip status = Ui.Get<StatusStrip>(main, "ssMain");
                // The status strip holds exactly two items, the last update date and the program
                // version, in that order.
                Assert.Equal(new[] { "Letzte Aktualisierung: 01.02.2026", "Version: " + clsSettings.ApplicationVersion }, status.Items.Cast<ToolStripItem>().Select(item => item.Text).ToArray());
                Assert.Equal(new[] { "Programm A" }, Ui.Rows(main));
                main.Close();
            });
            Assert.False(File.Exists(Path.Combine(data, "Temp", "alt.txt")));
        }

        [Fact]
        public void SelectingAPlugin_ShowsItsPageAndEnablesStart()
        {
            Ui.NewDataFolder();
            Ui.Plugin("ktAV1", "ktA", "Programm A", "1.0.0.0");
            Ui.UpdateList(pluginA);
            Ui.Run(() =>
            {
                frmMain main = Ui.ShowMain();
                Button start = Ui.Get<Button>(main, "btRunPlugin");
                Assert.False(start.Enabled);
                // Selecting row 0 must both enable Start and write that plugin's page to
                // plugin.html.
                Ui.Select(main, 0);
                Assert.True(start.Enabled);
                Assert.Contains("<h1>Programm A</h1>", Ui.Temp("plugin.html"));
                Assert.Contains("Pfad: ktAV1", Ui.Temp("plugin.html"));
                main.Close();
            });
        }

        [Fact]
        public void ListRows_MapToPluginsWhileSeparatorPlaceholderAndEmptyListLeaveStartDisabled()
        {
            Ui.NewDataFolder();
            clsSettings.SettingsShowOldPlugins = true;
            Ui.Plugin("ktAV1", "ktA", "Programm A", "1.0.0.0");
            Ui.Plugin("ktBV1", "ktB", "Programm B", "1.0.0.0");
            Ui.UpdateList(pluginA, new[] { "Programm B", "ktB", "ktBV1", "2.0.0.0" });
            Ui.Run(() =>
            {
                frmMain main = Ui.ShowMain();
                Button start = Ui.Get<Button>(main, "btRunPlugin");
                // With ShowOldPlugins on, a separator row and then the outdated plugin follow the
                // current one. The outdated row shows its installed version in parentheses.
                Assert.Equal(new[] { "Programm A", "--- Veraltete KT-Programme ---", "Programm B (1.0.0.0)" }, Ui.Rows(main));
                // The separator stands for no plugin, so Start stays disabled.
                Ui.Select(main, 1);
                Assert.False(start.Enabled);
                Ui.Select(main, 2);
                Assert.True(start.Enabled);
                Assert.Contains("<h1>Programm B</h1>", Ui.Temp("plugin.html"));
                main.Close();
            });

            // Second case: with no outdated plugins, a placeholder row follows the current one.
            Ui.NewDataFolder();
            clsSettings.SettingsShowOldPlugins = true;
            Ui.Plugin("ktAV1", "ktA", "Programm A", "1.0.0.0");
            Ui.UpdateList(pluginA);
            Ui.Run(() =>
            {
                frmMain main = Ui.ShowMain();
                Assert.Equal(new[] { "Programm A", "(Keine veralteten KT-Programme vorhanden.)" }, Ui.Rows(main));
                Ui.Select(main, 1);
                Assert.False(Ui.Get<Button>(main, "btRunPlugin").Enabled);
                main.Close();
            });

            // Third case: with no update.ktx and no plugins, the list is empty and plugin.html
            // says none are available.
            Ui.NewDataFolder();
            Ui.Run(() =>
            {
                frmMain main = Ui.ShowMain();
                Assert.Empty(Ui.Rows(main));
                Assert.Contains("keine KT-Programme verfügbar", Ui.Temp("plugin.html"));
                main.Close();
            });
        }

        [Fact]
        public void StartButton_RunsThePluginAndShowsTheWindowAgain()
        {
            string data = Ui.NewDataFolder();
            Ui.Plugin("ktAV1", "ktA", "Programm A", "1.0.0.0");
            Ui.UpdateList(pluginA);
            Ui.Run(() =>
            {
                frmMain main = Ui.ShowMain();
                Ui.Select(main, 0);
                // The plugin exe appends a line to gestartet.txt beside itself, which is checked
                // after the UI run.
                Ui.Click(main, "btRunPlugin");
                // The main window is visible again once the click has returned.
                Assert.True(main.Visible);
                main.Close();
            });
            Assert.False(clsExecute.HasErrors, clsExecute.ErrorDescription);
            // The line begins with the assembly title that Ui.Plugin compiled into the exe.
            Assert.Contains("Programm A gestartet", File.ReadAllText(Path.Combine(data, "KT-Programme", "ktAV1", "gestartet.txt")));
        }

        [Fact]
        public void ShowOutdatedMenu_AddsSeparatorAndOutdatedRowsWithVersion()
        {
            Ui.NewDataFolder();
            Ui.Plugin("ktAV1", "ktA", "Programm A", "1.0.0.0");
            Ui.Plugin("ktBV1", "ktB", "Programm B", "1.0.0.0");
            // B is installed but absent from update.ktx. It appears only once old plugins are
            // shown, as an outdated row.
            Ui.UpdateList(pluginA);
            Ui.Run(() =>
            {
                frmMain main = Ui.ShowMain();
                Assert.Equal(new[] { "Programm A" }, Ui.Rows(main));
                Ui.Click(main, "mmiUpdateShowOld");
                Assert.True(clsSettings.SettingsShowOldPlugins);
                Assert.True(Ui.Get<ToolStripMenuItem>(main, "mmiUpdateShowOld").Checked);
                Assert.Equal(new[] { "Programm A", "--- Veraltete KT-Programme ---", "Programm B (1.0.0.0)" }, Ui.Rows(main));
                main.Close();
            });
        }

        [Fact]
        public void SupportPage_ListsCurrentOutdatedAndMissingPluginsAndFolderRights()
        {
            string data = Ui.NewDataFolder();
            Ui.Plugin("ktAV1", "ktA", "Programm A", "1.0.0.0");
            Ui.Plugin("ktBV1", "ktB", "Programm B", "1.0.0.0");
            Ui.UpdateList(pluginA, new[] { "Programm C", "ktC", "ktCV3", "3.0.0.0" });
            string page = null;
            Ui.Run(() =>
            {
                frmMain main = Ui.ShowMain();
                Ui.Click(main, "mmiHelSupport");
                page = Ui.Temp("help.html");
                main.Close();
            });
            // Current plugins show their bare version, while outdated and missing ones show it
            // after 'Version:'. B counts as outdated and C as missing.
            Assert.Contains("<li>ktAV1\\ktA (1.0.0.0; Label: Programm A)</li>", page);
            Assert.Contains("<li>ktBV1\\ktB (Version: 1.0.0.0; Label: Programm B)</li>", page);
            Assert.Contains("<li>ktCV3\\ktC (Version: 3.0.0.0; Label: Programm C)</li>", page);
            // No folder lacks rights, so the list of folders with missing rights reads as none.
            Assert.Matches("fehlenden Benutzerrechten: <br/>\\s*<pre> - keine </pre>", page);
            // Each checked folder is listed after ' -  ', including the plugin folder.
            Assert.Contains(" -  " + Path.Combine(data, "KT-Programme", "ktAV1"), page);
        }

        [Fact]
        public void AboutPage_ShowsTheAssemblyInformation()
        {
            Ui.NewDataFolder();
            string page = null;
            Ui.Run(() =>
            {
                frmMain main = Ui.ShowMain();
                Ui.Click(main, "mmiHelpAbout");
                page = Ui.Temp("about.html");
                main.Close();
            });
            Assert.Contains("<p>Version: " + typeof(frmMain).Assembly.GetName().Version + "</p>", page);
            Assert.Contains("<p>Produktname: ralriVel</p>", page);
            Assert.Contains("<p>Beschreibung: Startet, installiert und aktualisiert die KT-Programme.</p>", page);
        }

        [Fact]
        public void FolderMenuItems_OpenTheSchoolDataAndUploadFolders()
        {
            // The recorder named explorer comes first in PATH, so the folder menu items run the
            // script, which appends its arguments to the .txt file.
            string record = Ui.Recorder("explorer") + ".txt";
            string data = Ui.NewDataFolder();
            Ui.Run(() =>
            {
                frmMain main = Ui.ShowMain();
                Ui.Click(main, "mmiFileShowFolder_SchoolData");
                Ui.Click(main, "mmiFileShowFolder_Upload");
                // The window stays open until both calls are recorded, since the scripts run
                // outside the UI thread.
                Ui.Until(() => File.Exists(record) && File.ReadAllLines(record).Length == 2);
                main.Close();
            });
            Assert.False(clsExecute.HasErrors, clsExecute.ErrorDescription);
            // The lines are sorted because the two script runs may append in either order. Each
            // folder path ends with a slash.
            Assert.Equal(new[] { Path.Combine(data, "Schuldaten") + "/", Path.Combine(data, "Upload") + "/" }, File.ReadAllLines(record).OrderBy(line => line).ToArray());
        }

        [Fact]
        public void ErrorDialog_IgnoreGoesOnWhileTheOtherChoiceEndsTheProgram()
        {
            Ui.NewDataFolder();
            Ui.Run(() =>
            {
                frmMain main = Ui.ShowMain();
                string shown = null;
                // Setting the error state by hand makes the next menu action show frmError with
                // these two texts.
                clsExecute.HasErrors = true;
                clsExecute.ErrorMessage = "Testfehler";
                clsExecute.ErrorDescription = "Details";
                Ui.WhenShown<frmError>(dialog =>
                {
                    shown = Ui.Get<Label>(dialog, "lblMessage").Text + "|" + Ui.Get<TextBox>(dialog, "tbDescription").Text;
                    Ui.Click(dialog, "btIgnore");
                });
                Ui.Click(main, "mmiUpdateShowOld");
                Assert.Equal("Testfehler|Details", shown);
                // Ignore clears HasErrors and leaves the main window open.
                Assert.False(clsExecute.HasErrors);
                Assert.True(main.Visible);
                main.Close();
            });

            frmMain ended = null;
            // The second case runs through Main. Choosing exit in frmError is expected to end the
            // program, and the window is found disposed afterwards.
            StartProgram("", main =>
            {
                ended = main;
                clsExecute.HasErrors = true;
                Ui.WhenShown<frmError>(dialog => Ui.Click(dialog, "btExit"));
                Ui.Click(main, "mmiUpdateShowOld");
            });
            Assert.True(ended.IsDisposed);
        }
    }
}
