/*
 * Runs the main window: it lists the reminders of the connection profiles in a grid, lets the user
 * dismiss, snooze or read them aloud and manage profiles, and raises tray alerts. The constructor
 * loads every config file before the Load handler reads the settings. Selecting a tree node stores
 * its name in UpdateThread.CurrentProfileName, and the dismiss, snooze, connect and edit handlers
 * all act on that name. Most actions end in UpdateWorkArea(true), which starts an async update;
 * tmrAsyncRequestChecker polls until that update ends and then rebinds the grid through
 * UpdateWorkAreaSub. CurrentReminderIndices keeps the selected row positions across rebinds, and
 * tmrUpdater drains UpdateThread.NewReminders every 20 seconds to raise balloons, sounds, speech
 * and icon flashing.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Threading;

using MivoVio.Data;
using MivoVio.Threads;
using MivoVio.DataHandlers;
using MivoVio.Properties;
using MivoVio.HelperClasses;

using System.Diagnostics;
using System.Drawing;
using System.Media;
using System.Speech.Synthesis;
using System.Timers;
using Timer = System.Windows.Forms.Timer;

namespace MivoVio
{
    public partial class frmMain : Form
    {        
        /// <summary>
        /// Names the icon the next tmrAlertFlasher tick loads, so successive ticks alternate
        /// between the two alert icons; ClearNoteStatus sets it back to Normal so the next flash
        /// starts from the same icon.
        /// </summary>
        public TaskbarIconTypes NextTaskbarIcon = TaskbarIconTypes.Normal;
        /// <summary>
        /// Set when a refresh is requested while an async update is already running.
        /// tmrAsyncRequestChecker then starts one more update after the current one ends, so the
        /// latest tree selection is not lost; any number of requests made while busy collapse into
        /// that single rerun.
        /// </summary>
        public bool MultipleTVSelected = false;
        /// <summary>
        /// Becomes true on the first HideForm call and stays true, so the "still running" balloon
        /// appears at most once per run of the program.
        /// </summary>
        public bool HasFormHidden = false;

        public frmMain()
        {
            InitializeComponent();
            // Static and called after InitializeComponent, so settings, profiles and reminders are
            // in memory before frmMain_Load and ShowDefaultSetup read
            // SettingsHandler.GlobalSettings.
            LoadConfigFiles();
        }

        #region Event Handlers
        private void frmMain_Load(object sender, EventArgs e)
        {
            // Only the designer columns are used, bound through DataPropertyName. The hidden
            // colReminderID, colProfileGUID and colReminderType cells are read back by name in
            // SelectedReminders and ShowNotificationContent, so renaming those columns breaks
            // selection and content display.
            gvNotifications.AutoGenerateColumns = false;

            // The reserved name of the all-notifications node; setting it before the first update
            // makes that pass and the first grid cover every profile.
            UpdateThread.CurrentProfileName = "tvAllNotifications";
            // Runs one update synchronously so ActiveReminders is filled before ShowDefaultSetup
            // binds the grid; GenerateConnectionsArea, reached through ShowDefaultSetup, runs
            // UpdateMethod once more.
            UpdateThread.UpdateMethod();

            
            // Resets the snooze combo and the snoozed-items toggles, sets the selection to row 0,
            // builds the tree and binds the grid without the async path.
            ShowDefaultSetup();
            // Records the current time through ViewManager; ShowForm and the tick that handles new
            // reminders make the same call.
            ViewManager.UpdateLastCheckDate();

            
            // The background update thread starts only after the tree and grid exist, so its
            // results have controls to land in.
            UpdateThread.StartUpdateThread();
            ShowNotificationContent();
        }

        private void frmMain_Shown(object sender, EventArgs e)
        {
            // The first-run dialog is modal, so the window's focus handling below waits until that
            // dialog closes.
            if (SettingsHandler.GlobalSettings.IsFirstLoad)
            {
                frmFirstLoad frm = new frmFirstLoad();
                frm.Size = new Size(469, 238);
                frm.TopMost = false;
                frm.ShowDialog();
            }

            // The grid is focused only when the window is in the Normal state, not while it sits
            // hidden in the tray; a stack trace of the call is written to the log each time.
            if (WindowStateManager.CurrentState == WindowStateManager.StateTypes.Normal)
            {
                gvNotifications.Focus();
                StackTrace st = new StackTrace(true);

                LogHandler.WriteLog(LogHandler.LogType.Error, "Window focusing " + st.ToString());
            }
        }

        /// <summary>
        /// The button, menu and tray dismiss-all handlers share one path: DismissAllReminders acts
        /// on the node selected in the tree, then an async refresh is requested so the grid drops
        /// the dismissed rows.
        /// </summary>
        private void btnDismissAll_Click(object sender, EventArgs e)
        {
            DismissAllReminders(UpdateThread.CurrentProfileName);
            UpdateWorkArea(true);
        }

        private void mnuDismissAll_Click(object sender, EventArgs e)
        {
            DismissAllReminders(UpdateThread.CurrentProfileName);
            UpdateWorkArea(true);            
        }

        private void itmDismissAll_Click(object sender, EventArgs e)
        {
            DismissAllReminders(UpdateThread.CurrentProfileName);
            UpdateWorkArea(true);
        }

        /// <summary>
        /// Dismisses the rows listed in CurrentReminderIndices, which SelectNotification keeps in
        /// step with the grid's selection.
        /// </summary>
        private void btnDismiss_Click(object sender, EventArgs e)
        {
            DismissSelectedReminders();
            UpdateWorkArea(true);
        }        

        private void mnuDismissSelected_Click(object sender, EventArgs e)
        {
            DismissSelectedReminders();
            UpdateWorkArea(true);
        }

        /// <summary>
        /// ShowDialog blocks, so the refresh below runs after the dialog closes; the dialog's
        /// OnUpdate callback has already rebuilt the tree by then if a profile was saved.
        /// </summary>
        private void mnuNewConnectionDD_Click(object sender, EventArgs e)
        {
            ShowNewProfileWindow();
            UpdateWorkArea(true);
        }

        private void mnuNewConnection_Click(object sender, EventArgs e)
        {
            ShowNewProfileWindow();
            UpdateWorkArea(true);
        }

        /// <summary>
        /// Nothing opens when a reserved group node is selected, because ShowEditProfileWindow
        /// checks IsReservedName.
        /// </summary>
        private void mnuEditConnection_Click(object sender, EventArgs e)
        {
            ShowEditProfileWindow(UpdateThread.CurrentProfileName);
            UpdateWorkArea(true);
        }

        private void mnuEditConnectionDD_Click(object sender, EventArgs e)
        {
            ShowEditProfileWindow(UpdateThread.CurrentProfileName);
            UpdateWorkArea(true);
        }

        /// <summary>
        /// No UpdateWorkArea call follows, because DeleteProfile rebuilds the tree and rebinds the
        /// grid itself through GenerateConnectionsArea.
        /// </summary>
        private void mnuDeleteConnection_Click(object sender, EventArgs e)
        {
            DeleteProfile(UpdateThread.CurrentProfileName);
        }

        private void mnuDeleteConnectionDD_Click(object sender, EventArgs e)
        {
            DeleteProfile(UpdateThread.CurrentProfileName);
        }

        /// <summary>
        /// Refresh runs a synchronous update, rebuilds the tree and rebinds the grid, bypassing the
        /// async update thread.
        /// </summary>
        private void mnuRefresh_Click(object sender, EventArgs e)
        {
            GenerateConnectionsArea();
        }

        private void mnuRefreshDD_Click(object sender, EventArgs e)
        {
            GenerateConnectionsArea();
        }        

        /// <summary>
        /// Uses the duration chosen in cboSnoozeTimeFrame; see SelectedSnoozeSeconds for how the
        /// combo text becomes seconds.
        /// </summary>
        private void btnSnooze_Click(object sender, EventArgs e)
        {
            SnoozeSelectedReminders();
            UpdateWorkArea(true);
        }

        /// <summary>
        /// The mnuSnooze handlers snooze only the selected rows for a fixed number of seconds,
        /// computed as minutes or hours times 60 or 3600: 15 minutes is 15 × 60 = 900, 1 day is 24
        /// × 3600 = 86400, 3 days is 3 × 86400 = 259200.
        /// </summary>
        private void mnuSnooze15_Click(object sender, EventArgs e)
        {
            SnoozeSelectedReminders(900);
            UpdateWorkArea(true);
        }

        /// <summary>
        /// The tray itmSnooze handlers snooze every reminder returned by
        /// GetAllProfileReminders(false) for the same fixed durations, whatever node is selected in
        /// the tree.
        /// </summary>
        private void itmSnooze15_Click(object sender, EventArgs e)
        {
            SnoozeAllReminders(900);
            UpdateWorkArea(true);
        }

        private void mnuSnooze30_Click(object sender, EventArgs e)
        {
            SnoozeSelectedReminders(1800);
            UpdateWorkArea(true);
        }

        private void itmSnooze30_Click(object sender, EventArgs e)
        {
            SnoozeAllReminders(1800);
            UpdateWorkArea(true);
        }

        private void mnuSnooze1Hour_Click(object sender, EventArgs e)
        {
            SnoozeSelectedReminders(3600);
            UpdateWorkArea(true);

        }

        private void itmSnooze1Hour_Click(object sender, EventArgs e)
        {
            SnoozeAllReminders(3600);
            UpdateWorkArea(true);
        }

        private void mnuSnooze2Hours_Click(object sender, EventArgs e)
        {
            SnoozeSelectedReminders(7200);
            UpdateWorkArea(true);

        }

        private void itmSnooze2Hours_Click(object sender, EventArgs e)
        {
            SnoozeAllReminders(7200);
            UpdateWorkArea(true);
        }

        private void mnuSnooze3Hours_Click(object sender, EventArgs e)
        {
            SnoozeSelectedReminders(10800);
            UpdateWorkArea(true);


        }

        private void itmSnooze3Hours_Click(object sender, EventArgs e)
        {
            SnoozeAllReminders(10800);
            UpdateWorkArea(true);
        }

        private void mnuSnooze4Hours_Click(object sender, EventArgs e)
        {
            SnoozeSelectedReminders(14400);
            UpdateWorkArea(true);


        }

        private void itmSnooze4Hours_Click(object sender, EventArgs e)
        {
            SnoozeAllReminders(14400);
            UpdateWorkArea(true);
        }

        private void mnuSnooze5Hours_Click(object sender, EventArgs e)
        {
            SnoozeSelectedReminders(18000);
            UpdateWorkArea(true);


        }

        private void itmSnooze5Hours_Click(object sender, EventArgs e)
        {
            SnoozeAllReminders(18000);
            UpdateWorkArea(true);
        }

        private void mnuSnooze6Hours_Click(object sender, EventArgs e)
        {
            SnoozeSelectedReminders(21600);
            UpdateWorkArea(true);
        }

        private void itmSnooze6Hours_Click(object sender, EventArgs e)
        {
            SnoozeAllReminders(21600);
            UpdateWorkArea(true);
        }

        private void mnuSnooze12Hours_Click(object sender, EventArgs e)
        {
            SnoozeSelectedReminders(43200);
            UpdateWorkArea(true);
        }

        private void itmSnooze12Hours_Click(object sender, EventArgs e)
        {
            SnoozeAllReminders(43200);
            UpdateWorkArea(true);
        }

        private void mnuSnooze1Day_Click(object sender, EventArgs e)
        {
            SnoozeSelectedReminders(86400);
            UpdateWorkArea(true);


        }

        private void itmSnooze1Day_Click(object sender, EventArgs e)
        {
            SnoozeAllReminders(86400);
            UpdateWorkArea(true);
        }

        private void mnuSnooze2Days_Click(object sender, EventArgs e)
        {
            SnoozeSelectedReminders(172800);
            UpdateWorkArea(true);


        }

        private void itmSnooze2Days_Click(object sender, EventArgs e)
        {
            SnoozeAllReminders(172800);
            UpdateWorkArea(true);
        }

        private void mnuSnooze3Days_Click(object sender, EventArgs e)
        {
            SnoozeSelectedReminders(259200);
            UpdateWorkArea(true);


        }

        private void itmSnooze3Days_Click(object sender, EventArgs e)
        {
            SnoozeAllReminders(259200);
            UpdateWorkArea(true);
        }

        private void mnuConnectSelected_Click(object sender, EventArgs e)
        {
            ToggleConnection(true);
            UpdateWorkArea(true);
        }

        /// <summary>
        /// Starts the connections of the selected profile, or of every profile under a selected
        /// group node, then requests a refresh so the tree and grid reflect the new state.
        /// </summary>
        private void mnuConnect_Click(object sender, EventArgs e)
        {
            ToggleConnection(true);
            UpdateWorkArea(true);
        }

        private void mnuConnectDD_Click(object sender, EventArgs e)
        {
            ToggleConnection(true);
            UpdateWorkArea(true);
        }

        private void mnuDisconnectSelected_Click(object sender, EventArgs e)
        {
            ToggleConnection(false);
            UpdateWorkArea(true);
        }

        /// <summary>
        /// Stops connections for the same target that ToggleConnection(true) would start.
        /// </summary>
        private void mnuDisconnect_Click(object sender, EventArgs e)
        {
            ToggleConnection(false);
            UpdateWorkArea(true);
        }

        private void mnuDisconnectDD_Click(object sender, EventArgs e)
        {
            ToggleConnection(false);
            UpdateWorkArea(true);
        }

        /// <summary>
        /// itmPlaySounds has CheckOnClick set, so Checked has already flipped when Click fires; the
        /// new value is saved to the settings file at once.
        /// </summary>
        private void itmPlaySounds_Click(object sender, EventArgs e)
        {
            SettingsHandler.GlobalSettings.NotifyPlaySound = itmPlaySounds.Checked;
            SettingsHandler.SaveSettings();
        }

        /// <summary>
        /// The dialog's OnUpdate is wired to GenerateConnectionsArea, so imported profiles appear
        /// in the tree without a manual refresh.
        /// </summary>
        private void mnuImportProfiles_Click(object sender, EventArgs e)
        {
            frmImportExport frm = new frmImportExport();
            frm.DataType = frmImportExport.DataInteractionType.Import;
            frm.OnUpdate += new frmImportExport.UpdateParentList(GenerateConnectionsArea);
            frm.TopMost = false;
            frm.ShowDialog();
        }

        /// <summary>
        /// Uses the same dialog in export mode, with the same callback hooked to rebuild the tree.
        /// </summary>
        private void mnuExportProfiles_Click(object sender, EventArgs e)
        {
            frmImportExport frm = new frmImportExport();
            frm.DataType = frmImportExport.DataInteractionType.Export;
            frm.OnUpdate += new frmImportExport.UpdateParentList(GenerateConnectionsArea);
            frm.TopMost = false;
            frm.ShowDialog();
        }        

        #endregion

        #region Private Methods

        #region Application Functionality

        /// <summary>
        /// Basically just applies the formation of the notifications content grid.
        /// </summary>
        private void UpdateWorkArea(bool updateThread)
        {
            // With true, the grid is filled later by tmrAsyncRequestChecker once the async update
            // ends; with false, the grid is rebound now from the reminders the update thread
            // already holds.
            if (updateThread)
            {
                // Only one async update runs at a time; a request made while one is running is
                // remembered through MultipleTVSelected instead of starting a second thread.
                if (!UpdateThread.AsyncThreadPerforming)
                {
                    UpdateThread.StartAsyncUpdateThread();
                }
                else
                {
                    MultipleTVSelected = true;
                }
                // The checker is enabled in both branches; its ticks finish the work, and it turns
                // itself off after the final rebind.
                tmrAsyncRequestChecker.Enabled = true;
            }
            else
            {
                UpdateWorkAreaSub();                
            }
        }


        private void UpdateWorkAreaSub()
        {
            // The Snoozed Until column shows only while snoozed items are included in the list.
            gvNotifications.Columns["colAllSnoozedUntil"].Visible = UpdateThread.ShowSnoozedItems;

            List<Reminder> currentList;
            // The same lock object guards the index list and grid rows in SelectNotification and
            // SelectCurrentIndices.
            lock (RemindersKey)
            {
                currentList = UpdateThread.ActiveReminders;
                // Sorted with TimeOccurredComparisonDESC before binding, so the positions stored
                // in CurrentReminderIndices refer to rows in this sorted order.
                currentList.Sort(Reminder.TimeOccurredComparisonDESC);

                // Update the data source
                gvNotifications.DataSource = currentList;

                // Clears the selection the grid applies on rebinding, so that only the stored
                // indices end up selected once SelectCurrentIndices runs.
                if (CurrentReminderIndices.Count > 0)
                {
                    foreach (DataGridViewRow row in gvNotifications.Rows)
                    {
                        row.Selected = false;
                    }
                }
            }
            // Runs after the lock block; SelectCurrentIndices takes the same lock itself.
            SelectCurrentIndices();

            // Content is refreshed after reselection, so the browser pane shows the first stored
            // row of the new data.
            ShowNotificationContent();

            // The tree is refreshed last, after the grid has its new rows.
            TreeViewHelper.UpdateTreeNodes(ref tvConnections);
        }

        /// <summary>
        /// Serves as the OnUpdate callback of the profile, settings and import/export dialogs. It
        /// syncs the sound menu check with the settings, runs a synchronous update, rebuilds every
        /// tree node and rebinds the grid without going through the async thread.
        /// </summary>
        private void GenerateConnectionsArea()
        {
            itmPlaySounds.Checked = SettingsHandler.GlobalSettings.NotifyPlaySound;
            UpdateThread.UpdateMethod();

            // Update the connection area
            TreeViewHelper.GenerateTreeNodes(ref tvConnections);
            UpdateWorkArea(false);
        }

        private void ShowNewProfileWindow()
        {
            // Constructed with an empty profile id, whereas the edit path passes the selected
            // node's name.
            frmConnectionProfile frm = new frmConnectionProfile("");
            frm.OnUpdate += new frmConnectionProfile.UpdateParentList(GenerateConnectionsArea);
            frm.TopMost = false;
            frm.ShowDialog();
        }

        private void ShowEditProfileWindow(string profileID)
        {
            // Reserved names belong to group nodes, not to stored profiles, so editing them is
            // skipped.
            if (!IsReservedName(profileID))
            {
                frmConnectionProfile frm = new frmConnectionProfile(profileID);
                frm.OnUpdate += new frmConnectionProfile.UpdateParentList(GenerateConnectionsArea);
                frm.TopMost = false;
                frm.ShowDialog();
            }
        }

        /// <summary>
        /// After a deletion the view moves to the all-notifications node, since the deleted
        /// profile's node no longer exists. The selection reset at the end runs even when a
        /// reserved name was passed and nothing was deleted.
        /// </summary>
        private void DeleteProfile(string profileID)
        {
            if (!IsReservedName(profileID))
            {
                ConnectionProfileHandler.DeleteProfile(profileID);
                UpdateThread.CurrentProfileName = "tvAllNotifications";
                GenerateConnectionsArea();
            }

            ClearSelectedRowIndices();
        }

        private void DismissAllReminders(string profileID)
        {
            // The internal node is checked first because "tvMivoVio" is not among the
            // reserved names. Plugin-provider profiles are dismissed whatever their status. Any
            // other profile must be Connected; otherwise a message is shown and the method returns
            // before the selection reset or minimize.
            ConnectionProfile profile = new ConnectionProfile();
            if (IsInternalProfile(profileID))
            {
                InternalReminderHandler.DismissAllInternalReminders(true);
            }
            else if (!IsReservedName(profileID))
            {
                profile = ConnectionProfileHandler.GetProfile(profileID);
                if (profile.ConnectionType != ConnectionProfile.ConnectionProfileType.PluginProvider)
                {
                    if (profile.ConnectionStatus != ConnectionProfile.ConnectionStatusType.Started)
                    {
                        ShowConnectedMB();
                        return;
                    }
                }

                profile.DismissAllReminders();
            }
            else
            {
                switch (profileID)
                {
                    // The all-notifications node clears reminders from profiles, internal
                    // reminders and plugin reminders; every other group node clears only profiles
                    // of its own kind.
                    case "tvAllNotifications":
                        ReminderHandler.DismissAllProfilesReminders();
                        InternalReminderHandler.DismissAllInternalReminders(true);
                        InternalReminderHandler.DismissAllPluginReminders(true);
                        break;
                    case "tvSmarterMail":
                        ReminderHandler.DismissAllSMProfilesReminders();
                        break;
                    case "tvSmarterTrack":
                        ReminderHandler.DismissAllSTProfilesReminders();
                        break;
                    case "tvSmarterStats":
                        ReminderHandler.DismissAllSSProfilesReminders();
                        break;
                    case "tvExternalProvider":
                        ReminderHandler.DismissAllEPProfilesReminders();
                        break;
                    case "tvPluginProvider":
                        ReminderHandler.DismissAllPlgProfilesReminders();
                        break;
                    // An unknown name dismisses nothing, yet the selection reset and status clear
                    // below still run.
                    default:
                        break;
                }
                
            }

            // Resets the selection to row 0, stops the icon flash and the repeating sound, and
            // restores the normal tray icon.
            ClearSelectedRowIndices();
            ClearNoteStatus();

            // Hides to the tray after dismiss-all only when that setting is on and the window is
            // not already hidden.
            if (SettingsHandler.GlobalSettings.MinimizeOnDismissAll && (WindowStateManager.CurrentState != WindowStateManager.StateTypes.Minimized))
            {
                HideForm();
            }            
        }

        private void DismissSelectedReminders()
        {
            // dicProf caches each profile, so it is fetched once per call. The break on a
            // disconnected profile, found on its first or a later reminder, leaves the whole loop.
            // The remaining selected reminders are not dismissed, but the file write and selection
            // reset below still run.
            Dictionary<string, ConnectionProfile> dicProf = new Dictionary<string, ConnectionProfile>();
            bool hasInternal = false;
            ConnectionProfile profile;
            
            // SelectedReminders rebuilds its list from CurrentReminderIndices on each read; null
            // entries, for rows whose profile no longer exists, are skipped by the check below.
            foreach (Reminder currReminder in SelectedReminders)
            {
                if (currReminder != null)
                {
                    if (currReminder.IsInternalOrPlugin())
                    {
                        if (!hasInternal)
                        {
                            hasInternal = true;
                        }

                        // hasInternal records that WriteRemindersToFile must run once after the
                        // loop, rather than once for each internal reminder.
                        InternalReminderHandler.DismissReminder(currReminder.ReminderID, false);
                    }
                    else
                    {
                        //Find the profile in the dictionary to make the call to dismiss
                        //If not there, pull it from the ConnectionProfileHandler
                        profile = new ConnectionProfile();
                        if (dicProf.TryGetValue(currReminder.ProfileGUID, out profile))
                        {
                            if (profile.ConnectionStatus != ConnectionProfile.ConnectionStatusType.Started)
                            {
                                ShowConnectedMB();
                                break;
                            }

                            if (!currReminder.IsInternalOrPlugin())
                            {
                                //Actually dismiss the reminder
                                profile.DissmissReminder(currReminder.ReminderID);
                            }
                            else
                            {
                                InternalReminderHandler.DismissReminder(currReminder.ReminderID, false);
                            }
                        }
                        else
                        {
                            dicProf[currReminder.ProfileGUID] = ConnectionProfileHandler.GetProfile(currReminder.ProfileGUID);
                            if (dicProf[currReminder.ProfileGUID].ConnectionStatus != ConnectionProfile.ConnectionStatusType.Started)
                            {
                                ShowConnectedMB();
                                break;
                            }
                            dicProf[currReminder.ProfileGUID].DissmissReminder(currReminder.ReminderID);
                        }
                    }
                }
            }

            if (hasInternal)
            {
                // A single write covers every internal or plugin reminder dismissed in the loop,
                // including those handled before a break.
                InternalReminderHandler.WriteRemindersToFile();
            }

            // The next rebind then selects row 0 rather than the rows that were just dismissed.
            ClearSelectedRowIndices();
        }        

        private void SnoozeAllReminders(int snoozedSeconds)
        {
            // Acts on the reminders returned by GetAllProfileReminders(false), whatever node is
            // selected in the tree.
            SnoozeMethod(snoozedSeconds, ReminderHandler.GetAllProfileReminders(false));
        }

        private void SnoozeSelectedReminders()
        {
            // The combo value is read when the button is clicked; with nothing selected in the
            // combo this passes -1.
            SnoozeSelectedReminders(SelectedSnoozeSeconds);
        }

        private void SnoozeSelectedReminders(int snoozedSeconds)
        {
            SnoozeMethod(snoozedSeconds, SelectedReminders);   
        }

        private void SnoozeMethod(int snoozedSeconds, List<Reminder> reminders)
        {
            // Follows the dismiss pattern: profiles are cached in dicProf, a disconnected profile
            // stops the rest, and the reminder file is written once at the end. Web service
            // reminders with an empty ProfileGUID are skipped; internal ones have none. The method
            // ends by resetting the selection and stopping the icon flash and sound repeat.
            Dictionary<string, ConnectionProfile> dicProf = new Dictionary<string, ConnectionProfile>();
            bool hasInternal = false;
            ConnectionProfile profile;

            foreach (Reminder currReminder in reminders)
            {
                // Null entries are skipped, and so are non-internal reminders without a profile
                // GUID, since no profile could be fetched for them.
                if (currReminder != null && (currReminder.IsInternalOrPlugin() || !String.IsNullOrEmpty(currReminder.ProfileGUID)))
                {
                    if (!currReminder.IsInternalOrPlugin())
                    {
                        //Find the profile in the dictionary to make the call to snooze
                        //If not there, pull it from the ConnectionProfileHandler
                        profile = new ConnectionProfile();
                        if (dicProf.TryGetValue(currReminder.ProfileGUID, out profile))
                        {
                            if (profile.ConnectionStatus != ConnectionProfile.ConnectionStatusType.Started)
                            {
                                ShowConnectedMB();
                                break;
                            }
                            profile.SnoozeReminder(currReminder.ReminderID, snoozedSeconds);
                        }
                        else
                        {
                            dicProf[currReminder.ProfileGUID] = ConnectionProfileHandler.GetProfile(currReminder.ProfileGUID);
                            if (dicProf[currReminder.ProfileGUID].ConnectionStatus != ConnectionProfile.ConnectionStatusType.Started)
                            {
                                ShowConnectedMB();
                                break;
                            }
                            dicProf[currReminder.ProfileGUID].SnoozeReminder(currReminder.ReminderID, snoozedSeconds);
                        }
                    }                    
                    else
                    {
                        if (!hasInternal)
                        {
                            hasInternal = true;
                        }
                        // Passes false for each reminder; hasInternal triggers the single file
                        // write after the loop.
                        InternalReminderHandler.SnoozeReminder(currReminder.ReminderID, snoozedSeconds, false);
                    }
                }
            }

            if (hasInternal)
            {
                InternalReminderHandler.WriteRemindersToFile();
            }

            ClearSelectedRowIndices();
            ClearNoteStatus();
        }

        public List<Reminder> SelectedReminders
        {
            get
            {
                // Turns stored row indices into Reminder objects through the hidden colReminderID
                // and colProfileGUID cells; an empty GUID means an internal reminder. Out-of-range
                // indices are skipped. A row missing either value yields a blank new Reminder, and
                // a row whose profile is gone yields null. Any exception yields an empty list, so
                // the caller acts on nothing.
                try
                {
                    List<Reminder> reminders = new List<Reminder>();
                    // Get the reminder ID and profile ID
                    foreach (int rowIndex in CurrentReminderIndices)
                    {
                        // Indices outside the current row range are skipped, since a rebind can
                        // leave fewer rows than before.
                        if (gvNotifications.Rows.Count > rowIndex && rowIndex > -1)
                        {
                            DataGridViewRow row = gvNotifications.Rows[rowIndex];                            
                            object reminderID = row.Cells["colReminderID"].Value;
                            object profileID = row.Cells["colProfileGUID"].Value;
                            Reminder reminder = new Reminder();
                            // A row missing either hidden value still adds a blank Reminder rather
                            // than nothing, so the result holds one entry for each in-range index.
                            if (reminderID != null && profileID != null)
                            {
                                string profileGUID = profileID.ToString();
                                if (String.IsNullOrEmpty(profileGUID))
                                {
                                    reminder = InternalReminderHandler.GetInternalReminder(reminderID.ToString());
                                }
                                else
                                {
                                    //Get Reminder object
                                    ConnectionProfile profile = ConnectionProfileHandler.GetProfile(profileGUID);
                                    reminder = profile == null ? null : profile.GetReminder(reminderID.ToString());
                                }                                
                            }
                            reminders.Add(reminder);
                        }
                    }

                    return reminders;
                }
                catch
                {
                    return new List<Reminder>();
                }

            }
        }

        /// <summary>
        /// Maps the combo text to seconds after ToUpperInvariant, so matching ignores case: "2
        /// Hours" becomes "2 HOURS" and gives 2 × 3600 = 7200. Text that matches no case gives 900;
        /// no selection, or an exception, leaves -1.
        /// </summary>
        public int SelectedSnoozeSeconds
        {
            get
            {
                int seconds = -1;

                try
                {
                    if (cboSnoozeTimeFrame.SelectedItem != null)
                    {
                        switch (cboSnoozeTimeFrame.SelectedItem.ToString().ToUpperInvariant())
                        {
                            case "1 MINUTE":
                                seconds = 60;
                                break;
                            case "15 MINUTES":
                                seconds = 900;
                                break;
                            case "30 MINUTES":
                                seconds = 1800;
                                break;
                            case "1 HOUR":
                                seconds = 3600;
                                break;
                            case "2 HOURS":
                                seconds = 7200;
                                break;
                            case "3 HOURS":
                                seconds = 10800;
                                break;
                            case "4 HOURS":
                                seconds = 14400;
                                break;
                            case "5 HOURS":
                                seconds = 18000;
                                break;
                            case "6 HOURS":
                                seconds = 21600;
                                break;
                            case "12 HOURS":
                                seconds = 43200;
                                break;
                            case "1 DAY":
                                seconds = 86400;
                                break;
                            case "2 DAYS":
                                seconds = 172800;
                                break;
                            case "3 DAYS":
                                seconds = 259200;
                                break;
                            default:
                                seconds = 900;
                                break;
                        }
                    }
                }
                catch { }

                return seconds;
            }
        }

        /// <summary>
        /// Loads the browser pane from the first stored index only, so with rows [2, 5] selected
        /// the body of row 2 is shown. Internal reminders are read through InternalReminderHandler;
        /// plugin and web-service rows go through their profile. When nothing could be loaded the
        /// pane is cleared.
        /// </summary>
        private void ShowNotificationContent()
        {
            int selectedIndex = -1;

            // An empty index list leaves -1, which fails the range check below and falls through
            // to clearing the browser.
            if (CurrentReminderIndices.Count > 0)
            {
                selectedIndex = CurrentReminderIndices[0];
            }               

            bool cleared = false;
            // Get the reminder ID and profile ID
            if (gvNotifications.Rows.Count > selectedIndex && selectedIndex > -1)
            {
                DataGridViewRow row = gvNotifications.Rows[selectedIndex];
                object reminderType = row.Cells["colReminderType"].Value;
                object reminderID = row.Cells["colReminderID"].Value;
                object profileID = row.Cells["colProfileGUID"].Value;
                
                // Rows with no type cell, or with a value other than internal or plugin, are
                // treated as web-service reminders.
                Reminder.AlertType remType = Reminder.AlertType.WebService;
                
                //Update the reminder type if it's internal or plugin
                if (reminderType != null)
                {
                    // Matching is case-insensitive, so "Internal" and "INTERNAL" give the same
                    // type.
                    switch (reminderType.ToString().ToUpperInvariant())
                    {
                        case "INTERNAL":
                            remType = Reminder.AlertType.Internal;
                            break;
                        case "PLUGIN":
                            remType = Reminder.AlertType.Plugin;
                            break;
                        default:
                            break;
                    }
                }

                // If the content of the reminder is to be showed in the web browser window
                if (remType == Reminder.AlertType.Internal && reminderID != null)
                {
                    try
                    {
                        Reminder reminder = InternalReminderHandler.GetInternalReminder(reminderID.ToString());

                        if (reminder != null)
                        {
                            BrowserHandler.LoadBrowserNotification(ref webNotification, reminder.BodyText);
                            cleared = true;
                        }
                    }
                    catch (Exception ex)
                    {
                        string errorMessage = "Error occurred while getting the notification message for internal reminder " + reminderID.ToString() + ")";
                        TrackingHelper.TrackError(TrackingHelper.RecordType.Both, "Error Occurred", errorMessage, errorMessage, ex);
                    }
                }
                else if (reminderID != null && profileID != null)
                {
                    try
                    {
                        ConnectionProfile cp = ConnectionProfileHandler.GetProfile(profileID.ToString());

                        // A reminder id that is blank after trimming leaves the pane to be cleared
                        // below.
                        if (cp != null && reminderID.ToString().Trim().Length > 0)
                        {
                            BrowserHandler.LoadBrowserNotification(ref webNotification, cp.GetReminder(reminderID.ToString()).BodyText);
                            cleared = true;
                        }
                    }
                    catch (Exception ex)
                    {
                        // Errors are tracked and the pane is then cleared, since cleared stays
                        // false.
                        string errorMessage = "Error occurred while getting the notification message for reminder (" + reminderID.ToString() + ")";
                        TrackingHelper.TrackError(TrackingHelper.RecordType.Both, "Error Occurred", errorMessage, errorMessage, ex);
                    }
                }
            }

            if (!cleared)
            {
                BrowserHandler.ClearBrowser(ref webNotification);
            }
        }

        /// <summary>
        /// The six reserved group node names; "tvMivoVio" is not among them and is handled on its
        /// own by IsInternalProfile.
        /// </summary>
        private bool IsReservedName(string name)
        {
            if (name == "tvAllNotifications" || name == "tvSmarterMail" || name == "tvSmarterTrack" || name == "tvSmarterStats" || name == "tvExternalProvider" || name == "tvPluginProvider")
            {
                return true;
            }

            return false;
        }
        private bool IsInternalProfile(string name)
        {
            if (name == "tvMivoVio")
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// true starts connections and false stops them. A single profile is saved through
        /// SaveProfile after toggling; the group branches below toggle each profile in the group
        /// and make no SaveProfile call.
        /// </summary>
        public void ToggleConnection(bool toggle)
        {
            string profileID = UpdateThread.CurrentProfileName;
            if (!IsReservedName(profileID))
            {
                // If no profile matches the name, nothing is toggled.
                ConnectionProfile cp = ConnectionProfileHandler.GetProfile(profileID);
                if (cp != null)
                {
                    if (toggle)
                    {
                        cp.StartConnections(false);
                    }
                    else
                    {
                        cp.StopConnections();
                    }
                    ConnectionProfileHandler.SaveProfile(cp, false, false);
                }
            }
            else
            {
                List<ConnectionProfile> profiles = new List<ConnectionProfile>();
                switch (profileID)
                {
                    // Each case fetches the profiles of one group from ConnectionProfileHandler
                    // and applies the same start-or-stop choice to each of them.
                    case "tvAllNotifications":
                        foreach (ConnectionProfile cProf in ConnectionProfileHandler.GetAllProfiles())
                        {
                            if (toggle)
                            {
                                cProf.StartConnections(false);
                            }
                            else
                            {
                                cProf.StopConnections();
                            }
                        }
                        break;
                    case "tvSmarterMail":
                        foreach (ConnectionProfile cProf in ConnectionProfileHandler.GetSMProfiles())
                        {
                            if (toggle)
                            {
                                cProf.StartConnections(false);
                            }
                            else
                            {
                                cProf.StopConnections();
                            }
                        }
                        break;
                    case "tvSmarterTrack":
                        foreach (ConnectionProfile cProf in ConnectionProfileHandler.GetSTProfiles())
                        {
                            if (toggle)
                            {
                                cProf.StartConnections(false);
                            }
                            else
                            {
                                cProf.StopConnections();
                            }
                        }
                        break;
                    case "tvSmarterStats":
                        foreach (ConnectionProfile cProf in ConnectionProfileHandler.GetSSProfiles())
                        {
                            if (toggle)
                            {
                                cProf.StartConnections(false);
                            }
                            else
                            {
                                cProf.StopConnections();
                            }
                        }
                        break;
                    case "tvExternalProvider":
                        foreach (ConnectionProfile cProf in ConnectionProfileHandler.GetExternalProfiles())
                        {
                            if (toggle)
                            {
                                cProf.StartConnections(false);
                            }
                            else
                            {
                                cProf.StopConnections();
                            }
                        }
                        break;
                    case "tvPluginProvider":
                        foreach (ConnectionProfile cProf in ConnectionProfileHandler.GetPluginProfiles())
                        {
                            if (toggle)
                            {
                                cProf.StartConnections(false);
                            }
                            else
                            {
                                cProf.StopConnections();
                            }
                        }
                        break;
                    default:
                        break;
                }
            }
        }

        /// <summary>
        /// Leaves the list as [0] rather than empty, so after a dismiss or snooze the first row
        /// becomes selected when the grid is rebound. The browser is cleared when the grid has no
        /// rows.
        /// </summary>
        private void ClearSelectedRowIndices()
        {
            CurrentReminderIndices.Clear();
            CurrentReminderIndices.Add(0);
            if (gvNotifications.Rows.Count == 0)
            {
                BrowserHandler.ClearBrowser(ref webNotification);
            }
            ShowNotificationContent();
        }

        /// <summary>
        /// Log files are checked first, and settings are loaded before plugins, profiles, internal
        /// reminders and voice entries. StartAppConnectedProfiles runs last, after profiles have
        /// been loaded from file.
        /// </summary>
        private static void LoadConfigFiles()
        {
            AppPath.CheckLogFiles();

            SettingsHandler.LoadSettingsFromFile();
            PluginHandler.LoadPluginProviders();
            ConnectionProfileHandler.LoadProfilesFromFile();
            InternalReminderHandler.LoadRemindersFromFile();
            VoiceDictionaryHandler.LoadVoiceEntriesFromFile();

            BrowserHandler.MakeSureFileExists();
            
            ConnectionProfileHandler.StartAppConnectedProfiles();
        }

        /// <summary>
        /// Controls only the edit and delete items, in both the context menu and the Manage menu.
        /// </summary>
        private void ToggleManageItems(bool toggle)
        {
            mnuEditConnection.Enabled = toggle;
            mnuEditConnectionDD.Enabled = toggle;
            mnuDeleteConnection.Enabled = toggle;
            mnuDeleteConnectionDD.Enabled = toggle;
        }

        /// <summary>
        /// Hide the form but still have it running in the tray
        /// </summary>
        public void HideForm()
        {
            // The state is set before hiding, so tmrUpdater treats the window as not showing and
            // alerts through the tray from then on.
            WindowStateManager.CurrentState = WindowStateManager.StateTypes.Minimized;
                      
            this.Hide();
            WindowState = FormWindowState.Minimized;

            // Marks the balloon as the minimize notice, so clicking it turns
            // MessageOnFirstMinimize off instead of opening the window.
            if (!HasFormHidden && SettingsHandler.GlobalSettings.MessageOnFirstMinimize)
            {
                BalloonTypeAction = BalloonTypes.Minimize;
                notMain.ShowBalloonTip(500, "MivoVio Is Still Running", "Click here to never show this message again", ToolTipIcon.Info);
            }

            HasFormHidden = true;
            
        }

        /// <summary>
        /// Displays a MessageBox warning the user they have to be connected to perform some action.
        /// </summary>
        public void ShowConnectedMB()
        {
            MessageBox.Show("You must be actively receiving updates from this connection profile in order to perform this action.",
                "Note", 
                MessageBoxButtons.OK, 
                MessageBoxIcon.Warning);            
        }

        /// <summary>
        /// This overload always clears the stored row indices when a background update is
        /// requested.
        /// </summary>
        private void TreeViewNodeSelected(bool updateBGThread)
        {
            TreeViewNodeSelected(updateBGThread, true);
        }

        private void TreeViewNodeSelected(bool updateBGThread, bool clearSelectedRowIndices)
        {
            if (tvConnections.SelectedNode != null)
            {
                // Edit and delete are enabled only for real profile nodes, not for group nodes or
                // the tvMivoVio node.
                if (!IsReservedName(tvConnections.SelectedNode.Name) && !IsInternalProfile(tvConnections.SelectedNode.Name))
                {
                    ToggleManageItems(true);
                }
                else
                {
                    ToggleManageItems(false);
                }

                bool enableMenu = true;
                // Start and stop are disabled only on the tvMivoVio node; group nodes keep them,
                // since ToggleConnection handles groups.
                if (IsInternalProfile(tvConnections.SelectedNode.Name))
                {
                    enableMenu = false;
                }

                mnuConnect.Enabled = enableMenu;
                mnuConnectDD.Enabled = enableMenu;
                mnuDisconnect.Enabled = enableMenu;
                mnuDisconnectDD.Enabled = enableMenu;

                // Update the profile name for us to get item from.
                UpdateThread.CurrentProfileName = tvConnections.SelectedNode.Name;
            }

            // Indices are cleared only when an async update is requested and the caller asks for
            // it. tmrUpdater passes AutoNavigateNewAlerts as that flag, so the current selection
            // survives new alerts when navigation is off.
            if (updateBGThread)
            {
                if (clearSelectedRowIndices)
                {
                    // Clear the current index list
                    ClearSelectedRowIndices();
                }
            }
            // false rebinds the grid synchronously from the reminders already held; true goes
            // through the async update and tmrAsyncRequestChecker.
            UpdateWorkArea(updateBGThread);

            if (updateBGThread)
            {
                // As in frmMain_Shown, focus moves only while the window is showing, and a stack
                // trace is logged.
                if (WindowStateManager.CurrentState == WindowStateManager.StateTypes.Normal)
                {
                    tvConnections.Focus();
                    StackTrace st = new StackTrace(true);

                    LogHandler.WriteLog(LogHandler.LogType.Error, "Tree view focusing " + st.ToString());
                }
            }
        }

        //Will read out all active notifications. Set up for multiple
        // notifications.
        private void ReadAllNotifications()
        {
            // Works as a toggle: with the voice queue idle it queues every reminder; while speech
            // is in progress it clears the queue. tmrCheckVoiceThread switches the menu text on
            // the same check.
            if (!VoiceThread.IsQueueProcessing_Safe())
            {
                List<Reminder> reminderList = ReminderHandler.GetAllProfileReminders(false);
                List<Reminder> internalReminderList = InternalReminderHandler.GetAllInternalReminders(false);
                int totalListCount = reminderList.Count + internalReminderList.Count;

                // Plural unless exactly one: 0 gives "you have 0 notifications", 1 gives "you have
                // 1 notification", 3 gives "you have 3 notifications".
                string notificationText = (totalListCount > 1 || totalListCount == 0) ? " notifications" : " notification";

                VoiceThread.AddToQueue("you have " + totalListCount + notificationText, 0, 0);
                int reminderCounter = 1;

                foreach (Reminder reminder in reminderList)
                {
                    // Numbering runs on across both lists: with two profile reminders and one
                    // internal reminder, the internal one is read as number 3.
                    VoiceThread.AddToQueue("Notification number " + reminderCounter + ", " + reminder.TimeOccurredDT, 0, 0);
                    // PhonicSubject is spoken when set, otherwise Subject.
                    VoiceThread.AddToQueue((String.IsNullOrEmpty(reminder.PhonicSubject)
                                                ? reminder.Subject : reminder.PhonicSubject), 1250, 0);
                    reminderCounter++;
                }

                foreach (Reminder reminder in internalReminderList)
                {
                    VoiceThread.AddToQueue("Notification number " + reminderCounter + ", " + reminder.TimeOccurredDT, 0, 0);
                    VoiceThread.AddToQueue((String.IsNullOrEmpty(reminder.PhonicSubject)
                                                ? reminder.Subject : reminder.PhonicSubject), 1250, 0);
                    reminderCounter++;
                }

                // The closing phrase is queued only when at least one reminder was read.
                if (totalListCount > 0)
                {
                    VoiceThread.AddToQueue("end of notifications");
                }
            }
            else
            {
                VoiceThread.ClearQueue();
            }
        }


        #endregion

        #region Minimize to Tray

        /// <summary>
        /// Opens the window after an alert balloon; while the minimize notice is the current
        /// balloon, a double-click instead turns that notice off for future runs and returns to
        /// Notify.
        /// </summary>
        private void notMain_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            if (BalloonTypeAction == BalloonTypes.Notify)
            {
                ShowForm();
            }
            else
            {
                SettingsHandler.GlobalSettings.MessageOnFirstMinimize = false;
                SettingsHandler.SaveSettings();
                BalloonTypeAction = BalloonTypes.Notify;
            }
        }

        /// <summary>
        /// Resets to Notify when any balloon closes, so later clicks on the tray icon open the
        /// window.
        /// </summary>
        private void notMain_BalloonTipClosed(object sender, EventArgs e)
        {
            BalloonTypeAction = BalloonTypes.Notify;
        }

        private void itmOpen_Click(object sender, EventArgs e)
        {
            ShowForm();
        }

        /// <summary>
        /// Same rule as the tray double-click: an alert balloon opens the window, the minimize
        /// notice turns itself off.
        /// </summary>
        private void notMain_BalloonTipClicked(object sender, EventArgs e)
        {
            if (BalloonTypeAction == BalloonTypes.Notify)
            {
                ShowForm();
            }
            else
            {
                SettingsHandler.GlobalSettings.MessageOnFirstMinimize = false;
                SettingsHandler.SaveSettings();
                BalloonTypeAction = BalloonTypes.Notify;
            }
        }

        #endregion

        #region Help

        /// <summary>
        /// F1 and the title-bar help button open help for the main interface; the Help Topics items
        /// open the help home page.
        /// </summary>
        private void frmMain_HelpRequested(object sender, HelpEventArgs hlpevent)
        {
            ViewManager.OpenHelp(ViewManager.HelpCriteria.MainInterface);
        }

        private void mnuHelpTopics_Click(object sender, EventArgs e)
        {
            ViewManager.OpenHelp(ViewManager.HelpCriteria.HomePage);
        }

        private void itmHelpTopics_Click(object sender, EventArgs e)
        {
            ViewManager.OpenHelp(ViewManager.HelpCriteria.HomePage);
        }

        #endregion

        #region Close Method

        private void btnClose_Click(object sender, EventArgs e)
        {
            HideForm();
        }

        private void mnuCloseWindow_Click(object sender, EventArgs e)
        {
            HideForm();
        }

        /// <summary>
        /// With NoTaskbarMinimized on, a close by the user hides the window to the tray and cancels
        /// the close. Other reasons, such as the Application.Exit calls in the Exit items, are not
        /// cancelled. With the setting off, closing is never intercepted here.
        /// </summary>
        private void frmMain_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (SettingsHandler.GlobalSettings.NoTaskbarMinimized)
            {
                if (e.CloseReason == CloseReason.UserClosing)
                {
                    HideForm();
                    e.Cancel = true;
                }
            }            
        }

        /// <summary>
        /// With NoTaskbarMinimized on, minimizing to the taskbar becomes hiding to the tray.
        /// </summary>
        private void frmMain_Resize(object sender, EventArgs e)
        {
            if (WindowState == FormWindowState.Minimized && SettingsHandler.GlobalSettings.NoTaskbarMinimized)
            {
                HideForm();
            }
        }

        #endregion

        #endregion

        #region Public Methods

        /// <summary>
        /// Application.Exit raises FormClosing with CloseReason.ApplicationExitCall, which
        /// frmMain_FormClosing lets through, so the application really exits.
        /// </summary>
        private void itmExit_Click(object sender, EventArgs e)
        {
            Application.Exit();
        }

        private void mnuExit_Click(object sender, EventArgs e)
        {
            Application.Exit();
        }
                
        /// <summary>
        /// Index 0 is the first combo item, "15 Minutes". The designer starts the checkbox
        /// unchecked, so setting it to false here raises no CheckedChanged and starts no refresh.
        /// </summary>
        public void ShowDefaultSetup()
        {            
            cboSnoozeTimeFrame.SelectedIndex = 0;
            chkShowSnoozedItems.Checked = false;
            mnuShowSnoozedItems.Checked = false;
            itmPlaySounds.Checked = SettingsHandler.GlobalSettings.NotifyPlaySound;
            ClearSelectedRowIndices();
            GenerateConnectionsArea();
        }

        private void mnuAbout_Click(object sender, EventArgs e)
        {
            frmAbout frm = new frmAbout();
            frm.TopMost = false;
            frm.ShowDialog();
        }

        private void mnuSettings_Click(object sender, EventArgs e)
        {
            frmSettings frm = new frmSettings();
            frm.OnUpdate += new frmSettings.UpdateParentList(GenerateConnectionsArea);
            frm.TopMost = false;
            frm.ShowDialog();
        }

        /// <summary>
        /// Brings the window out of the tray first, then opens settings centered on the screen.
        /// </summary>
        private void itmManageSettings_Click(object sender, EventArgs e)
        {
            ShowForm();
            frmSettings frm = new frmSettings();
            frm.OnUpdate += new frmSettings.UpdateParentList(GenerateConnectionsArea);
            frm.StartPosition = FormStartPosition.CenterScreen;
            frm.TopMost = false;
            frm.ShowDialog();
        }

        /// <summary>
        /// mnuShowSnoozedItems has CheckOnClick, so Checked has already flipped here. One click
        /// reaches UpdateWorkArea several times: through this handler, the menu's CheckedChanged
        /// and the checkbox's CheckedChanged that it triggers. While an async update runs, the
        /// extra calls only set MultipleTVSelected. Setting a control to the value it already has
        /// raises no further event, so the two controls do not loop.
        /// </summary>
        private void mnuShowSnoozedItems_Click(object sender, EventArgs e)
        {
            bool isChecked = mnuShowSnoozedItems.Checked;
            chkShowSnoozedItems.Checked = isChecked;
            UpdateThread.ShowSnoozedItems = isChecked;
            UpdateWorkArea(true);
        }

        /// <summary>
        /// Keeps the menu check and UpdateThread.ShowSnoozedItems in step with the checkbox.
        /// </summary>
        private void chkShowSnoozedItems_CheckedChanged(object sender, EventArgs e)
        {
            bool isChecked = chkShowSnoozedItems.Checked;
            mnuShowSnoozedItems.Checked = isChecked;
            UpdateThread.ShowSnoozedItems = isChecked;
            UpdateWorkArea(true);
        }

        private void mnuShowSnoozedItems_CheckedChanged(object sender, EventArgs e)
        {
            bool isChecked = mnuShowSnoozedItems.Checked;
            chkShowSnoozedItems.Checked = isChecked;
            UpdateThread.ShowSnoozedItems = isChecked;
            UpdateWorkArea(true);
        }

        /// <summary>
        /// Sets SelectedNode from the event, so a right-click, which opens cxtConnections, also
        /// selects the node the menu will act on.
        /// </summary>
        private void tvConnections_NodeMouseClick(object sender, TreeNodeMouseClickEventArgs e)
        {
            tvConnections.SelectedNode = e.Node;                      
            TreeViewNodeSelected(true);            
        }

        private void tvConnections_NodeMouseDoubleClick(object sender, TreeNodeMouseClickEventArgs e)
        {
            tvConnections.SelectedNode = e.Node;
            TreeViewNodeSelected(true);
        }

        /// <summary>
        /// KeyUp and KeyDown both rerun node selection, so one key press requests two refreshes;
        /// the second only sets MultipleTVSelected if the first is still running.
        /// </summary>
        private void tvConnections_KeyUp(object sender, KeyEventArgs e)
        {
            TreeViewNodeSelected(true);
        }

        private void tvConnections_KeyDown(object sender, KeyEventArgs e)
        {           
            TreeViewNodeSelected(true);            
        }

        /// <summary>
        /// Every 5 seconds per the designer interval, the auto-connector thread is started again.
        /// </summary>
        private void tmrAutoConnect_Tick(object sender, EventArgs e)
        {
            AutoConnectorThread.StartAutoConnectorThread();
        }

        /// <summary>
        /// While the async update runs, the title shows "(Loading)". When it ends, one queued
        /// request starts a fresh update and the timer keeps polling; otherwise the grid is
        /// rebound, the title restored and the timer turned off.
        /// </summary>
        private void tmrAsyncRequestChecker_Tick(object sender, EventArgs e)
        {
            if (!UpdateThread.AsyncThreadPerforming)
            {
                if (MultipleTVSelected)
                {
                    UpdateThread.StartAsyncUpdateThread();
                    MultipleTVSelected = false;
                }
                else
                {
                    this.Text = "MivoVio";
                    UpdateWorkAreaSub();
                    tmrAsyncRequestChecker.Enabled = false;
                }
            }
            else
            {
                this.Text = "MivoVio (Loading)";
            }
        }

        private void itmReadToMe_Click(object sender, EventArgs e)
        {
            ReadAllNotifications();
        }

        private void mnuReadToMe_Click(object sender, EventArgs e)
        {
            ReadAllNotifications();
        }

        /// <summary>
        /// Every second the read-aloud menu text follows the voice queue state, so it names what a
        /// click will do: start reading or stop.
        /// </summary>
        private void tmrCheckVoiceThread_Tick(object sender, EventArgs e)
        {
            if (VoiceThread.IsQueueProcessing_Safe())
            {
                itmReadToMe.Text = "Stop Reading Out Loud";
                mnuReadToMe.Text = "Stop Reading Out Loud";
            }
            else
            {
                itmReadToMe.Text = "Read Out Loud Active Notifications";
                mnuReadToMe.Text = "Read Out Loud Active Notifications";

            }            
        }

        /// <summary>
        /// Runs every 20 seconds, holding NewRemindersLocker so the update thread cannot add
        /// reminders while this tick reads and then clears NewReminders.
        /// </summary>
        private void tmrUpdater_Tick(object sender, EventArgs e)
        {
            lock (UpdateThread.NewRemindersLocker)
            {
                // Minimized in WindowStateManager, as set by HideForm, counts as not showing.
                bool formShowing = WindowStateManager.CurrentState != WindowStateManager.StateTypes.Minimized;
                LogHandler.WriteLog(LogHandler.LogType.Connections, "Tick Tock!");                                                 

                // Check if we need to notify from this timer interval
                bool doNotification = false;
                // Alerts fire while the window is hidden, and also while it is showing unless
                // NotifyOnlyMinimized is on.
                if ((!SettingsHandler.GlobalSettings.NotifyOnlyMinimized && (formShowing != false)) || !formShowing)
                {
                    doNotification = true;
                }                               

                // Get the notification count
                List<Reminder> newReminders = UpdateThread.NewReminders;
                int newReminderCount = newReminders.Count;
                if (newReminderCount > 0)
                {
                    LogHandler.WriteLog(LogHandler.LogType.Notifications, "New Alerts Detected in interface", "Show Alert: " + doNotification.ToString()
                                                    + ", Window Showing: " + formShowing.ToString() + ", Form.WindowState: " + this.WindowState.ToString());
                }

                // If there are any new Reminders and we are doing a notification
                if (doNotification)
                {
                    if (newReminderCount > 0)
                    {                        
                        // Set up the notification window
                        bool showInterface = SettingsHandler.GlobalSettings.NotifyShowInterface;
                        // The icon flashes only while the window is hidden, icon animation is on,
                        // and the window will not be brought up automatically.
                        if (!formShowing && SettingsHandler.GlobalSettings.NotifyAnimateIcon && !showInterface)
                        {                            
                            // Start animating the icon
                            tmrAlertFlasher.Enabled = true;
                        }

                        // Check if we need to show the balloon popup
                        if (SettingsHandler.GlobalSettings.NotifyPopupBalloon)
                        {
                            // A single new reminder shows its subject and owner profile in the
                            // balloon; two or more show a generic message.
                            if (newReminderCount == 1)
                            {
                                // Get the content of the reminder
                                string subjectObj = newReminders[0].BodyText;
                                if (subjectObj.Length > 100)
                                {
                                    subjectObj = subjectObj.Substring(0, 100) + " \r\n\r\nProfile: " + newReminders[0].OwnerProfileName;
                                }
                                
                                BalloonTypeAction = BalloonTypes.Notify;
                                notMain.ShowBalloonTip(5000, "New Alert Notifications", newReminders[0].Subject + " - " + newReminders[0].OwnerProfileName, ToolTipIcon.Info);                                
                            }
                            else
                            {
                                BalloonTypeAction = BalloonTypes.Notify;
                                notMain.ShowBalloonTip(5000, "New Alert Notifications", "Click here to open the notifications window and read your new messages", ToolTipIcon.Info);
                            }
                        }

                        // Check if we need to play the sound
                        if (SettingsHandler.GlobalSettings.NotifyPlaySound)
                        {                            
                            // Set up some variables to play the sound
                            int soundInterval = SettingsHandler.GlobalSettings.SoundInterval;
                            // Read before the timer is enabled below. If it was already running, a
                            // previous alert is repeating and the sound is not played again now.
                            // Example: the first alert while hidden with SoundInterval 30000 plays
                            // at once and then every 30 seconds; a second alert during that time
                            // adds no extra play. A SoundInterval of -1 gives no repeat.
                            bool intervalTimerEnabled = tmrSoundInterval.Enabled;

                            // Enable the sound interval to replay, if need be
                            if (soundInterval > -1 && !formShowing && !showInterface)
                            {
                                // Repeat the alert interval if the user has minimized the window
                                tmrSoundInterval.Interval = soundInterval;
                                tmrSoundInterval.Enabled = true;
                            }

                            // Check if the timer interval was enabled...if it was, the sound was already playing, else it wasn't played yet
                            if (!intervalTimerEnabled)
                            {
                                // Play the sound
                                PlaySound();
                            }
                        }

                        // Check if we need to start reading
                        if (SettingsHandler.GlobalSettings.NotifyReadToMe)
                        {
                            string subject = (!String.IsNullOrEmpty(newReminders[0].PhonicSubject)
                                                ? newReminders[0].PhonicSubject : newReminders[0].Subject);
                            // One new reminder is spoken by its phonic subject, or its subject if
                            // no phonic subject is set; several give a generic phrase.
                            VoiceThread.AddToQueue((newReminderCount > 1 ? "You Have New Alert Notifications" : subject));
                        }

                        // Check if we need to show the window because of a newly incoming alert
                        if (!formShowing && showInterface != false)
                        {
                            this.Show();
                            StackTrace st = new StackTrace(true);

                            LogHandler.WriteLog(LogHandler.LogType.Error, "Window showing " + st.ToString());

                            this.WindowState = FormWindowState.Normal;
                            WindowStateManager.CurrentState = WindowStateManager.StateTypes.Normal;                                                        
                        }
                        else if (showInterface)
                        {
                            this.Activate();
                        }
                    }
                }

                // Check if we need to update the work area
                bool updateWorkArea = newReminderCount > 0;
                if (updateWorkArea)
                {
                    Reminder lastReminder = null;
                    // Each new reminder is passed to TrackingHelper; the last one decides where
                    // the tree navigates.
                    foreach (Reminder rem in newReminders)
                    {                        
                        TrackingHelper.TrackNotification(rem.Subject, rem.BodyText);
                        lastReminder = rem;
                    }

                    //Will move the treeview/TreeNode to the last reminder's profile.
                    if (lastReminder != null && SettingsHandler.GlobalSettings.AutoNavigateNewAlerts)
                    {
                        ConnectionProfile cp = ConnectionProfileHandler.GetProfile(lastReminder.ProfileGUID);
                        if (cp != null)
                        {
                            string tvName = string.Empty;

                            // A type with no case here leaves tvName empty, so no node matches and
                            // the selection stays as it was.
                            switch (cp.ConnectionType)
                            {
                                case ConnectionProfile.ConnectionProfileType.SmarterTrack:
                                    tvName = "tvSmarterTrack";
                                    break;
                                case ConnectionProfile.ConnectionProfileType.SmarterMail:
                                    tvName = "tvSmarterMail";
                                    break;
                                case ConnectionProfile.ConnectionProfileType.SmarterStats:
                                    tvName = "tvSmarterStats";
                                    break;
                                case ConnectionProfile.ConnectionProfileType.ExternalProvider:
                                    tvName = "tvExternalProvider";
                                    break;
                                case ConnectionProfile.ConnectionProfileType.PluginProvider:
                                    tvName = "tvPluginProvider";
                                    break;
                                default:
                                    break;
                            }

                            foreach (TreeNode currNode in tvConnections.Nodes)
                            {
                                if (currNode.Name == tvName)
                                {
                                    bool hitChild = false;
                                    foreach (TreeNode childNode in currNode.Nodes)
                                    {
                                        if (childNode.Name == cp.ProfileGUID)
                                        {
                                            tvConnections.SelectedNode = childNode;
                                            hitChild = true;
                                            break;
                                        }
                                    }

                                    if (hitChild)
                                    {
                                        break;
                                    }

                                    tvConnections.SelectedNode = currNode;
                                    break;
                                }
                            }
                        }
                    }

                    // Update the last checked time
                    ViewManager.UpdateLastCheckDate();

                    // Mark that we are out of new Reminders
                    UpdateThread.NewReminders.Clear();
                    LogHandler.WriteLog(LogHandler.LogType.Notifications, "New Alerts Cleared", "All the new alerts and their counts have been cleared");
                }

                // Update Treeview
                TreeViewNodeSelected(updateWorkArea, SettingsHandler.GlobalSettings.AutoNavigateNewAlerts);
            }
        }

        private void gvNotifications_MouseClick(object sender, MouseEventArgs e)
        {
            SelectNotification();
        }

        private void gvNotifications_KeyUp(object sender, KeyEventArgs e)
        {
            SelectNotification();
        }

        private void gvNotifications_KeyDown(object sender, KeyEventArgs e)
        {
            SelectNotification();
        }

        /// <summary>
        /// Keeps CurrentReminderIndices in step with the grid's selection: newly selected rows are
        /// appended and deselected rows removed, so older entries keep their place. Example: after
        /// a reset the list is [0]; clicking row 3 removes 0 and adds 3, giving [3]; ctrl-clicking
        /// row 5 then gives [3, 5], and the content pane still shows row 3.
        /// </summary>
        private void SelectNotification()
        {
            lock(RemindersKey)
            {
                foreach (DataGridViewRow row in gvNotifications.Rows)
                {
                    if (row.Selected && row.Index > -1 && !CurrentReminderIndices.Contains(row.Index))
                    {
                        CurrentReminderIndices.Add(row.Index);
                    }
                    else if (!row.Selected && row.Index > -1 && CurrentReminderIndices.Contains(row.Index))
                    {
                        CurrentReminderIndices.Remove(row.Index);
                    }
                }
                ShowNotificationContent();
            }
        }

        /// <summary>
        /// Moves the current cell to the row at the last stored index, then marks every stored
        /// index that fits the grid as selected.
        /// </summary>
        private void SelectCurrentIndices()
        {
            lock (RemindersKey)
            {
                int tempIndex = -1;
                int countCI = CurrentReminderIndices.Count - 1;
                if (countCI > -1)
                {
                    tempIndex = CurrentReminderIndices[countCI];
                }

                // The current cell moves only for an index above zero that exists and has at least
                // four cells. The first visible cell is used, because a hidden column's cell
                // cannot become the current cell.
                if (gvNotifications.Rows.Count > tempIndex && tempIndex > 0 && gvNotifications.Rows[tempIndex].Cells.Count >= 4)
                {
                    foreach (DataGridViewCell cell in gvNotifications.Rows[tempIndex].Cells)
                    {
                        if (cell.Visible)
                        {
                            gvNotifications.CurrentCell = cell;
                            break;
                        }
                    }                    
                }

                foreach (int rowIndex in CurrentReminderIndices)
                {
                    // With an empty grid the reset index 0 fails this check, so nothing is
                    // selected.
                    if (gvNotifications.Rows.Count > rowIndex)
                    {
                        gvNotifications.Rows[rowIndex].Selected = true;

                        if (rowIndex > tempIndex)
                        {
                            tempIndex = rowIndex;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Handles the animation of the icon in the taskbar tray
        /// </summary>
        private void tmrAlertFlasher_Tick(object sender, EventArgs e)
        {
            //If active new reminders make the icon flash, else, it'll remain blue            
            try
            {
                // Alternates every 700 ms between two icon files, loaded from paths relative to
                // the working directory, and frees the icon it replaces. A load failure is logged
                // and the timer keeps running.
                System.Drawing.Icon previousIcon = notMain.Icon;
                if (NextTaskbarIcon == TaskbarIconTypes.Normal)
                {
                    notMain.Icon = new System.Drawing.Icon("Images\\Yellow-white-Notify.ico");
                    NextTaskbarIcon = TaskbarIconTypes.Alert;
                }
                else
                {
                    notMain.Icon = new System.Drawing.Icon("Images\\Yellow_Notify.ico");
                    NextTaskbarIcon = TaskbarIconTypes.Normal;
                }
                previousIcon.Dispose();
            }
            catch (Exception ex)
            {
                LogHandler.WriteLog(LogHandler.LogType.Error, "There was an error that occurred while attempting to flash the task tray icon", ex.Message, ex.StackTrace);
            }
        }

        /// <summary>
        /// Checks if need to repeat sound
        /// </summary>
        private void tmrSoundInterval_Tick(object sender, EventArgs e)
        {
            // Replays the sound at the SoundInterval set in tmrUpdater_Tick until ClearNoteStatus
            // disables this timer.
            PlaySound();
        }

        /// <summary>
        /// Loads the selected audio file and plays it.
        /// </summary>
        private void PlaySound()
        {
            // Plays the configured sound file. If that file is missing, Sounds\NewReminder.wav,
            // relative to the working directory, is used; if neither exists, nothing plays. Load
            // reads the file before Play starts it, and any error is tracked rather than thrown.
            try
            {
                SoundPlayer player = new SoundPlayer();
                String soundFile = SettingsHandler.GlobalSettings.GetSoundFile();
                bool shouldLoad = false;
                if (!System.IO.File.Exists(soundFile))
                {
                    if (System.IO.File.Exists("Sounds\\NewReminder.wav"))
                    {
                        shouldLoad = true;
                        soundFile = "Sounds\\NewReminder.wav";
                    }
                }
                else
                {
                    shouldLoad = true;
                }

                if (shouldLoad)
                {
                    player.SoundLocation = soundFile;
                    player.Load();
                    player.Play();

                }
            }
            catch (Exception ex)
            {
                string errorMessage = "Error occurred while loading/playing the notification sound";
                TrackingHelper.TrackError(TrackingHelper.RecordType.Both, "Error Occurred", errorMessage, errorMessage, ex);
            }
        }
        #endregion

        //Show form private method.
        private void ShowForm()
        {
            // The state is set to Normal before showing, so tmrUpdater treats the window as
            // visible from now on. Showing also stops the alert flash and sound and restores the
            // normal icon.
            WindowStateManager.CurrentState = WindowStateManager.StateTypes.Normal;
            
            this.Show();
            StackTrace st = new StackTrace(true);

            LogHandler.WriteLog(LogHandler.LogType.Error, "Window show " + st.ToString());

            WindowState = FormWindowState.Normal;

            ViewManager.UpdateLastCheckDate();
            ClearNoteStatus();            
        }

        /// <summary>
        /// Stops both alert timers, shows the static tray icon and resets NextTaskbarIcon, so a
        /// later flash starts from the first alert icon. Dismiss, snooze and ShowForm all end
        /// alerts through this method.
        /// </summary>
        private void ClearNoteStatus()
        {
            tmrAlertFlasher.Enabled = false;
            tmrSoundInterval.Enabled = false;
            notMain.Icon = new System.Drawing.Icon("Images\\Blue_Notify.ico");
            NextTaskbarIcon = TaskbarIconTypes.Normal;
            LogHandler.WriteLog(LogHandler.LogType.Notifications, "Notification icon status", "The notification status icon has returned to normal. It has hit the ClearNoteStatus() method.");
        }

        /// <summary>
        /// Records which balloon is current: Minimize for the first-hide notice, whose click turns
        /// that notice off, and Notify for alerts, whose click opens the window.
        /// </summary>
        public enum BalloonTypes
        {
            Minimize, Notify
        }

        /// <summary>
        /// Which alert icon tmrAlertFlasher loads on its next tick.
        /// </summary>
        public enum TaskbarIconTypes
        {
            Normal, Alert
        }

    }
}
