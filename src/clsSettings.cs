/*
 * Holds the application's settings as static fields with property wrappers and saves a subset of
 * them to settings.ktx in the application data folder. ApplicationDataFolder must be set first:
 * its setter creates the working subfolders, and LoadSettings, SaveSettings and the folder getters
 * all build their paths from it. LoadSettings finds the LocalSettings element and passes its
 * subtree to xmlLoadSettings, which reads each known child through xmlExtractTextValue.
 * SaveSettings writes the same element names back, so the two must stay in step. Values absent
 * from the file keep their field initializers.
 */
namespace ralriVel
{
    using System;
    using System.IO;
    using System.Resources;
    using System.Xml;

    public static class clsSettings
    {
        private static string applicationBaseFolder;
        private static string applicationDataFolder;
        /// <summary>
        /// Exposed only through GetApplicationTitle, which has no setter, so the title is fixed for
        /// the process.
        /// </summary>
        private static string applicationTitle = "Erhebungsprogramm 'Kompetenztest.NET'";
        private static string applicationVersion;
        public const string constErrorKey = "ERROR:";
        public const string constFileExtentionBinaryExe = ".exe";
        public const string constFileExtentionCompressedEncrypted = ".ktd";
        public const string constFileExtentionCompressedNotEncrypted = ".ktc";
        /// <summary>
        /// Combined with constLocalSettingsFile to name the settings file settings.ktx inside the
        /// application data folder.
        /// </summary>
        public const string constFileExtentionXMLFile = ".ktx";
        public const string constIVkey = "aBcDeFgH";
        public const string constLocalSettingsFile = "settings";
        public const string constLocalVersionFileName = "update";
        /// <summary>
        /// Length bounds for logins and passwords; this class only declares them and checks nothing
        /// against them.
        /// </summary>
        public const int constLoginLengthMax = 7;
        public const int constLoginLengthMin = 5;
        public const int constPasswordLengthMax = 7;
        public const int constPasswordLengthMin = 5;
        public const string constUpdateQueryFile = "update";
        /// <summary>
        /// Subfolder names under the application data folder; the ApplicationDataFolder setter
        /// creates each one, and the GetSettingFolder getters return them with a trailing
        /// backslash.
        /// </summary>
        private static string settingFolderDataDownload = "Download";
        private static string settingFolderDataSchool = "Schuldaten";
        private static string settingFolderDataUpload = "Upload";
        private static string settingFolderPlugins = "KT-Programme";
        private static string settingFolderTemp = "Temp";
        /// <summary>
        /// The check and help addresses and the update URL template have setters but are not
        /// written by SaveSettings, so changes to them last only for the running process.
        /// </summary>
        private static string settingsCheckInternetFile = "http://www.survey-portal.example/proxytest.txt";
        private static string settingsCheckInternetURL = "http://www.survey-portal.example";
        private static string settingsHelpURL = "http://www.survey-portal.example/erhebungsprogramm/";
        private static bool settingShowOldPlugins = false;
        private static string settingsLastUpdate = "";
        private static string settingsProxyAddress = "";
        private static string settingsProxyDomain = "";
        private static string settingsProxyPassword = "";
        /// <summary>
        /// Zero is both the default and the value xmlLoadSettings falls back to when the ProxyPort
        /// or ProxyTimeOut text is not a valid integer.
        /// </summary>
        private static int settingsProxyPort = 0;
        private static int settingsProxyTimeOut = 0;
        private static string settingsProxyUser = "";
        private static string settingsSchoolNumber = "";
        /// <summary>
        /// The angle-bracket tokens are left as they are; nothing in this class replaces them.
        /// </summary>
        private static string settingsUpdateURL = "http://www.survey-portal.example/get.jsp?SN=<LOGIN>&FN=<FILENAME>&ZIP=<ZIPFILE>&VS=<VERSION>&LU=<LASTUPDATE>";
        private static bool settingsUseProxyServer = false;
        private static bool settingsUseProxyServerWithCredentials = false;
        /// <summary>
        /// Defaults to true, so update on start stays on when there is no settings file or the
        /// element is absent.
        /// </summary>
        private static bool settingUpdateOnProgramStart = true;

