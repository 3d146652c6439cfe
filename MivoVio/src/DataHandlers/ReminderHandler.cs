/*
 * Gathers reminders from connection profiles, narrows a reminder list down to one profile type or
 * one profile, and dismisses reminders across groups of profiles. The first GetAllProfileReminders
 * overload builds the full list. The other two overloads take such a list and filter it without
 * touching the profiles' own reminder stores. Each Dismiss method asks ConnectionProfileHandler
 * for one group of profiles and calls DismissAllReminders on every profile it returns.
 */
using System.Collections.Generic;
using MivoVio.Data;

namespace MivoVio.DataHandlers
{
    /// <summary>
    /// Handles reminders accross Smarterprogram
    /// </summary>
    public class ReminderHandler
    {
        /// <summary>
        /// Gets all the reminder entries in profiles
        /// </summary>
        /// <param name="includeSnoozedItems"></param>
        public static List<Reminder> GetAllProfileReminders(bool includeSnoozedItems)
        {
            // Reminders are appended profile by profile, so they come out grouped in the order
            // GetAllProfiles returns the profiles.
            List<Reminder> reminders = new List<Reminder>();

            foreach (ConnectionProfile profile in ConnectionProfileHandler.GetAllProfiles())
            {
                // Null profiles are skipped, and with no profiles the result is an empty list
                // rather than null.
                if (profile != null)
                    reminders.AddRange(profile.GetAllReminders(includeSnoozedItems));
            }

            return reminders;
        }

        /// <summary>
        /// Keeps, in input order, the reminders whose owning profile has the given ConnectionType;
        /// the owner is found by looking up each reminder's ProfileGUID.
        /// </summary>
        public static List<Reminder> GetAllProfileReminders(bool includeSnoozedItems, ConnectionProfile.ConnectionProfileType profileType, List<Reminder> reminders)
        {
            List<Reminder> typeReminders = new List<Reminder>();
            ConnectionProfile profile;
            foreach (var reminder in reminders)
            {
                profile = ConnectionProfileHandler.GetProfile(reminder.ProfileGUID);
                // A reminder whose GUID matches no profile gets a null lookup and is dropped
                // rather than causing a failure.
                if (profile != null && profileType == profile.ConnectionType)
                    typeReminders.Add(reminder);
            }

            return typeReminders;
        }

        /// <summary>
        /// Keeps, in input order, only the reminders whose ProfileGUID equals the given profile's.
        /// </summary>
        public static List<Reminder> GetAllProfileReminders(bool includeSnoozedItems, ConnectionProfile profile, List<Reminder> reminders)
        {
            List<Reminder> typeReminders = new List<Reminder>();
            // A null profile yields an empty list.
            if (profile != null)
            {
                foreach (var reminder in reminders)
                {
                    if (profile.ProfileGUID == reminder.ProfileGUID)
                        typeReminders.Add(reminder);
                }
            }

            return typeReminders;
        }

        /// <summary>
        /// Dismisses all the reminders in profiles
        /// </summary>
        public static void DismissAllProfilesReminders()
        {
            // Dismissal is handed to each profile; this class keeps no reminder state of its own.
            foreach (ConnectionProfile profile in ConnectionProfileHandler.GetAllProfiles())
            {
                profile.DismissAllReminders();
            }
        }
        /// <summary>
        /// Dismisses all the reminders in SM profiles
        /// </summary>
        public static void DismissAllSMProfilesReminders()
        {
            foreach (ConnectionProfile profile in ConnectionProfileHandler.GetSMProfiles())
            {
                profile.DismissAllReminders();
            }
        }

        /// <summary>
        /// Dismisses all the reminders in SS profiles
        /// </summary>
        public static void DismissAllSSProfilesReminders()
        {
            foreach (ConnectionProfile profile in ConnectionProfileHandler.GetSSProfiles())
            {
                profile.DismissAllReminders();
            }
        }

        /// <summary>
        /// Dismisses all the reminders in ST profiles
        /// </summary>
        public static void DismissAllSTProfilesReminders()
        {
            foreach (ConnectionProfile profile in ConnectionProfileHandler.GetSTProfiles())
            {
                profile.DismissAllReminders();
            }
        }

        /// <summary>
        /// Dismisses all the reminders in EP profiles
        /// </summary>
        public static void DismissAllEPProfilesReminders()
        {
            foreach (ConnectionProfile profile in ConnectionProfileHandler.GetExternalProfiles())
            {
                profile.DismissAllReminders();
            }
        }

        /// <summary>
        /// Dismisses all the reminders in Plg Profiles
        /// </summary>
        public static void DismissAllPlgProfilesReminders()
        {
            foreach (ConnectionProfile profile in ConnectionProfileHandler.GetPluginProfiles())
            {
                profile.DismissAllReminders();
            }
        }
    }
}
