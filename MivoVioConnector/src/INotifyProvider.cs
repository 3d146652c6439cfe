using System.Collections.Generic;

namespace MivoVio.Connector
{
    /// <summary>
    /// Notification provider. 
    /// </summary>
    public interface INotifyProvider
    {

        /// <summary>
        /// Checks if the service is available.
        /// </summary>
        /// <param name="authUsername">Parameter.</param>
        /// <param name="authPassword">Parameter.</param>
        IsAvailableResult PingService( string authUsername, string authPassword, string dataUsername);

        /// <summary>
        /// Gets all the reminders.
        /// </summary>
        /// <param name="authUsername">Parameter.</param>
        /// <param name="authPassword">Parameter.</param>
        RemindersResult GetAllReminders(string authUsername, string authPassword, string dataUsername, List<InputValue> customVariables);

        /// <summary>
        /// Gets a reminder.
        /// </summary>
        /// <param name="authUsername">Parameter.</param>
        /// <param name="authPassword">Parameter.</param>
        ReminderResult GetReminder(string authUsername, string authPassword, string dataUsername, string reminderID, List<InputValue> customVariables);

        /// <summary>
        /// Dismisses all the reminders.
        /// </summary>
        /// <param name="authUsername">Parameter.</param>
        /// <param name="authPassword">Parameter.</param>
        GenericResult DismissAllReminders(string authUsername, string authPassword, string dataUsername, List<InputValue> customVariables);

        /// <summary>
        /// Dismisses a reminder.
        /// </summary>
        /// <param name="authUsername">Parameter.</param>
        /// <param name="authPassword">Parameter.</param>
        GenericResult DismissReminder(string authUsername, string authPassword, string dataUsername, string reminderID, List<InputValue> customVariables);

        /// <summary>
        /// Snoozes a reminder.
        /// </summary>
        /// <param name="authUsername">Parameter.</param>
        /// <param name="authPassword">Parameter.</param>
        GenericResult SnoozeNotification(string authUsername, string authPassword, string dataUsername, string reminderID, int snoozeSeconds, List<InputValue> customVariables);

        /// <summary>
        /// Gets count of the reminders.
        /// </summary>
        /// <param name="authUsername">Parameter.</param>
        /// <param name="authPassword">Parameter.</param>
        IntRequestResult GetReminderCount(string authUsername, string authPassword, string dataUsername, List<InputValue> customVariables);

        /// <summary>
        /// Gets count of the new reminders.
        /// </summary>
        /// <param name="authUsername">Parameter.</param>
        /// <param name="authPassword">Parameter.</param>
        IntRequestResult GetNewReminderCount(string authUsername, string authPassword, string dataUsername, string lastCheckDateUTC, List<InputValue> customVariables);



    }

}
