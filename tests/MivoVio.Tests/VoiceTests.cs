/*
 * Checks speech output. The first test puts a script named after the speech program first on PATH;
 * the script appends each text it receives to a file. The test then starts reading aloud from the
 * main window's menu and checks the six lines spoken. The second test calls PhonicConvert directly
 * with the dictionary loaded from its file.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using MivoVio.Data;
using MivoVio.DataHandlers;
using MivoVio.HelperClasses;
using Xunit;

namespace MivoVio.Tests
{
    public class VoiceTests
    {
        [Fact]
        public void ReadOutLoudSpeaksEveryNotificationThroughThePhonicDictionary()
        {
            TestEnvironment.Reset();
            VoiceDictionaryHandler.LoadVoiceEntriesFromFile();
            InternalReminderHandler.SaveReminder(new Reminder { Subject = "Disk has 4 GB left", ReminderType = Reminder.AlertType.Internal, TimeOccurredUTC = DateTime.UtcNow }, false);
            InternalReminderHandler.SaveReminder(new Reminder { Subject = "Ticket [ABC-12345678-1234] waiting", ReminderType = Reminder.AlertType.Internal, TimeOccurredUTC = DateTime.UtcNow }, false);

            // A stand-in espeak-ng on PATH writes down what it is given to speak.
            string bin = TestEnvironment.TempPath();
            Directory.CreateDirectory(bin);
            string spoken = Path.Combine(bin, "spoken.txt");
            string script = Path.Combine(bin, "espeak-ng");
            // Each call appends its standard input and then a newline, so every spoken text
            // becomes one line of the file.
            File.WriteAllText(script, "#!/bin/sh\ncat >> '" + spoken + "'\necho >> '" + spoken + "'\n");
            Process.Start("chmod", "+x '" + script + "'").WaitForExit();
            string path = Environment.GetEnvironmentVariable("PATH");
            // The script's folder goes first on PATH, joined with a colon, so it is found before
            // any installed program. The finally block puts PATH back.
            Environment.SetEnvironmentVariable("PATH", bin + ":" + path);

            try
            {
                Ui.Run(() =>
                {
                    frmMain frm = new frmMain();
                    frm.Show();
                    Ui.Pump(200);
                    Ui.Get<ToolStripMenuItem>(frm, "mnuReadToMe").PerformClick();
                    Ui.Pump(1200);
                    Assert.Equal("Stop Reading Out Loud", Ui.Get<ToolStripMenuItem>(frm, "mnuReadToMe").Text);
                    // Waits up to 100 × 100 ms, about ten seconds, for the voice queue to finish
                    // before the form is disposed.
                    for (int i = 0; i < 100 && VoiceThread.IsQueueProcessing_Safe(); i++)
                        Ui.Pump(100);
                    frm.Dispose();
                });
            }
            finally
            {
                Environment.SetEnvironmentVariable("PATH", path);
            }

            string[] lines = File.ReadAllLines(spoken);
            // The six lines are a count, then a header and a text for each of the two
            // notifications, then a closing line. The two texts are sorted before comparing
            // because the reminders may be read in either order. The dictionary turns "4" into
            // "forr" and "GB" into "G B", and drops the bracketed ticket code.
            Assert.Equal(6, lines.Length);
            Assert.Equal("you have 2 notifications", lines[0]);
            Assert.StartsWith("Notification number 1, ", lines[1]);
            Assert.StartsWith("Notification number 2, ", lines[3]);
            Assert.Equal(new[] { "Disk has forr G B left", "Ticket  waiting" }, new[] { lines[2], lines[4] }.OrderBy(l => l).ToArray());
            Assert.Equal("end of notifications", lines[5]);
        }

        [Fact]
        public void PhonicConvertReplacesEveryMatchingWordAndAppliesRegexRules()
        {
            TestEnvironment.Reset();
            VoiceDictionaryHandler.LoadVoiceEntriesFromFile();

            // Each standalone "4" is replaced, and so is "KB" between spaces or at the end. "KB"
            // directly followed by a comma stays as written.
            Assert.Equal("forr of forr K B and KB, or K B", VoiceDictionaryHandler.PhonicConvert("4 of 4 KB and KB, or KB"));
            // The bracketed code of hex groups is removed, leaving two spaces in a row, and "Mon"
            // becomes "Monday".
            Assert.Equal("Reply to  on Monday, now", VoiceDictionaryHandler.PhonicConvert("Reply to [A1B-0000ABCD-12EF] on Mon, now"));
        }
    }
}
