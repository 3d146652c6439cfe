/*
 * Exercises the program's rules by calling its static handlers directly. Each test first calls
 * TestEnvironment.Reset to get an empty data folder and fresh settings, then drives one handler
 * and checks the files, in-memory lists or controls it produces. Tests that build WinForms
 * controls hand that work to Ui.Run so it runs on the shared STA thread. The tree test first fills
 * the reminder counts with a StandInServer and one UpdateThread.UpdateMethod pass, and only then
 * builds the tree. Handlers keep static state, so these tests depend on the assembly-wide setting
 * in TestSupport that runs them one at a time.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Threading;
using System.Windows.Forms;
using MivoVio.Data;
using MivoVio.Data.Events;
using MivoVio.Data.Providers;
using MivoVio.DataHandlers;
using MivoVio.HelperClasses;
using MivoVio.Threads;
using Xunit;

namespace MivoVio.Tests
{
    /// <summary>
    /// The rules under the jobs: the program's own notifications, the logs, the notification
    /// page, new-notification detection and the tree.
    /// </summary>
    public class RuleTests
    {
        /// <summary>
        /// Reset saves settings with only IsFirstLoad set, so the first two calls run with both
        /// notification flags at their defaults, and the empty assert shows nothing is saved then.
        /// Once both flags are on, the calls with RecordType Both or Notify each save a reminder,
        /// but the Log-only stop event does not, so exactly two subjects remain.
        /// </summary>
        [Fact]
        public void TrackingSavesInternalRemindersOnlyWhileNotificationsAreOn()
        {
            TestEnvironment.Reset();
            // Later only this exception's message is checked, and it must appear in the error
            // reminder's body.
            Exception error = new InvalidOperationException("disk full");

            TrackingHelper.TrackError(TrackingHelper.RecordType.Both, "Error Occurred", "Saving failed", "Saving failed", error);
            TrackingHelper.TrackConnection(TrackingHelper.RecordType.Both, "Connection Started", "Desk started", "Desk started");
            Assert.Empty(InternalReminderHandler.GetAllInternalReminders(true));

            SettingsHandler.GlobalSettings.EnableErrorNotifications = true;
            SettingsHandler.GlobalSettings.EnableConnectionNotifications = true;
            TrackingHelper.TrackError(TrackingHelper.RecordType.Both, "Error Occurred", "Saving failed", "Saving failed", error);
            TrackingHelper.TrackConnection(TrackingHelper.RecordType.Log, "Connection Stopped", "Desk stopped", "Desk stopped");
            TrackingHelper.TrackConnection(TrackingHelper.RecordType.Notify, "Connection Started", "Desk started", "Desk started");

            // Sorting by subject puts the connection reminder first, so saved[1] is the error
            // reminder, which must carry the exception message.
            var saved = InternalReminderHandler.GetAllInternalReminders(true).OrderBy(r => r.Subject).ToList();
            Assert.Equal(new[] { "Connection Started", "Error Occurred" }, saved.Select(r => r.Subject));
            Assert.Contains("disk full", saved[1].BodyText);
            // Every reminder raised through the tracking helper carries the program's own name as
            // its owner profile name.
            Assert.All(saved, r => Assert.Equal("MivoVio", r.OwnerProfileName));
        }

        /// <summary>
        /// Five fires happen well inside one hour against a limit of two, so only the first two
        /// become saved reminders and the other three are dropped.
        /// </summary>
        [Fact]
        public void ReminderEventSavesAtMostMaxOccurencesPerHour()
        {
            TestEnvironment.Reset();
            ReminderEvent evt = new ReminderEvent { Name = "Flood", Message = "Again", MaxOccurencesPerHour = 2 };

            for (int i = 0; i < 5; i++)
                evt.FireEvent();

            Assert.Equal(2, InternalReminderHandler.GetAllInternalReminders(true).Count);
        }

        [Fact]
        public void InternalRemindersPersistAndLoadBack()
        {
            // Reset returns the storage folder, which is where the internal alerts file is
            // expected to appear once a reminder is saved.
            string storage = TestEnvironment.Reset();
            DateTime occurred = new DateTime(2026, 3, 4, 5, 6, 7, DateTimeKind.Utc);
            // A fixed UTC time lets the loaded values be compared exactly, and a snooze a thousand
            // days ahead keeps the reminder snoozed throughout.
            Reminder saved = new Reminder { Subject = "Kept", BodyText = "Body", OwnerProfileName = "MivoVio", ReminderType = Reminder.AlertType.Internal, TimeOccurredUTC = occurred, SnoozeTimeUTC = occurred.AddDays(1000) };
            InternalReminderHandler.SaveReminder(saved, true);
            // Dismissing with false clears only the in-memory list. If it rewrote the file, the
            // load below would come back empty, so the reminder can only return from disk.
            InternalReminderHandler.DismissAllInternalReminders(false);

            InternalReminderHandler.LoadRemindersFromFile();

            Assert.True(File.Exists(Path.Combine(storage, "InternalAlerts.xml")));
            Reminder loaded = InternalReminderHandler.GetAllInternalReminders(true).Single();
            Assert.Equal(saved.ReminderID, loaded.ReminderID);
            Assert.Equal(new[] { "Kept", "Body", "MivoVio" }, new[] { loaded.Subject, loaded.BodyText, loaded.OwnerProfileName });
            Assert.Equal(occurred, loaded.TimeOccurredUTC);
            Assert.Equal(occurred.AddDays(1000), loaded.SnoozeTimeUTC);
        }

        /// <summary>
        /// The middle entry has a ReminderType with no value. After a load and a write, all three
        /// ids are still in the file, so a malformed entry neither stops the rest from loading nor
        /// gets dropped.
        /// </summary>
        [Fact]
        public void ReminderFileKeepsTheEntriesPastABadOneAndAFailedWriteIsOnlyLogged()
        {
            TestEnvironment.Reset();
            SettingsHandler.GlobalSettings.EnableErrorNotifications = true;
            string file = AppPath.InternalAlertsFilePath;
            File.WriteAllText(file, "<?xml version=\"1.0\"?><Reminders>"
                + "<Reminder guid=\"r1\"><Subject value=\"One\" /><ReminderType value=\"Internal\" /></Reminder>"
                + "<Reminder guid=\"r2\"><Subject value=\"Two\" /><ReminderType /></Reminder>"
                + "<Reminder guid=\"r3\"><Subject value=\"Three\" /><ReminderType value=\"Internal\" /></Reminder></Reminders>");

            InternalReminderHandler.LoadRemindersFromFile();
            InternalReminderHandler.WriteRemindersToFile();
            Assert.Equal(new[] { "r1", "r2", "r3" }, InternalReminderHandler.GetRemindersFromFile(file).Select(r => r.ReminderID).OrderBy(id => id));

            InternalReminderHandler.DismissAllInternalReminders(false);
            // Replacing the file with a directory of the same path makes the next write fail.
            // SaveReminder must then record the failure in the error log and still keep the new
            // reminder in memory.
            File.Delete(file);
            Directory.CreateDirectory(file);
            InternalReminderHandler.SaveReminder(new Reminder { Subject = "Unsaved", ReminderType = Reminder.AlertType.Internal }, true);
            Assert.Contains("Error occurred while writing internal reminders to file", File.ReadAllText(AppPath.ErrorLogFilePath));
            Assert.Equal(new[] { "Unsaved" }, InternalReminderHandler.GetAllInternalReminders(true).Select(r => r.Subject));
        }

        /// <summary>
        /// Fields come back as key=value pairs in the order they were added. A provider saved with
        /// no fields loads back with an empty field list, and Assert.Empty would fail on null.
        /// </summary>
        [Fact]
        public void ProviderFieldsRoundTripThroughTheProviderFile()
        {
            TestEnvironment.Reset();
            string file = TestEnvironment.TempPath(".xml");
            Provider desk = new Provider { ProviderName = "Desk", ProviderURL = "http://127.0.0.1/desk", Enabled = true };
            desk.ProviderFields.Add(new ProviderField("user", "alice"));
            desk.ProviderFields.Add(new ProviderField("team", "support"));
            ProviderHandler.WriteProvidersToFile(file, new List<Provider> { desk, new Provider { ProviderName = "Empty" } });

            List<Provider> loaded = ProviderHandler.GetProvidersFromFile(file);

            Assert.Equal(new[] { "Desk", "Empty" }, loaded.Select(p => p.ProviderName));
            Assert.Equal(new[] { "user=alice", "team=support" }, loaded[0].ProviderFields.Select(f => f.Key + "=" + f.Val));
            Assert.Empty(loaded[1].ProviderFields);
        }

        [Fact]
        public void UpdatePassThatThrowsIsLoggedAndTheNextPassWaits()
        {
            TestEnvironment.Reset();
            // With no view named, looking up the selected profile throws.
            UpdateThread.CurrentProfileName = null;

            // A direct pass has to catch the exception and leave AsyncThreadPerforming false
            // afterwards.
            UpdateThread.PerformAsyncUpdate();
            Assert.False(UpdateThread.AsyncThreadPerforming);

            // The looping thread keeps failing for about a second. Between two and ten logged
            // errors shows that each failure is logged and that the loop pauses between passes
            // rather than retrying at once. Restoring the profile name afterwards lets the
            // background thread's later passes succeed.
            new Thread(UpdateThread.UpdateThreadMethod) { IsBackground = true }.Start();
            Thread.Sleep(1000);
            UpdateThread.CurrentProfileName = TreeViewHelper.TreeAllNotifications;
            Assert.InRange(Regex.Matches(File.ReadAllText(AppPath.ErrorLogFilePath), "Error in update thread").Count, 2, 10);
        }

        /// <summary>
        /// The log is created at 10,000,001 bytes, one past ten million, so the next write rotates
        /// it. The whole old file moves to .bak, and the new entry starts a fresh log under 1000
        /// bytes.
        /// </summary>
        [Fact]
        public void LogPastTenMillionBytesMovesToBak()
        {
            TestEnvironment.Reset();
            string log = AppPath.ConnectionLogFilePath;
            using (FileStream stream = new FileStream(log, FileMode.Create))
                stream.SetLength(10000001);

            LogHandler.WriteLog(LogHandler.LogType.Connections, "After rotation");

            Assert.Equal(10000001, new FileInfo(log + ".bak").Length);
            Assert.Contains("After rotation", File.ReadAllText(log));
            Assert.True(new FileInfo(log).Length < 1000);
        }

        [Fact]
        public void NotificationPageLinksPlainAddressesAndOpensAnchorsInANewWindow()
        {
            TestEnvironment.Reset();
            string page = AppPath.BrowserNotificationFilePath;

            // WebBrowser is a WinForms control, so it is created and used on the shared STA thread
            // inside Ui.Run.
            Ui.Run(() =>
            {
                WebBrowser browser = new WebBrowser();
                // Plain text has its newline turned into a br tag, and the bare address is wrapped
                // in an anchor with target 'blank', written in single quotes.
                BrowserHandler.LoadBrowserNotification(ref browser, "Ticket opened\nSee http://127.0.0.1/t/1 now");
                string plain = File.ReadAllText(page);
                Assert.Contains("Ticket opened<br />See <a target='blank' href='http://127.0.0.1/t/1'>http://127.0.0.1/t/1</a> now", plain);
                Assert.Contains("<body>", plain);

                // An anchor already in the text gets target="_blank" inserted before its href, and
                // its own _self target is rewritten to _blank as well.
                BrowserHandler.LoadBrowserNotification(ref browser, "Open <a href=\"http://127.0.0.1/t/2\" target=\"_self\">ticket 2</a>");
                Assert.Contains("Open <a target=\"_blank\" href=\"http://127.0.0.1/t/2\" target=\"_blank\">ticket 2</a>", File.ReadAllText(page));

                // Other markup shows as text, and braces beside a link stay as written.
                BrowserHandler.LoadBrowserNotification(ref browser, "<b>Disk</b> <script>alert(1)</script> on {server} <a href=\"http://127.0.0.1/t/3\">ticket {3}</a>");
                Assert.Contains("&lt;b&gt;Disk&lt;/b&gt; &lt;script&gt;alert(1)&lt;/script&gt; on {server} <a target=\"_blank\" href=\"http://127.0.0.1/t/3\">ticket {3}</a>", File.ReadAllText(page));
                browser.Dispose();
            });
        }

        /// <summary>
        /// The last check is set ten minutes back. A reminder counts as new if it occurred after
        /// that check, or if its snooze time has passed since the check. External reminders come
        /// first and internal ones second, each in input order.
        /// </summary>
        [Fact]
        public void NewNotificationsAreThoseOccurredSinceTheLastCheckOrWithAnExpiredSnooze()
        {
            TestEnvironment.Reset();
            ConnectionProfile profile = TestEnvironment.AddProfile("Desk", ConnectionProfile.ConnectionProfileType.ExternalProvider);
            DateTime now = DateTime.UtcNow;
            // Tracing the cases: "occurred-since" is 1 minute old, so it is new. "seen-before" is
            // an hour old with no snooze, so it is not. "snooze-over" has a snooze that ended a
            // minute ago, so it is new. "still-snoozed" ends an hour from now, so it is not. Of
            // the internal pair, only the 2-minute-old reminder is new.
            ViewManager.LastCheckDateUTC = now.AddMinutes(-10);
            Func<string, DateTime, DateTime, Reminder> make = (id, occurred, snooze) => new Reminder { ReminderID = id, ProfileGUID = profile.ProfileGUID, TimeOccurredUTC = occurred, SnoozeTimeUTC = snooze };

            var external = new[]
            {
                make("occurred-since", now.AddMinutes(-1), DateTime.MinValue),
                make("seen-before", now.AddHours(-1), DateTime.MinValue),
                make("snooze-over", now.AddHours(-1), now.AddMinutes(-1)),
                make("still-snoozed", now.AddHours(-1), now.AddHours(1)),
            }.ToList();
            var internalReminders = new[] { make("internal-since", now.AddMinutes(-2), DateTime.MinValue), make("internal-before", now.AddHours(-2), DateTime.MinValue) }.ToList();

            var found = ViewManager.GetNewNotifications(external, internalReminders).Select(r => r.ReminderID);

            Assert.Equal(new[] { "occurred-since", "snooze-over", "internal-since" }, found);
        }

        /// <summary>
        /// The profile nodes are keyed by ProfileGUID. Each node's text shows its reminder count in
        /// parentheses, and a product folder with no profiles shows its label only.
        /// </summary>
        [Fact]
        public void TreeCountsProfilesFoldersAndAllAndShowsMivoVioOnlyWhenItShould()
        {
            TestEnvironment.Reset();
            using (StandInServer server = new StandInServer(
                StandInServer.Reminder("1", "alice", "One", DateTime.UtcNow),
                StandInServer.Reminder("2", "alice", "Two", DateTime.UtcNow),
                StandInServer.Reminder("3", "bob", "Three", DateTime.UtcNow)))
            {
                // Both profiles point at the same server. The second is switched to the other data
                // user and renamed before the update pass, so that pass fetches one list per user.
                ConnectionProfile alice = server.StartedProfile();
                ConnectionProfile bob = server.StartedProfile();
                bob.DataUsername = "bob";
                bob.ProfileName = "Bob";
                SettingsHandler.GlobalSettings.EnableErrorNotifications = true;
                // With error notifications on, this internal reminder gives the program's own node
                // a count of one. Turning the setting off at the end removes that node from the
                // rebuilt tree.
                InternalReminderHandler.SaveReminder(new Reminder { Subject = "Own", ReminderType = Reminder.AlertType.Internal }, false);
                UpdateThread.UpdateMethod();

                Ui.Run(() =>
                {
                    TreeView tree = new TreeView();
                    TreeViewHelper.GenerateTreeNodes(ref tree);
                    // All Notifications totals 2 + 1 external reminders plus 1 internal reminder,
                    // giving 4. The web service folder sums its two profiles, 2 + 1 = 3.
                    Assert.Equal("All Notifications (4)", tree.Nodes["tvAllNotifications"].Text);
                    Assert.Equal("MivoVio (1)", tree.Nodes["tvMivoVio"].Text);
                    TreeNode folder = tree.Nodes["tvExternalProvider"];
                    Assert.Equal("Web Service Providers (3)", folder.Text);
                    Assert.Equal("Desk (2)", folder.Nodes[alice.ProfileGUID].Text);
                    Assert.Equal("Bob (1)", folder.Nodes[bob.ProfileGUID].Text);
                    Assert.Equal("SmarterMail", tree.Nodes["tvSmarterMail"].Text);

                    SettingsHandler.GlobalSettings.EnableErrorNotifications = false;
                    TreeViewHelper.GenerateTreeNodes(ref tree);
                    Assert.Null(tree.Nodes["tvMivoVio"]);
                    tree.Dispose();
                });
            }
        }
    }
}
