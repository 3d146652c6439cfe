// Stand-in for a notification web service: implements the connector's INotifyProvider over
// SOAP. One login, given at start; the reminders live in an XML file that is read on every call:
//
//   <Reminders>
//     <Reminder id="1" user="alice" subject="..." phonicSubject="..." category="..."
//               occurred="2026-01-01T10:00:00Z" snooze="">Body text</Reminder>
//   </Reminders>
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.ServiceModel;
using System.Xml.Linq;
using MivoVio.Connector;

namespace MivoVio.NotifyService
{
    [ServiceContract(Namespace = "MivoVio")]
    public class NotifyService : INotifyProvider
    {
        private static string Username = "";
        private static string Password = "";
        private static string RemindersFile = "Reminders.xml";

        /// <summary>
        /// The reminders file is read and written under this lock only.
        /// </summary>
        private static readonly object FileLocker = new object();

        public static void Configure(string username, string password, string remindersFile)
        {
            Username = username;
            Password = password;
            RemindersFile = remindersFile;
        }

        #region INotifyProvider

        [OperationContract]
        public IsAvailableResult PingService(string authUsername, string authPassword, string dataUsername)
        {
            return new IsAvailableResult { IsAvailable = IsLoginValid(authUsername, authPassword) };
        }

        [OperationContract]
        public RemindersResult GetAllReminders(string authUsername, string authPassword, string dataUsername, List<InputValue> customVariables)
        {
            RemindersResult result = new RemindersResult();
            if (Refuse(authUsername, authPassword, r => result.Message = r))
                return result;

            lock (FileLocker)
            {
                result.Reminders = UserReminders(Load(), dataUsername).Select(ToValue).ToList();
            }
            result.Result = true;
            result.ResultCode = 0;
            return result;
        }

        [OperationContract]
        public ReminderResult GetReminder(string authUsername, string authPassword, string dataUsername, string reminderID, List<InputValue> customVariables)
        {
            ReminderResult result = new ReminderResult();
            if (Refuse(authUsername, authPassword, r => result.Message = r))
                return result;

            lock (FileLocker)
            {
                XElement reminder = Find(Load(), dataUsername, reminderID);
                if (reminder == null)
                {
                    result.Message = "No reminder " + reminderID;
                    return result;
                }
                result.Reminder = ToValue(reminder);
            }
            result.Result = true;
            result.ResultCode = 0;
            return result;
        }

        [OperationContract]
        public GenericResult DismissAllReminders(string authUsername, string authPassword, string dataUsername, List<InputValue> customVariables)
        {
            return Change(authUsername, authPassword, document =>
            {
                UserReminders(document, dataUsername).Remove();
                return true;
            });
        }

        [OperationContract]
        public GenericResult DismissReminder(string authUsername, string authPassword, string dataUsername, string reminderID, List<InputValue> customVariables)
        {
            return Change(authUsername, authPassword, document =>
            {
                XElement reminder = Find(document, dataUsername, reminderID);
                reminder?.Remove();
                return reminder != null;
            });
        }

        /// <summary>
        /// Snoozes until now plus the seconds; 0 seconds or less clears the snooze.
        /// </summary>
        [OperationContract]
        public GenericResult SnoozeNotification(string authUsername, string authPassword, string dataUsername, string reminderID, int snoozeSeconds, List<InputValue> customVariables)
        {
            return Change(authUsername, authPassword, document =>
            {
                XElement reminder = Find(document, dataUsername, reminderID);
                reminder?.SetAttributeValue("snooze", snoozeSeconds > 0 ? DateTime.UtcNow.AddSeconds(snoozeSeconds).ToString("o", CultureInfo.InvariantCulture) : "");
                return reminder != null;
            });
        }

        [OperationContract]
        public IntRequestResult GetReminderCount(string authUsername, string authPassword, string dataUsername, List<InputValue> customVariables)
        {
            return Count(authUsername, authPassword, dataUsername, reminder => true);
        }

