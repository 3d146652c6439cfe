/*
 * Each public call sends one request to the notification web service named by a connection
 * profile's URL. It builds a fresh NotifyService proxy, passes the profile's auth username,
 * password and data username, and disposes the proxy before looking at the reply. The reminder
 * calls send an empty custom-variable list, and CheckResult turns a refused reply into an
 * InvalidOperationException. Returned reminders go through ToReminder, which reads the service's
 * key/value attributes and stamps each reminder with the profile's GUID and name. No state is kept
 * between calls.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using MivoVio.Connector;
using MivoVio.Data;
using MivoVio.JalbeVex;

namespace MivoVio.DataHandlers
{
    /// <summary>
    /// Talks to the notification web service of a connection profile that is not a plugin
    /// profile. Every call but IsServiceAvailable throws when the call fails or the service
    /// refuses it, so that the profile's own catch records the error.
    /// </summary>
    public class STWebServices
    {
        #region Service Calls

        /// <summary>
        /// Never throws: a service that cannot be reached is reported as not available.
        /// </summary>
        public static bool IsServiceAvailable(ConnectionProfile profile)
        {
            // Any exception lands in the catch, whether it comes from building the proxy, from the
            // network call, or from a null reply whose IsAvailable is read.
            try
            {
                using (NotifyService service = GetService(profile))
                {
                    // The using block disposes the proxy even though the method returns from
                    // inside it.
                    return service.PingService(profile.AuthUsername, profile.AuthPassword, profile.DataUsername).IsAvailable;
                }
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// Without includeSnoozedItems, reminders snoozed into the future are left out.
        /// </summary>
        public static List<Reminder> GetAllReminders(ConnectionProfile profile, bool includeSnoozedItems)
        {
            RemindersResult result;
            using (NotifyService service = GetService(profile))
            {
                result = service.GetAllReminders(profile.AuthUsername, profile.AuthPassword, profile.DataUsername, new List<InputValue>());
            }
            // The check runs after the using block, so the proxy is already disposed when a
            // refusal throws.
            CheckResult(result.Result, result.Message);

            List<Reminder> reminders = new List<Reminder>();
            foreach (ReminderValue value in result.Reminders)
            {
                Reminder reminder = ToReminder(profile, value);
                // Both sides are UTC, since TryParseUtc adjusts to universal time. A reminder
                // snoozed until an hour from now is dropped unless includeSnoozedItems is true,
                // and one whose snooze time has passed is kept.
                if (includeSnoozedItems || reminder.SnoozeTimeUTC <= DateTime.UtcNow)
                {
                    reminders.Add(reminder);
                }
            }
            return reminders;
        }

        public static Reminder GetReminder(ConnectionProfile profile, string reminderID)
        {
            ReminderResult result;
            using (NotifyService service = GetService(profile))
            {
                result = service.GetReminder(profile.AuthUsername, profile.AuthPassword, profile.DataUsername, reminderID, new List<InputValue>());
            }
            CheckResult(result.Result, result.Message);
            // The single reminder goes through the same mapping as the list in GetAllReminders, so
            // both carry the same profile fields.
            return ToReminder(profile, result.Reminder);
        }

        public static void DismissAllReminders(ConnectionProfile profile)
        {
            GenericResult result;
            using (NotifyService service = GetService(profile))
            {
                result = service.DismissAllReminders(profile.AuthUsername, profile.AuthPassword, profile.DataUsername, new List<InputValue>());
            }
            CheckResult(result.Result, result.Message);
        }

        public static void DissmissReminder(ConnectionProfile profile, string reminderID)
        {
            GenericResult result;
            using (NotifyService service = GetService(profile))
            {
                result = service.DismissReminder(profile.AuthUsername, profile.AuthPassword, profile.DataUsername, reminderID, new List<InputValue>());
            }
            CheckResult(result.Result, result.Message);
        }

        /// <summary>
        /// Passes the seconds on as they are; -1 clears the snooze on the service.
        /// </summary>
        public static void SnoozeReminder(ConnectionProfile profile, string reminderID, int snoozeSeconds)
        {
            GenericResult result;
            using (NotifyService service = GetService(profile))
            {
                // snoozeSeconds is sent unchanged, so any range check belongs to the service.
                result = service.SnoozeNotification(profile.AuthUsername, profile.AuthPassword, profile.DataUsername, reminderID, snoozeSeconds, new List<InputValue>());
            }
            CheckResult(result.Result, result.Message);
        }

        #endregion

        #region Helpers

        /// <summary>
        /// A new proxy is built for each call, with only Url set from the profile. The caller owns
        /// it and must dispose it.
        /// </summary>
        private static NotifyService GetService(ConnectionProfile profile)
        {
            NotifyService service = new NotifyService();
            service.Url = profile.ConnectionURL;
            return service;
        }

        private static void CheckResult(bool result, string message)
        {
            if (!result)
            {
                // The service's message is kept in the exception text, so the recorded error shows
                // the service's reason.
                throw new InvalidOperationException("The notification service refused the request: " + message);
            }
        }

        /// <summary>
        /// Builds a Reminder from the service's attribute list. Times are read as UTC; an absent
        /// or unreadable value keeps the Reminder default.
        /// </summary>
        private static Reminder ToReminder(ConnectionProfile profile, ReminderValue value)
        {
            Reminder reminder = new Reminder();
            DateTime parsed;

            foreach (ReminderValuePair pair in value.ReminderAttributes)
            {
                // A null value is skipped, so it never overwrites the Reminder default.
                if (pair.Val == null)
                    continue;

                // Keys that aren't listed are ignored, and a key that repeats is set again, so the
                // last pair wins.
                switch (pair.Key)
                {
                    case ReminderValuePair.ReminderAttributes.ReminderID:
                        reminder.ReminderID = pair.Val;
                        break;
                    case ReminderValuePair.ReminderAttributes.Subject:
                        reminder.Subject = pair.Val;
                        break;
                    case ReminderValuePair.ReminderAttributes.PhonicSubject:
                        reminder.PhonicSubject = pair.Val;
                        break;
                    case ReminderValuePair.ReminderAttributes.CategoryType:
                        reminder.CategoryType = pair.Val;
                        break;
                    case ReminderValuePair.ReminderAttributes.BodyText:
                        reminder.BodyText = pair.Val;
                        break;
                    case ReminderValuePair.ReminderAttributes.TimeOccurredUTC:
                        // A failed parse leaves TimeOccurredUTC at its default instead of
                        // throwing.
                        if (TryParseUtc(pair.Val, out parsed))
                            reminder.TimeOccurredUTC = parsed;
                        break;
                    case ReminderValuePair.ReminderAttributes.SnoozeTimeUTC:
                        if (TryParseUtc(pair.Val, out parsed))
                            reminder.SnoozeTimeUTC = parsed;
                        break;
                }
            }

            // These three come from the profile, not the service. They are set after the loop and
            // tie each reminder to the profile that fetched it.
            reminder.ProfileGUID = profile.ProfileGUID;
            reminder.OwnerProfileName = profile.ProfileName;
            reminder.ReminderType = Reminder.AlertType.WebService;
            return reminder;
        }

        private static bool TryParseUtc(string value, out DateTime result)
        {
            // A value with no offset is taken as UTC as it stands. A value ending in +02:00 is
            // moved two hours earlier, and the result's Kind is Utc.
            return DateTime.TryParse(value, CultureInfo.InvariantCulture, DateTimeStyles.AssumeUniversal | DateTimeStyles.AdjustToUniversal, out result);
        }

        #endregion
    }
}
