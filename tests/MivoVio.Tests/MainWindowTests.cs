using System;
using System.Linq;
using System.Windows.Forms;
using MivoVio.Data;
using MivoVio.DataHandlers;
using MivoVio.Threads;
using Xunit;

namespace MivoVio.Tests
{
    public class MainWindowTests
    {
        [Fact]
        public void DismissAllOnAFolderClearsThatFolderOnly()
        {
            TestEnvironment.Reset();
            // Reminders 1 and 2 belong to alice and reminder 3 to bob, so each profile sees only
            // its own user's reminders.
            using (StandInServer server = new StandInServer(
                StandInServer.Reminder("1", "alice", "Mail one", DateTime.UtcNow),
                StandInServer.Reminder("2", "alice", "Mail two", DateTime.UtcNow),
                StandInServer.Reminder("3", "bob", "Ticket", DateTime.UtcNow)))
            {
                ConnectionProfile mail = server.StartedProfile();
                mail.ConnectionType = ConnectionProfile.ConnectionProfileType.SmarterMail;
                // Both profiles use the same server; the SmarterTrack one reads bob's reminders by
                // changing DataUsername.
                ConnectionProfile track = server.StartedProfile();
                track.ConnectionType = ConnectionProfile.ConnectionProfileType.SmarterTrack;
                track.DataUsername = "bob";
                InternalReminderHandler.SaveReminder(new Reminder { Subject = "Own", ReminderType = Reminder.AlertType.Internal }, false);

                Ui.Run(() =>
                {
                    frmMain frm = new frmMain();
                    frm.Show();
                    Ui.Pump(200);
                    // Selecting the SmarterMail folder by name before the click limits Dismiss All
                    // to that folder.
                    UpdateThread.CurrentProfileName = "tvSmarterMail";
                    Ui.Click(frm, "btnDismissAll");
                    frm.Dispose();
                });

                // Only bob's reminder is left on the server, and the internal reminder was not
                // dismissed.
                Assert.Equal(new[] { "3" }, server.ReminderIds());
                Assert.Single(InternalReminderHandler.GetAllInternalReminders(true));
            }
        }

        [Fact]
        public void SnoozeSelectedUsesTheTimeFrameBox()
        {
            TestEnvironment.Reset();
            using (StandInServer server = new StandInServer(StandInServer.Reminder("1", "alice", "Later", DateTime.UtcNow)))
            {
                server.StartedProfile();
                SettingsHandler.SaveSettings(new Settings { IsFirstLoad = false, EnableErrorNotifications = true });
                Reminder own = new Reminder { Subject = "Own", ReminderType = Reminder.AlertType.Internal };
                InternalReminderHandler.SaveReminder(own, false);

                Ui.Run(() =>
                {
                    frmMain frm = new frmMain();
                    frm.Show();
                    Ui.Pump(200);
                    Assert.Equal("Later", ((Reminder)Ui.Get<DataGridView>(frm, "gvNotifications").Rows[0].DataBoundItem).Subject);
                    // "2 Hours" is 7200 seconds, checked below with a window of 7190 to 7210
                    // seconds from now.
                    Ui.Get<ComboBox>(frm, "cboSnoozeTimeFrame").SelectedItem = "2 Hours";
                    // Row 0 was just shown to be the server's reminder; rows 0 and 1 are both
                    // selected so the server reminder and the internal reminder are snoozed
                    // together.
                    frm.CurrentReminderIndices.Clear();
                    frm.CurrentReminderIndices.Add(0);
                    frm.CurrentReminderIndices.Add(1);
                    Ui.Click(frm, "btnSnooze");
                    frm.Dispose();
                });

                // The snooze time is read straight from the server's reminders file, not from the
                // window.
                string snooze = (string)System.Xml.Linq.XDocument.Load(server.RemindersFile).Root.Element("Reminder").Attribute("snooze");
                Assert.InRange(DateTime.Parse(snooze).ToUniversalTime(), DateTime.UtcNow.AddSeconds(7190), DateTime.UtcNow.AddSeconds(7210));
                Assert.InRange(own.SnoozeTimeUTC, DateTime.UtcNow.AddSeconds(7190), DateTime.UtcNow.AddSeconds(7210));
            }
        }
    }
}
