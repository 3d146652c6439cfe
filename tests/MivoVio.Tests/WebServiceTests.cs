/*
 * Runs a started external-provider profile against a StandInServer and checks the round trip. One
 * update pass must fill UpdateThread's active list, new list and per-profile counts. Dismiss and
 * snooze calls must change the server's file. The profile's status is checked when the password is
 * wrong, when the server stops and when the profile is stopped. Each test creates its server in a
 * using block so the child process is killed at the end, and calls UpdateThread.UpdateMethod to
 * run one pass on the test thread.
 */
using System;
using System.Linq;
using System.Threading;
using MivoVio.Data;
using MivoVio.HelperClasses;
using MivoVio.Threads;
using Xunit;

namespace MivoVio.Tests
{
    public class WebServiceTests
    {
        [Fact]
        public void StartedProfileRemindersReachActiveAndNewReminders()
        {
            TestEnvironment.Reset();
            using (StandInServer server = new StandInServer(
                StandInServer.Reminder("1", "alice", "Ticket 1 opened", DateTime.UtcNow, "Line one"),
                StandInServer.Reminder("2", "bob", "Not for alice", DateTime.UtcNow)))
            {
                ConnectionProfile profile = server.StartedProfile();
                Assert.Equal(ConnectionProfile.ConnectionStatusType.Started, profile.ConnectionStatus);
                // Moving the last check a minute back keeps it before the server's reminder, which
                // was created moments ago, so this pass reports the reminder as new.
                ViewManager.LastCheckDateUTC = DateTime.UtcNow.AddMinutes(-1);

                UpdateThread.UpdateMethod();

                // Only the reminder for the profile's data user arrives. It carries the profile's
                // GUID and name, and its occurred time comes back with UTC kind.
                Reminder active = UpdateThread.ActiveReminders.Single();
                Assert.Equal("Ticket 1 opened", active.Subject);
                Assert.Equal("Line one", active.BodyText);
                Assert.Equal(profile.ProfileGUID, active.ProfileGUID);
                Assert.Equal("Desk", active.OwnerProfileName);
                Assert.Equal(DateTimeKind.Utc, active.TimeOccurredUTC.Kind);
                Assert.Equal("1", UpdateThread.NewReminders.Single().ReminderID);
                Assert.Equal(1, UpdateThread.ProfileReminderCounts[profile.ProfileGUID]);
            }
        }

        [Fact]
        public void DismissAndDismissAllRemoveRemindersOnTheServer()
        {
            TestEnvironment.Reset();
            using (StandInServer server = new StandInServer(
                StandInServer.Reminder("1", "alice", "One", DateTime.UtcNow),
                StandInServer.Reminder("2", "alice", "Two", DateTime.UtcNow),
                StandInServer.Reminder("3", "alice", "Three", DateTime.UtcNow),
                StandInServer.Reminder("4", "bob", "Other user", DateTime.UtcNow)))
            {
                ConnectionProfile profile = server.StartedProfile();

                // Dismissing one id removes only that reminder. Dismiss-all then removes every
                // remaining reminder for the profile's user and leaves the other user's reminder
                // on the server.
                profile.DissmissReminder("2");
                Assert.Equal(new[] { "1", "3", "4" }, server.ReminderIds());

                profile.DismissAllReminders();
                Assert.Equal(new[] { "4" }, server.ReminderIds());
            }
        }

        [Fact]
        public void SnoozedReminderLeavesTheListUntilShowSnoozedItems()
        {
            TestEnvironment.Reset();
            using (StandInServer server = new StandInServer(
                StandInServer.Reminder("1", "alice", "Snooze me", DateTime.UtcNow.AddMinutes(-5)),
                StandInServer.Reminder("2", "alice", "Stay", DateTime.UtcNow.AddMinutes(-5))))
            {
                ConnectionProfile profile = server.StartedProfile();

                // Snoozing for 3600 seconds, one hour, hides the reminder from the next pass. With
                // ShowSnoozedItems on, it returns with a snooze time more than 59 minutes ahead.
                profile.SnoozeReminder("1", 3600);
                UpdateThread.UpdateMethod();
                Assert.Equal(new[] { "2" }, UpdateThread.ActiveReminders.Select(r => r.ReminderID).ToArray());

                UpdateThread.ShowSnoozedItems = true;
                UpdateThread.UpdateMethod();
                Reminder snoozed = UpdateThread.ActiveReminders.Single(r => r.ReminderID == "1");
                Assert.True(snoozed.SnoozeTimeUTC > DateTime.UtcNow.AddMinutes(59));
            }
        }

        [Fact]
        public void WrongPasswordLeavesTheProfilePaused()
        {
            TestEnvironment.Reset();
            using (StandInServer server = new StandInServer(StandInServer.Reminder("1", "alice", "Hidden", DateTime.UtcNow)))
            {
                // The server accepts only the password passed in Start, so any other password
                // leaves the profile paused with an empty reminder list.
                ConnectionProfile profile = server.StartedProfile("wrong");

                Assert.Equal(ConnectionProfile.ConnectionStatusType.Paused, profile.ConnectionStatus);
                Assert.Empty(profile.GetAllReminders(true));
            }
        }

        [Fact]
        public void StoppedServerPausesTheProfileAndTheAutoConnectorStartsItAgain()
        {
            TestEnvironment.Reset();
            using (StandInServer server = new StandInServer(StandInServer.Reminder("1", "alice", "Kept", DateTime.UtcNow)))
            {
                ConnectionProfile profile = server.StartedProfile();
                UpdateThread.UpdateMethod();

                // Once the server is down, the pass pauses the profile, but the profile still
                // answers with the reminder fetched by the earlier pass.
                server.Stop();
                UpdateThread.UpdateMethod();
                Assert.Equal(ConnectionProfile.ConnectionStatusType.Paused, profile.ConnectionStatus);
                Assert.Equal("Kept", profile.GetAllReminders(false).Single().Subject);

                // Start reuses the port chosen in the constructor, so the profile's saved URL
                // reaches the new server process.
                server.Start();
                // The program's timer runs the auto-connector every five seconds; a retry may be
                // needed while the client drops its connection to the old server.
                for (int i = 0; i < 10 && profile.ConnectionStatus != ConnectionProfile.ConnectionStatusType.Started; i++)
                {
                    AutoConnectorThread.AutoConnectorMethod();
                    Thread.Sleep(200);
                }
                Assert.Equal(ConnectionProfile.ConnectionStatusType.Started, profile.ConnectionStatus);
            }
        }

        [Fact]
        public void StoppedProfileSendsNothingAndAnswersItsLastList()
        {
            TestEnvironment.Reset();
            using (StandInServer server = new StandInServer(StandInServer.Reminder("1", "alice", "Cached", DateTime.UtcNow)))
            {
                ConnectionProfile profile = server.StartedProfile();
                // After StopConnections, dismiss, snooze and dismiss-all leave the server file
                // unchanged byte for byte, and GetAllReminders still returns the list fetched
                // while the profile was started.
                profile.StopConnections();
                string before = System.IO.File.ReadAllText(server.RemindersFile);

                profile.DissmissReminder("1");
                profile.SnoozeReminder("1", 3600);
                profile.DismissAllReminders();

                Assert.Equal(before, System.IO.File.ReadAllText(server.RemindersFile));
                Assert.Equal("Cached", profile.GetAllReminders(false).Single().Subject);
            }
        }
    }
}
