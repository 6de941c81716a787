/*
 * Downloads update packages with WebClient one at a time, starting each next download from the
 * completion handler of the previous one. A run first fetches an update-information package,
 * decrypts it and unpacks it into the application data folder. clsExecute.StartupProcedure then
 * yields the list of plugins to install and the list of files to replace. Those are fetched in
 * that order, driven by a single 1-based counter. Each package is saved encrypted in the temp
 * folder, decrypted with the password, checked for entries and unpacked to its target. Progress,
 * status and errors reach the caller only through events, and the canceld, errors and downloading
 * flags stop the chain.
 */
using System;
using System.IO;
using System.Net;
using System.Collections;
using System.ComponentModel;

namespace ralriVel
{
    /// <summary>
    /// One instance holds the state of one run. Login and Password must be set before Update,
    /// because GetURL reads the login for every request and the completion handler decrypts with
    /// the password.
    /// </summary>
    internal class clsDownload
    {

        #region "Globale Variablen"

        private int progressPercentage;

        /// <summary>
        /// Replaced for every package in DownloadFile and disposed by the completion handler or by
        /// Cancel, so it only ever refers to the current transfer.
        /// </summary>
        private System.Net.WebClient webClientAsync;
        /// <summary>
        /// Inserted, URL-escaped, into the &lt;LOGIN&gt; placeholder of the update URL.
        /// </summary>
        private string login = "";
        /// <summary>
        /// Key passed to clsExecute.DecryptFile for every downloaded package.
        /// </summary>
        private string password = "";

        private bool downloading;
        /// <summary>
        /// Set by Cancel, by a failed decryption, by an archive with no entries and by caught
        /// exceptions. While it is set, ContinueDownloading starts nothing new; Update clears it.
        /// </summary>
        private bool canceld;
        private bool errors;
        /// <summary>
        /// True only while the update-information package is in flight; the completion handler
        /// clears it once the package lists are built.
        /// </summary>
        private bool initializing;
        /// <summary>
        /// Chooses which list the counter indexes: true while plugins are fetched, false once the
        /// counter moves on to replacement files.
        /// </summary>
        private bool plugins = true;
        /// <summary>
        /// 1-based position across both lists: 1 to the plugin count index plugins, and the
        /// following numbers index replacement files. It survives between Update calls, so an
        /// interrupted run resumes at the same package.
        /// </summary>
        private int currentFileNumber = 1;
        /// <summary>
        /// Package in flight; the completion handler uses its Filename, Path and IsPlugin to find
        /// and unpack the downloaded archive.
        /// </summary>
        private clsSettings.ktVersionFile currentFile;
        #endregion

        #region "Eigenschaften"

        public int GetProgressPercentage
        {
            get
            {
                return progressPercentage;
            }
        }

        public bool HasErrors
        {
            get
            {
                return errors;
            }
        }

        public bool IsDownloading
        {
            get
            {
                return downloading;
            }
        }

        public string Login
        {
            set
            {
                login = value;
            }
        }

        public string Password
        {
            set
            {
                password = value;
            }
        }

        #endregion

        #region "Methoden"

        /// <summary>
        /// The flags are set before CancelAsync, so the completion handler, raised with
        /// e.Cancelled, neither decrypts nor starts the next package. Expects a download to have
        /// been started, since webClientAsync is created only in DownloadFile.
        /// </summary>
        public void Cancel()
        {
            downloading = false;
            canceld = true;
            webClientAsync.CancelAsync();
            webClientAsync.Dispose();
        }

        /// <summary>
        /// Filled from clsExecute after the update-information package and null until then, which
        /// is how Update tells a first run from a resumed one.
        /// </summary>
        private ArrayList listFilesToBeReplaced;
        private ArrayList listPluginsToBeInstalled;

