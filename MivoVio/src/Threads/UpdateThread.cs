using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using MivoVio.Data;
using MivoVio.DataHandlers;
using MivoVio.HelperClasses;
using MivoVio.Data.Events;

namespace MivoVio.Threads
{
    public class UpdateThread
    {

        #region ThreadArguments Object

        /// <summary>
        /// This object wraps all 'get' methods to the ones local to the thread.  This process
        /// ends up being thread safe essentially.
        /// </summary>
        public class UpdateArguments
        {
            public List<Reminder> NewReminders { get; set; }
            public List<Reminder> ActiveReminders { get; set; }
            public Dictionary<string, int> ProfileReminderCounts { get; set; }

            public UpdateArguments()
            {
                NewReminders = new List<Reminder>();
                ActiveReminders = new List<Reminder>();
                ProfileReminderCounts = new Dictionary<string, int>();
            }
        }

        private static UpdateArguments ThreadArguments = new UpdateArguments();



        #region Input Arguments

        /// <summary>
        /// This wraps all arguments which are used as an input into the thread.  For current
        /// profile name, this is a problem if I have a static string, because it can change
        /// during the operation of my code.  This keeps all of my read/write to this value
        /// isolated / thread safe.
        /// </summary>
        public class InputArguments
        {
            public string CurrentProfileName { get; set; }
            public bool ShowSnoozedItems { get; set; }

            /// <summary>
            /// The default view is tvAllNotifications with snoozed items hidden until the UI sets
            /// otherwise.
            /// </summary>
            public InputArguments()
            {
                CurrentProfileName = "tvAllNotifications";
                ShowSnoozedItems = false;
            }
        }

        private static InputArguments ThreadInput = new InputArguments();

        #endregion
        
        
        #endregion




        #region Async Functions

        private static bool asyncThreadPerforming = false;

        #endregion

        #region  Thread Locking strings

        /// <summary>
        /// The lock objects are interned string literals, so any other code locking on an equal
        /// literal shares the same monitor.
        /// </summary>
        private static string ThreadLocker = "{C3D9BA86-888A-4d6c-871A-873E9D90D64D}";
        private static string AsyncThreadLocker = "{2A19F7CE-AC75-4f69-9930-B36C5FA40039}";
        public static string NewRemindersLocker = "{357D3A5B-9567-4dbf-9A74-4209C19D0537}";

        #endregion

        /// <summary>
        /// This is the key under which internal reminders are counted in ProfileReminderCounts,
        /// kept apart from the profile GUID keys.
        /// </summary>
        public const string INTERNALREMINDERSKEY = "{E06183F2-F7A9-4c5b-860D-2073A5C78EF5}";

        /// <summary>
        /// Static function call which starts the upate thread
        /// </summary>
        public static void StartUpdateThread()
        {
            // The threads are background threads, so they never keep the process alive on exit.
            Thread thrd = new Thread(new ThreadStart(UpdateThreadMethod));
            thrd.IsBackground = true;
            thrd.Name = "STNotificationToolUpdateThread";
            thrd.Start();
        }

        /// <summary>
        /// Startes the thread which is used to perform asynchrnous updates.  This happens
        /// when a snooze is completed, so that the notification system can respond more
        /// rapidly to the change, without needing to wait for the full update thread to sleep
        /// and wake back up.
        /// </summary>
        public static void StartAsyncUpdateThread()
        {
            Thread thrd = new Thread(new ThreadStart(PerformAsyncUpdate));
            thrd.IsBackground = true;
            thrd.Name = "STNotificationToolUpdateAsyncThread";
            thrd.Start();
        }

        /// <summary>
        /// This method contains the loop which is the heartbeat for updating the notification
        /// system.
        /// </summary>
        public static void UpdateThreadMethod()
        {
            // Loop for ever in a low priority thread
            while (true)
            {
                // The sleep follows the try, so a pass that throws still waits ten seconds before
                // the next pass.
                try
                {
                    UpdateMethod();
                }
                catch (Exception ex)
                {
                    LogHandler.WriteLog(LogHandler.LogType.Error, "Error in update thread", ex.ToString());
                }

                // Sleep for 10 seconds (10,000 milliseconds)
                Thread.Sleep(10000);
            }
        }