        /// <summary>
        /// Leaves every value untouched when settings.ktx does not exist. DTD processing is ignored
        /// and no resolver is set, so the file cannot pull in external entities. Each LocalSettings
        /// element found is handed to xmlLoadSettings in document order.
        /// </summary>
        public static void LoadSettings()
        {
            try
            {
                if (File.Exists(applicationDataFolder + "\\" + constLocalSettingsFile + constFileExtentionXMLFile))
                {
                    XmlReader reader = new XmlTextReader(applicationDataFolder + "\\" + constLocalSettingsFile + constFileExtentionXMLFile) { DtdProcessing = DtdProcessing.Ignore, XmlResolver = null };
                    while (reader.Read())
                    {
                        if ((reader.NodeType == XmlNodeType.Element) && (reader.Name == "LocalSettings"))
                        {
                            // ReadSubtree confines xmlLoadSettings to this element's content; once
                            // it returns, the outer reader continues past the element.
                            xmlLoadSettings(reader.ReadSubtree());
                        }
                    }
                    reader.Close();
                }
            }
            catch (Exception exception)
            {
                // Errors are only written to the console and not rethrown, so a damaged file does
                // not stop startup, and values assigned before the error keep their new contents.
                Console.WriteLine(exception.Message);
            }
        }

        /// <summary>
        /// Overwrites settings.ktx with a single LocalSettings element and no XML declaration;
        /// Program's exit handler calls it. Booleans are written as lowercase true or false, the
        /// only spelling xmlLoadSettings reads back as true.
        /// </summary>
        public static void SaveSettings()
        {
            try
            {
                // XmlTextWriter creates or truncates the file, so ApplicationDataFolder must
                // already be set because the path is built from it.
                XmlTextWriter writer = new XmlTextWriter(applicationDataFolder + "\\" + constLocalSettingsFile + constFileExtentionXMLFile, System.Text.Encoding.UTF8);
                writer.Formatting = System.Xml.Formatting.Indented;
                writer.WriteStartElement("LocalSettings");
                writer.WriteElementString("SchoolNumber", SettingsSchoolNumber);
                writer.WriteElementString("LastUpdate", SettingsLastUpdate);
                if (SettingUpdateOnProgramStart)
                {
                    writer.WriteElementString("UpdateOnProgramStart", "true");
                }
                else
                {
                    writer.WriteElementString("UpdateOnProgramStart", "false");
                }
                if (SettingsShowOldPlugins)
                {
                    writer.WriteElementString("ShowOldPlugins", "true");
                }
                else
                {
                    writer.WriteElementString("ShowOldPlugins", "false");
                }
                if (UseProxyServer)
                {
                    writer.WriteElementString("UseProxyServer", "true");
                }
                else
                {
                    writer.WriteElementString("UseProxyServer", "false");
                }
                if (UseProxyServerWithCredentials)
                {
                    writer.WriteElementString("UseProxyServerWithCredentials", "true");
                }
                else
                {
                    writer.WriteElementString("UseProxyServerWithCredentials", "false");
                }
                writer.WriteElementString("ProxyAddress", ProxyAddress);
                writer.WriteElementString("ProxyDomain", ProxyDomain);
                writer.WriteElementString("ProxyPassword", ProxyPassword);
                // Integers are written with ToString and read back with int.Parse, both using the
                // current culture, so a port such as 8080 round-trips unchanged.
                writer.WriteElementString("ProxyPort", ProxyPort.ToString());
                writer.WriteElementString("ProxyTimeOut", ProxyTimeOut.ToString());
                writer.WriteElementString("ProxyUser", ProxyUser);
                writer.WriteEndElement();
                writer.Close();
            }
            catch (Exception exception)
            {
                // A failed write is only logged to the console, so the caller cannot tell that the
                // save did not happen.
                Console.WriteLine(exception.Message);
            }
        }

