// Sample plugin provider, built against the connector: the connector's short example and the
// stand-in for third-party plugins. While started it watches the folder Inbox beside its DLL;
// each text file dropped there becomes a notification (first line the subject, the rest the
// body) and is then deleted.
using System;
using System.Collections.Generic;
using System.IO;
using System.Threading;
using MivoVio.Connector;

namespace MivoVio.SamplePlugin
{
    public class InboxPlugin : INotifyPluginProvider
    {
        public event NotifyHelper.AddNotificationDel AddNotification;

        private Timer InboxTimer;
        private readonly object InboxLocker = new object();

        /// <summary>
        /// The folder Inbox beside this DLL.
        /// </summary>
        public static string InboxPath
        {
            get { return Path.Combine(Path.GetDirectoryName(typeof(InboxPlugin).Assembly.Location), "Inbox"); }
        }

        public void StartConnection()
        {
            lock (InboxLocker)
            {
                if (InboxTimer == null)
                    InboxTimer = new Timer(state => CheckInbox(), null, 0, 1000);
            }
        }

        public void StopConnection()
        {
            lock (InboxLocker)
            {
                if (InboxTimer != null)
                {
                    InboxTimer.Dispose();
                    InboxTimer = null;
                }
            }
        }

        public bool IsPluginAvailable()
        {
            return Directory.Exists(InboxPath);
        }

        private void CheckInbox()
        {
            lock (InboxLocker)
            {
                if (InboxTimer == null || !IsPluginAvailable())
                    return;

                foreach (string file in Directory.GetFiles(InboxPath, "*.txt"))
                {
                    string[] lines;
                    try
                    {
                        lines = File.ReadAllLines(file);
                    }
                    catch (IOException)
                    {
                        // Still being written: taken on the next pass.
                        continue;
                    }

                    Dictionary<ReminderValuePair.ReminderAttributes, string> values = ReminderHelper.BuildRemindersDictionary();
                    values[ReminderValuePair.ReminderAttributes.Subject] = (lines.Length > 0) ? lines[0] : Path.GetFileNameWithoutExtension(file);
                    values[ReminderValuePair.ReminderAttributes.BodyText] = string.Join("\n", lines, Math.Min(1, lines.Length), Math.Max(0, lines.Length - 1));
                    values[ReminderValuePair.ReminderAttributes.CategoryType] = "Inbox";
                    // Written without a zone, so that DateTime.TryParse reads it back unchanged.
                    values[ReminderValuePair.ReminderAttributes.TimeOccurredUTC] = DateTime.UtcNow.ToString("s");

                    ReminderValue notification = new ReminderValue();
                    foreach (KeyValuePair<ReminderValuePair.ReminderAttributes, string> value in values)
                        notification.ReminderAttributes.Add(new ReminderValuePair(value.Key, value.Value));

                    AddNotification?.Invoke(this, new NotificationEventArgs { Notification = notification });
                    File.Delete(file);
                }
            }
        }
    }
}
