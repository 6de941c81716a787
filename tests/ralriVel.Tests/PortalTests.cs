using System;
using System.IO;
using System.Windows.Forms;
using Xunit;

namespace ralriVel.Tests
{
    /// <summary>
    /// IClassFixture makes xUnit build one Portal for all tests of this class and dispose it after
    /// them.
    /// </summary>
    public class PortalTests : IClassFixture<Portal>
    {
        private readonly Portal portal;

        public PortalTests(Portal portal)
        {
            this.portal = portal;
        }

        /// <summary>Fills in the login of the update dialog and presses Start.</summary>
        private static void Login(frmDownload dialog, string schoolNumber, string password)
        {
            Ui.Get<TextBox>(dialog, "tbSchoolNumber").Text = schoolNumber;
            Ui.Get<MaskedTextBox>(dialog, "mtbPassword").Text = password;
            // Start begins the update, and callers poll the log for its outcome.
            Ui.Click(dialog, "btStart");
        }

        private static string Log(frmDownload dialog)
        {
            return Ui.Get<TextBox>(dialog, "tbLog").Text;
        }

        [Fact]
        public void InternetSettings_OkIsEnabledByAPassedTestAndDisabledByAnEditAndSavesTheProxy()
        {
            string data = Ui.NewDataFolder();
            Ui.Run(() =>
            {
                Ui.CloseMessageBoxes();
                frmInternetSettings dialog = new frmInternetSettings();
                dialog.Show();
                // The address field is disabled until the proxy box is ticked. The user field
                // stays disabled even then.
                Assert.False(Ui.Get<TextBox>(dialog, "tbAddress").Enabled);
                Ui.Get<CheckBox>(dialog, "chkProxy").Checked = true;
                Assert.True(Ui.Get<TextBox>(dialog, "tbAddress").Enabled);
                Assert.False(Ui.Get<TextBox>(dialog, "tbUser").Enabled);
                Ui.Get<TextBox>(dialog, "tbAddress").Text = "127.0.0.1";
                Ui.Get<TextBox>(dialog, "tbPort").Text = portal.Port.ToString();
                // OK stays disabled until a connection test has passed.
                Assert.False(Ui.Get<Button>(dialog, "btOK").Enabled);
                Ui.Click(dialog, "btTest");
                Assert.True(Ui.Get<Button>(dialog, "btOK").Enabled, Ui.Get<TextBox>(dialog, "tbStatus").Text);
                // Any edit after a passed test disables OK again. The port is therefore restored
                // and tested once more before saving.
                Ui.Get<TextBox>(dialog, "tbPort").Text = "1";
                Assert.False(Ui.Get<Button>(dialog, "btOK").Enabled);
                Ui.Get<TextBox>(dialog, "tbPort").Text = portal.Port.ToString();
                Ui.Click(dialog, "btTest");
                // OK writes the proxy choice to settings.ktx in the data folder.
                Ui.Click(dialog, "btOK");
            });
            string settings = File.ReadAllText(Path.Combine(data, "settings.ktx"));
            Assert.Contains("<UseProxyServer>true</UseProxyServer>", settings);
            Assert.Contains("<ProxyPort>" + portal.Port + "</ProxyPort>", settings);
        }

        [Fact]
        public void Update_InstallsPluginsAndReplacementAndReloadsTheList()
        {
            string data = Ui.NewDataFolder();
            portal.Use();
            Ui.Run(() =>
            {
                frmMain main = Ui.ShowMain();
                Ui.WhenShown<frmDownload>(dialog =>
                {
                    Login(dialog, "12345", "geheim1");
                    // This waits for the success text, showing the log on timeout. It then closes
                    // the dialog so the click below can return.
                    Ui.Until(() => Log(dialog).Contains("erfolgreich beendet"), () => Log(dialog));
                    dialog.Close();
                });
                Ui.Click(main, "btSeachPlugins");
                Assert.Equal(new[] { "Rechentest", "Lesetest" }, Ui.Rows(main));
                Assert.NotEqual("", clsSettings.SettingsLastUpdate);
                Assert.Equal("Letzte Aktualisierung: " + clsSettings.SettingsLastUpdate, Ui.Get<ToolStripStatusLabel>(main, "tslbl_Update").Text);
                main.Close();
            });
            Assert.Equal("12345", clsSettings.SettingsSchoolNumber);
            // The update also installed the help file.
            Assert.True(File.Exists(Path.Combine(data, "ralrivel.chm")));
        }

