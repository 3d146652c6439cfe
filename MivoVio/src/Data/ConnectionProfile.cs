using System;
using System.Collections.Generic;
using MivoVio.HelperClasses;
using MivoVio.DataHandlers;
using MivoVio.Connector;

namespace MivoVio.Data
{
    /// <summary>
    /// Connection profiles are used to link the Notify client to
    /// various product (or external) web services.  Generally, it is easier
    /// to use the Add/Edit window to configure profiles, but they can also be
    /// added instantly and edited dynamically by interacting with the ProfileHandler.
    /// </summary>
    public class ConnectionProfile
    {
        public enum ConnectionProfileType
        {
            SmarterMail,
            SmarterTrack,
            SmarterStats,
            ExternalProvider,
            PluginProvider
        }

        public enum ConnectionStatusType
        {
            Started,
            Stopped,
            Paused,
        }

        public enum CustomVariableTypes
        {
            PluginType,
        }

        public string ProfileGUID { get; set; }
        public string ProfileName { get; set; }
        private List<Reminder> LastRemindersConnected { get; set; }
        public ConnectionProfileType ConnectionType { get; set; }

        public string ConnectionURL { get; set; }
        public string AuthUsername { get; set; }
        public string AuthPassword { get; set; }
        public string DataUsername { get; set; }

        public bool StartAppConnected { get; set; }
        public ConnectionStatusType ConnectionStatus { get; set; }
        public Dictionary<CustomVariableTypes, string> CustomVars { get; set; }
        public bool IsPendingConnection { get; set; }

        /// <summary>
        /// Two checks are used for plugin profiles, this property and a direct ConnectionType
        /// comparison. Both test the same value.
        /// </summary>
        private bool IsPlugin
        {
            get
            {
                return (this.ConnectionType == ConnectionProfileType.PluginProvider);
            }
        }

        /// <summary>
        /// Default constructor for the connection profile
        /// </summary>
        public ConnectionProfile()
        {
            // Uses the "N" format, 32 hex digits with no hyphens. This string is the key used to
            // look up the plugin provider.
            ProfileGUID = Guid.NewGuid().ToString("N");
            ProfileName = "";
            // Cache used for lookups and for answers while the profile is not Started.
            LastRemindersConnected = new List<Reminder>();
            ConnectionType = ConnectionProfileType.SmarterTrack;
            ConnectionURL = "";
            AuthUsername = "";
            AuthPassword = "";
            DataUsername = "";
            StartAppConnected = true;
            ConnectionStatus = ConnectionStatusType.Stopped;
            CustomVars = new Dictionary<CustomVariableTypes, string>();
            IsPendingConnection = false;
        }

        /// <summary>
        /// Marks the profile as started and enables the web services connector or
        /// the plugin provider to run
        /// </summary>
        public void StartConnections(bool doNotify)
        {
            TrackingHelper.RecordType trackingType;

            try
            {
                // A plugin profile without a registered provider is left in its current status,
                // and IsPendingConnection is not cleared.
                if (this.IsPlugin && this.PluginProvider == null)
                {
                    return;
                }

                trackingType = TrackingHelper.RecordType.Log;

                // check if the profile is available at the specified moment and set as running
                if (this.ConnectionType == ConnectionProfileType.PluginProvider)
                {
                    this.ConnectionStatus = this.PluginProvider.IsPluginAvailable() ? Data.ConnectionProfile.ConnectionStatusType.Started : Data.ConnectionProfile.ConnectionStatusType.Paused;
                }
                else
                {
                    // A profile that cannot be reached becomes Paused rather than Stopped, and no
                    // connection message is logged for it.
                    this.ConnectionStatus = STWebServices.IsServiceAvailable(this) ? ConnectionStatusType.Started : ConnectionStatusType.Paused;
                }

                string strMessage = "The " + this.ConnectionType.ToString() + " connection profile \""
                                    + this.ProfileName + "\" is now connected and able to receive notifications";

                if (this.ConnectionStatus == ConnectionStatusType.Started)
                {
                    if (this.ConnectionType == ConnectionProfileType.PluginProvider)
                    {
                        // start the plugin, now that the connectivity to this profile is monitored
                        this.PluginProvider.StartConnection();
                    }

                    // log that this profile has been selected to provide data
                    if (doNotify)
                    {
                        // With doNotify, the message is shown to the user as well as logged.
                        trackingType = TrackingHelper.RecordType.Both;
                    }
                    TrackingHelper.TrackConnection(trackingType, "Connection Started", strMessage, strMessage);
                }

                this.IsPendingConnection = false;
            } // end try
            catch (Exception ex)
            {
                string strMessage = "Error occurred while running ConnectProfile() for profile \"" + this.ProfileName + "\"";
                TrackingHelper.TrackError(TrackingHelper.RecordType.Both, "Error Occurred", strMessage, strMessage, ex);
            } // end catch
        }

