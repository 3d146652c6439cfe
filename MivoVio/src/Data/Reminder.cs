/*
 * Holds one reminder: its subject and body text, its type, its owning profile, and UTC times for
 * when it occurred and when it is snoozed until. Two read-only properties turn those UTC times
 * into short local-time labels. The shared comparison sorts reminders newest first.
 */
using System;
using MivoVio.HelperClasses;

namespace MivoVio.Data
{
    public class Reminder
    {
        /// <summary>
        /// Compares r2 to r1 (reversed operands), so List.Sort with this delegate puts the latest
        /// TimeOccurredUTC first.
        /// </summary>
        public static Comparison<Reminder> TimeOccurredComparisonDESC = delegate(Reminder r1, Reminder r2)
        {
            return r2.TimeOccurredUTC.CompareTo(r1.TimeOccurredUTC);
        };

        public string Subject { get; set; }
        /// <summary>
        /// Label for the occurrence time, with formats from the current culture. Same local day
        /// gives the short time only. Roughly the past or coming week gives weekday plus time.
        /// Anything else gives the short date. For example, if today is Wednesday, a reminder from
        /// Monday at 09:30 shows as "Mon, 9:30 AM" under an en-US culture.
        /// </summary>
        public string TimeOccurredDT
        {
            get
            {
                // DateTime.MinValue is the constructor's "never set" value; it yields an empty
                // label instead of a year-1 date.
                if (TimeOccurredUTC == DateTime.MinValue)
                    return string.Empty;

                DateTime dtLocal = TimeOccurredUTC.ToLocalTime();
                string output = string.Empty;

                // The day is compared in local time, the same as the output.
                if (dtLocal.Date == DateTime.Now.Date)
                    output = dtLocal.ToString("t");
                else if (dtLocal.Date < DateTime.Now.Date && dtLocal.Date > DateTime.Now.AddDays(-7) ||
                    dtLocal.Date > DateTime.Now.Date && dtLocal.Date < DateTime.Now.AddDays(7))
                    output = dtLocal.ToString("ddd") + ", " + dtLocal.ToString("t");
                else
                    output = dtLocal.ToString("d");

                return output;
            }
        }
        /// <summary>
        /// Uses the same three-way formatting as TimeOccurredDT, applied to SnoozeTimeUTC; an unset
        /// (MinValue) snooze time yields an empty string.
        /// </summary>
        public string SnoozeTimeDT
        {
            get
            {
                if (SnoozeTimeUTC == DateTime.MinValue)
                    return string.Empty;

                DateTime dtLocal = SnoozeTimeUTC.ToLocalTime();
                string output = string.Empty;

                if (dtLocal.Date == DateTime.Now.Date)
                    output = dtLocal.ToString("t");
                else if (dtLocal.Date < DateTime.Now.Date && dtLocal.Date > DateTime.Now.AddDays(-7) ||
                    dtLocal.Date > DateTime.Now.Date && dtLocal.Date < DateTime.Now.AddDays(7))
                    output = dtLocal.ToString("ddd") + ", " + dtLocal.ToString("t");
                else
                    output = dtLocal.ToString("d");

                return output;
            }
        }

        public string OwnerProfileName { get; set; }
        public string CategoryType { get; set; }
        public AlertType ReminderType { get; set; }
        public string ReminderID { get; set; }
        public string ProfileGUID { get; set; }
        public string PhonicSubject { get; set; }
        public string BodyText { get; set; }
        public DateTime SnoozeTimeUTC { get; set; }
        public DateTime TimeOccurredUTC { get; set; }

        /// <summary>
        /// Defaults make a web-service reminder with a new hyphen-free GUID, category "NA", and
        /// both times unset (MinValue), so both label properties start out empty.
        /// </summary>
        public Reminder()
        {
            ReminderType = AlertType.WebService;
            ReminderID = Guid.NewGuid().ToString("N");
            ProfileGUID = string.Empty;
            Subject = string.Empty; PhonicSubject = string.Empty; BodyText = string.Empty;
            CategoryType = "NA"; SnoozeTimeUTC = DateTime.MinValue; TimeOccurredUTC = DateTime.MinValue;
        }
        /// <summary>
        /// True for two of the three AlertType values; only WebService returns false.
        /// </summary>
        public bool IsInternalOrPlugin()
        {
            return ReminderType == AlertType.Internal || ReminderType == AlertType.Plugin;
        }

        /// <summary>
        /// WebService is 0, so it is also what default(AlertType) gives; Internal and Plugin follow
        /// as 1 and 2.
        /// </summary>
        public enum AlertType
        {
            WebService = 0,
            Internal,
            Plugin
        }
    }
}
