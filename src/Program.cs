/*
 * Starts the application: it installs a global error box, sets up the settings paths, loads saved
 * settings and swaps in pending .ktnew files. It then either hands off to a copy of the executable
 * in the data folder or runs the main form and saves settings on exit.
 */
namespace ralriVel
{
    using System;
    using System.Diagnostics;
    using System.IO;
    using System.Reflection;
    using System.Windows.Forms;

    internal static class Program
    {
        private static void Exit(object sender, EventArgs e)
        {
            clsSettings.SaveSettings();
        }

        private static void GlobalErrorHandler(object sender, UnhandledExceptionEventArgs args)
        {
            Exception exceptionObject = (Exception) args.ExceptionObject;
            MessageBox.Show("Es ist eine unbehandelte Ausnahme aufgetreten:" + Environment.NewLine + exceptionObject.Message, "Erhebungsprogramm 'Kompetenztest.NET'");
        }

        [STAThread]
        private static void Main()
        {
            AppDomain.CurrentDomain.UnhandledException += new UnhandledExceptionEventHandler(GlobalErrorHandler);
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            clsSettings.ApplicationBaseFolder = Application.StartupPath;
            // Taking the parent drops the last segment of the per-user path, the version folder
            // WinForms adds. The setter also creates the data subfolders and must run before
            // LoadSettings, which reads from this folder.
            clsSettings.ApplicationDataFolder = Directory.GetParent(Application.UserAppDataPath).ToString();
            clsSettings.ApplicationVersion = Assembly.GetExecutingAssembly().GetName().Version.ToString();
            clsSettings.LoadSettings();
            foreach (string newFile in Directory.GetFiles(clsSettings.ApplicationDataFolder, "*.ktnew"))
            {
                // Each name.ktnew replaces name; the old file is deleted first because File.Move
                // fails when the target exists.
                File.Delete(newFile.Replace(".ktnew", ""));
                File.Move(newFile, newFile.Replace(".ktnew", ""));
            }
            // If a same-named executable exists in the data folder and this is not it, that copy
            // is started and this process ends without a form or a settings save.
            if ((Application.StartupPath != clsSettings.ApplicationDataFolder) && File.Exists(clsSettings.ApplicationDataFolder + @"\" + Path.GetFileName(Application.ExecutablePath)))
            {
                Process.Start(Path.Combine(clsSettings.ApplicationDataFolder, Path.GetFileName(Application.ExecutablePath)));
            }
            else
            {
                Application.ApplicationExit += new EventHandler(Exit);
                Application.Run(new frmMain());
            }
        }
    }
}
