/*
 * Bundles the application's own runtime chores in one static class: reading its assembly metadata,
 * probing internet access, opening folders, launching plugin executables, unpacking ZIP packages,
 * decrypting TripleDES files and generating the HTML and CSS used as built-in help.
 * StartupProcedure ties most of this together. It creates the working folders, parses the local
 * update XML through the XML helpers at the end of the class into the required lists, then scans
 * the plugins folder and sorts every executable it finds into active, outdated or missing. The
 * support page later renders those shared lists, so it shows the state left by the last
 * StartupProcedure run. Most failures are caught and recorded in the three public error fields
 * instead of being thrown. IsConnectToWeb and CountNumberOfFilesInZipArchive only fold failures
 * into their return value.
 */
using System;
using System.IO;
using System.Windows.Forms;
using System.Reflection;
using System.Xml;
using System.Text;
using System.Collections;
using System.Security.Cryptography;
using System.Net;
using ICSharpCode.SharpZipLib.Zip;

namespace ralriVel
{
        /// <summary>
        /// Funktionen in dieser Klasse dienen der programmm internen Ausführung von Funktionen.
        /// </summary>
    public static class clsExecute
    {

        // Fehlervariablen
            public static bool HasErrors = false;
            /// <summary>
            /// Shared error state for the whole class. Some catch blocks append a line to
            /// ErrorMessage and the exception text to ErrorDescription. Others overwrite both, so
            /// an earlier message can be lost: unpacking, list comparison, temp clearing,
            /// decrypting, message-file reading and XML parsing. Nothing here sets HasErrors back
            /// to false or empties the strings, so callers must reset them before an operation if
            /// they want to see only its errors.
            /// </summary>
            public static string ErrorMessage = "";
            public static string ErrorDescription = "";

        // Listen der KT-Programme
            public static ArrayList listActivePlugins = new ArrayList();
            /// <summary>
            /// Lists of clsSettings.ktVersionFile objects built by StartupProcedure.
            /// listRequiredPlugins and listRequiredReplaceFiles come from the local update XML.
            /// listActivePlugins holds found executables that match a required entry,
            /// listOutdatedPlugins holds found executables that match none, and listMissingPlugins
            /// holds required entries with no matching executable.
            /// xmlExtractPluginAndFileInformations swaps the two required lists for new instances,
            /// so a reference kept to an older instance does not see later contents.
            /// </summary>
            public static ArrayList listMissingPlugins = new ArrayList();
            public static ArrayList listOutdatedPlugins = new ArrayList();
            public static ArrayList listRequiredPlugins = new ArrayList();
            public static ArrayList listRequiredReplaceFiles = new ArrayList();


        // Eigenschaften über die Assembly

            /// <summary>
            /// Gibt den Produktnamen zurück.
            /// </summary>
            public static string AssemblyProduct
            {
                get
                {
                    // Get all Product attributes on this assembly
                    object[] attributes = Assembly.GetExecutingAssembly().GetCustomAttributes(typeof(AssemblyProductAttribute), false);
                    if (attributes.Length == 0)
                    {
                        return "";
                    }
                    return ((AssemblyProductAttribute)attributes[0]).Product;
                }
            }

            /// <summary>
            /// Gibt das Copyright zurück.
            /// </summary>
            public static string AssemblyCopyright
            {
                get
                {
                    // Get all Copyright attributes on this assembly
                    object[] attributes = Assembly.GetExecutingAssembly().GetCustomAttributes(typeof(AssemblyCopyrightAttribute), false);
                    if (attributes.Length == 0)
                    {
                        return "";
                    }
                    return ((AssemblyCopyrightAttribute)attributes[0]).Copyright;
                }
            }

            /// <summary>
            /// Gibt die Beschreibung zurück.
            /// </summary>
            public static string AssemblyDescription
            {
                get
                {
                    // Get all Description attributes on this assembly
                    object[] attributes = Assembly.GetExecutingAssembly().GetCustomAttributes(typeof(AssemblyDescriptionAttribute), false);
                    if (attributes.Length == 0)
                    {
                        return "";
                    }
                    return ((AssemblyDescriptionAttribute)attributes[0]).Description;
                }
            }

            /// <summary>
            /// Gibt die Firma zurück.
            /// </summary>
            public static string AssemblyCompany
            {
                get
                {
                    // Get all Company attributes on this assembly
                    object[] attributes = Assembly.GetExecutingAssembly().GetCustomAttributes(typeof(AssemblyCompanyAttribute), false);
                    if (attributes.Length == 0)
                    {
                        return "";
                    }
                    return ((AssemblyCompanyAttribute)attributes[0]).Company;
                }
            }

            /// <summary>
            /// Gibt den Titel zurück.
            /// </summary>
            public static string AssemblyTitle
            {
                get
                {
                    // Get all title attributes on this assembly
                    object[] attributes = Assembly.GetExecutingAssembly().GetCustomAttributes(typeof(AssemblyTitleAttribute), false);
                    // If at least one was found
                    if (attributes.Length > 0)
                    {
                        // Select the first one
                        AssemblyTitleAttribute titleAttribute = (AssemblyTitleAttribute)attributes[0];
                        if (titleAttribute.Title != "")
                        {
                            // If it is not an empty string, return it
                            return titleAttribute.Title;
                        }
                    }
                    // If there were no title attributes, or if the title attribute was the empty string, return the .exe name
                    return System.IO.Path.GetFileNameWithoutExtension(Assembly.GetExecutingAssembly().CodeBase);
                }
            }

            /// <summary>
            /// Gibt die Version zurück.
            /// </summary>
            public static string AssemblyVersion
            {
                get
                {
                    // Four-part assembly version of this application, for example 1.0.1.0.
                    // StartupProcedure compares plugins by their file version attribute instead,
                    // which can differ from this value.
                    return Assembly.GetExecutingAssembly().GetName().Version.ToString();
                }
            }

            /// <summary>
            /// Gibt die Kompatibilitätsinformation zurück.
            /// </summary>
            public static string VersionCompatibility
            {
                get
                {
                    // Returns the name of an AssemblyVersionCompatibility enum value taken from
                    // the assembly name, such as SameMachine, not a number.
                    return Assembly.GetExecutingAssembly().GetName().VersionCompatibility.ToString();
                }
            }



        /// <summary>
        /// Ermittelt, ob eine Verbindung zum Internet vorhanden oder die Verbindung unterbrochen ist.
        /// </summary>
        public static bool IsConnectToWeb()
        {
            // Returns true only when a request to the configured check URL completes with HTTP
            // status OK. Any exception ends in the catch and yields false without touching the
            // error fields. This includes timeouts, name-resolution failures, proxy errors and the
            // WebException that HttpWebRequest raises for 4xx and 5xx answers.
            bool result = false;

            try
            {
                WebRequest webRequestObject;
                WebResponse webResponseObject;
                webRequestObject = WebRequest.Create(clsSettings.SettingsCheckInternetURL);

                // With UseProxyServer off, no proxy is assigned here, so the request keeps the
                // framework's default proxy setting. Credentials are attached only when the second
                // flag is also set. User, password and domain are passed from clsSettings
                // unchanged.
                if (clsSettings.UseProxyServer == true)
                {
                    WebProxy p;
                    p = new WebProxy(clsSettings.ProxyAddress, clsSettings.ProxyPort);
                    if (clsSettings.UseProxyServerWithCredentials == true)
                    {
                        p.Credentials = new NetworkCredential(clsSettings.ProxyUser, clsSettings.ProxyPassword, clsSettings.ProxyDomain);
                    }
                    webRequestObject.Proxy = p;
                }

                // Timeout is in milliseconds: a base of ten seconds plus ProxyTimeOut counted as
                // seconds. For example, ProxyTimeOut 5 gives 10000 + 5 * 1000 = 15000 ms. The
                // extra time is added whether or not a proxy is in use.
                webRequestObject.Timeout = 10000 + clsSettings.ProxyTimeOut * 1000;

                webResponseObject = webRequestObject.GetResponse();
                // The cast expects an HTTP or HTTPS URL. A response of another type makes the cast
                // throw, and the catch turns that into false.
                if (((HttpWebResponse)webResponseObject).StatusCode == HttpStatusCode.OK)
                {
                    result = true;
                }
                else
                {
                    result = false;
                }
                // Closing the response releases the connection for reuse once the status has been
                // read.
                webResponseObject.Close();
            }
            catch
            {
                result = false;
            }

            return result;
        }


