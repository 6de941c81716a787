/*
 * Calls clsExecute's static methods directly against a fresh data folder and checks the lists and
 * error state they leave behind. The lists are ArrayLists of clsSettings.ktVersionFile and are
 * shared static state. Each test therefore begins with Ui.NewDataFolder, which also clears
 * HasErrors and both error texts.
 */
using System.IO;
using System.IO.Compression;
using System.Linq;
using Xunit;

namespace ralriVel.Tests
{
    public class ExecuteTests
    {
        /// <summary>
        /// Flattens each entry to name|path|filename|version, so a whole list can be compared with
        /// one array assertion. An element of another type makes the cast throw.
        /// </summary>
        private static string[] Describe(System.Collections.ArrayList list)
        {
            return list.Cast<clsSettings.ktVersionFile>().Select(p => p.Name + "|" + p.Path + "|" + p.Filename + "|" + p.Version).ToArray();
        }

        [Fact]
        public void ExampleUpdateFile_IsReadBackAsOnePluginAndOneReplacement()
        {
            string file = Path.Combine(Ui.NewDataFolder(), "beispiel.ktx");
            // The sample file written here is read back by the same class, so the test checks that
            // the writer and the reader agree.
            clsExecute.writeXMLUpdateFile(file);
            clsExecute.xmlExtractPluginAndFileInformations(file);
            Assert.Equal(new[] { "Installationstest|kt2006InstallationstestV100|kt2006Installationstest|1.0.1.0" }, Describe(clsExecute.listRequiredPlugins));
            // Single throws unless exactly one replacement file was read.
            clsSettings.ktVersionFile replace = (clsSettings.ktVersionFile)clsExecute.listRequiredReplaceFiles.Cast<object>().Single();
            Assert.Equal("ralriVel.chm", replace.Filename);
            Assert.False(replace.IsPlugin);
        }

        [Fact]
        public void StartupProcedure_SortsPluginsIntoCurrentOutdatedAndMissing()
        {
            Ui.NewDataFolder();
            Ui.Plugin("ktAV1", "ktA", "Programm A", "1.0.0.0");
            Ui.Plugin("ktBV1", "ktB", "Programm B", "1.0.0.0");
            Ui.UpdateList(new[] { "Programm A", "ktA", "ktAV1", "1.0.0.0" }, new[] { "Programm B", "ktB", "ktBV1", "2.0.0.0" }, new[] { "Programm C", "ktC", "ktCV3", "3.0.0.0" });
            clsExecute.StartupProcedure();
            Assert.False(clsExecute.HasErrors, clsExecute.ErrorDescription);
            Assert.Equal(new[] { "Programm A|ktAV1|ktA|1.0.0.0" }, Describe(clsExecute.listActivePlugins));
            Assert.Equal(new[] { "Programm B|ktBV1|ktB|1.0.0.0" }, Describe(clsExecute.listOutdatedPlugins));
            Assert.Equal(new[] { "Programm B|ktBV1|ktB|2.0.0.0", "Programm C|ktCV3|ktC|3.0.0.0" }, Describe(clsExecute.listMissingPlugins));
            // The expected text is the AssemblyDescription that Ui.Plugin compiles into A's exe.
            Assert.Equal("Beschreibung von Programm A", ((clsSettings.ktVersionFile)clsExecute.listActivePlugins[0]).Description);
        }

        [Fact]
        public void PackageChecks_AMissingPackageIsNotDecryptedAndAShortOrEmptyFileIsNoServerMessage()
        {
            string data = Ui.NewDataFolder();
            // Neither file exists, so decryption must return false.
            Assert.False(clsExecute.DecryptFile("geheim1", Path.Combine(data, "Temp", "fehlt.ktd"), Path.Combine(data, "Temp", "fehlt.ktc")));
            string file = Path.Combine(data, "Temp", "antwort.ktd");
            // An empty file and a short two-line text are both expected to give an empty message
            // and no error.
            foreach (string content in new[] { "", "OK\nweiter" })
            {
                // The flag is reset before each round, so each content is judged on its own call.
                clsExecute.HasErrors = false;
                File.WriteAllText(file, content);
                Assert.Equal("", clsExecute.CheckMessageFile(file));
                Assert.False(clsExecute.HasErrors, clsExecute.ErrorDescription);
            }
        }

        [Fact]
        public void UncompressZipArchive_RefusesAnEntryOutsideTheTarget()
        {
            string data = Ui.NewDataFolder();
            string archive = Path.Combine(data, "Download", "boese.ktc");
            using (ZipArchive zip = new ZipArchive(File.Create(archive), ZipArchiveMode.Create))
            {
                // This entry name climbs out of the target folder with ../.
                using (StreamWriter writer = new StreamWriter(zip.CreateEntry("../boese.txt").Open()))
                {
                    writer.Write("boese");
                }
            }
            // The target is the data folder with a trailing backslash. The call must refuse the
            // whole archive and return false.
            Assert.False(clsExecute.UncompressZipArchive(archive, clsSettings.ApplicationDataFolder + "\\"));
            Assert.Contains("Ungültiger Eintrag im Paket: ../boese.txt", clsExecute.ErrorDescription);
            // The file must not appear in the parent of the data folder, which is where ../ would
            // have put it.
            Assert.False(File.Exists(Path.Combine(Path.GetDirectoryName(data), "boese.txt")));
        }
    }
}