        /// <summary>
        /// Checks the availability of the provider specified through this connection profile
        /// </summary>
        /// <returns>Availability of the provider</returns>
        public bool IsServiceAvailable()
        {
            bool blnAvailable = false;

            try
            {
                if (this.IsPlugin)
                {
                    blnAvailable = this.PluginProvider.IsPluginAvailable();
                }
                else
                {
                    blnAvailable = STWebServices.IsServiceAvailable(this);
                }
            } // end try
            catch (Exception ex)
            {
                string strMessage = "Error occurred while running IsServiceAvailable() for profile " + this.ProfileName;
                TrackingHelper.TrackError(TrackingHelper.RecordType.Both, "Error Occurred", strMessage, strMessage, ex);
            } // end catch

            return blnAvailable;
        }

        /// <summary>
        /// Marks the profile as stopped and disables the web services connector or
        /// notifies the plugin provider to stop running
        /// </summary>
        public void StopConnections()
        {
            try
            {
                if (!this.IsPlugin)
                {
                    // The reminder list is read while the status is still the old one. If that was
                    // Started, the cache is refreshed from the service before stopping; a failed
                    // call leaves the cache as it was.
                    this.GetAllReminders(true);
                }

                this.ConnectionStatus = Data.ConnectionProfile.ConnectionStatusType.Stopped;
                if (this.ConnectionType == ConnectionProfileType.PluginProvider)
                {
                    // stop the plugin, now that we mark this profile as not connected or paused
                    this.PluginProvider.StopConnection();
                }
                string strMessage = "The " + this.ConnectionType.ToString() + " connection profile \""
                                    + this.ProfileName + "\" is no longer receiving notifications";
                TrackingHelper.TrackConnection(TrackingHelper.RecordType.Log, "Connection Stopped", strMessage, strMessage);

                // Not reached if any step above throws; the error is reported below.
                this.IsPendingConnection = false;
            } // end try
            catch (Exception ex)
            {
                string strMessage = "Error occurred while running StopConnections() for profile " + this.ProfileName;
                TrackingHelper.TrackError(TrackingHelper.RecordType.Both, "Error Occurred", strMessage, strMessage, ex);
            } // end catch
        }

        /// <summary>
        /// Marks the profile as paused, but does not actally stop processing as in the StopConnections() method
        /// </summary>
        public void PauseConnections()
        {
            try
            {
                this.ConnectionStatus = Data.ConnectionProfile.ConnectionStatusType.Paused;

                string strMessage = "The " + this.ConnectionType.ToString() + " connection profile \""
                                    + this.ProfileName + "\" is not available at this time";
                // Reported with RecordType.Both, so the user always sees it. The data source is
                // not stopped.
                TrackingHelper.TrackConnection(TrackingHelper.RecordType.Both, "Connection Unavailable", strMessage, strMessage);

                this.IsPendingConnection = false;
            } // end try
            catch { }
        }

        /// <summary>
        /// Returns a list of reminders for the user associated with this profile
        /// </summary>
        /// <param name="includeSnoozedItems">Whether or not snoozed reminders are to be included</param>
        /// <returns>A list of the profile reminders</returns>
        public List<Reminder> GetAllReminders(bool includeSnoozedItems)
        {
            List<Reminder> lstReminders = new List<Reminder>();

            try
            {
                if (this.IsPlugin)
                {
                    // ask the plugin provider for list of reminders
                    lstReminders = InternalReminderHandler.GetAllPluginReminders(includeSnoozedItems);
                }
                else if (this.ConnectionStatus == Data.ConnectionProfile.ConnectionStatusType.Started)
                {
                    // clear the existing collection and retrieve a list of reminders
                    lstReminders = STWebServices.GetAllReminders(this, includeSnoozedItems);
                    // Refreshing the cache here means a later stop or pause still serves the most
                    // recent list.
                    this.LastRemindersConnected = lstReminders;
                }
                else
                {
                    // While Stopped or Paused, the last cached list is returned. That list is
                    // shared by reference, not copied.
                    lstReminders = this.LastRemindersConnected;
                }
            } // end try
            catch (Exception ex)
            {
                string strMessage = "Error occurred while running GetAllReminders() for profile \"" + this.ProfileName + "\"";
                TrackingHelper.TrackError(TrackingHelper.RecordType.Both, "Error Occurred", strMessage, strMessage, ex);
            } // end catch

            return lstReminders;
        }