        /// <summary>
        /// Runs after every transfer ends, whether cancelled, failed or complete. It reports the
        /// outcome, disposes the client, then decrypts and checks the archive. A normal package is
        /// then unpacked and the next download started; the update-information package instead
        /// builds the package lists and restarts the chain at counter 1.
        /// </summary>
        private void clsDownload_DownloadFileCompleted(Object sender, AsyncCompletedEventArgs e)
        {
            // canceled?
            if (e.Cancelled) SendCurrentFileChanged("Download des Pakets '" + currentFile.Name + "' wurde abgebrochen.");

            // error?
            if (e.Error != null && !e.Cancelled)
            {
                SendErrorMessage("Beim Download des Pakets '" + currentFile.Name +"' ist ein Fehler aufgetreten.");
                SendErrorDetials(e.Error.ToString());
                errors = true;
                downloading = false;
            }

            // error?
            if (e.UserState != null)
            {
                // A non-null UserState is also treated as an error, with its text sent as the
                // details.
                SendErrorMessage("Beim Download des Pakets '" + currentFile.Name + "' ist ein Fehler aufgetreten.");
                SendErrorDetials(e.UserState.ToString());
                errors = true;
            }

            // dispose
            webClientAsync.Dispose();

            // ok?
            try
            {
                // Decryption is attempted only for a transfer that was neither cancelled nor
                // failed.
                if (!canceld && !errors)
                {
                    // Now all data of the encrypted File is in the temp folder: decrypt it
                    if (!clsExecute.DecryptFile(password, clsSettings.GetSettingFolderTemp + currentFile.Filename + clsSettings.constFileExtentionCompressedEncrypted, clsSettings.GetSettingFolderTemp + currentFile.Filename + clsSettings.constFileExtentionCompressedNotEncrypted))
                    {
                        // A failed decryption and an archive with no entries both set canceld,
                        // which ends the chain and leads to the password message below.
                        canceld = true;
                        downloading = false;
                    }
                    else if (clsExecute.CountNumberOfFilesInZipArchive(clsSettings.GetSettingFolderTemp + currentFile.Filename + clsSettings.constFileExtentionCompressedNotEncrypted) == 0)
                    {
                        canceld = true;
                        downloading = false;
                    }

                    // password correct?
                    if (canceld)
                    {
                        // The message check reads the still-encrypted download. An empty result is
                        // reported as a wrong password; any other text is shown as returned.
                        string txerrors = clsExecute.CheckMessageFile(clsSettings.GetSettingFolderTemp + currentFile.Filename + clsSettings.constFileExtentionCompressedEncrypted);
                        if (txerrors == "")
                        {
                            SendMesssage(" --> Falsches Passwort.");
                        }
                        else
                        {
                            SendMesssage(" --> " + txerrors);
                        }
                    }
                }

            }
            catch (Exception ex)
            {
                // Exceptions from decryption or the entry count stop the chain just as a cancel
                // does.
                SendErrorMessage("Unbekannter Fehler beim Verarbeiten der Daten.");
                SendErrorDetials(ex.Message);
                errors = true;
                canceld = true;
                downloading = false;
            }

            // Package for init/update?
            if (!canceld && !errors)
            {
                if (!initializing)
                {
                    // Uncompress zipped-file
                    SendMesssage("Paket '" + currentFile.Name + "' wird verarbeitet");
                    // Plugins unpack into their own subfolder of the plugin folder; other packages
                    // unpack below the application data folder at their Path.
                    if (currentFile.IsPlugin)
                        clsExecute.UncompressZipArchive(clsSettings.GetSettingFolderTemp + currentFile.Filename + clsSettings.constFileExtentionCompressedNotEncrypted, clsSettings.GetSettingFolderPlugins + currentFile.Path + @"\");
                    else
                        clsExecute.UncompressZipArchive(clsSettings.GetSettingFolderTemp + currentFile.Filename + clsSettings.constFileExtentionCompressedNotEncrypted, clsSettings.ApplicationDataFolder + @"\" + currentFile.Path);

                    // Plugins
                    if (plugins && currentFileNumber >= listPluginsToBeInstalled.Count) plugins = false;

                    // next
                    currentFileNumber = currentFileNumber + 1;
                    // The plugin flag is cleared when the counter reaches the last plugin, before
                    // the increment. With 2 plugins and 1 file, plugin 1 moves the counter from 1
                    // to 2. After plugin 2, 2 >= 2 clears the flag and the counter becomes 3, so
                    // file index 3-1-2=0 is fetched. After that file the counter is 4, past 3, and
                    // the update finishes.
                    ContinueDownloading();
                }
                else
                {
                    // Uncompress zipped-file
                    if (clsExecute.UncompressZipArchive(clsSettings.GetSettingFolderTemp + currentFile.Filename + clsSettings.constFileExtentionCompressedNotEncrypted, clsSettings.ApplicationDataFolder + @"\"))
                    {
                        // Work with the downloaded update informations
                        clsExecute.StartupProcedure();
                        // StartupProcedure builds these lists from the update information just
                        // unpacked into the application data folder.
                        listPluginsToBeInstalled = clsExecute.listMissingPlugins;
                        listFilesToBeReplaced = clsExecute.listRequiredReplaceFiles;

                        // message
                        if (listPluginsToBeInstalled.Count == 0)
                            SendMesssage(" --> Ergebnis: Keine neuen KT-Programme vorhanden!");
                        else
                            SendMesssage(" --> Ergebnis: Anzahl neuer / aktualisierter KT-Programme: " + listPluginsToBeInstalled.Count);
                        if (listFilesToBeReplaced.Count != 0) SendMesssage(" --> Ergebnis: Aktualisierung von Dateien: " + listFilesToBeReplaced.Count);
                        // The details header is printed only when at least one package will
                        // follow.
                        if ((listPluginsToBeInstalled.Count + listFilesToBeReplaced.Count) != 0)
                        {
                            SendMesssage("");
                            SendMesssage("Details:");
                            SendMesssage("----------------------------");
                        }

                        // initializing is finished
                        initializing = false;

                        // continue
                        if (listPluginsToBeInstalled.Count > 0)
                            plugins = true;
                        else
                            plugins = false;
                        // Restarting at 1, with plugins set only when any are missing, lets
                        // ContinueDownloading go straight to the file list otherwise.
                        currentFileNumber = 1;
                        ContinueDownloading();
                    }
                    else
                    {
                        // Errors reported by clsExecute for the unpacking are forwarded and stop
                        // the chain.
                        if (clsExecute.HasErrors)
                        {
                            SendErrorMessage(clsExecute.ErrorMessage);
                            SendErrorDetials(clsExecute.ErrorDescription);
                            errors = true;
                            canceld = true;
                            downloading = false;
                        }
                    }
                }
            }

        }

        /// <summary>
        /// Chooses the next download from the flags and the counter: the update-information package
        /// while initializing, then plugins, then replacement files. When none applies, it raises
        /// UpdateFinished. Each branch starts the transfer first, so currentFile already names the
        /// new package when the messages are sent.
        /// </summary>
        private void ContinueDownloading()
        {
            try
            {
                if (!canceld && initializing)
                {
                    downloading = true;
                    // Builds the descriptor of the update-information request in place; its remote
                    // name is the query-file constant from the settings.
                    DownloadFile(new clsSettings.ktVersionFile("Updateinformationen", "Liste der KT-Programme, die für Ihre Schule vorhanden sind.", clsSettings.constLocalVersionFileName, "", "", clsSettings.constUpdateQueryFile));
                    SendCurrentFileChanged("Anfrage: update");
                    SendMesssage("Paket '" + currentFile.Name + "' wird geladen.");
                }
                else if (!canceld && !initializing && plugins && currentFileNumber <= listPluginsToBeInstalled.Count)
                {
                    downloading = true;
                    // The counter is 1-based, so plugin n sits at index n-1.
                    DownloadFile(listPluginsToBeInstalled[currentFileNumber - 1] as clsSettings.ktVersionFile);
                    SendCurrentFileChanged("Anfrage: KT-Programm '" + currentFile.Name + "'");
                    SendMesssage("KT-Programm '" + currentFile.Name + "' wird geladen.");
                }
                else if (!canceld && !initializing && !plugins && currentFileNumber <= listPluginsToBeInstalled.Count + listFilesToBeReplaced.Count)
                {
                    downloading = true;
                    // Files follow the plugins in the counter, so the plugin count is subtracted:
                    // with 3 plugins, counter 5 reads file index 1.
                    DownloadFile(listFilesToBeReplaced[currentFileNumber - 1 - listPluginsToBeInstalled.Count] as clsSettings.ktVersionFile);
                    SendCurrentFileChanged("Anfrage: Aktualisierung '" + currentFile.Name + "'");
                    SendMesssage("Aktualisierung '" + currentFile.Name + "' wird geladen.");
                }
                else
                {
                    SendUpdateFinished();
                    downloading = false;
                }

            }
            catch (Exception err)
            {
                // Path-check failures thrown by DownloadFile also land here and end the run.
                SendErrorMessage("Es ist ein unbekannter Fehler aufgetreten!");
                SendErrorDetials(err.Message ?? "");
                errors = true;
                canceld = true;
                downloading = false;
            }
        }

        /// <summary>
        /// Rejects a package whose temp file names or target folder would leave their base folders.
        /// It then creates a fresh client, using the proxy if one is configured, and starts the
        /// asynchronous download of the encrypted archive into the temp folder.
        /// </summary>
        private void DownloadFile(clsSettings.ktVersionFile f)
        {
            // local file and target folder must stay inside their base folders
            string targetBase = f.IsPlugin ? clsSettings.GetSettingFolderPlugins : clsSettings.ApplicationDataFolder + @"\";
            // The completion handler builds the same target paths again when unpacking, so both
            // places must stay in step.
            string targetFolder = f.IsPlugin ? clsSettings.GetSettingFolderPlugins + f.Path + @"\" : clsSettings.ApplicationDataFolder + @"\" + f.Path;
            if (!IsInsideFolder(clsSettings.GetSettingFolderTemp, clsSettings.GetSettingFolderTemp + f.Filename + clsSettings.constFileExtentionCompressedEncrypted)
                || !IsInsideFolder(clsSettings.GetSettingFolderTemp, clsSettings.GetSettingFolderTemp + f.Filename + clsSettings.constFileExtentionCompressedNotEncrypted)
                || !IsInsideFolder(targetBase, targetFolder))
                throw new InvalidDataException("Ungültiger Dateipfad im Paket '" + f.Name + "'.");

            // A new client is created per package; the previous one was already disposed by the
            // completion handler.
            webClientAsync = new WebClient();

            // Use Proxy?
            if (clsSettings.UseProxyServer)
            {
                WebProxy proxy = new WebProxy(clsSettings.ProxyAddress, clsSettings.ProxyPort);
                if (clsSettings.UseProxyServerWithCredentials)
                    proxy.Credentials = new System.Net.NetworkCredential(clsSettings.ProxyUser, clsSettings.ProxyPassword, clsSettings.ProxyDomain);
                webClientAsync.Proxy = proxy;
            }

            // Set before the transfer starts, so the completion handler and the caller's messages
            // see this package.
            currentFile = f;
            webClientAsync.DownloadFileCompleted += new AsyncCompletedEventHandler(clsDownload_DownloadFileCompleted);
            webClientAsync.DownloadProgressChanged += new DownloadProgressChangedEventHandler(SendEvent_DownloadProgressChanged);
            webClientAsync.DownloadFileAsync(new Uri(GetURL(f.RemoteFile)), clsSettings.GetSettingFolderTemp + f.Filename + clsSettings.constFileExtentionCompressedEncrypted);
        }

        /// <summary>
        /// Normalises both paths with GetFullPath and appends a separator to each before a
        /// case-insensitive prefix test. This resolves .. segments and keeps a sibling such as
        /// C:\Temp2 from passing as inside C:\Temp. The base folder itself counts as inside, and
        /// null or empty values resolve against the current directory.
        /// </summary>
        private static bool IsInsideFolder(string baseFolder, string path)
        {
            string basePath = System.IO.Path.GetFullPath(string.IsNullOrEmpty(baseFolder) ? "." : baseFolder);
            if (!basePath.EndsWith(System.IO.Path.DirectorySeparatorChar.ToString())) basePath += System.IO.Path.DirectorySeparatorChar;
            string fullPath = System.IO.Path.GetFullPath(string.IsNullOrEmpty(path) ? "." : path);
            if (!fullPath.EndsWith(System.IO.Path.DirectorySeparatorChar.ToString())) fullPath += System.IO.Path.DirectorySeparatorChar;
            return fullPath.StartsWith(basePath, StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>
        /// Fills the placeholders of the configured update URL with the escaped login, the remote
        /// name plus the encrypted extension, a fixed 0 for &lt;ZIPFILE&gt;, the application
        /// version and the last-update setting.
        /// </summary>
        private string GetURL(string filename)
        {
            return clsSettings.SettingsUpdateURL.Replace("<LOGIN>", Uri.EscapeDataString(login)).Replace("<FILENAME>", filename + clsSettings.constFileExtentionCompressedEncrypted).Replace("<ZIPFILE>", "0").Replace("<VERSION>", clsSettings.ApplicationVersion).Replace("<LASTUPDATE>", clsSettings.SettingsLastUpdate);
        }

        #endregion

        #region "Ereignisse"

        /// <summary>
        /// Raised with a short label for each request as it starts, and when a transfer is
        /// cancelled.
        /// </summary>
        public event MessageEventHandler CurrentFileChanged;
        public delegate void MessageEventHandler(Object sender, MessageEventArgs e);
        public class MessageEventArgs : EventArgs
        {
            private string message = "";
            public MessageEventArgs(string _message)
            {
                message = _message;
            }
            public string Message
            {
                get
                {
                    return message;
                }
            }
        }
        private void SendCurrentFileChanged(string message)
        {
            SendEvent_CurrentFileChanged(this, new MessageEventArgs(message));
        }
        /// <summary>
        /// Each SendEvent_ method raises its event only when a handler is attached, passing this
        /// instance as the sender.
        /// </summary>
        protected virtual void SendEvent_CurrentFileChanged(Object sender, MessageEventArgs e)
        {
            if (CurrentFileChanged != null)
                CurrentFileChanged(this, e);
        }

        /// <summary>
        /// Carries technical details, such as exception text, that follow an ErrorMessage.
        /// </summary>
        public event DownloadStatusEventHandler ErrorDetailsMessage;
        public delegate void DownloadStatusEventHandler(Object sender, DownloadStatusEventArgs e);
        public class DownloadStatusEventArgs : EventArgs
        {
            private string message = "";
            public DownloadStatusEventArgs(string _message)
            {
                message = _message;
            }
            public string Message
            {
                get
                {
                    return message;
                }
            }
        }
        private void SendErrorDetials(string message)
        {
            SendEvent_ErrorDetailsMessage(this, new DownloadStatusEventArgs(message));
        }
        protected virtual void SendEvent_ErrorDetailsMessage(Object sender, DownloadStatusEventArgs e)
        {
            if (ErrorDetailsMessage != null)
                ErrorDetailsMessage(this, e);
        }

        public event MessageEventHandler ErrorMessage;
        private void SendErrorMessage(string message)
        {
            SendEvent_ErrorMessage(this, new MessageEventArgs(message));
        }
        protected virtual void SendEvent_ErrorMessage(Object sender, MessageEventArgs e)
        {
            if (ErrorMessage != null)
                ErrorMessage(this, e);
        }

        /// <summary>
        /// Raised by Update when an earlier run has already passed the last package.
        /// </summary>
        public event EventHandler NothingToUpdate;
        private void SendNothingToUpdate()
        {
            SendEvent_NothingToUpdate(this, new EventArgs());
        }
        protected virtual void SendEvent_NothingToUpdate(Object sender, EventArgs e)
        {
            if (NothingToUpdate != null)
                NothingToUpdate(this, e);
        }

        public event ProgressChangedEventHandler ProgressBarChaned;
        /// <summary>
        /// Forwards WebClient progress unchanged, with this instance as the sender.
        /// </summary>
        protected virtual void SendEvent_DownloadProgressChanged(Object sender, DownloadProgressChangedEventArgs e)
        {
            if (ProgressBarChaned != null)
                ProgressBarChaned(this, e);
        }

        /// <summary>
        /// Line-by-line log text, where an empty message serves as a blank line.
        /// </summary>
        public event DownloadStatusEventHandler StatusMessage;
        private void SendMesssage(string message)
        {
            SendEvent_StatusMessage(this, new DownloadStatusEventArgs(message));
        }
        protected virtual void SendEvent_StatusMessage(Object sender, DownloadStatusEventArgs e)
        {
            if (StatusMessage != null)
                StatusMessage(this, e);
        }

        /// <summary>
        /// Raised when Update resumes an earlier run instead of fetching the update information
        /// again.
        /// </summary>
        public event EventHandler UpdateContinued;
        private void SendUpdateContinued()
        {
            SendEvent_UpdateContinued(this, new EventArgs());
        }
        protected virtual void SendEvent_UpdateContinued(Object sender, EventArgs e)
        {
            if (UpdateContinued != null)
                UpdateContinued(this, e);
        }

        public event EventHandler UpdateFinished;
        private void SendUpdateFinished()
        {
            SendEvent_UpdateFinished(this, new EventArgs());
        }
        protected virtual void SendEvent_UpdateFinished(Object sender, EventArgs e)
        {
            if (UpdateFinished != null)
                UpdateFinished(this, e);
        }

        public event EventHandler UpdateStarted;
        private void SendUpdateStarted()
        {
            SendEvent_UpdateStarted(this, new EventArgs());
        }
        protected virtual void SendEvent_UpdateStarted(Object sender, EventArgs e)
        {
            if (UpdateStarted != null)
                UpdateStarted(this, e);
        }

        /// <summary>
        /// Starts or resumes a run. The first call fetches the update information; later calls
        /// reuse the lists and the counter, so an interrupted run continues with the package it
        /// stopped at. With 2 plugins and 3 files, counter 6 raises NothingToUpdate, counter 2
        /// resumes with plugins and counter 4 resumes with files.
        /// </summary>
        public void Update()
        {
            // Clearing these lets ContinueDownloading start again after a cancel or an error.
            canceld = false;
            errors = false;
            // Cleared here. The completion handler of the update list sets it again depending on
            // whether any packages are missing; a resumed run sets it from the counter below.
            plugins = false;
            if (listPluginsToBeInstalled == null)
            {
                // init
                SendUpdateStarted();
                SendMesssage("Es wird im Schulportal abgefragt, welche KT-Programme installiert sein müssen." + Environment.NewLine);
                initializing = true;
                ContinueDownloading();
            }
            else
            {
                if (currentFileNumber == listPluginsToBeInstalled.Count + listFilesToBeReplaced.Count + 1)
                    SendNothingToUpdate();
                else
                {
                    plugins = currentFileNumber <= listPluginsToBeInstalled.Count;
                    SendUpdateContinued();
                    ContinueDownloading();
                }
            }
        }

        #endregion


    }

}