        /// <summary>
        /// This method is called when the thread is performing an asynchronous update.
        /// This will call the UpdateMethod normally, but it will mark that the thread
        /// is currently performing the operations that it does.
        /// </summary>
        public static void PerformAsyncUpdate()
        {
            // An exception is logged as in the timed loop and AsyncThreadPerforming is cleared
            // whatever happens. Nothing in this method stops it from running at the same time as
            // the timed loop.
            AsyncThreadPerforming = true;
            try
            {
                UpdateMethod();
            }
            catch (Exception ex)
            {
                LogHandler.WriteLog(LogHandler.LogType.Error, "Error in update thread", ex.ToString());
            }
            finally
            {
                AsyncThreadPerforming = false;
            }
        }

        /// <summary>
        /// This method determines if the update thread is running a high priority
        /// asynchronous call.  This is thread safe.
        /// </summary>
        public static bool AsyncThreadPerforming
        {
            get
            {
                bool retVal;
                lock (AsyncThreadLocker)
                {
                    retVal = asyncThreadPerforming;
                }
                return retVal;
            }
            set
            {
                lock (AsyncThreadLocker)
                {
                    asyncThreadPerforming = value;
                }
            }
        }

        /// <summary>
        /// The method which actually contains the logic for determining if the program needs to
        /// check to see if reminders are available _OR_ if it needs it.
        /// </summary>
        public static void UpdateMethod()
        {
            // Start by ensuring that all profiles are showing the correct available status
            foreach (ConnectionProfile profile in ConnectionProfileHandler.GetAllProfiles())
            {
                // A profile is paused only once per outage, because IsPendingConnection stays set
                // after the first pass and blocks the branch on later passes.
                if (profile.ConnectionStatus == ConnectionProfile.ConnectionStatusType.Started &&
                    !profile.IsServiceAvailable() && !profile.IsPendingConnection)
                {
                    // Make sure the connection is paused since the service is not available
                    profile.IsPendingConnection = true;
                    profile.PauseConnections();
                }
            }

            // Get teh updated list of external reminders
            List<Reminder> externalReminders = ReminderHandler.GetAllProfileReminders(ShowSnoozedItems);
            List<Reminder> internalReminders = InternalReminderHandler.GetAllInternalReminders(ShowSnoozedItems);
            List<Reminder> pluginReminders = InternalReminderHandler.GetAllPluginReminders(ShowSnoozedItems);

            // Check to see which tree is currently selected, and update the active reminders list accordingly
            switch (CurrentProfileName)
            {
                // Display from All Notifications
                case "tvAllNotifications":
                    ActiveReminders = new List<Reminder>(externalReminders.Concat(internalReminders));
                    break;
                
                // Display from MivoVio
                case "tvMivoVio":
                    ActiveReminders = internalReminders;
                    break;
                
                // Display SmarterMail
                case "tvSmarterMail":
                    ActiveReminders = ReminderHandler.GetAllProfileReminders(ShowSnoozedItems, ConnectionProfile.ConnectionProfileType.SmarterMail, externalReminders);
                    break;

                // Display SmarterStats
                case "tvSmarterStats":
                    ActiveReminders = ReminderHandler.GetAllProfileReminders(ShowSnoozedItems, ConnectionProfile.ConnectionProfileType.SmarterStats, externalReminders);
                    break;

                // Display SmarterTrack
                case "tvSmarterTrack":
                    ActiveReminders = ReminderHandler.GetAllProfileReminders(ShowSnoozedItems, ConnectionProfile.ConnectionProfileType.SmarterTrack, externalReminders);
                    break;

                // Display External Provider
                case "tvExternalProvider":
                    ActiveReminders = ReminderHandler.GetAllProfileReminders(ShowSnoozedItems, ConnectionProfile.ConnectionProfileType.ExternalProvider, externalReminders);
                    break;

                // Display only Plugin reminders
                case "tvPluginProvider":
                    ActiveReminders = pluginReminders;
                    break;

                // Specific profile selected
                default:
                    ConnectionProfile profile = ConnectionProfileHandler.GetProfile(CurrentProfileName);
                    if (profile != null && profile.ConnectionType == ConnectionProfile.ConnectionProfileType.PluginProvider)
                    {
                        ActiveReminders = ReminderHandler.GetAllProfileReminders(ShowSnoozedItems, ConnectionProfile.ConnectionProfileType.PluginProvider, externalReminders);
                    }
                    else if (profile != null)
                    {
                        ActiveReminders = ReminderHandler.GetAllProfileReminders(ShowSnoozedItems, profile, externalReminders);
                    }
                    break;
            }

            // Only external reminders are counted for this log line; internal and plugin reminders
            // never trigger it.
            if (externalReminders.Count > 0)
                LogHandler.WriteLog(LogHandler.LogType.Notifications, "Reminders detected: " + externalReminders.Count.ToString());

            // Generate and store the profile reminder counts
            Dictionary<string, int> outProfileReminderCounts = new Dictionary<string, int>();

            // Handle all external reminders
            foreach (Reminder rem in externalReminders)
            {
                ConnectionProfile prof = ConnectionProfileHandler.GetProfile(rem.ProfileGUID);
                if (prof != null)
                {
                    int current = 0;
                    outProfileReminderCounts.TryGetValue(prof.ProfileGUID, out current);
                    outProfileReminderCounts[prof.ProfileGUID] = current + 1;
                }
            }

            // Handle internal (MivoVio) reminders
            foreach (Reminder rem in internalReminders)
            {
                if (rem != null)
                {
                    int current = 0;
                    outProfileReminderCounts.TryGetValue(INTERNALREMINDERSKEY, out current);
                    outProfileReminderCounts[INTERNALREMINDERSKEY] = current + 1;
                }
            }

            // A fresh dictionary is built and swapped in whole, so readers never see a half-filled
            // count table.
            ProfileReminderCounts = outProfileReminderCounts;

            // NewReminders is replaced inside this lock, so code elsewhere that holds
            // NewRemindersLocker never sees the list change partway through its own work.
            lock (NewRemindersLocker)
            {
                NewReminders = ViewManager.GetNewNotifications(externalReminders, internalReminders);

                if (NewReminders.Count > 0)
                {
                    LogHandler.WriteLog(LogHandler.LogType.Notifications, "New Alerts Detected in BG thread", "New alerts have been added to the list to be seen by the main form");
                }
            }
        }

