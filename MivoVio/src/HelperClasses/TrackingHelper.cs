/*
 * Sends connection, error and notification events to a user notification (a fired ReminderEvent)
 * and/or a log entry. The RecordType argument picks which outputs are wanted, and each output also
 * needs its own flag in SettingsHandler.GlobalSettings, which is read on every call.
 * TrackNotification only logs.
 */
using System;
using MivoVio.DataHandlers;
using MivoVio.Data.Events;

namespace MivoVio.HelperClasses
{
    public class TrackingHelper
    {
        /// <summary>
        /// Both turns on both outputs, while Log or Notify turns on only that one.
        /// </summary>
        public enum RecordType { Both, Log, Notify }
        public static void TrackConnection(RecordType recordType,
        string evtName, string evtMessage,
        string logMessage)
        {
            // For example, RecordType.Log gives requireLog true and requireNotify false, so no
            // event fires even when connection notifications are enabled.
            bool requireLog = (recordType == RecordType.Log || recordType == RecordType.Both);
            bool requireNotify = (recordType == RecordType.Notify || recordType == RecordType.Both);

            // Record notification if required
            if (requireNotify && SettingsHandler.GlobalSettings.EnableConnectionNotifications)
            {
                ReminderEvent recordNotification = new ReminderEvent();
                recordNotification.Name = evtName;
                recordNotification.Message = evtMessage;
                recordNotification.FireEvent();
            }

            // Perform an connection log entry if required
            if (requireLog && SettingsHandler.GlobalSettings.EnableConnectionLogging)
            {
                LogHandler.WriteLog(LogHandler.LogType.Connections, logMessage);
            }
        }


        /// <summary>
        /// ex is read in both branches, so it must not be null whenever either output is enabled.
        /// </summary>
        public static void TrackError(RecordType recordType,
            string evtName, string evtMessage,
            string logMessage, Exception ex)
        {
            bool requireLog = (recordType == RecordType.Log || recordType == RecordType.Both);
            bool requireNotify = (recordType == RecordType.Notify || recordType == RecordType.Both);

            // Record notification if required
            if (requireNotify && SettingsHandler.GlobalSettings.EnableErrorNotifications)
            {
                ReminderEvent recordNotification = new ReminderEvent();
                recordNotification.Name = evtName;
                // The exception message and stack trace follow the caller's text, separated by
                // CRLF blank lines.
                recordNotification.Message = evtMessage + "\r\n\r\nMessage:\r\n\r\n" + ex.Message + "\r\n\r\nStack Trace:\r\n\r\n" + ex.StackTrace;
                recordNotification.FireEvent();
            }

            // Perform an error log entry if required
            if (requireLog && SettingsHandler.GlobalSettings.EnableErrorLogging)
            {
                // The log entry passes logMessage, the exception message and the stack trace as
                // separate arguments.
                LogHandler.WriteLog(LogHandler.LogType.Error, logMessage, ex.Message, ex.StackTrace);
            }
        }

        /// <summary>
        /// There is no RecordType and no notification here; only EnableNotificationLogging decides
        /// whether anything is written.
        /// </summary>
        public static void TrackNotification(string subject, string bodyText)
        {
            // Perform a notification log entry if required
            if (SettingsHandler.GlobalSettings.EnableNotificationLogging)
            {
                LogHandler.WriteLog(LogHandler.LogType.Notifications, subject, bodyText);
            }
        }
    }
}
