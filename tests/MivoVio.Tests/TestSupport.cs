/*
 * Provides shared setup for the tests. TestEnvironment points the program at a fresh temporary
 * config folder and clears its static state. Ui runs WinForms work on one long-lived STA thread
 * and reaches form fields through reflection. Test parallelization is turned off for the assembly
 * because the program's handlers and this UI thread are both static and shared. Each test calls
 * Reset before touching any handler, and all UI code goes through Ui.Run, which blocks the test
 * until the work ends and rethrows any exception it raised.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.ExceptionServices;
using System.Threading;
using System.Windows.Forms;
using MivoVio.Data;
using MivoVio.DataHandlers;
using MivoVio.HelperClasses;
using MivoVio.Threads;

[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

namespace MivoVio.Tests
{
    /// <summary>
    /// Gives each test an empty data folder and resets the program's static state.
    /// </summary>
    public static class TestEnvironment
    {
        /// <summary>
        /// A new path under the tests' temporary folder, ending in the suffix given.
        /// </summary>
        public static string TempPath(string suffix = "")
        {
            // The "N" format gives 32 hex digits with no dashes, so every call returns a new,
            // distinct path under the shared tests folder.
            return Path.Combine(Path.GetTempPath(), "MivoVioTests", Guid.NewGuid().ToString("N") + suffix);
        }

        public static string Reset(bool isFirstLoad = false)
        {
            string dir = TempPath();
            Directory.CreateDirectory(dir);
            // The config home variable is set to the new folder before any handler is touched. The
            // storage path returned at the end is read from AppPath afterwards.
            Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", dir);
            // The program opens Images\ and Sounds\ relative to the working directory.
            Directory.SetCurrentDirectory(AppDomain.CurrentDomain.BaseDirectory);

            // Clears profiles and both reminder lists without writing them, then saves fresh
            // settings, so no data or flags carry over from the previous test.
            ConnectionProfileHandler.ClearProfiles();
            InternalReminderHandler.DismissAllInternalReminders(false);
            InternalReminderHandler.DismissAllPluginReminders(false);
            SettingsHandler.SaveSettings(new Settings { IsFirstLoad = isFirstLoad });
            UpdateThread.CurrentProfileName = TreeViewHelper.TreeAllNotifications;
            UpdateThread.ShowSnoozedItems = false;
            // With the last check set to now, only reminders that occur after Reset count as new,
            // unless a test moves the check back.
            ViewManager.LastCheckDateUTC = DateTime.UtcNow;
            return AppPath.AppStoragePath;
        }

        public static string RepoRoot
        {
            get
            {
                string root = AppDomain.CurrentDomain.BaseDirectory;
                // Walks up parent folders from the test output folder until it reaches one that
                // holds the solution file.
                while (!File.Exists(Path.Combine(root, "MivoVio.sln")))
                    root = Path.GetDirectoryName(root.TrimEnd(Path.DirectorySeparatorChar));
                return root;
            }
        }

        public static ConnectionProfile AddProfile(string name, ConnectionProfile.ConnectionProfileType type, string url = "http://127.0.0.1:1/NotifyService.asmx")
        {
            // The default URL is loopback port 1, and the password is built from the name, e.g.
            // "Stats-pw" for "Stats".
            ConnectionProfile profile = new ConnectionProfile { ProfileName = name, ConnectionType = type, ConnectionURL = url, AuthPassword = name + "-pw", StartAppConnected = false };
            ConnectionProfileHandler.SaveProfile(profile, true);
            return profile;
        }
    }

    /// <summary>
    /// Runs WinForms code on one STA thread that all tests share, and answers modal dialogs.
    /// </summary>
    public static class Ui
    {
        /// <summary>
        /// Holds the queue of UI work, which the single thread started in the static constructor
        /// runs in order.
        /// </summary>
        private static readonly BlockingCollection<Action> Work = new BlockingCollection<Action>();

        static Ui()
        {
            // GetConsumingEnumerable blocks while the queue is empty and yields each action in
            // turn, so every Ui.Run executes on this same thread. As a background thread, it does
            // not keep the test host alive.
            Thread thread = new Thread(() =>
            {
                foreach (Action action in Work.GetConsumingEnumerable())
                    action();
            });
            // STA is required by WinForms controls such as WebBrowser and by modal dialogs.
            thread.SetApartmentState(ApartmentState.STA);
            thread.IsBackground = true;
            thread.Start();
        }

        public static void Run(Action action)
        {
            Exception error = null;
            ManualResetEventSlim done = new ManualResetEventSlim();
            // The exception is captured and the event is set in finally, so the waiting test
            // thread wakes up even when the action throws.
            Work.Add(() =>
            {
                try { action(); }
                catch (Exception ex) { error = ex; }
                finally { done.Set(); }
            });
            // Waits up to two minutes. ExceptionDispatchInfo rethrows the UI thread's exception on
            // the test thread, keeping the stack trace it had there.
            if (!done.Wait(TimeSpan.FromMinutes(2)))
                throw new TimeoutException("The UI work did not finish");
            if (error != null)
                ExceptionDispatchInfo.Capture(error).Throw();
        }

        /// <summary>
        /// Must be called on the UI thread. It processes window messages in 10 ms steps for the
        /// given time, so timers and Show handlers get their turn.
        /// </summary>
        public static void Pump(int milliseconds)
        {
            Stopwatch watch = Stopwatch.StartNew();
            while (watch.ElapsedMilliseconds < milliseconds)
            {
                Application.DoEvents();
                Thread.Sleep(10);
            }
        }

        /// <summary>
        /// Runs the action while a timer hands each modal dialog that opens to answer (by
        /// default it is closed). Returns the captions of the dialogs seen.
        /// </summary>
        public static List<string> AnswerDialogs(Action action, Action<Form> answer = null)
        {
            List<string> seen = new List<string>();
            HashSet<Form> handled = new HashSet<Form>();
            // A WinForms timer ticks on the UI thread, even inside a modal dialog's message loop.
            // That is how it reaches a dialog while the action is still blocked in ShowDialog.
            System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer { Interval = 100 };
            timer.Tick += (s, e) =>
            {
                foreach (Form form in Application.OpenForms.Cast<Form>().ToList())
                {
                    // handled.Add returns false for a form already seen, so each dialog is
                    // recorded and answered once, even though the timer keeps ticking while it
                    // closes.
                    if (form.Modal && form.Visible && handled.Add(form))
                    {
                        seen.Add(form.Text);
                        if (answer != null)
                            answer(form);
                        else
                            form.Close();
                    }
                }
            };
            timer.Start();
            try { action(); }
            finally { timer.Stop(); timer.Dispose(); }
            return seen;
        }

        public static T Get<T>(object owner, string field)
        {
            // Reads a field by name from the instance, whether public or not. If the name is
            // wrong, GetField returns null and the call throws.
            return (T)owner.GetType().GetField(field, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).GetValue(owner);
        }

        public static void Click(object owner, string button)
        {
            Get<Button>(owner, button).PerformClick();
        }
    }
}