        /// <summary>
        /// Concatenates the Value of every node the subtree reader visits. For a SchoolNumber
        /// element holding 123, the start and end element nodes add empty values and the text node
        /// adds 123, giving 123. An empty element gives an empty string, and the text of nested
        /// children would be joined together.
        /// </summary>
        private static string xmlExtractTextValue(XmlReader TextValue)
        {
            string result = "";
            while (TextValue.Read())
            {
                result = result + TextValue.Value;
            }
            return result;
        }

        /// <summary>
        /// Walks the children of LocalSettings and matches each start element by exact,
        /// case-sensitive name; unknown elements are passed over and missing ones leave their
        /// current values. Each match consumes its element through ReadSubtree, so the next outer
        /// Read moves past it.
        /// </summary>
        private static void xmlLoadSettings(XmlReader settings)
        {
            try
            {
                while (settings.Read())
                {
                    if ((settings.NodeType == XmlNodeType.Element) && (settings.Name == "SchoolNumber"))
                    {
                        SettingsSchoolNumber = xmlExtractTextValue(settings.ReadSubtree());
                    }
                    else if ((settings.NodeType == XmlNodeType.Element) && (settings.Name == "LastUpdate"))
                    {
                        SettingsLastUpdate = xmlExtractTextValue(settings.ReadSubtree());
                    }
                    else if ((settings.NodeType == XmlNodeType.Element) && (settings.Name == "UpdateOnProgramStart"))
                    {
                        // Only the exact text true turns the flag on; any other value, such as
                        // True, 1 or an empty element, turns it off.
                        if (xmlExtractTextValue(settings.ReadSubtree()) == "true")
                        {
                            SettingUpdateOnProgramStart = true;
                        }
                        else
                        {
                            SettingUpdateOnProgramStart = false;
                        }
                    }
                    else if ((settings.NodeType == XmlNodeType.Element) && (settings.Name == "ShowOldPlugins"))
                    {
                        if (xmlExtractTextValue(settings.ReadSubtree()) == "true")
                        {
                            SettingsShowOldPlugins = true;
                        }
                        else
                        {
                            SettingsShowOldPlugins = false;
                        }
                    }
                    else if ((settings.NodeType == XmlNodeType.Element) && (settings.Name == "ProxyAddress"))
                    {
                        ProxyAddress = xmlExtractTextValue(settings.ReadSubtree());
                    }
                    else if ((settings.NodeType == XmlNodeType.Element) && (settings.Name == "ProxyDomain"))
                    {
                        ProxyDomain = xmlExtractTextValue(settings.ReadSubtree());
                    }
                    else if ((settings.NodeType == XmlNodeType.Element) && (settings.Name == "ProxyUser"))
                    {
                        ProxyUser = xmlExtractTextValue(settings.ReadSubtree());
                    }
                    else if ((settings.NodeType == XmlNodeType.Element) && (settings.Name == "ProxyPassword"))
                    {
                        ProxyPassword = xmlExtractTextValue(settings.ReadSubtree());
                    }
                    else
                    {
                        // A non-numeric or out-of-range port, for example 80a, is caught here and
                        // stored as 0 instead of ending the rest of the load.
                        if ((settings.NodeType == XmlNodeType.Element) && (settings.Name == "ProxyPort"))
                        {
                            try
                            {
                                ProxyPort = int.Parse(xmlExtractTextValue(settings.ReadSubtree()));
                                continue;
                            }
                            catch
                            {
                                ProxyPort = 0;
                                continue;
                            }
                        }
                        if ((settings.NodeType == XmlNodeType.Element) && (settings.Name == "ProxyTimeOut"))
                        {
                            // Reset to 0 before parsing, so a failed parse leaves 0 rather than
                            // the previous value; continue skips the remaining checks either way.
                            ProxyTimeOut = 0;
                            try
                            {
                                ProxyTimeOut = int.Parse(xmlExtractTextValue(settings.ReadSubtree()));
                                continue;
                            }
                            catch
                            {
                                continue;
                            }
                        }
                        // Uses the same exact true comparison as the other flags, so both proxy
                        // flags round-trip with what SaveSettings writes.
                        if ((settings.NodeType == XmlNodeType.Element) && (settings.Name == "UseProxyServer"))
                        {
                            if (xmlExtractTextValue(settings.ReadSubtree()) == "true")
                            {
                                UseProxyServer = true;
                            }
                            else
                            {
                                UseProxyServer = false;
                            }
                        }
                        else if ((settings.NodeType == XmlNodeType.Element) && (settings.Name == "UseProxyServerWithCredentials"))
                        {
                            if (xmlExtractTextValue(settings.ReadSubtree()) == "true")
                            {
                                UseProxyServerWithCredentials = true;
                            }
                            else
                            {
                                UseProxyServerWithCredentials = false;
                            }
                        }
                    }
                }
            }
            catch (Exception exception)
            {
                // Any other error ends the walk and is only logged; settings read before it keep
                // their new values.
                Console.WriteLine(exception.Message);
            }
        }