        #region Thread Getter / Setter Methods




        public static List<Reminder> NewReminders
        {
            get
            {
                List<Reminder> reminders;
                lock (ThreadLocker)
                {
                    reminders = ThreadArguments.NewReminders;
                }
                return reminders;
            }
            set
            {
                lock (ThreadLocker)
                {
                    ThreadArguments.NewReminders = value;
                }
            }
        }

        public static List<Reminder> ActiveReminders
        {
            get
            {
                List<Reminder> reminders;
                lock (ThreadLocker)
                {
                    reminders = ThreadArguments.ActiveReminders;
                }
                return reminders;
            }
            set
            {
                lock (ThreadLocker)
                {
                    ThreadArguments.ActiveReminders = value;
                }
            }
        }

        public static Dictionary<string, int> ProfileReminderCounts
        {
            get
            {
                Dictionary<string, int> retVal;
                lock (ThreadLocker)
                {
                    retVal = ThreadArguments.ProfileReminderCounts;
                }
                return retVal;
            }
            set
            {
                lock (ThreadLocker)
                {
                    ThreadArguments.ProfileReminderCounts = value;
                }
            }
        }

        public static string CurrentProfileName
        {
            get
            {
                string retVal;
                lock (ThreadLocker)
                {
                    retVal = ThreadInput.CurrentProfileName;
                }
                return retVal;
            }
            set
            {
                lock (ThreadLocker)
                {
                    ThreadInput.CurrentProfileName = value;
                }
            }
        }

        public static bool ShowSnoozedItems
        {
            get
            {
                bool retVal;
                lock (ThreadLocker)
                {
                    retVal = ThreadInput.ShowSnoozedItems;
                }
                return retVal;
            }
            set
            {
                lock (ThreadLocker)
                {
                    ThreadInput.ShowSnoozedItems = value;
                }
            }
        }

        #endregion
    }
}
