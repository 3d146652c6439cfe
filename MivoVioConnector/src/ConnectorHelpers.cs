/*
 * Provides a template for reminder attributes and the event plumbing through which a plugin
 * reports a new reminder. BuildRemindersDictionary returns a new dictionary on each call, so
 * callers can fill it without affecting one another. The delegate and NotificationEventArgs carry
 * one ReminderValue from the sender to each handler.
 */
using System.Collections.Generic;
namespace MivoVio.Connector
{
    public class ReminderHelper
    {
        #region Build dictionary
        /// <summary>
        /// Adds the keys to the dictionary. Set default values if needed.
        /// </summary>
        /// <returns>The remainders dictionary.</returns>
        public static Dictionary<ReminderValuePair.ReminderAttributes, string> BuildRemindersDictionary()
        {
            var attributesAndValues = new Dictionary<ReminderValuePair.ReminderAttributes, string>();

            // Seeds eight of the nine enum keys with empty strings, and Other is not seeded.
            // Indexer assignment overwrites a repeated key instead of throwing.
            attributesAndValues[ReminderValuePair.ReminderAttributes.ReminderID] = "";
            attributesAndValues[ReminderValuePair.ReminderAttributes.BodyText] = "";
            attributesAndValues[ReminderValuePair.ReminderAttributes.SnoozeTimeUTC] = "";
            attributesAndValues[ReminderValuePair.ReminderAttributes.TimeOccurredUTC] = "";
            attributesAndValues[ReminderValuePair.ReminderAttributes.Subject] = "";
            attributesAndValues[ReminderValuePair.ReminderAttributes.PhonicSubject] = "";
            attributesAndValues[ReminderValuePair.ReminderAttributes.CategoryType] = "";
            attributesAndValues[ReminderValuePair.ReminderAttributes.UserID] = "";


            return attributesAndValues;
        }
        #endregion Build dictionary

    }

    public class NotifyHelper
    {
        public delegate void AddNotificationDel(object sender, NotificationEventArgs e);
    }

    public class NotificationEventArgs
    {
        public ReminderValue Notification { get; set; }
    }

}