        /// <summary>
        /// Returns a reminder object based on a specified reminder id
        /// </summary>
        /// <param name="reminderID">Requested reminder object's id</param>
        /// <returns>A reminder object matching the requested id</returns>
        public Reminder GetReminder(string reminderID)
        {
            // When nothing matches or an error occurs, this new empty Reminder is returned instead
            // of null.
            Reminder objReminder = new Reminder();

            try
            {
                if (this.IsPlugin)
                {
                    // ask the plugin provider for a specific reminder
                    objReminder = InternalReminderHandler.GetPluginReminder(reminderID);
                }
                else if (this.ConnectionStatus == Data.ConnectionProfile.ConnectionStatusType.Started)
                {
                    // While Started, the cache is checked first, and the service is called only
                    // for an id it does not hold.
                    foreach (Reminder objNextReminder in this.LastRemindersConnected)
                    {
                        if (objNextReminder.ReminderID == reminderID)
                        {
                            return objNextReminder;
                        }
                    }

                    objReminder = STWebServices.GetReminder(this, reminderID);
                }
                else
                {
                    foreach (Reminder objReminderCursor in LastRemindersConnected)
                    {
                        if (objReminderCursor.ReminderID == reminderID)
                        {
                            objReminder = objReminderCursor;
                            break;
                        }
                    }
                }
            } // end try
            catch (Exception ex)
            {
                string strMessage = "Error occurred while running GetReminder(int) for profile \"" + this.ProfileName + "\"";
                TrackingHelper.TrackError(TrackingHelper.RecordType.Both, "Error Occurred", strMessage, strMessage, ex);
            } // end catch

            return objReminder;
        }

        /// <summary>
        /// Dismisses all reminders for the user associated with this profile
        /// </summary>
        public void DismissAllReminders()
        {
            try
            {
                if (this.IsPlugin)
                {
                    InternalReminderHandler.DismissAllPluginReminders(true);
                }
                else if (this.ConnectionStatus == Data.ConnectionProfile.ConnectionStatusType.Started)
                {
                    // While Stopped or Paused, dismissing a non-plugin reminder does nothing and
                    // reports nothing.
                    STWebServices.DismissAllReminders(this);
                }
            } // end try
            catch (Exception ex)
            {
                string strMessage = "Error occurred while running DismissAllReminders() for profile \"" + this.ProfileName + "\"";
                TrackingHelper.TrackError(TrackingHelper.RecordType.Both, "Error Occurred", strMessage, strMessage, ex);
            } // end catch
        }

        /// <summary>
        /// Dismisses a reminder for the user associated with this profile
        /// </summary>
        /// <param name="reminderID">id of reminder to dismiss</param>
        public void DissmissReminder(string reminderID)
        {
            try
            {
                if (this.IsPlugin)
                {
                    InternalReminderHandler.DismissReminder(reminderID, true);
                }
                else if (this.ConnectionStatus == Data.ConnectionProfile.ConnectionStatusType.Started)
                {
                    STWebServices.DissmissReminder(this, reminderID);
                }
            } // end try
            catch (Exception ex)
            {
                string strMessage = "Error occurred while running DissmissReminder(int) for profile \"" + this.ProfileName + "\"";
                TrackingHelper.TrackError(TrackingHelper.RecordType.Both, "Error Occurred", strMessage, strMessage, ex);
            } // end catch
        }

        /// <summary>
        /// Snoozes a reminder for the user associated with this profile
        /// </summary>
        /// <param name="reminderID">id of reminder to snooze</param>
        /// <param name="snoozeSeconds"># of seconds to snooze the reminder for</param>
        public void SnoozeReminder(string reminderID, int snoozeSeconds)
        {
            try
            {
                if (this.IsPlugin)
                {
                    InternalReminderHandler.SnoozeReminder(reminderID, snoozeSeconds, true);
                }
                else if (this.ConnectionStatus == Data.ConnectionProfile.ConnectionStatusType.Started)
                {
                    // Only sent while Started. Otherwise the snooze request is dropped without any
                    // report.
                    STWebServices.SnoozeReminder(this, reminderID, snoozeSeconds);
                }
            } // end try
            catch (Exception ex)
            {
                string strMessage = "Error occurred while running SnoozeReminder(int, int) for profile \"" + this.ProfileName + "\"";
                TrackingHelper.TrackError(TrackingHelper.RecordType.Both, "Error Occurred", strMessage, strMessage, ex);
            } // end catch
        }

        /// <summary>
        /// Looked up on every access, not stored. The result may be null if no provider is
        /// registered for this GUID.
        /// </summary>
        public INotifyPluginProvider PluginProvider
        {
            get
            {
                if (!string.IsNullOrEmpty(this.ProfileGUID))
                {
                    return PluginHandler.GetPluginProvider(this.ProfileGUID);
                }

                return null;
            }
        }
    }
}