        /// <summary>
        /// ApplicationBaseFolder and ApplicationVersion are plain stored values that Program sets
        /// at startup.
        /// </summary>
        public static string ApplicationBaseFolder
        {
            get
            {
                return applicationBaseFolder;
            }
            set
            {
                applicationBaseFolder = value;
            }
        }

        public static string ApplicationDataFolder
        {
            get
            {
                return applicationDataFolder;
            }
            // Stores the path and then creates the Download, Schuldaten, Upload, KT-Programme and
            // Temp subfolders under it when absent, so for a folder D the first is D\Download.
            // There is no try block, so an error from Directory.CreateDirectory reaches the caller
            // after the path has already been stored.
            set
            {
                applicationDataFolder = value;
                if (!Directory.Exists(applicationDataFolder + "\\" + settingFolderDataDownload))
                {
                    Directory.CreateDirectory(applicationDataFolder + "\\" + settingFolderDataDownload);
                }
                if (!Directory.Exists(applicationDataFolder + "\\" + settingFolderDataSchool))
                {
                    Directory.CreateDirectory(applicationDataFolder + "\\" + settingFolderDataSchool);
                }
                if (!Directory.Exists(applicationDataFolder + "\\" + settingFolderDataUpload))
                {
                    Directory.CreateDirectory(applicationDataFolder + "\\" + settingFolderDataUpload);
                }
                if (!Directory.Exists(applicationDataFolder + "\\" + settingFolderPlugins))
                {
                    Directory.CreateDirectory(applicationDataFolder + "\\" + settingFolderPlugins);
                }
                if (!Directory.Exists(applicationDataFolder + "\\" + settingFolderTemp))
                {
                    Directory.CreateDirectory(applicationDataFolder + "\\" + settingFolderTemp);
                }
            }
        }

        public static string ApplicationVersion
        {
            get
            {
                return applicationVersion;
            }
            set
            {
                applicationVersion = value;
            }
        }

        public static string GetApplicationTitle
        {
            get
            {
                return applicationTitle;
            }
        }

        /// <summary>
        /// Each folder getter returns the full path with a trailing backslash, so callers append a
        /// file name directly: D\Download\ plus a.ktc gives D\Download\a.ktc.
        /// </summary>
        public static string GetSettingFolderDataDownload
        {
            get
            {
                return (applicationDataFolder + "\\" + settingFolderDataDownload + "\\");
            }
        }

        public static string GetSettingFolderDataSchool
        {
            get
            {
                return (applicationDataFolder + "\\" + settingFolderDataSchool + "\\");
            }
        }

        public static string GetSettingFolderDataUpload
        {
            get
            {
                return (applicationDataFolder + "\\" + settingFolderDataUpload + "\\");
            }
        }

        public static string GetSettingFolderPlugins
        {
            get
            {
                return (applicationDataFolder + "\\" + settingFolderPlugins + "\\");
            }
        }

        public static string GetSettingFolderTemp
        {
            get
            {
                return (applicationDataFolder + "\\" + settingFolderTemp + "\\");
            }
        }