        /// <summary>
        /// Öffnet einen Ordner.
        /// </summary>
        /// <param name="path">Ordner der geöffnet werden soll.</param>
        public static void OpenFolder(string path)
        {
            try
            {
                // Starts the shell's explorer with the path as its only argument and returns
                // immediately; the process is neither kept nor awaited. A failure to start is
                // appended to the error fields instead of being thrown.
                System.Diagnostics.Process p = new System.Diagnostics.Process();
                p.EnableRaisingEvents = false;
                p.StartInfo.FileName = "explorer";
                // DirectorySeparatorChar is a backslash on Windows, so there this Replace leaves
                // the path as it is.
                p.StartInfo.Arguments = path.Replace('\\', System.IO.Path.DirectorySeparatorChar);
                p.Start();
            }
            catch (Exception err)
            {
                ErrorMessage += "Unbekannter Fehler beim Öffnen eines Ordners." + System.Environment.NewLine;
                ErrorDescription += err.Message;
                HasErrors = true;
            }
        }


        /// <summary>
        /// Startet ein KT-Programm und wartet, bis es beendet wurde.
        /// </summary>
        /// <param name="plugin">KT-Programm, das gestartet werden soll.</param>
        public static void RunPlugin(clsSettings.ktVersionFile plugin)
        {
            try
            {
                // The executable path is plain concatenation: plugins folder, then plugin.Path, a
                // backslash, plugin.Filename and the exe extension. For the sample entry from
                // writeXMLUpdateFile this gives the plugins folder followed by
                // kt2006InstallationstestV100\kt2006Installationstest plus the extension. No
                // separator is inserted after the plugins folder value, so that value must bring
                // its own.
                System.Diagnostics.Process p = new System.Diagnostics.Process();
                p.EnableRaisingEvents = false;
                p.StartInfo.FileName = clsSettings.GetSettingFolderPlugins + plugin.Path + @"\" + plugin.Filename + clsSettings.constFileExtentionBinaryExe;
                p.StartInfo.Arguments = "";
                p.Start();
                // WaitForExit blocks the calling thread until the plugin process ends, so the
                // caller does not continue until the plugin is closed; on a UI thread, the window
                // waits with it. Exceptions from Start or WaitForExit are appended to the error
                // fields.
                p.WaitForExit();
            }
            catch (Exception err)
            {
                ErrorMessage += "Unbekannter Fehler beim Ausführen eines Plugins." + System.Environment.NewLine;
                ErrorDescription += err.Message;
                HasErrors = true;
            }
        }


        /// <summary>
        /// Entpackt lokal eine Datei im ZIP-Format.
        /// </summary>
        /// <param name="filenameIN">Name der ZIP-Datei.</param>
        /// <param name="folderOUT">Pfad in dem die Dateien aus der ZIP-Datei entpackt werden sollen.</param>
        public static bool UncompressZipArchive(string filenameIN, string folderOUT)
        {
            // Streams the archive one entry at a time instead of loading it whole, and returns
            // false at the first failure. Files extracted before that failure stay on disk;
            // nothing is undone.
            bool result = true;

            // Hier wird die ZIP-Datei entpackt.
            try
            {

                // create a zip stream for reading
                ZipInputStream s = new ZipInputStream(System.IO.File.OpenRead(filenameIN));

                // iterate over the entry collection
                // Dies könnte eine sehr große ZIP-Datei sein.
                // Es werden nicht alle Dateien auf einmal eingelesen.
                ZipEntry theEntry = null;
                // GetNextEntry returns null after the last entry, which ends the loop. An empty
                // archive writes nothing and still returns true.
                while ((theEntry = s.GetNextEntry()) != null)
                {
                    // Every entry name goes through GetZipEntryTargetPath, which throws for names
                    // that resolve outside folderOUT. That exception lands in the catch below and
                    // aborts the remaining extraction with false.
                    string targetPath = GetZipEntryTargetPath(folderOUT, theEntry.Name);

                    // create this directory
                    string pathName = Path.GetDirectoryName(targetPath);
                    // Directory entries end with a separator, so their file-name part is empty and
                    // only the folder is created for them.
                    string fileName = Path.GetFileName(targetPath);

                    // CreateDirectory also creates missing parent folders and does nothing for an
                    // existing one. Files can therefore arrive in any order, even without their
                    // own directory entries in the archive.
                    Directory.CreateDirectory(pathName);

                    // copy the current file only if it is a file (and not a directory)
                    if (fileName != String.Empty)
                    {
                        // create a new file
                        FileStream streamWriter = File.Create(targetPath);

                        // fill the new file
                        int size = 2048;
                        // File.Create truncates an existing file of the same name, so extracting
                        // over an earlier installation replaces files rather than appending to
                        // them. The buffer is reused for every read.
                        byte[] data = new byte[2048];
                        // Read on the ZipInputStream returns data of the current entry only and
                        // returns 0 at that entry's end, which stops the copy. For example, a
                        // 5000-byte entry is written as 2048, 2048 and 904 bytes.
                        while (true)
                        {
                            size = s.Read(data, 0, data.Length);
                            if (size > 0)
                            {
                                streamWriter.Write(data, 0, size);
                            }
                            else
                            {
                                break;
                            }
                        }
                        streamWriter.Close();
                    }
                }
                s.Close();
            }
            catch (Exception err)
            {
                // Overwrites rather than appends the error texts. For a rejected entry name,
                // ErrorDescription carries the IOException message including that entry's name.
                result = false;
                HasErrors = true;
                ErrorMessage = "Fehler beim Entpacken eines Paketes.";
                ErrorDescription = err.Message;
            }
            return result;
        }


        /// <summary>
        /// Ermittelt den Zielpfad eines Eintrags aus einer ZIP-Datei innerhalb des Zielordners.
        /// </summary>
        /// <param name="folderOUT">Pfad in dem die Dateien entpackt werden sollen.</param>
        /// <param name="entryName">Name des Eintrags in der ZIP-Datei.</param>
        private static string GetZipEntryTargetPath(string folderOUT, string entryName)
        {
            // Derives folderOUT as a full path ending in a separator. Appending '_' makes
            // GetDirectoryName return folderOUT itself when it ends with a separator. For example,
            // C:\Data\Out\ becomes C:\Data\Out\_, whose directory is C:\Data\Out. GetFullPath also
            // resolves relative folders and dot segments before the comparison.
            string baseFolder = Path.GetDirectoryName(Path.GetFullPath(folderOUT + "_"));
            // The trailing separator keeps a sibling such as C:\Data\OutX from passing the prefix
            // test against C:\Data\Out. A drive root like C:\ already ends with one and is left as
            // it is.
            if (!baseFolder.EndsWith(Path.DirectorySeparatorChar.ToString()))
            {
                baseFolder += Path.DirectorySeparatorChar;
            }

            // The entry name is appended directly, so folderOUT is expected to end with a
            // separator. Without it, C:\Data\Out plus a\b.txt becomes C:\Data\Outa\b.txt, and the
            // base computed above is C:\Data\ instead. GetFullPath collapses .. segments: with
            // base C:\Data\Out\, the entry ..\..\x.txt resolves to C:\x.txt.
            string target = Path.GetFullPath(folderOUT + entryName);
            // A case-insensitive ordinal prefix test, matching how Windows treats path letters.
            // C:\x.txt from the example above fails it and throws, which aborts
            // UncompressZipArchive.
            if (!target.StartsWith(baseFolder, StringComparison.OrdinalIgnoreCase))
            {
                throw new IOException("Ungültiger Eintrag im Paket: " + entryName);
            }
            return target;
        }


        /// <summary>
        /// Ermittelt, ob eine Datei bereits in der übergebenen Liste enthalten ist.
        /// </summary>
        /// <param name="plugin">Datei name die verglichen werden soll.</param>
        /// <param name="list">ArrayList in der die Datei enthalten sein könnte.</param>
        public static bool PluginIsInList(clsSettings.ktVersionFile plugin, ArrayList list)
        {
            try
            {
                for (int i = 0; i < list.Count; i++)
                {
                    // The single & evaluates all three comparisons every time. A null list, a null
                    // plugin or a list element that is not a ktVersionFile raises a
                    // NullReferenceException. The catch records it and the method returns false,
                    // so false can also mean the comparison itself failed; HasErrors tells the two
                    // apart.
                    if (
                        (list[i] as clsSettings.ktVersionFile).Filename == plugin.Filename
                        & //and
                        (list[i] as clsSettings.ktVersionFile).Path == plugin.Path
                        & //and
                        (list[i] as clsSettings.ktVersionFile).Version == plugin.Version
                        )
                    {
                        return true;
                    }
                }
            }
            catch (Exception err)
            {
                HasErrors = true;
                ErrorMessage = "Fehler beim Vergleich von KT-Programmen.";
                ErrorDescription = err.Message;
            }

            return false;
        }