        [Fact]
        public void Update_RefusesAShortSchoolNumberAndReportsWrongPasswordUnknownSchoolAndNoConnection()
        {
            string data = Ui.NewDataFolder();
            portal.Use();
            Ui.Run(() =>
            {
                var messages = Ui.CloseMessageBoxes();
                frmDownload dialog = new frmDownload();
                dialog.Show();
                // A three-digit school number is refused at once with a message box, and nothing
                // reaches the log.
                Login(dialog, "123", "geheim1");
                Assert.Single(messages);
                Assert.Equal("", Log(dialog));

                Login(dialog, "12345", "falsch1");
                Ui.Until(() => Log(dialog).Contains("--> Falsches Passwort."), () => Log(dialog));
                // Start is enabled again after each failed run, so the next login can begin.
                Ui.Until(() => Ui.Get<Button>(dialog, "btStart").Enabled);

                Login(dialog, "99999", "geheim1");
                Ui.Until(() => Log(dialog).Contains("--> Die Schulnummer 99999 ist nicht bekannt."));
                Ui.Until(() => Ui.Get<Button>(dialog, "btStart").Enabled);

                // Port 1 leaves the proxy unreachable, so the first package, the update
                // information, fails to download.
                clsSettings.ProxyPort = 1;
                Login(dialog, "12345", "geheim1");
                Ui.Until(() => Log(dialog).Contains("FEHLER: Beim Download des Pakets 'Updateinformationen' ist ein Fehler aufgetreten."));
                Ui.Until(() => Ui.Get<Button>(dialog, "btStart").Enabled);
                dialog.Close();
            });
            // None of the failed attempts may leave a plugin folder behind.
            Assert.Empty(Directory.GetDirectories(Path.Combine(data, "KT-Programme")));
        }

        [Fact]
        public void Update_CancelledDuringAPluginResumesAndFinishes()
        {
            string data = Ui.NewDataFolder();
            using (Portal slow = new Portal(1))
            {
                slow.Use();
                Ui.Run(() =>
                {
                    frmDownload dialog = new frmDownload();
                    dialog.Show();
                    Login(dialog, "12345", "geheim1");
                    // This waits until the dialog is requesting a plugin, then cancels.
                    Ui.Until(() => Ui.Get<Label>(dialog, "lblCurrentFile").Text.StartsWith("Anfrage: KT-Programm"), () => Log(dialog));
                    Ui.Click(dialog, "btCancel");
                    Ui.Until(() => Ui.Get<Label>(dialog, "lblCurrentFile").Text.EndsWith("wurde abgebrochen."));
                    // Starting again must finish the whole update, which both plugin exes on disk
                    // confirm.
                    Ui.Click(dialog, "btStart");
                    Ui.Until(() => Log(dialog).Contains("erfolgreich beendet"), () => Log(dialog));
                    dialog.Close();
                });
            }
            Assert.True(File.Exists(Path.Combine(data, "KT-Programme", "ktRechnenV100", "ktRechnen.exe")));
            Assert.True(File.Exists(Path.Combine(data, "KT-Programme", "ktLesenV100", "ktLesen.exe")));
        }

        [Fact]
        public void Help_ShowsTheOnlinePageWhenConnectedElseTheOfflinePageAndTheHelpFile()
        {
            string viewer = Ui.Recorder("hilfe");
            // MONO_HELP_VIEWER names the recorder, so opening the help file runs the script, which
            // records the file's path.
            Environment.SetEnvironmentVariable("MONO_HELP_VIEWER", viewer);
            string data = Ui.NewDataFolder();
            portal.Use();
            Ui.Run(() =>
            {
                frmMain main = Ui.ShowMain();
                Ui.Click(main, "mmiHelpShow");
                Assert.Contains("Klicken Sie dazu", Ui.Temp("help.html"));
                // Cutting the proxy gives the offline page, and the local help file is opened in
                // the viewer.
                clsSettings.ProxyPort = 1;
                Ui.Click(main, "mmiHelpShow");
                Assert.Contains("Es konnte jedoch keine Internetverbindung erkannt werden.", Ui.Temp("help.html"));
                Ui.Until(() => File.Exists(viewer + ".txt"));
                main.Close();
            });
            // The viewer was given the help file in the data folder.
            Assert.Equal(Path.Combine(data, "ralrivel.chm"), File.ReadAllText(viewer + ".txt").Trim());
        }
    }
}