        /// <summary>
        /// The proxy properties are plain accessors; all six are saved by SaveSettings and restored
        /// by xmlLoadSettings.
        /// </summary>
        public static string ProxyAddress
        {
            get
            {
                return settingsProxyAddress;
            }
            set
            {
                settingsProxyAddress = value;
            }
        }

        public static string ProxyDomain
        {
            get
            {
                return settingsProxyDomain;
            }
            set
            {
                settingsProxyDomain = value;
            }
        }

        public static string ProxyPassword
        {
            get
            {
                return settingsProxyPassword;
            }
            set
            {
                settingsProxyPassword = value;
            }
        }

        public static int ProxyPort
        {
            get
            {
                return settingsProxyPort;
            }
            set
            {
                settingsProxyPort = value;
            }
        }

        public static int ProxyTimeOut
        {
            get
            {
                return settingsProxyTimeOut;
            }
            set
            {
                settingsProxyTimeOut = value;
            }
        }

        public static string ProxyUser
        {
            get
            {
                return settingsProxyUser;
            }
            set
            {
                settingsProxyUser = value;
            }
        }

        /// <summary>
        /// Stored strings only; this class makes no request to these addresses.
        /// </summary>
        public static string SettingsCheckInternetFile
        {
            get
            {
                return settingsCheckInternetFile;
            }
            set
            {
                settingsCheckInternetFile = value;
            }
        }

        public static string SettingsCheckInternetURL
        {
            get
            {
                return settingsCheckInternetURL;
            }
            set
            {
                settingsCheckInternetURL = value;
            }
        }

        public static string SettingsHelpURL
        {
            get
            {
                return settingsHelpURL;
            }
            set
            {
                settingsHelpURL = value;
            }
        }

        /// <summary>
        /// LastUpdate and SchoolNumber are saved as free text and read back unchanged.
        /// </summary>
        public static string SettingsLastUpdate
        {
            get
            {
                return settingsLastUpdate;
            }
            set
            {
                settingsLastUpdate = value;
            }
        }

        public static string SettingsSchoolNumber
        {
            get
            {
                return settingsSchoolNumber;
            }
            set
            {
                settingsSchoolNumber = value;
            }
        }

        public static bool SettingsShowOldPlugins
        {
            get
            {
                return settingShowOldPlugins;
            }
            set
            {
                settingShowOldPlugins = value;
            }
        }

        public static string SettingsUpdateURL
        {
            get
            {
                return settingsUpdateURL;
            }
            set
            {
                settingsUpdateURL = value;
            }
        }

        public static bool SettingUpdateOnProgramStart
        {
            get
            {
                return settingUpdateOnProgramStart;
            }
            set
            {
                settingUpdateOnProgramStart = value;
            }
        }

        /// <summary>
        /// Both proxy flags are saved and restored as the text true or false, like the other
        /// booleans.
        /// </summary>
        public static bool UseProxyServer
        {
            get
            {
                return settingsUseProxyServer;
            }
            set
            {
                settingsUseProxyServer = value;
            }
        }

        public static bool UseProxyServerWithCredentials
        {
            get
            {
                return settingsUseProxyServerWithCredentials;
            }
            set
            {
                settingsUseProxyServerWithCredentials = value;
            }
        }

        /// <summary>
        /// Plain record describing one file; both constructors set IsPlugin to true, and the
        /// parameterless one also sets every string to empty rather than null.
        /// </summary>
        public class ktVersionFile
        {
            public string Description;
            public string Filename;
            public bool IsPlugin;
            public string Name;
            public string Path;
            public string RemoteFile;
            public string Version;

            public ktVersionFile()
            {
                Version = "";
                Name = "";
                Filename = "";
                RemoteFile = "";
                Path = "";
                Description = "";
                IsPlugin = true;
            }

            /// <summary>
            /// Arguments are stored as given; a null argument stays null here, unlike the empty
            /// strings of the parameterless constructor.
            /// </summary>
            public ktVersionFile(string name, string description, string filename, string path, string version, string remoteFile)
            {
                IsPlugin = true;
                Version = version;
                Name = name;
                Filename = filename;
                Path = path;
                Description = description;
                RemoteFile = remoteFile;
            }
        }
    }
}