        /// <summary>
        /// Löscht alle Dateien im TEMP
        /// </summary>
        public static void ClearTempFolder()
        {
            try
            {
                // Deletes only files directly inside the temp folder; subfolders and their
                // contents remain. The first file that cannot be deleted, for example because it
                // is still open, ends the loop. Later files then stay, and the error fields are
                // overwritten.
                System.IO.DirectoryInfo TargetFolder = new System.IO.DirectoryInfo(clsSettings.GetSettingFolderTemp);
                foreach (FileInfo filename in TargetFolder.GetFiles())
                {
                    filename.Delete();
                }
            }
            catch (Exception err)
            {
                HasErrors = true;
                ErrorMessage = "Fehler beim Löschen des temporären Verzeichnisses.";
                ErrorDescription = err.Message;
            }
        }

        /// <summary>
        /// Liest vorhandene Dateien im Verzeichnis Plugins aus.
        /// </summary>
        public static void StartupProcedure()
        {
            // Zunächst sollen einmal alle benötigten Hilfswerte aktualisiert werdenen.
            listRequiredPlugins.Clear();
            // StartupProcedure runs three stages, each catching its own failures, so one failed
            // stage does not stop the next. First it creates the folders. Then it reads the local
            // update XML into the required lists. Finally it scans the plugins folder, sorting
            // each executable into active or outdated and then listing required entries without an
            // executable as missing. Emptying all five lists first keeps a repeated call from
            // mixing old and new results.
            listRequiredReplaceFiles.Clear();
            listOutdatedPlugins.Clear();
            listMissingPlugins.Clear();
            listActivePlugins.Clear();

            // Automatisch Verzeichnisse erstellen, falls diese nicht exisitieren.
            try
            {
                // - Datenverzeichnis "Download" im Datenverzeichnis.
                if (System.IO.Directory.Exists(clsSettings.GetSettingFolderDataDownload) == false)
                {
                    // Each folder is created only when absent, together with any missing parents.
                    // One failing folder skips those after it in this block, but the XML and
                    // plugin stages still run.
                    System.IO.Directory.CreateDirectory(clsSettings.GetSettingFolderDataDownload);
                }

                // - Datenverzeichnis "Schule" im Datenverzeichnis.
                if (System.IO.Directory.Exists(clsSettings.GetSettingFolderDataSchool) == false)
                {
                    System.IO.Directory.CreateDirectory(clsSettings.GetSettingFolderDataSchool);
                }

                // - Datenverzeichnis "Upload" im Datenverzeichnis.
                if (System.IO.Directory.Exists(clsSettings.GetSettingFolderDataUpload) == false)
                {
                    System.IO.Directory.CreateDirectory(clsSettings.GetSettingFolderDataUpload);
                }

                // - Verzeichnis "Plugins" im Ausführungsverzeichnis
                if (System.IO.Directory.Exists(clsSettings.GetSettingFolderPlugins) == false)
                {
                    System.IO.Directory.CreateDirectory(clsSettings.GetSettingFolderPlugins);
                }

                // - Verzeichnis "Temp" im Ausführungsverzeichnis
                if (System.IO.Directory.Exists(clsSettings.GetSettingFolderTemp) == false)
                {
                    System.IO.Directory.CreateDirectory(clsSettings.GetSettingFolderTemp);
                }
            }
            catch (Exception err)
            {
                ErrorMessage += "Unbekannter Fehler beim Prüfen der Verzeichnisstruktur." + System.Environment.NewLine;
                ErrorDescription += err.Message;
                HasErrors = true;
            }

            // Die XML-Datei 'Update.ktx' muss nach Plugins und ersetzenden Dateien durchsucht werden,
            // da diese Informationen für den Rest der Prüfung notwendig sind (vergleich).
            try
            {
                // Lokalen Pfad prüfen
                if (System.IO.File.Exists(clsSettings.ApplicationDataFolder + @"\" + clsSettings.constLocalVersionFileName + clsSettings.constFileExtentionXMLFile) == true)
                {
                    // When no local version file exists, the required lists stay empty. Every
                    // executable found later then counts as outdated, and nothing is reported
                    // missing. The file path is ApplicationDataFolder, a backslash, the version
                    // file name and the XML extension.
                    xmlExtractPluginAndFileInformations(clsSettings.ApplicationDataFolder + @"\" + clsSettings.constLocalVersionFileName + clsSettings.constFileExtentionXMLFile);
                }
            }
            catch (Exception err)
            {
                ErrorMessage += "Unbekannter Fehler beim Verarbeiten der lokalen UPDATE-Datei." + System.Environment.NewLine;
                ErrorDescription += err.Message;
                HasErrors = true;
            }


            // Suchen der Plugins im Verzeichnis Plugins
            //		- die aktuellen Versionen sollen ermittelt werden
            //		- es soll geprüft werden, ob ein Update notwendig ist
            try
            {
                // Temorar
                System.Reflection.AssemblyTitleAttribute pluginAssemblyTitle = null;
                System.Reflection.AssemblyDescriptionAttribute pluginAssemblyDescription = null;
                System.Reflection.AssemblyFileVersionAttribute pluginAssemblyVersion = null;

                // Prüfen ob Plugins vorhanden sind.
                string[] subdirs = System.IO.Directory.GetDirectories(clsSettings.GetSettingFolderPlugins);


                // Plugins mit Bezeichnung, Beschreibung, Dateinamen und Version erstellen
                for (int subdir = 0; subdir < subdirs.Length; subdir++)
                {
                    // exe-Datei ermitteln
                    string[] filenames = System.IO.Directory.GetFiles(subdirs[subdir], "*" + clsSettings.constFileExtentionBinaryExe);

                    // Only files with the exe extension in the immediate subfolders of the plugins
                    // folder are examined. Files lying directly in the plugins folder, and deeper
                    // subfolders, are not scanned. The subfolder name becomes the plugin's Path,
                    // and the file name without extension its Filename.
                    for (int filename = 0; filename < filenames.Length; filename++)
                    {


                        try
                        {
                            // The three attributes are reset for each file, so a plugin lacking
                            // one of them never inherits the previous plugin's title, description
                            // or version.
                            pluginAssemblyTitle = null;
                            pluginAssemblyDescription = null;
                            pluginAssemblyVersion = null;
                            // exlusiv für diese Schleife
                            object[] customAttributes = System.Reflection.Assembly.LoadFile(filenames[filename]).GetCustomAttributes(false);

                            // Assembly.LoadFile loads the executable into this process just to
                            // read its attributes, and it stays loaded there. A file that is not a
                            // .NET assembly throws BadImageFormatException, which the generic
                            // catch below records before moving on. If an attribute kind appears
                            // more than once, the last one found is kept.
                            for (int i = 0; i < customAttributes.Length; i++)
                            {
                                if (customAttributes[i] is System.Reflection.AssemblyTitleAttribute)
                                {
                                    // Titel-Attribute holen
                                    pluginAssemblyTitle = (System.Reflection.AssemblyTitleAttribute)customAttributes[i];
                                }
                                else if (customAttributes[i] is System.Reflection.AssemblyDescriptionAttribute)
                                {
                                    // Beschreibungs-Attribute holen
                                    pluginAssemblyDescription = (System.Reflection.AssemblyDescriptionAttribute)customAttributes[i];
                                }
                                else if (customAttributes[i] is System.Reflection.AssemblyFileVersionAttribute)
                                {
                                    // Versions-Attribute holen
                                    pluginAssemblyVersion = (System.Reflection.AssemblyFileVersionAttribute)customAttributes[i];
                                }
                            }

                            string folder = System.IO.Path.GetFileName(subdirs[subdir]);
                            string file = System.IO.Path.GetFileNameWithoutExtension(filenames[filename]);

                            clsSettings.ktVersionFile newPlugin = new clsSettings.ktVersionFile(
                                pluginAssemblyTitle?.Title ?? ""
                                , pluginAssemblyDescription?.Description ?? ""
                                , file // - Dateiname des Plugins
                                , folder // - Ordner des Plugins
                                , pluginAssemblyVersion?.Version ?? ""
                                , ""
                                );


                            // Prüfen ob Plugin gelistet dürfte
                            if (PluginIsInList(newPlugin, listRequiredPlugins) == false)
                            {
                                // veraltete Plugins
                                listOutdatedPlugins.Add(newPlugin);
                            }
                            else
                            {
                                // aktuelle Plugins
                                listActivePlugins.Add(newPlugin);
                            }
                        }
                        catch (System.IO.FileLoadException err)
                        {
                            // Both catches record the failure and let the loop continue with the
                            // next file, so one unreadable executable does not hide the others.
                            ErrorMessage += "Es ist ein Fehler beim Lesen der Dateiinformationen aufgetreten." + System.Environment.NewLine;
                            ErrorDescription += err.Message;
                            HasErrors = true;
                        }
                        catch (Exception err)
                        {
                            ErrorMessage += "Unbekannter Fehler beim Lesen der Dateiinformationen." + System.Environment.NewLine;
                            ErrorDescription += err.Message;
                            HasErrors = true;
                        }

                    }
                }

                // Prüfen, ob alle Pläne gefunden wurden
                //		- Plugins aus XML-Liste als fehlend markieren.
                try
                {

                    // A required entry is missing when no active plugin matches it on filename,
                    // folder and version. Every active plugin was itself matched against
                    // listRequiredPlugins, so this leaves just the required entries without a
                    // matching executable. A required entry listed twice is checked twice and can
                    // appear twice as missing.
                    for (int plugin = 0; plugin < listRequiredPlugins.Count; plugin++)
                    {
                        if (PluginIsInList(listRequiredPlugins[plugin] as clsSettings.ktVersionFile, listActivePlugins) == false)
                        {
                            listMissingPlugins.Add(listRequiredPlugins[plugin]);
                        }
                    }
                }
                catch (Exception err)
                {
                    ErrorMessage += "Unbekannter Fehler beim Prüfen der KT-Programme." + System.Environment.NewLine;
                    ErrorDescription += err.Message;
                    HasErrors = true;
                }

            }
            catch (Exception err)
            {
                // Reached when the plugins folder itself cannot be listed, for instance if
                // creating it failed above. Then no plugin is classified, and the missing check is
                // skipped as well.
                ErrorMessage += "Unbekannter Fehler beim Einlesen der KT-Programme." + System.Environment.NewLine;
                ErrorDescription += err.Message;
                HasErrors = true;
            }


        }	// hier endet die Funktion StartupProcedure



        /// <summary>
        /// Entpackt eine Datei aus einem Container.
        /// </summary>
        /// <param name="password">Passwort.</param>
        /// <param name="filenameIN">Name der eingelesenen Datei.</param>
        /// <param name="filenameOUT">Name der entpackten Datei.</param>
        public static bool DecryptFile(string password, string filenameIN, string filenameOUT)
        {

                // Decrypts filenameIN into filenameOUT with TripleDES in CBC mode and PKCS7
                // padding. The key is the 16-byte MD5 hash of the password, which TripleDES takes
                // as a two-part key. The IV is the byte form of the constant constIVkey in the
                // system default encoding; CBC uses one 8-byte block as IV. Returns false on any
                // failure, but only failures outside the final flush also set the error fields.
                bool result = true;

                try
                {

                        // Passphrase bilden
                            MD5 passphraseGenerator = new MD5CryptoServiceProvider();
                            // Encoding.Default is the system's ANSI code page. A password
                            // containing non-ASCII characters can therefore produce different key
                            // bytes on machines with different code pages.
                            byte[] passphrase = Encoding.Default.GetBytes(password);
                            byte[] hash = passphraseGenerator.ComputeHash(passphrase);
                            byte[] iv = Encoding.Default.GetBytes(clsSettings.constIVkey);

                        // Streams öffnen
                            FileStream streamIN = new FileStream(filenameIN, FileMode.Open, FileAccess.Read);
                            // OpenOrCreate keeps existing content, so SetLength(0) is needed.
                            // Without it, bytes from a longer earlier output would remain after
                            // the newly decrypted data.
                            FileStream streamOUT = new FileStream(filenameOUT, FileMode.OpenOrCreate, FileAccess.Write);
                            streamOUT.SetLength(0);

                        // Input-Block
                            byte[] bin = new byte[100];
                        // position of data
                            long rdlen = 0;
                        // length of data
                            long totlen = streamIN.Length;



                        // Prozedur
                            TripleDESCryptoServiceProvider tdes = new TripleDESCryptoServiceProvider();
                            tdes.Mode = CipherMode.CBC;
                            tdes.Padding = PaddingMode.PKCS7;

                        // entpacken
                            CryptoStream decStream = new CryptoStream(streamOUT, tdes.CreateDecryptor(hash, iv), CryptoStreamMode.Write);

                            // Feeds the encrypted input in chunks of up to 100 bytes into the
                            // decrypting stream until the counted bytes reach the input length.
                            // For example, a 250-byte file is read as 100, 100 and 50. Decrypted
                            // bytes reach filenameOUT as the CryptoStream produces them.
                            while (rdlen < totlen)
                            {
                                int len = streamIN.Read(bin, 0, 100);
                                decStream.Write(bin, 0, len);

                                rdlen += len;
                            }

                    //   Streams schlie·en
                            try
                            {
                                // FlushFinalBlock decrypts the last block and strips the PKCS7
                                // padding. A wrong password or damaged input usually shows up here
                                // as a padding error. That sets result to false without filling
                                // the error fields, and the output file keeps what was written
                                // before.
                                decStream.FlushFinalBlock();
                                decStream.Close();
                            }
                            catch (Exception)
                            {
                                result = false;
                            }

                            // Reached in both outcomes of the inner try. After a successful
                            // decStream.Close, streamOUT is already closed, because closing a
                            // CryptoStream closes the stream it wraps, and closing it again has no
                            // further effect.
                            streamOUT.Close();
                            streamIN.Close();

                }
                catch (Exception err)
                {
                    result = false;
                    HasErrors = true;
                    ErrorMessage = "Fehler beim Entpacken der Datei.";
                    ErrorDescription = err.Message;
                }


                return result;
        }


        /// <summary>
        /// Löscht die Datei 'proxytest.txt' im temporären Verzeichnis.
        /// </summary>
        public static void DeleteProxyTestFile()
        {
            try
            {
                // File.Delete does not throw when the file does not exist, so this does nothing if
                // no proxy test file was written. The file name is appended straight to the temp
                // folder value. A locked file or missing rights end in the catch.
                System.IO.File.Delete(clsSettings.GetSettingFolderTemp + "proxytest.txt");

            }
            catch (Exception err)
            {
                ErrorMessage += "Fehler beim Zugriff auf das temporäre Verzeichnis. Schreibrechte?" + System.Environment.NewLine;
                ErrorDescription += err.Message;
                HasErrors = true;
            }
        }



        // temp. Dateien für die Hilfe

        /// <summary>
        /// Erstellt eine Datei mit bestimmtem Inhalt.
        /// </summary>
        public static void hlp_WriteFile(string content, string file)
        {

            // The target is the temp folder value with the given name appended directly; no
            // separator is inserted.
            string fileName = clsSettings.GetSettingFolderTemp + file;

            try
            {

                // Passing false overwrites an existing file instead of appending. Encoding.Unicode
                // writes UTF-16 with a byte order mark, so umlauts in the generated pages do not
                // depend on the system code page.
                TextWriter tw = new StreamWriter(fileName, false, Encoding.Unicode);
                tw.Write(content);
                tw.Close();
            }
            catch (Exception err)
            {
                ErrorMessage += "Fehler beim Zugriff auf das Temporäre Verzeichnis. Schreibrechte?" + System.Environment.NewLine;
                ErrorDescription += err.Message;
                HasErrors = true;

            }
        }


        /// <summary>
        /// Zaehlt fehlerfrei ermittelte Einträge in einem ZIP-Container, sodass Fehler bemerkt werden können.
        /// </summary>
        /// <param name="filename"></param>
        public static int CountNumberOfFilesInZipArchive(string filename)
        {
            // Counts every entry, directory entries included, by walking the entry headers with
            // GetNextEntry. Any failure, such as a missing or damaged file, returns 0 without
            // touching the error fields. An archive that breaks partway also gives 0, not the
            // count reached so far, so 0 means empty or unreadable.
            int result = 0;

            try
            {
                ZipInputStream s = new ZipInputStream(System.IO.File.OpenRead(filename));
                ZipEntry theEntry = null;
                while ((theEntry = s.GetNextEntry()) != null)
                {
                    result++;
                }
                s.Close();
            }
            catch
            {
                result = 0;
            }

            return result;
        }



        /// <summary>
        /// Ermittelt im Lesestream Status und Systemmeldungen aus einer Datei, sofern diese vorhanden ist.
        /// Die Datei kommt vom Webserver und wird durchm Kompetenztest.NET automatisch erstellt.
        /// Es handelt sich um eine Servertypische Nachricht.
        /// </summary>
        /// <param name="filename">Dateiüberprüfung</param>
        public static string CheckMessageFile(string filename)
        {
            // Looks only at the first line. If it starts with clsSettings.constErrorKey (ordinal,
            // case-sensitive), the message is the rest of that line followed by the remainder of
            // the file. Otherwise, or for an empty file, the result is empty. For example, a first
            // line holding the key plus Server busy and a second line Retry later gives Server
            // busy joined directly to Retry later, because ReadLine drops the line break.
            string systemMessage = "";
            
            try
            {
                System.IO.StreamReader reader = new System.IO.StreamReader(System.IO.File.OpenRead(filename));
                systemMessage = reader.ReadLine();

                if (systemMessage == null || !systemMessage.StartsWith(clsSettings.constErrorKey, StringComparison.Ordinal))
                {
                    // Keine Fehlermeldung von einem Webserver.
                    systemMessage = "";
                }
                else
                {
                    // Datei enthält eine Systemnachricht vom Web-Server.
                    systemMessage = systemMessage.Substring(clsSettings.constErrorKey.Length, systemMessage.Length - clsSettings.constErrorKey.Length) + reader.ReadToEnd();
                }

                // Objekt zum Lesen schließen
                reader.Close();


            }
            catch (Exception err)
            {
                // A read failure returns an empty string, the same as a file without a message,
                // but sets HasErrors and replaces the error texts.
                systemMessage = "";
                HasErrors = true;
                ErrorMessage = "Fehler beim Verarbeiten eines Paketes.";
                ErrorDescription = err.Message;
            }
            
            return systemMessage;
        }

        #region ## HELP CONTAINER ##------------------------------------------------------------------------

        #region CSS
        /// <summary>
        /// Erstellt eine Cascading Style Sheet.
        /// </summary>
        public static string hlp_Create_CSS()
        {
            // Builds the stylesheet that every help page below links as ralrivel.css; the
            // MainTable and Intro classes are used by those pages. The link is relative, so the
            // sheet must be saved under that name next to the pages for the styles to apply.
            string result = "";

            result += ".MainTable {" + System.Environment.NewLine;
            result += "	border: 1px double #006633;" + System.Environment.NewLine;
            result += "	background-color: #FFFFFF;" + System.Environment.NewLine;
            result += "}" + System.Environment.NewLine;
            result += "p {" + System.Environment.NewLine;
            result += "	font-family: Geneva, Arial, Helvetica, sans-serif;" + System.Environment.NewLine;
            result += "	font-size: 13px;" + System.Environment.NewLine;
            result += "}" + System.Environment.NewLine;
            result += "h1 {" + System.Environment.NewLine;
            result += "	font-family: Geneva, Arial, Helvetica, sans-serif;" + System.Environment.NewLine;
            result += "	font-size: 16px;" + System.Environment.NewLine;
            result += "	font-weight: bolder;" + System.Environment.NewLine;
            result += "	color: #006633;" + System.Environment.NewLine;
            result += "	margin: 0px;" + System.Environment.NewLine;
            result += "	padding: 0px;" + System.Environment.NewLine;
            result += "}" + System.Environment.NewLine;
            result += "h2 {" + System.Environment.NewLine;
            result += "	font-family: Geneva, Arial, Helvetica, sans-serif;" + System.Environment.NewLine;
            result += "	font-size: 14px;" + System.Environment.NewLine;
            result += "	font-weight: bolder;" + System.Environment.NewLine;
            result += "	color: #000000;" + System.Environment.NewLine;
            result += "	margin: 0px;" + System.Environment.NewLine;
            result += "	padding: 10px 4px 0px 0px;" + System.Environment.NewLine;
            result += "}" + System.Environment.NewLine;
            result += "li {" + System.Environment.NewLine;
            result += "	font-family: Geneva, Arial, Helvetica, sans-serif;" + System.Environment.NewLine;
            result += "	font-size: 13px;" + System.Environment.NewLine;
            result += "}" + System.Environment.NewLine;
            result += "a {" + System.Environment.NewLine;
            result += "	font-family: Geneva, Arial, Helvetica, sans-serif;" + System.Environment.NewLine;
            result += "	font-size: 13px;" + System.Environment.NewLine;
            result += "	color: #006633;" + System.Environment.NewLine;
            result += "	text-decoration: underline;" + System.Environment.NewLine;
            result += "}" + System.Environment.NewLine;
            result += ".Intro {" + System.Environment.NewLine;
            result += "	background-color: #DDDDDD;" + System.Environment.NewLine;
            result += "	margin: 0px;" + System.Environment.NewLine;
            result += "	padding: 5px;" + System.Environment.NewLine;
            result += "	border: 1px solid #006633;" + System.Environment.NewLine;
            result += "}" + System.Environment.NewLine;
            result += ".HighlightButton {" + System.Environment.NewLine;
            result += "	background-color: #FFFFCC;" + System.Environment.NewLine;
            result += "}" + System.Environment.NewLine;

            return result;

        }// hlp_Create_CSS
        #endregion

        #region Help Onlinepage
        /// <summary>
        /// Erstellt eine HTML-Hilfe-Seite für die Online-Hilfe.
        /// </summary>
        public static string hlp_Create_HelpOnlinePage()
        {
            // A fixed page with no inserted values that points the reader to the online guide.
            string result = "";

            result += "<html>" + System.Environment.NewLine;
            result += "<head>" + System.Environment.NewLine;
            result += "<title></title>" + System.Environment.NewLine;
            result += "<link href='ralrivel.css' rel='stylesheet' type='text/css'>" + System.Environment.NewLine;
            result += "</head>" + System.Environment.NewLine;
            result += "<body>" + System.Environment.NewLine;
            result += "<table width='100%' cellpadding='5' class='MainTable'>" + System.Environment.NewLine;
            result += "  <tr> " + System.Environment.NewLine;
            result += "    <td valign='top'><h1>Hilfe zum Erhebungsprogramm 'Kompetenztest.NET'</h1></tr>" + System.Environment.NewLine;
            result += "  <tr> " + System.Environment.NewLine;
            result += "    <td valign='top'><p class='Intro'>Die aktuelle Anleitung zum Erhebungsprogramm finden Sie im Internet auf <a href=\'http://www.erhebungsportal.example/erhebungsprogramm/\' target='_new'>www.erhebungsportal.example</a>.</p></td>" + System.Environment.NewLine;
            result += "  </tr>" + System.Environment.NewLine;
            result += "  <tr>" + System.Environment.NewLine;
            result += "    <td valign='top'>" + System.Environment.NewLine;
            result += "	      <p>Sie können die Hilfe direkt hier im Programm aufrufen. Klicken Sie dazu <a href=\'http://www.erhebungsportal.example/erhebungsprogramm/\'>hier</a>.</p>" + System.Environment.NewLine;
            result += "    </td>" + System.Environment.NewLine;
            result += "  </tr>" + System.Environment.NewLine;
            result += "</table>" + System.Environment.NewLine;
            result += "</body>" + System.Environment.NewLine;
            result += "</html>" + System.Environment.NewLine;

            return result;

        }// hlp_Create_HelpOnlinePage
        #endregion

        #region Help Offlinepage
        /// <summary>
        /// Erstellt eine HTML-Hilfe-Seite für die Offline-Hilfe.
        /// </summary>
        public static string hlp_Create_HelpOfflinePage()
        {
            // Same layout as the online page. The intro text says no internet connection was found
            // and that the local help was opened. The body cell is left empty.
            string result = "";

            result += "<html>" + System.Environment.NewLine;
            result += "<head>" + System.Environment.NewLine;
            result += "<title></title>" + System.Environment.NewLine;
            result += "<link href='ralrivel.css' rel='stylesheet' type='text/css'>" + System.Environment.NewLine;
            result += "</head>" + System.Environment.NewLine;
            result += "<body>" + System.Environment.NewLine;
            result += "<table width='100%' cellpadding='5' class='MainTable'>" + System.Environment.NewLine;
            result += "  <tr> " + System.Environment.NewLine;
            result += "    <td valign='top'><h1>Hilfe zum Erhebungsprogramm 'Kompetenztest.NET'</h1></tr>" + System.Environment.NewLine;
            result += "  <tr> " + System.Environment.NewLine;
            result += "    <td valign='top'><p class='Intro'>Die aktuelle Anleitung zum Erhebungsprogramm finden Sie im Internet auf <a href=\'http://www.erhebungsportal.example/erhebungsprogramm/\'>www.erhebungsportal.example</a>. Es konnte jedoch keine Internetverbindung erkannt werden. Bitte verbinden Sie sich mit dem Internet, um eine aktuelle Hilfe zu erhalten. Es wurde die lokale Hilfe geöffnet.</p></td>" + System.Environment.NewLine;
            result += "  </tr>" + System.Environment.NewLine;
            result += "  <tr>" + System.Environment.NewLine;
            result += "    <td valign='top'>" + System.Environment.NewLine;
            result += "	      <p></p>" + System.Environment.NewLine;
            result += "    </td>" + System.Environment.NewLine;
            result += "  </tr>" + System.Environment.NewLine;
            result += "</table>" + System.Environment.NewLine;
            result += "</body>" + System.Environment.NewLine;
            result += "</html>" + System.Environment.NewLine;

            return result;

        }// hlp_Create_HelpOfflinePage
        #endregion

        #region default page (Startseite)
        /// <summary>
        /// Erstellt eine HTML-Hilfe-Seite für die Startseite.
        /// </summary>
        public static string hlp_Create_IndexPage()
        {
            // Writes umlauts as HTML entities, while the other pages use the characters directly.
            // Both display correctly as long as the page is saved in a Unicode encoding, as
            // hlp_WriteFile does.
            string result = "";

            result += "<html>" + System.Environment.NewLine;
            result += "<head>" + System.Environment.NewLine;
            result += "<title></title>" + System.Environment.NewLine;
            result += "<link href='ralrivel.css' rel='stylesheet' type='text/css'>" + System.Environment.NewLine;
            result += "</head>" + System.Environment.NewLine;
            result += "<body>" + System.Environment.NewLine;
            result += "<table width='100%' cellpadding='5' class='MainTable'>" + System.Environment.NewLine;
            result += "  <tr> " + System.Environment.NewLine;
            result += "    <td valign='top'><h1>Erhebungsprogramm 'Kompetenztest.NET'</h1></tr>" + System.Environment.NewLine;
            result += "  <tr> " + System.Environment.NewLine;
            result += "    <td valign='top'><p class='Intro'>" + System.Environment.NewLine;
            result += "        Mit diesem Programm k&ouml;nnen Sie die Anmeldung zum Th&uuml;ringer Kompetenztest " + System.Environment.NewLine;
            result += "        durchf&uuml;hren. <strong>Bitte aktualisieren Sie das Programm bei jedem " + System.Environment.NewLine;
            result += "        Programmstart</strong> &uuml;ber die Schaltfl&auml;che &quot;KT-Programme " + System.Environment.NewLine;
            result += "        aktualisieren&quot;.</p></td>" + System.Environment.NewLine;
            result += "  </tr>" + System.Environment.NewLine;
            result += "  <tr>" + System.Environment.NewLine;
            result += "    <td valign='top'>" + System.Environment.NewLine;
            result += "	  <p>Um ein KT-Programm zu starten, w&auml;hlen Sie bitte das " + System.Environment.NewLine;
            result += "        entsprechende Programm aus der Liste aus und dr&uuml;cken Sie die Schaltfl&auml;che 'Start'.</p>" + System.Environment.NewLine;
            result += "      <p>Eine ausf&uuml;hrliche Anleitung und weitere Hilfe finden Sie auch auf " + System.Environment.NewLine;
            result += "        der Internetseite zum Erhebungsprogramm unter <a href=\'http://www.erhebungsportal.example\' target='_blank'>www.erhebungsportal.example</a>.</p>" + System.Environment.NewLine;
            result += "      </td>" + System.Environment.NewLine;
            result += "  </tr>" + System.Environment.NewLine;
            result += "</table>" + System.Environment.NewLine;
            result += "</body>" + System.Environment.NewLine;
            result += "</html>" + System.Environment.NewLine;

            return result;

        }// hlp_Create_IndexPage
        #endregion

        #region adout-page
        /// <summary>
        /// Erstellt eine HTML-Hilfe-Seite für die Seite "Über...".
        /// </summary>
        public static string hlp_Create_AboutPage()
        {
            // Fills in the six metadata properties of this application as plain text. The values
            // are inserted without HTML escaping, so characters such as < or & in them are read as
            // markup. The title line is never empty, because AssemblyTitle falls back to the file
            // name.
            string result = "";

            result += "<html>" + System.Environment.NewLine;
            result += "<head>" + System.Environment.NewLine;
            result += "<title></title>" + System.Environment.NewLine;
            result += "<link href='ralrivel.css' rel='stylesheet' type='text/css'>" + System.Environment.NewLine;
            result += "</head>" + System.Environment.NewLine;
            result += "<body>" + System.Environment.NewLine;
            result += "<table width='100%' cellpadding='5' class='MainTable'>" + System.Environment.NewLine;
            result += "  <tr> " + System.Environment.NewLine;
            result += "    <td valign='top'><h1>Über das Erhebungsprogramm 'Kompetenztest.NET'</h1></tr>" + System.Environment.NewLine;
            result += "  <tr> " + System.Environment.NewLine;
            result += "    <td valign='top'><p class='Intro'>Hier finden Sie Informationen über die installierte Version des Erhebungsprogramms.</p></td>" + System.Environment.NewLine;
            result += "  </tr>" + System.Environment.NewLine;
            result += "  <tr>" + System.Environment.NewLine;
            result += "    <td valign='top'>" + System.Environment.NewLine;
            result += "\t      <p>Programmtitel: " + AssemblyTitle + "</p>" + System.Environment.NewLine;
            result += "\t      <p>Produktname: " + AssemblyProduct + "</p>" + System.Environment.NewLine;
            result += "\t      <p>Version: " + AssemblyVersion + "</p>" + System.Environment.NewLine;
            result += "\t      <p>Beschreibung: " + AssemblyDescription + "</p>" + System.Environment.NewLine;
            result += "\t      <p>Urheberrecht: " + AssemblyCopyright + "</p>" + System.Environment.NewLine;
            result += "\t      <p>Hersteller: " + AssemblyCompany + "</p>" + System.Environment.NewLine;
            result += "    </td>" + System.Environment.NewLine;
            result += "  </tr>" + System.Environment.NewLine;
            result += "</table>" + System.Environment.NewLine;
            result += "</body>" + System.Environment.NewLine;
            result += "</html>" + System.Environment.NewLine;

            return result;

        }// hlp_Create_AboutPage
        #endregion

        #region Help Supportpage
        /// <summary>
        /// Erstellt eine HTML-Hilfe-Seite für die Support-Seite.
        /// </summary>
        public static string hlp_Create_SupportPage()
        {
            // Renders the shared plugin lists and an access-rights report. Call it after
            // StartupProcedure; otherwise the lists are empty or stale and the sections show
            // keine. Each list receives a keine item when empty, so no HTML list is left without
            // items.
            string result = "";

            result += "<html>" + System.Environment.NewLine;

            result += "<head>" + System.Environment.NewLine;
            result += "<title></title>" + System.Environment.NewLine;
            result += "<link href='ralrivel.css' rel='stylesheet' type='text/css'>" + System.Environment.NewLine;
            result += "</head>" + System.Environment.NewLine;

            result += "<body>" + System.Environment.NewLine;
            result += "<table width='100%' cellpadding='5' class='MainTable'>" + System.Environment.NewLine;
            result += "  <tr> " + System.Environment.NewLine;
            result += "    <td valign='top'><h1>Informationen zum Erhebungsprogramm 'Kompetenztest.NET'</h1></tr>" + System.Environment.NewLine;
            result += "  <tr> " + System.Environment.NewLine;
            result += "    <td valign='top'><p class='Intro'>Diese Informationen beschreiben das installierte Erhebungsprogramm.</p></td>" + System.Environment.NewLine;
            result += "  </tr>" + System.Environment.NewLine;
            result += "  <tr>" + System.Environment.NewLine;
            result += "    <td valign='top'>" + System.Environment.NewLine;
            result += "       <h2>Details:</h2>" + System.Environment.NewLine;
            result += "       <ul>" + System.Environment.NewLine;
            result += "          <li>Name: " + clsSettings.GetApplicationTitle + "</li>" + System.Environment.NewLine;
            result += "          <li>Version: " + clsSettings.ApplicationVersion + "</li>" + System.Environment.NewLine;
            result += "          <li>Hauptverzeichnis: <pre>" + clsSettings.ApplicationDataFolder + "</pre></li>" + System.Environment.NewLine;
            result += "       </ul>" + System.Environment.NewLine;
            result += "<hr noshade size='1'>" + System.Environment.NewLine;
            result += "<h2>KT-Programme:</h2>" + System.Environment.NewLine;
            result += "<p>Aktuelle KT-Programme:</p>" + System.Environment.NewLine;
            result += "<ul>" + System.Environment.NewLine;
            if (listActivePlugins.Count == 0)
            {
                result += "<li>keine</li>" + System.Environment.NewLine;
            }
            else
            {
                for (int i = 0; i < listActivePlugins.Count; i++)
                {
                    // Entries are shown as Path\Filename followed by version and Name in
                    // parentheses. This active section omits the 'Version:' prefix that the other
                    // three sections use.
                    result += "<li>" + (listActivePlugins[i] as clsSettings.ktVersionFile).Path + @"\" + (listActivePlugins[i] as clsSettings.ktVersionFile).Filename + " (" + (listActivePlugins[i] as clsSettings.ktVersionFile).Version + "; Label: " + (listActivePlugins[i] as clsSettings.ktVersionFile).Name + ")</li>" + System.Environment.NewLine;
                }
            }
            result += "</ul>" + System.Environment.NewLine;
            result += "<p>Veraltete KT-Programme:</p>" + System.Environment.NewLine;
            result += "<ul>" + System.Environment.NewLine;
            if (listOutdatedPlugins.Count == 0)
            {
                result += "<li>keine</li>" + System.Environment.NewLine;
            }
            else
            {
                for (int i = 0; i < listOutdatedPlugins.Count; i++)
                {
                    result += "<li>" + (listOutdatedPlugins[i] as clsSettings.ktVersionFile).Path + @"\" + (listOutdatedPlugins[i] as clsSettings.ktVersionFile).Filename + " (Version: " + (listOutdatedPlugins[i] as clsSettings.ktVersionFile).Version + "; Label: " + (listOutdatedPlugins[i] as clsSettings.ktVersionFile).Name + ")</li>" + System.Environment.NewLine;
                }
            }
            result += "</ul>" + System.Environment.NewLine;
            result += "<p>Fehlende KT-Programme:</p>" + System.Environment.NewLine;
            result += "<ul>" + System.Environment.NewLine;
            if (listMissingPlugins.Count == 0)
            {
                result += "<li>keine</li>" + System.Environment.NewLine;
            }
            else
            {
                for (int i = 0; i < listMissingPlugins.Count; i++)
                {
                    result += "<li>" + (listMissingPlugins[i] as clsSettings.ktVersionFile).Path + @"\" + (listMissingPlugins[i] as clsSettings.ktVersionFile).Filename + " (Version: " + (listMissingPlugins[i] as clsSettings.ktVersionFile).Version + "; Label: " + (listMissingPlugins[i] as clsSettings.ktVersionFile).Name + ")</li>" + System.Environment.NewLine;
                }
            }
            result += "</ul>" + System.Environment.NewLine;
            result += "<p>Beim letzten Update ausgetauschte Dateien:</p>" + System.Environment.NewLine;
            result += "<ul>" + System.Environment.NewLine;
            // Lists the replace entries exactly as read from the local update XML; nothing here
            // checks whether those files were actually exchanged.
            if (listRequiredReplaceFiles.Count == 0)
            {
                result += "<li>keine</li>" + System.Environment.NewLine;
            }
            else
            {
                for (int i = 0; i < listRequiredReplaceFiles.Count; i++)
                {
                    result += "<li>" + (listRequiredReplaceFiles[i] as clsSettings.ktVersionFile).Path + @"\" + (listRequiredReplaceFiles[i] as clsSettings.ktVersionFile).Filename + " (Version: " + (listRequiredReplaceFiles[i] as clsSettings.ktVersionFile).Version + "; Label: " + (listRequiredReplaceFiles[i] as clsSettings.ktVersionFile).Name + ")</li>" + System.Environment.NewLine;
                }
            }
            result += "</ul>" + System.Environment.NewLine;

            // CheckAccessRights keeps its results in static fields. The base folder is set and
            // both status strings are cleared before the check, and the strings are read once it
            // returns.
            CheckAccessRights.BaseFolder = clsSettings.ApplicationDataFolder;
            CheckAccessRights.statusFoldersSuccess = "";
            CheckAccessRights.statusFoldersNoSuccess = "";
            CheckAccessRights.CheckAcessSuccess(CheckAccessRights.BaseFolder);

            // An empty status string becomes ' - keine ' so the pre block is not blank. This is
            // written back into CheckAccessRights' fields, which keep the text until the next
            // reset.
            if (CheckAccessRights.statusFoldersSuccess == "") { CheckAccessRights.statusFoldersSuccess = " - keine "; }
            if (CheckAccessRights.statusFoldersNoSuccess == "") { CheckAccessRights.statusFoldersNoSuccess = " - keine "; }

            result += "<hr noshade size='1'>" + System.Environment.NewLine;
            result += "<h2>Benutzerrechte</h2>" + System.Environment.NewLine;
            result += "<p>Verzeichnisse mit fehlenden Benutzerrechten: <br/>" + System.Environment.NewLine;
            result += "<pre>" + CheckAccessRights.statusFoldersNoSuccess + "</pre>" + System.Environment.NewLine;
            result += "<p>Verzeichnisse mit gültigen Benutzerrechten: <br/>" + System.Environment.NewLine;
            result += "<pre>" + CheckAccessRights.statusFoldersSuccess + "</pre>" + System.Environment.NewLine;
            result += "    </td>" + System.Environment.NewLine;
            result += "  </tr>" + System.Environment.NewLine;
            result += "</table>" + System.Environment.NewLine;
            result += "</body>" + System.Environment.NewLine;
            result += "</html>" + System.Environment.NewLine;

            return result;

        }// hlp_Create_SupportPage
        #endregion

        #region No Plugins page
        /// <summary>
        /// Erstellt eine HTML-Hilfe-Seite für die Seite "Keine KT-Programme vorhanden".
        /// </summary>
        public static string hlp_Create_NoPluginsPage()
        {
            // A fixed page with no inserted values. It tells the user to run the update and to
            // consult the support page when programs are still missing.
            string result = "";

            result += "<html>" + System.Environment.NewLine;
            result += "<head>" + System.Environment.NewLine;
            result += "<title></title>" + System.Environment.NewLine;
            result += "<link href='ralrivel.css' rel='stylesheet' type='text/css'>" + System.Environment.NewLine;
            result += "</head>" + System.Environment.NewLine;
            result += "<body>" + System.Environment.NewLine;
            result += "<table width='100%' cellpadding='5' class='MainTable'>" + System.Environment.NewLine;
            result += "  <tr> " + System.Environment.NewLine;
            result += "    <td valign='top'><h1>Es sind aktuellen keine KT-Programme verfügbar.</h1></tr>" + System.Environment.NewLine;
            result += "  <tr> " + System.Environment.NewLine;
            result += "    <td valign='top'><p class='Intro'>Prüfen Sie, ob durch Aufrufen der Aktualisierung KT-Programme verfügbar sind.</p></td>" + System.Environment.NewLine;
            result += "  </tr>" + System.Environment.NewLine;
            result += "  <tr>" + System.Environment.NewLine;
            result += "  <p>Sie können die Aktualisierung über die Schaltfläche 'KT-Programme aktualisieren' aufrufen.</p>" + System.Environment.NewLine;
            result += "    <td valign='top'>" + System.Environment.NewLine;
            result += "\t     <p><strong>Hinweis:</strong></p>" + System.Environment.NewLine;
            result += "         <ul>" + System.Environment.NewLine;
            result += "\t           <li>Auf www.erhebungsportal.example finden Sie angaben, welche KT-Programme gerade aktuell sind.</li>" + System.Environment.NewLine;
            result += "\t           <li>Haben Sie die Aktualisierung bereits aufgerufen und vermissen Sie KT-Programme, dann finden Sie im Menü 'Hilfe' eine 'Supportseite', welche Auskunft über Fehlgeschlagene Installationen von KT-Programmen gibt.</li>" + System.Environment.NewLine;
            result += "         </ul>" + System.Environment.NewLine;
            result += "    </td>" + System.Environment.NewLine;
            result += "  </tr>" + System.Environment.NewLine;
            result += "</table>" + System.Environment.NewLine;
            result += "</body>" + System.Environment.NewLine;
            result += "</html>" + System.Environment.NewLine;

            return result;

        }// hlp_Create_NoPluginsPage
        #endregion

        #region description-page
        /// <summary>
        /// Erstellt eine HTML-Hilfe-Seite für ausgewählte KT-Programme.
        /// </summary>
        public static string hlp_Create_DescriptionPage(clsSettings.ktVersionFile selectedPlugin)
        {
            // Inserts the plugin's Name, Description, Version, Filename and Path unescaped. With
            // no null check and no catch, a null selectedPlugin throws NullReferenceException to
            // the caller instead of being recorded in the error fields.
            string result = "";

            result += "<html>" + System.Environment.NewLine;
            result += "<head>" + System.Environment.NewLine;
            result += "<title></title>" + System.Environment.NewLine;
            result += "<link href='ralrivel.css' rel='stylesheet' type='text/css'>" + System.Environment.NewLine;
            result += "</head>" + System.Environment.NewLine;
            result += "<body>" + System.Environment.NewLine;
            result += "<table width='100%' cellpadding='5' class='MainTable'>" + System.Environment.NewLine;
            result += "  <tr> " + System.Environment.NewLine;
            result += "    <td valign='top'><h1>" + selectedPlugin.Name + "</h1></tr>" + System.Environment.NewLine;
            result += "  <tr> " + System.Environment.NewLine;
            result += "    <td valign='top'><p class='Intro'>" + selectedPlugin.Description + " </p></td>" + System.Environment.NewLine;
            result += "  </tr>" + System.Environment.NewLine;
            result += "  <tr>" + System.Environment.NewLine;
            result += "    <td valign='top'>" + System.Environment.NewLine;
            result += "\t     <p><strong>Weitere Informationen:</strong></p>" + System.Environment.NewLine;
            result += "         <ul>" + System.Environment.NewLine;
            result += "\t           <li>Version: " + selectedPlugin.Version + "</li>" + System.Environment.NewLine;
            result += "\t           <li>Dateiname: " + selectedPlugin.Filename + "</li>" + System.Environment.NewLine;
            result += "\t           <li>Pfad: " + selectedPlugin.Path + "</li>" + System.Environment.NewLine;
            result += "         </ul>" + System.Environment.NewLine;
            result += "    </td>" + System.Environment.NewLine;
            result += "  </tr>" + System.Environment.NewLine;
            result += "</table>" + System.Environment.NewLine;
            result += "</body>" + System.Environment.NewLine;
            result += "</html>" + System.Environment.NewLine;

            return result;

        }// hlp_Create_DescriptionPage
        #endregion

        #endregion // Abschnittsend ofline Container

        #region ## XML-INTERPRETER ##---------------------------------------------------------------

        /// <summary>
        /// Abspeichert vorhandene Updatepaketdateinamen in einer ArrayList.
        /// </summary>
        /// <param name="filename">XML-Datei.</param>
        public static void xmlExtractPluginAndFileInformations(string filename)
        {
            // Fills the required lists from every element named plugin or replace, at any nesting
            // depth. Names match case-sensitively. Other elements, such as about and its date, are
            // ignored.
            try
            {
                // The lists are replaced by new instances rather than cleared, so
                // StartupProcedure's earlier Clear calls only affect the old objects. If parsing
                // fails halfway, entries read before the error stay in the new lists while the
                // error fields are overwritten.
                listRequiredPlugins = new ArrayList();
                listRequiredReplaceFiles = new ArrayList();

                XmlTextReader reader = new XmlTextReader(filename);
                // With no resolver, the reader does not fetch external resources referenced by the
                // document, such as an external DTD.
                reader.XmlResolver = null;

                clsSettings.ktVersionFile file;

                while (reader.Read())
                {
                    if (reader.NodeType == XmlNodeType.Element && reader.Name == "plugin")
                    {
                        // ReadSubtree hands this element and its descendants to the helper as a
                        // separate reader. Once the helper has consumed it, the outer loop
                        // continues after the element, so its children are not examined again
                        // here.
                        file = xmlExtractFileInformations(reader.ReadSubtree());
                        listRequiredPlugins.Add(file);
                    }
                    else if (reader.NodeType == XmlNodeType.Element && reader.Name == "replace")
                    {
                        file = xmlExtractFileInformations(reader.ReadSubtree());
                        // Replace entries are marked as non-plugins. Plugin entries keep whatever
                        // IsPlugin value a newly constructed ktVersionFile starts with.
                        file.IsPlugin = false;
                        listRequiredReplaceFiles.Add(file);
                    }
                }

                reader.Close();
            }
            catch (Exception err)
            {
                HasErrors = true;
                ErrorMessage = "Fehler beim Verarbeiten der UPDATE-Datei.";
                ErrorDescription = err.Message;
            }
        }	//  xmlExtractPluginAndFileInformations


        /// <summary>
        /// Extrahiert einen Dateinamen.
        /// </summary>
        /// <param name="plugin">XML-Datei.</param>
        public static clsSettings.ktVersionFile xmlExtractFileInformations(XmlReader plugin)
        {

            // Fields with no matching element keep the values of a freshly constructed
            // ktVersionFile. When an element appears twice, the later one wins. Unknown elements
            // are skipped, and matching uses the element name alone, at any depth inside the
            // subtree.
            clsSettings.ktVersionFile result = new clsSettings.ktVersionFile();

            while (plugin.Read())
            {
                if (plugin.NodeType == XmlNodeType.Element && plugin.Name == "name")
                {
                    result.Name = xmlExtractTextValue(plugin.ReadSubtree());
                }
                else if (plugin.NodeType == XmlNodeType.Element && plugin.Name == "filename")
                {
                    result.Filename = xmlExtractTextValue(plugin.ReadSubtree());
                }
                else if (plugin.NodeType == XmlNodeType.Element && plugin.Name == "remotefile")
                {
                    result.RemoteFile = xmlExtractTextValue(plugin.ReadSubtree());
                }
                else if (plugin.NodeType == XmlNodeType.Element && plugin.Name == "path")
                {
                    result.Path = xmlExtractTextValue(plugin.ReadSubtree());
                }
                else if (plugin.NodeType == XmlNodeType.Element && plugin.Name == "version")
                {
                    result.Version = xmlExtractTextValue(plugin.ReadSubtree());
                }

            }
            return result;
        }	// xmlExtractFileInformations


        /// <summary>
        /// Hilfsfunktion: statusRemote Werte.
        /// </summary>
        /// <param name="TextValue">XML-Datei.</param>
        private static string xmlExtractTextValue(XmlReader TextValue)
        {

            string result = "";

            while (TextValue.Read())
            {
                // Inhalt der Rohdaten wird übernommen, es findet kein Test statt.
                result += TextValue.Value;
            }


            //beliebigen String zurückkmen lassen
            return result;

        }	// xmlExtractTextValue

        #endregion // End of XML-Interpreter

        /// <summary>
        /// Hilfsfunktion: Gibt ein Beispiel XML-Datei wieder.
        /// </summary>
        public static void writeXMLUpdateFile(string filename)
        {

            // Writes a sample in the layout xmlExtractPluginAndFileInformations reads: a kt-update
            // root with an about block, one plugin entry and one replace entry. No XML declaration
            // is written, since WriteStartDocument is never called. Encoding.ASCII turns any
            // non-ASCII character into '?', which the sample values avoid. Read back, the file
            // yields one required plugin and one replace file.
            XmlTextWriter xmlWriter = new XmlTextWriter(filename, Encoding.ASCII);
            xmlWriter.Formatting = Formatting.Indented;

            //ctrDoc
            xmlWriter.WriteStartElement("kt-update");

            //about block
            xmlWriter.WriteStartElement("about");
            // The date is formatted with the current culture and is never read back by the parser.
            xmlWriter.WriteElementString("date", DateTime.Now.ToString());
            xmlWriter.WriteEndElement();

            //plugin block
            xmlWriter.WriteStartElement("plugin");
            xmlWriter.WriteElementString("name", "Installationstest");
            xmlWriter.WriteElementString("filename", "kt2006Installationstest");
            xmlWriter.WriteElementString("path", "kt2006InstallationstestV100");
            xmlWriter.WriteElementString("version", "1.0.1.0");
            xmlWriter.WriteEndElement();

            //replace blcok
            xmlWriter.WriteStartElement("replace");
            xmlWriter.WriteElementString("name", "Aktualisierung der Programmhilfe");
            xmlWriter.WriteElementString("filename", "ralriVel.chm");
            // The replace entry has an empty path and, unlike the plugin entry, no version
            // element.
            xmlWriter.WriteElementString("path", "");
            xmlWriter.WriteEndElement();

            //end of body
            xmlWriter.WriteEndElement();
            // Close writes the pending end tags and closes the file; the document is complete only
            // after this call.
            xmlWriter.Close();
        }	// writeXMLUpdateFile
    }
}
