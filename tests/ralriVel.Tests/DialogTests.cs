/*
 * Drives the import and access-rights dialogs on the shared UI thread from Ui, then checks the
 * plugin list, the data folder and each dialog's own error flag. The import test builds plugins
 * and update.ktx in one data folder and zips them. It then makes a second, empty folder current,
 * so only the import can fill the list. Watchers for dialogs and message boxes are set up before
 * the click that shows them, so they are already running when the dialog appears.
 */
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace ralriVel.Tests
{
    public class DialogTests
    {
        [Fact]
        public void Import_FromTheMenuUnpacksTheArchiveAndReloadsTheList()
        {
            // This folder only supplies the archive's entries. The second NewDataFolder below
            // makes an empty folder current, so the main list starts with no rows.
            string staging = Ui.NewDataFolder();
            Ui.Plugin("ktAV1", "ktA", "Programm A", "1.0.0.0");
            Ui.Plugin("ktBV1", "ktB", "Programm B", "2.0.0.0");
            Ui.UpdateList(new[] { "Programm A", "ktA", "ktAV1", "1.0.0.0" }, new[] { "Programm B", "ktB", "ktBV1", "2.0.0.0" });
            Ui.NewDataFolder();
            // The archive goes into the download folder that clsSettings gives after the switch,
            // which lies in the new data folder.
            string archive = Path.Combine(clsSettings.GetSettingFolderDataDownload, "import.ktc");
            using (ZipArchive zip = new ZipArchive(File.Create(archive), ZipArchiveMode.Create))
            {
                // Entry names keep their paths relative to the data folder, so unpacking recreates
                // update.ktx and KT-Programme/<folder>/<exe> in the new folder.
                foreach (string entry in new[] { "update.ktx", "KT-Programme/ktAV1/ktA.exe", "KT-Programme/ktBV1/ktB.exe" })
                {
                    zip.CreateEntryFromFile(Path.Combine(staging, entry), entry);
                }
            }
            Ui.Run(() =>
            {
                frmMain main = Ui.ShowMain();
                Assert.Empty(Ui.Rows(main));
                // This is registered before the menu click, so its timer finds the import dialog
                // once the click has shown it.
                Ui.WhenShown<frmImport>(dialog =>
                {
                    Ui.Get<TextBox>(dialog, "tbFile").Text = archive;
                    Ui.Click(dialog, "btImport");
                });
                Ui.Click(main, "mmiUpdateFromFile");
                // The list is reloaded from the unpacked update.ktx. Both plugins match their
                // installed versions, so neither row carries a version suffix.
                Assert.Equal(new[] { "Programm A", "Programm B" }, Ui.Rows(main));
                main.Close();
            });
        }

        [Fact]
        public void Import_RefusesAnEmptyFileAndAFileThatIsNoZip()
        {
            string data = Ui.NewDataFolder();
            File.WriteAllText(Path.Combine(data, "Download", "leer.ktc"), "");
            File.WriteAllText(Path.Combine(data, "Download", "text.ktc"), "kein Archiv");
            Ui.Run(() =>
            {
                // This starts the watcher that closes each message box and records its caption.
                // Each refused file is expected to raise exactly one box, two in all.
                var messages = Ui.CloseMessageBoxes();
                foreach (string file in new[] { "leer.ktc", "text.ktc" })
                {
                    frmImport dialog = new frmImport();
                    dialog.Show();
                    Ui.Get<TextBox>(dialog, "tbFile").Text = Path.Combine(data, "Download", file);
                    Ui.Click(dialog, "btImport");
                    // The dialog's own HasErrors flag is read right after the click returns.
                    Assert.True(dialog.HasErrors);
                    dialog.Close();
                }
                Assert.Equal(2, messages.Count);
            });
            // Neither refused file may leave an unpacked update.ktx in the data folder.
            Assert.False(File.Exists(Path.Combine(data, "update.ktx")));
        }

        [Fact]
        public void AccessRights_ListsEveryFolderWithRightsAndAMissingFolderAsUnknown()
        {
            string data = Ui.NewDataFolder();
            Directory.CreateDirectory(Path.Combine(data, "KT-Programme", "ktAV1"));
            Ui.Run(() =>
            {
                frmAccessRights dialog = new frmAccessRights(data);
                dialog.Show();
                ListViewItem[] rows = Ui.Get<ListView>(dialog, "lvFolders").Items.Cast<ListViewItem>().ToArray();
                // The data folder itself and every folder below it must each appear once. Both
                // sides are sorted, so the dialog's row order does not matter.
                Assert.Equal(new[] { data }.Concat(Directory.GetDirectories(data, "*", SearchOption.AllDirectories)).OrderBy(p => p), rows.Select(row => row.Text).OrderBy(p => p));
                // Image 0 and the text below mark a folder that has read and write rights.
                Assert.All(rows, row => Assert.Equal(0, row.ImageIndex));
                Assert.All(rows, row => Assert.Equal("Lese- und Schreibrechte vorhanden.", row.SubItems[1].Text));
                dialog.Close();

                dialog = new frmAccessRights(Path.Combine(data, "fehlt"));
                dialog.Show();
                // A folder that does not exist gives a single row with image 2.
                Assert.Equal(2, Ui.Get<ListView>(dialog, "lvFolders").Items.Cast<ListViewItem>().Single().ImageIndex);
                dialog.Close();
            });
        }
    }
}