        [OperationContract]
        public IntRequestResult GetNewReminderCount(string authUsername, string authPassword, string dataUsername, string lastCheckDateUTC, List<InputValue> customVariables)
        {
            DateTime lastCheck = ParseUtc(lastCheckDateUTC);
            return Count(authUsername, authPassword, dataUsername, reminder => ParseUtc((string)reminder.Attribute("occurred")) > lastCheck);
        }

        #endregion

        #region Helpers

        private static bool IsLoginValid(string authUsername, string authPassword)
        {
            return authUsername == Username && authPassword == Password;
        }

        private static bool Refuse(string authUsername, string authPassword, Action<string> setMessage)
        {
            if (IsLoginValid(authUsername, authPassword))
                return false;
            setMessage("The username or password is not valid");
            return true;
        }

        private static GenericResult Change(string authUsername, string authPassword, Func<XDocument, bool> change)
        {
            GenericResult result = new GenericResult();
            if (Refuse(authUsername, authPassword, r => result.Message = r))
                return result;

            lock (FileLocker)
            {
                XDocument document = Load();
                if (!change(document))
                {
                    result.Message = "No such reminder";
                    return result;
                }
                document.Save(RemindersFile);
            }
            result.Result = true;
            result.ResultCode = 0;
            return result;
        }

        private static IntRequestResult Count(string authUsername, string authPassword, string dataUsername, Func<XElement, bool> predicate)
        {
            IntRequestResult result = new IntRequestResult();
            if (Refuse(authUsername, authPassword, r => result.Message = r))
                return result;

            lock (FileLocker)
            {
                result.RequestResult = UserReminders(Load(), dataUsername).Count(predicate);
            }
            result.Result = true;
            result.ResultCode = 0;
            return result;
        }

        private static XDocument Load()
        {
            return File.Exists(RemindersFile) ? XDocument.Load(RemindersFile) : new XDocument(new XElement("Reminders"));
        }

        private static IEnumerable<XElement> UserReminders(XDocument document, string dataUsername)
        {
            return document.Root.Elements("Reminder").Where(r => (string)r.Attribute("user") == dataUsername).ToList();
        }

        private static XElement Find(XDocument document, string dataUsername, string reminderID)
        {
            return UserReminders(document, dataUsername).FirstOrDefault(r => (string)r.Attribute("id") == reminderID);
        }

        private static DateTime ParseUtc(string value)
        {
            DateTime parsed;
            return DateTime.TryParse(value, CultureInfo.InvariantCulture, DateTimeStyles.AdjustToUniversal | DateTimeStyles.AssumeUniversal, out parsed) ? parsed : DateTime.MinValue;
        }

        private static ReminderValue ToValue(XElement reminder)
        {
            ReminderValue value = new ReminderValue();
            value.ReminderAttributes.Add(new ReminderValuePair(ReminderValuePair.ReminderAttributes.ReminderID, (string)reminder.Attribute("id") ?? ""));
            value.ReminderAttributes.Add(new ReminderValuePair(ReminderValuePair.ReminderAttributes.UserID, (string)reminder.Attribute("user") ?? ""));
            value.ReminderAttributes.Add(new ReminderValuePair(ReminderValuePair.ReminderAttributes.Subject, (string)reminder.Attribute("subject") ?? ""));
            value.ReminderAttributes.Add(new ReminderValuePair(ReminderValuePair.ReminderAttributes.PhonicSubject, (string)reminder.Attribute("phonicSubject") ?? ""));
            value.ReminderAttributes.Add(new ReminderValuePair(ReminderValuePair.ReminderAttributes.CategoryType, (string)reminder.Attribute("category") ?? ""));
            value.ReminderAttributes.Add(new ReminderValuePair(ReminderValuePair.ReminderAttributes.BodyText, reminder.Value));
            value.ReminderAttributes.Add(new ReminderValuePair(ReminderValuePair.ReminderAttributes.TimeOccurredUTC, (string)reminder.Attribute("occurred") ?? ""));
            value.ReminderAttributes.Add(new ReminderValuePair(ReminderValuePair.ReminderAttributes.SnoozeTimeUTC, (string)reminder.Attribute("snooze") ?? ""));
            return value;
        }

        #endregion
    }
}
