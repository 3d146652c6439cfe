using System;
using System.Collections.Generic;

namespace MivoVio.HelperClasses
{ 
    /// <summary>
    /// Static helper for reminder selection, help links and enum display names; all state here is
    /// shared process-wide.
    /// </summary>
    public class ViewManager
    {
        public static string HelpLink = "";

        //floor date of when we last checked for new notifications
        public static DateTime LastCheckDateUTC = DateTime.UtcNow;
        /// <summary>
        /// Call after a batch has been shown, otherwise the same reminders keep counting as new on
        /// the next check.
        /// </summary>
        public static void UpdateLastCheckDate()
        {
            LastCheckDateUTC = DateTime.UtcNow;
            DataHandlers.LogHandler.WriteLog(DataHandlers.LogHandler.LogType.Notifications, "Updated LastCheckDateUTC", "Updated the last DateTime MivoVio checked new notification");
        }

        /// <summary>
        /// A reminder is returned when its snooze has expired or it occurred after
        /// LastCheckDateUTC; an expired snooze is cleared on its profile as a side effect.
        /// </summary>
        public static List<Data.Reminder> GetNewNotifications(List<Data.Reminder> allReminders, List<Data.Reminder> intReminders)
        {
            List<Data.Reminder> Results = new List<Data.Reminder>();
            //check to see if their snooze date has passed
            //if it has, we remove the snooze

            //loop through the external reminders first
            bool shouldSnoozeClear;
            Data.ConnectionProfile prof;
            // A reminder qualifying both ways is still added only once per pass, since the two
            // tests are joined by a single OR.
            foreach (Data.Reminder a in allReminders)
            {
                // DateTime.MinValue means no snooze, so it must be excluded or every unsnoozed
                // reminder would count as expired.
                shouldSnoozeClear = (a.SnoozeTimeUTC > DateTime.MinValue && a.SnoozeTimeUTC <= DateTime.UtcNow);
                // Strictly greater, so a reminder stamped exactly at the last check time is not
                // returned again.
                if (shouldSnoozeClear || a.TimeOccurredUTC > LastCheckDateUTC)
                {
                    Results.Add(a);
                }
                if (shouldSnoozeClear)
                {
                    // GetProfile is called without a null check, so every snoozed reminder here
                    // must carry a ProfileGUID of an existing profile.
                    prof = DataHandlers.ConnectionProfileHandler.GetProfile(a.ProfileGUID);
                    //remove the snooze datetime from the reminder
                    //pass -1 here because we don't know the index in prof.ProfileReminders
                    //because we don't (didn't' think we needed to) keep track of index in, allReminders
                    prof.SnoozeReminder(a.ReminderID, -1);
                }
            }

            // Same rules as the loop above, applied to the internal reminders.
            foreach (Data.Reminder a in intReminders)
            {
                shouldSnoozeClear = (a.SnoozeTimeUTC > DateTime.MinValue && a.SnoozeTimeUTC <= DateTime.UtcNow);
                if (shouldSnoozeClear || a.TimeOccurredUTC > LastCheckDateUTC)
                {
                    Results.Add(a);
                }
                if (shouldSnoozeClear)
                {
                    // Internal reminders also need a resolvable ProfileGUID here, or prof is null
                    // on the next call.
                    prof = DataHandlers.ConnectionProfileHandler.GetProfile(a.ProfileGUID);
                    //remove the snooze datetime from the reminder
                    //pass -1 here because we don't know the index in prof.ProfileReminders
                    //because we don't (didn't' think we needed to) keep track of index in, allReminders
                    prof.SnoozeReminder(a.ReminderID, -1);
                }
            }

            return Results;
        }

        public enum HelpCriteria
        {
            HomePage,
            MainInterface,
            WelcomeWindow,
            ConnectionProfile,
            ConnectionProfileConflict,
            Import,
            Export,
            ImportConflict,
            GettingStarted,
            Settings
        }

        public static void OpenHelp(HelpCriteria helpType)
        {
            string url = "http://help.example/MivoVio/v1/Default.aspx?p=A&v=" + System.Reflection.Assembly.GetExecutingAssembly().GetName(false).Version.ToString(3) + "&lang=en-US";
            switch (helpType)
            {
                case HelpCriteria.HomePage:
                    url += "&page=mivovio/home";
                    break;
                case HelpCriteria.ConnectionProfile:
                    url += "&page=mivovio/connectionprofile";
                    break;
                case HelpCriteria.ConnectionProfileConflict:
                    url += "&page=mivovio/connectionprofileconflict";
                    break;
                case HelpCriteria.ImportConflict:
                    url += "&page=mivovio/importconflict";
                    break;
                case HelpCriteria.Import:
                    url += "&page=mivovio/import";
                    break;
                case HelpCriteria.Export:
                    url += "&page=mivovio/export";
                    break;
                case HelpCriteria.MainInterface:
                    url += "&page=mivovio/maininterface";
                    break;
                case HelpCriteria.Settings:
                    url += "&page=mivovio/settings";
                    break;
                case HelpCriteria.GettingStarted:
                    // This page name has no mivovio/ prefix, unlike the other cases.
                    url += "&page=gettingstarted";
                break;
                case HelpCriteria.WelcomeWindow:
                    url += "&page=mivovio/welcomewindow";
                    break;
                default:
                    url += "&page=mivovio/home";
                    break;
            }
            // Process.Start with a URL hands it to the default browser through the shell.
            System.Diagnostics.Process.Start(url);
        }

        /// <summary>
        /// Splits PascalCase names into words, e.g. "ConnectionProfileConflict" becomes "Connection
        /// Profile Conflict".
        /// </summary>
        public static List<string> GetFormattedEnumNames(Type enumType)
        {
            List<string> Results = new List<string>();
            List<string> temp = new List<string>(Enum.GetNames(enumType));
            if (temp != null)
            {
                string formattedEnum;
                foreach (string s in temp)
                {
                    formattedEnum = "";
                    for (int i = 0; i < s.Length; i++)
                    {
                        formattedEnum += s[i];
                        // A space goes before every uppercase letter, so runs of capitals split
                        // per letter: "ABC" becomes "A B C".
                        if ((s.Length > i + 1) && char.IsUpper(s[i + 1]))
                        {
                            formattedEnum += " ";
                        }
                    }
                    Results.Add(formattedEnum);
                }
            }
            return Results;
        }
    }
}
