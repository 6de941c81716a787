// Helpers of the tests: a fresh data folder, real plugin exes, driving the forms on a UI thread.
using System;
using System.CodeDom.Compiler;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.ExceptionServices;
using System.Threading;
using System.Windows.Forms;
using Microsoft.CSharp;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace ralriVel.Tests
{
    /// <summary>
    /// These static helpers change clsSettings and clsExecute statics, which every test shares.
    /// This is why the assembly turns off test parallelization.
    /// </summary>
    internal static class Ui
    {
        public static readonly string Repo = FindRepo();
        private static readonly Dictionary<string, string> builtPlugins = new Dictionary<string, string>();

        private static string FindRepo()
        {
            string dir = AppDomain.CurrentDomain.BaseDirectory;
            // The loop walks up from the base directory. TrimEnd makes GetDirectoryName return the
            // parent, for example /a/b/ becomes /a/b and then /a.
            while (!File.Exists(Path.Combine(dir, "ralriVel.csproj")))
            {
                dir = Path.GetDirectoryName(dir.TrimEnd('/'));
            }
            return dir;
        }

        /// <summary>A new, empty data folder with the settings and error state of a fresh start.</summary>
        public static string NewDataFolder()
        {
            // A GUID name keeps each call's folder apart from every other test's.
            string folder = Path.Combine(Path.GetTempPath(), "ralriVel-tests", Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            // Plugin, UpdateList and Temp all build their paths from this value, so it decides
            // where later helpers read and write.
            clsSettings.ApplicationDataFolder = folder;
            // Every setting and error field that a test may change is reset here, so each test
            // starts as on a fresh program start.
            clsSettings.ApplicationVersion = typeof(clsSettings).Assembly.GetName().Version.ToString();
            clsSettings.SettingUpdateOnProgramStart = false;
            clsSettings.SettingsShowOldPlugins = false;
            clsSettings.SettingsLastUpdate = "";
            clsSettings.SettingsSchoolNumber = "";
            clsSettings.UseProxyServer = false;
            clsSettings.ProxyAddress = "";
            clsSettings.ProxyPort = 0;
            clsExecute.HasErrors = false;
            clsExecute.ErrorMessage = "";
            clsExecute.ErrorDescription = "";
            return folder;
        }

        /// <summary>Puts a plugin exe built from the portal stand-in's plugin source into KT-Programme.</summary>
        public static void Plugin(string folder, string file, string title, string version)
        {
            // Builds are cached per title and version for the whole test run. The folder and exe
            // name only decide where the copy goes.
            string key = title + "|" + version;
            if (!builtPlugins.ContainsKey(key))
            {
                string exe = Path.Combine(Path.GetTempPath(), "ralriVel-tests", Guid.NewGuid().ToString("N") + ".exe");
                CompilerParameters parameters = new CompilerParameters { GenerateExecutable = true, OutputAssembly = exe };
                // This attribute source is compiled together with the shared Program.cs, so the
                // exe's title, description and file version match the arguments.
                string attributes = "using System.Reflection; [assembly: AssemblyTitle(\"" + title + "\")] [assembly: AssemblyDescription(\"Beschreibung von " + title + "\")] [assembly: AssemblyFileVersion(\"" + version + "\")]";
                CompilerResults results = new CSharpCodeProvider().CompileAssemblyFromSource(parameters, File.ReadAllText(Path.Combine(Repo, "stubs", "portal", "plugins", "Program.cs")), attributes);
                // On failure, the first compiler error becomes the assertion message.
                Assert.False(results.Errors.HasErrors, results.Errors.Count > 0 ? results.Errors[0].ToString() : "");
                builtPlugins[key] = exe;
            }
            string target = Path.Combine(clsSettings.ApplicationDataFolder, "KT-Programme", folder);
            Directory.CreateDirectory(target);
            // The copy overwrites an exe left by an earlier call for the same folder.
            File.Copy(builtPlugins[key], Path.Combine(target, file + ".exe"), true);
        }

        /// <summary>Writes update.ktx with one plugin element per (name, file, folder, version).</summary>
        public static void UpdateList(params string[][] plugins)
        {
            // Each array gives name, filename, path and version in that order. remotefile repeats
            // the filename.
            string xml = "<kt-update>";
            foreach (string[] p in plugins)
            {
                xml += "<plugin><name>" + p[0] + "</name><filename>" + p[1] + "</filename><path>" + p[2] + "</path><version>" + p[3] + "</version><remotefile>" + p[1] + "</remotefile></plugin>";
            }
            File.WriteAllText(Path.Combine(clsSettings.ApplicationDataFolder, "update.ktx"), xml + "</kt-update>");
        }

        /// <summary>
        /// A missing file gives an empty string, which lets Until poll for a page that has not been
        /// written yet.
        /// </summary>
        public static string Temp(string file)
        {
            string path = Path.Combine(clsSettings.ApplicationDataFolder, "Temp", file);
            return File.Exists(path) ? File.ReadAllText(path) : "";
        }

        /// <summary>
        /// Initializing this field starts the UI thread, the first time Ui is used.
        /// </summary>
        private static readonly BlockingCollection<Action> uiActions = StartUiThread();
        /// <summary>
        /// These are the timers made by WhenShown during one Run. They are disposed at its end so
        /// that no watcher from one test fires in the next.
        /// </summary>
        private static readonly List<System.Windows.Forms.Timer> timers = new List<System.Windows.Forms.Timer>();

        /// <summary>One UI thread for all tests: Mono ties the WinForms synchronization context to the first.</summary>
        private static BlockingCollection<Action> StartUiThread()
        {
            BlockingCollection<Action> actions = new BlockingCollection<Action>();
            Thread thread = new Thread(() =>
            {
                // The context is set before any form is created on this thread.
                SynchronizationContext.SetSynchronizationContext(new WindowsFormsSynchronizationContext());
                // The loop blocks while the queue is empty and runs actions one at a time, in the
                // order they were added.
                foreach (Action action in actions.GetConsumingEnumerable())
                {
                    action();
                }
            });
            thread.IsBackground = true;
            // The thread is a background thread so it does not keep the process alive, and it runs
            // in STA mode as WinForms expects.
            thread.SetApartmentState(ApartmentState.STA);
            thread.Start();
            return actions;
        }

        /// <summary>Runs the action on the UI thread and passes on what it throws.</summary>
        public static void Run(Action action)
        {
            Exception error = null;
            ManualResetEventSlim done = new ManualResetEventSlim();
            // Cleanup runs whether or not the action threw: first the timers, then every form
            // still open, so the next test starts with none.
            uiActions.Add(() =>
            {
                try
                {
                    action();
                }
                catch (Exception e)
                {
                    error = e;
                }
                timers.ForEach(timer => timer.Dispose());
                timers.Clear();
                // OpenForms is copied first because disposing a form removes it from that
                // collection during the loop.
                foreach (Form form in Application.OpenForms.Cast<Form>().ToList())
                {
                    form.Dispose();
                }
                done.Set();
            });
            // The test thread waits up to two minutes, so a hung UI action fails the test instead
            // of blocking the run.
            Assert.True(done.Wait(TimeSpan.FromMinutes(2)), "UI thread timed out");
            if (error != null)
            {
                // The exception is rethrown on the test thread with its original stack trace.
                ExceptionDispatchInfo.Capture(error).Throw();
            }
        }

        public static T Get<T>(object owner, string field)
        {
            // Reads a private instance field by name, such as a designer control. A wrong name
            // makes GetField return null, and the call then throws.
            return (T)owner.GetType().GetField(field, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(owner);
        }

        /// <summary>Clicks a button or menu item of a form as a user would.</summary>
        public static void Click(object owner, string field)
        {
            // Menu and strip items are clicked as ToolStripItem. Anything else is cast to Button.
            object control = Get<object>(owner, field);
            if (control is ToolStripItem)
            {
                ((ToolStripItem)control).PerformClick();
            }
            else
            {
                ((Button)control).PerformClick();
            }
        }

        public static void Until(Func<bool> condition, Func<string> state = null)
        {
            // The condition gets up to 30 seconds. The optional state text is added to the failure
            // message.
            DateTime end = DateTime.Now.AddSeconds(30);
            while (!condition())
            {
                Assert.True(DateTime.Now < end, "condition not reached in time " + (state == null ? "" : state()));
                // Until runs inside UI-thread actions, so DoEvents lets that thread handle
                // messages and timer ticks while it waits.
                Application.DoEvents();
                Thread.Sleep(20);
            }
        }

        /// <summary>Acts once on the first shown form that matches, e.g. a modal dialog.</summary>
        public static void WhenShown(Func<Form, bool> match, Action<Form> act)
        {
            // Polls every 100 ms. A WinForms timer also ticks inside the message loop of a modal
            // dialog.
            System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer { Interval = 100 };
            timers.Add(timer);
            timer.Tick += (sender, e) =>
            {
                foreach (Form form in Application.OpenForms)
                {
                    if (form.Visible && match(form))
                    {
                        // The timer is stopped before act, so a form is handled only once even if
                        // act blocks or shows another form.
                        timer.Stop();
                        act(form);
                        // Returning at once avoids going on through OpenForms after act may have
                        // closed a form.
                        return;
                    }
                }
            };
            timer.Start();
        }

        public static void WhenShown<T>(Action<T> act) where T : Form
        {
            WhenShown(form => form is T, form => act((T)form));
        }

        /// <summary>Closes the next message box and records its caption.</summary>
        public static List<string> CloseMessageBoxes()
        {
            List<string> captions = new List<string>();
            Action watch = null;
            // Each handler closes the box and then registers a new watcher. Every later message
            // box in the same Run is therefore closed too, and its caption recorded in order.
            watch = () => WhenShown(form => form.GetType().Name == "MessageBoxForm", form =>
            {
                captions.Add(form.Text);
                form.Close();
                watch();
            });
            watch();
            // The list fills while the action goes on, so callers read its count after the boxes
            // have been triggered.
            return captions;
        }

        /// <summary>Shows the main window and waits until its Shown handler has run.</summary>
        public static frmMain ShowMain()
        {
            frmMain main = new frmMain();
            main.Show();
            // index.html in Temp shows that the Shown handler has run.
            Until(() => Temp("index.html") != "");
            return main;
        }

        /// <summary>Selects a row of the plugin list.</summary>
        public static void Select(frmMain main, int row)
        {
            // Setting SelectedIndex raises the list's selection change, as a user's click would.
            Get<ListBox>(main, "lbPlugins").SelectedIndex = row;
        }

        /// <summary>A script in a new folder in front of PATH that records its arguments in script + ".txt".</summary>
        public static string Recorder(string name)
        {
            string folder = Path.Combine(Path.GetTempPath(), "ralriVel-tests", Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            string script = Path.Combine(folder, name);
            // The script appends all its arguments as one line to script.txt.
            File.WriteAllText(script, "#!/bin/sh\nprintf '%s\\n' \"$*\" >> '" + script + ".txt'\n");
            // chmod makes the script executable and is waited for before PATH changes.
            Process.Start("chmod", "+x " + script).WaitForExit();
            // The new folder goes first in PATH, so the name is found here before any other
            // program. PATH stays changed for the rest of the run.
            Environment.SetEnvironmentVariable("PATH", folder + ":" + Environment.GetEnvironmentVariable("PATH"));
            return script;
        }

        public static string[] Rows(frmMain main)
        {
            // Each row is returned as its ToString text.
            return Get<ListBox>(main, "lbPlugins").Items.Cast<object>().Select(item => item.ToString()).ToArray();
        }
    }

    /// <summary>The portal stand-in, started on a free port of this machine.</summary>
    public sealed class Portal : IDisposable
    {
        private readonly Process process;
        public readonly int Port;

        /// <summary>
        /// The fixture constructor, which passes a delay of 0.
        /// </summary>
        public Portal()
            : this(0)
        {
        }

        internal Portal(double delay)
        {
            ProcessStartInfo start = new ProcessStartInfo("python3", "\"" + Path.Combine(Ui.Repo, "stubs", "portal", "portal.py") + "\" --port 0 --delay " + delay.ToString(System.Globalization.CultureInfo.InvariantCulture)) { UseShellExecute = false, RedirectStandardOutput = true };
            process = Process.Start(start);
            // The constructor blocks until the first output line arrives, then takes the text
            // after its last colon as the port; a line ending in :43211 gives 43211.
            Port = int.Parse(process.StandardOutput.ReadLine().Split(':').Last());
        }

        /// <summary>Points the program's proxy setting at the stand-in.</summary>
        public void Use()
        {
            clsSettings.UseProxyServer = true;
            clsSettings.ProxyAddress = "127.0.0.1";
            clsSettings.ProxyPort = Port;
        }

        public void Dispose()
        {
            // Kills the python process when the fixture or the using block ends.
            process.Kill();
        }
    }
}
