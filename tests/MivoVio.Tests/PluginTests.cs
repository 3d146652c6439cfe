/*
 * Loads the sample plugin from its built DLL, starts a plugin-provider profile for it, drops a
 * text file into the plugin's Inbox folder, and polls until a plugin reminder appears. The test
 * then checks the reminder's fields, that the update thread lists it when the plugin folder is
 * selected, and that dismissing it through the profile removes it. The finally block stops the
 * profile's connections even when an assertion fails.
 */
using System;
using System.IO;
using System.Linq;
using System.Threading;
using MivoVio.Data;
using MivoVio.DataHandlers;
using MivoVio.HelperClasses;
using MivoVio.Threads;
using Xunit;

namespace MivoVio.Tests
{
    public class PluginTests
    {
        /// <summary>
        /// The full type name, which GetTypesList shows after the DLL name and which the profile
        /// stores as its PluginType.
        /// </summary>
        private const string PluginType = "MivoVio.SamplePlugin.InboxPlugin";

        [Fact]
        public void DroppedFileBecomesAPluginReminderThatCanBeDismissed()
        {
            TestEnvironment.Reset();
            string plugins = AppPath.PluginPath;
            // The copy overwrites any DLL left over from an earlier run.
            File.Copy(Path.Combine(TestEnvironment.RepoRoot, "stubs", "SamplePlugin", "bin", "Debug", "net48", "SamplePlugin.dll"), Path.Combine(plugins, "SamplePlugin.dll"), true);
            string inbox = Path.Combine(plugins, "Inbox");
            // The Inbox folder is created before the availability assertion below.
            Directory.CreateDirectory(inbox);

            PluginHandler.LoadPluginProviders();
            Assert.Contains("SamplePlugin.dll (" + PluginType + ")", PluginHandler.GetTypesList());

            ConnectionProfile profile = new ConnectionProfile { ProfileName = "Inbox", ConnectionType = ConnectionProfile.ConnectionProfileType.PluginProvider };
            profile.CustomVars[ConnectionProfile.CustomVariableTypes.PluginType] = PluginType;
            PluginHandler.CreatePluginInstance(profile.ProfileGUID, PluginType);
            Assert.True(PluginHandler.IsPluginAvailable(profile.ProfileGUID));
            ConnectionProfileHandler.SaveProfile(profile, true);
            profile.StartConnections(false);
            Assert.Equal(ConnectionProfile.ConnectionStatusType.Started, profile.ConnectionStatus);

            try
            {
                // One second of slack on each side of the expected occurrence time.
                DateTime before = DateTime.UtcNow.AddSeconds(-1);
                File.WriteAllText(Path.Combine(inbox, "note.txt"), "Build failed\nStep 3 of 5\nSee the log");
                // Polls up to 50 times at 100 ms, so the test waits about five seconds before
                // Single fails.
                for (int i = 0; i < 50 && InternalReminderHandler.GetAllPluginReminders(true).Count == 0; i++)
                    Thread.Sleep(100);

                Reminder reminder = InternalReminderHandler.GetAllPluginReminders(true).Single();
                Assert.Equal("Build failed", reminder.Subject);
                Assert.Equal("Step 3 of 5\nSee the log", reminder.BodyText);
                Assert.Equal(profile.ProfileGUID, reminder.ProfileGUID);
                Assert.Equal("Inbox", reminder.OwnerProfileName);
                Assert.Equal(Reminder.AlertType.Plugin, reminder.ReminderType);
                Assert.InRange(reminder.TimeOccurredUTC, before, DateTime.UtcNow.AddSeconds(1));
                Assert.False(File.Exists(Path.Combine(inbox, "note.txt")));

                // The update thread lists only the selected folder, so the plugin folder is chosen
                // before it runs.
                UpdateThread.CurrentProfileName = TreeViewHelper.TreePluginProvider;
                UpdateThread.UpdateMethod();
                Assert.Equal(reminder.ReminderID, UpdateThread.ActiveReminders.Single().ReminderID);

                // Dismissing the reminder through its owning profile removes it from the plugin
                // reminders.
                profile.DissmissReminder(reminder.ReminderID);
                Assert.Empty(InternalReminderHandler.GetAllPluginReminders(true));
            }
            finally
            {
                profile.StopConnections();
            }
        }
    }
}
