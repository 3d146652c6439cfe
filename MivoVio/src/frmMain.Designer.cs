using System;
using System.Collections.Generic;
using System.Windows.Forms;
using MivoVio.HelperClasses;
using MivoVio.DataHandlers;


namespace MivoVio
{
    partial class frmMain
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmMain));
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle2 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle3 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle4 = new System.Windows.Forms.DataGridViewCellStyle();
            this.notMain = new System.Windows.Forms.NotifyIcon(this.components);
            this.cxtTray = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.itmOpen = new System.Windows.Forms.ToolStripMenuItem();
            this.itmSeperator3 = new System.Windows.Forms.ToolStripSeparator();
            this.itmManageSettings = new System.Windows.Forms.ToolStripMenuItem();
            this.itmPlaySounds = new System.Windows.Forms.ToolStripMenuItem();
            this.itmSeperator1 = new System.Windows.Forms.ToolStripSeparator();
            this.itmSnoozeAll = new System.Windows.Forms.ToolStripMenuItem();
            this.itmSnooze15 = new System.Windows.Forms.ToolStripMenuItem();
            this.itmSnooze30 = new System.Windows.Forms.ToolStripMenuItem();
            this.itmSnooze1Hour = new System.Windows.Forms.ToolStripMenuItem();
            this.itmSnooze2Hours = new System.Windows.Forms.ToolStripMenuItem();
            this.itmSnooze3Hours = new System.Windows.Forms.ToolStripMenuItem();
            this.itmSnooze4Hours = new System.Windows.Forms.ToolStripMenuItem();
            this.itmSnooze5Hours = new System.Windows.Forms.ToolStripMenuItem();
            this.itmSnooze6Hours = new System.Windows.Forms.ToolStripMenuItem();
            this.itmSnooze12Hours = new System.Windows.Forms.ToolStripMenuItem();
            this.itmSnooze1Day = new System.Windows.Forms.ToolStripMenuItem();
            this.itmSnooze2Days = new System.Windows.Forms.ToolStripMenuItem();
            this.itmSnooze3Days = new System.Windows.Forms.ToolStripMenuItem();
            this.itmDismissAll = new System.Windows.Forms.ToolStripMenuItem();
            this.itmReadToMe = new System.Windows.Forms.ToolStripMenuItem();
            this.itmSeperator2 = new System.Windows.Forms.ToolStripSeparator();
            this.itmHelpTopics = new System.Windows.Forms.ToolStripMenuItem();
            this.itmExit = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuMain = new System.Windows.Forms.MenuStrip();
            this.mnuFile = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuCloseWindow = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuExit = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuManage = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuSettings = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.mnuImportProfiles = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuExportProfiles = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.mnuNewConnectionDD = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuEditConnectionDD = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuDeleteConnectionDD = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuRefreshDD = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuConnectDD = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuDisconnectDD = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuNotification = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuReadToMe = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuDismissAll = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuDismissSelected = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuSnoozeSelected = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuSnooze15 = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuSnooze30 = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuSnooze1Hour = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuSnooze2Hours = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuSnooze3Hours = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuSnooze4Hours = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuSnooze5Hours = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuSnooze6Hours = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuSnooze12Hours = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuSnooze1Day = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuSnooze2Days = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuSnooze3Days = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuShowSnoozedItems = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuHelp = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuHelpTopics = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuAbout = new System.Windows.Forms.ToolStripMenuItem();
            this.btnClose = new System.Windows.Forms.Button();
            this.btnDismiss = new System.Windows.Forms.Button();
            this.btnDismissAll = new System.Windows.Forms.Button();
            this.btnSnooze = new System.Windows.Forms.Button();
            this.cboSnoozeTimeFrame = new System.Windows.Forms.ComboBox();
            this.chkShowSnoozedItems = new System.Windows.Forms.CheckBox();
            this.tvConnections = new System.Windows.Forms.TreeView();
            this.cxtConnections = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.mnuNewConnection = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuEditConnection = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuDeleteConnection = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuRefresh = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuConnect = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuDisconnect = new System.Windows.Forms.ToolStripMenuItem();
            this.panel1 = new System.Windows.Forms.Panel();
            this.gvNotifications = new System.Windows.Forms.DataGridView();
            this.colAllSubject = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colAllDate = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colAllSnoozedUntil = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colCategoryType = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colReminderID = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colDateUTC = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colAllConnectionProfile = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colSnoozedUntilUTC = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colPhonicSubject = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colProfileGUID = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colReminderType = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colUserID = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colBodyText = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.tmrUpdater = new System.Windows.Forms.Timer(this.components);
            this.tmrAlertFlasher = new System.Windows.Forms.Timer(this.components);
            this.tmrSoundInterval = new System.Windows.Forms.Timer(this.components);
            this.tmrAutoConnect = new System.Windows.Forms.Timer(this.components);
            this.panel2 = new System.Windows.Forms.Panel();
            this.webNotification = new System.Windows.Forms.WebBrowser();
            this.tmrAsyncRequestChecker = new System.Windows.Forms.Timer(this.components);
            this.tmrCheckVoiceThread = new System.Windows.Forms.Timer(this.components);
            this.cxtTray.SuspendLayout();
            this.mnuMain.SuspendLayout();
            this.cxtConnections.SuspendLayout();
            this.panel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gvNotifications)).BeginInit();
            this.panel2.SuspendLayout();
            this.SuspendLayout();
            // 
            // notMain
            // 
            this.notMain.BalloonTipIcon = System.Windows.Forms.ToolTipIcon.Info;
            this.notMain.ContextMenuStrip = this.cxtTray;
            this.notMain.Icon = ((System.Drawing.Icon)(resources.GetObject("notMain.Icon")));
            this.notMain.Text = "MivoVio";
            this.notMain.Visible = true;
            this.notMain.BalloonTipClosed += new System.EventHandler(this.notMain_BalloonTipClosed);
            this.notMain.BalloonTipClicked += new System.EventHandler(this.notMain_BalloonTipClicked);
            this.notMain.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.notMain_MouseDoubleClick);
            // 
            // cxtTray
            // 
            this.cxtTray.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.itmOpen,
            this.itmSeperator3,
            this.itmManageSettings,
            this.itmPlaySounds,
            this.itmSeperator1,
            this.itmSnoozeAll,
            this.itmDismissAll,
            this.itmReadToMe,
            this.itmSeperator2,
            this.itmHelpTopics,
            this.itmExit});
            this.cxtTray.Name = "cxtTray";
            this.cxtTray.Size = new System.Drawing.Size(261, 198);
            // 
            // itmOpen
            // 
            this.itmOpen.Name = "itmOpen";
            this.itmOpen.Size = new System.Drawing.Size(260, 22);
            this.itmOpen.Text = "Open MivoVio";
            this.itmOpen.Click += new System.EventHandler(this.itmOpen_Click);
            // 
            // itmSeperator3
            // 
            this.itmSeperator3.Name = "itmSeperator3";
            this.itmSeperator3.Size = new System.Drawing.Size(257, 6);
            // 
            // itmManageSettings
            // 
            this.itmManageSettings.Name = "itmManageSettings";
            this.itmManageSettings.Size = new System.Drawing.Size(260, 22);
            this.itmManageSettings.Text = "Manage Settings";
            this.itmManageSettings.Click += new System.EventHandler(this.itmManageSettings_Click);
            // 
            // itmPlaySounds
            // 
            this.itmPlaySounds.CheckOnClick = true;
            this.itmPlaySounds.Name = "itmPlaySounds";
            this.itmPlaySounds.Size = new System.Drawing.Size(260, 22);
            this.itmPlaySounds.Text = "Enable Notification Sounds";
            this.itmPlaySounds.Click += new System.EventHandler(this.itmPlaySounds_Click);
            // 
            // itmSeperator1
            // 
            this.itmSeperator1.Name = "itmSeperator1";
            this.itmSeperator1.Size = new System.Drawing.Size(257, 6);
            // 
            // itmSnoozeAll
            // 
            this.itmSnoozeAll.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.itmSnooze15,
            this.itmSnooze30,
            this.itmSnooze1Hour,
            this.itmSnooze2Hours,
            this.itmSnooze3Hours,
            this.itmSnooze4Hours,
            this.itmSnooze5Hours,
            this.itmSnooze6Hours,
            this.itmSnooze12Hours,
            this.itmSnooze1Day,
            this.itmSnooze2Days,
            this.itmSnooze3Days});
            this.itmSnoozeAll.Name = "itmSnoozeAll";
            this.itmSnoozeAll.Size = new System.Drawing.Size(260, 22);
            this.itmSnoozeAll.Text = "Snooze All";
            // 
            // itmSnooze15
            // 
            this.itmSnooze15.Name = "itmSnooze15";
            this.itmSnooze15.Size = new System.Drawing.Size(132, 22);
            this.itmSnooze15.Text = "15 Minutes";
            this.itmSnooze15.Click += new System.EventHandler(this.itmSnooze15_Click);
            // 
            // itmSnooze30
            // 
            this.itmSnooze30.Name = "itmSnooze30";
            this.itmSnooze30.Size = new System.Drawing.Size(132, 22);
            this.itmSnooze30.Text = "30 Minutes";
            this.itmSnooze30.Click += new System.EventHandler(this.itmSnooze30_Click);
            // 
            // itmSnooze1Hour
            // 
            this.itmSnooze1Hour.Name = "itmSnooze1Hour";
            this.itmSnooze1Hour.Size = new System.Drawing.Size(132, 22);
            this.itmSnooze1Hour.Text = "1 Hour";
            this.itmSnooze1Hour.Click += new System.EventHandler(this.itmSnooze1Hour_Click);
            // 
            // itmSnooze2Hours
            // 
            this.itmSnooze2Hours.Name = "itmSnooze2Hours";
            this.itmSnooze2Hours.Size = new System.Drawing.Size(132, 22);
            this.itmSnooze2Hours.Text = "2 Hours";
            this.itmSnooze2Hours.Click += new System.EventHandler(this.itmSnooze2Hours_Click);
            // 
            // itmSnooze3Hours
            // 
            this.itmSnooze3Hours.Name = "itmSnooze3Hours";
            this.itmSnooze3Hours.Size = new System.Drawing.Size(132, 22);
            this.itmSnooze3Hours.Text = "3 Hours";
            this.itmSnooze3Hours.Click += new System.EventHandler(this.itmSnooze3Hours_Click);
            // 
            // itmSnooze4Hours
            // 
            this.itmSnooze4Hours.Name = "itmSnooze4Hours";
            this.itmSnooze4Hours.Size = new System.Drawing.Size(132, 22);
            this.itmSnooze4Hours.Text = "4 Hours";
            this.itmSnooze4Hours.Click += new System.EventHandler(this.itmSnooze4Hours_Click);
            // 
            // itmSnooze5Hours
            // 
            this.itmSnooze5Hours.Name = "itmSnooze5Hours";
            this.itmSnooze5Hours.Size = new System.Drawing.Size(132, 22);
            this.itmSnooze5Hours.Text = "5 Hours";
            this.itmSnooze5Hours.Click += new System.EventHandler(this.itmSnooze5Hours_Click);
            // 
            // itmSnooze6Hours
            // 
            this.itmSnooze6Hours.Name = "itmSnooze6Hours";
            this.itmSnooze6Hours.Size = new System.Drawing.Size(132, 22);
            this.itmSnooze6Hours.Text = "6 Hours";
            this.itmSnooze6Hours.Click += new System.EventHandler(this.itmSnooze6Hours_Click);
            // 
            // itmSnooze12Hours
            // 
            this.itmSnooze12Hours.Name = "itmSnooze12Hours";
            this.itmSnooze12Hours.Size = new System.Drawing.Size(132, 22);
            this.itmSnooze12Hours.Text = "12 Hours";
            this.itmSnooze12Hours.Click += new System.EventHandler(this.itmSnooze12Hours_Click);
            // 
            // itmSnooze1Day
            // 
            this.itmSnooze1Day.Name = "itmSnooze1Day";
            this.itmSnooze1Day.Size = new System.Drawing.Size(132, 22);
            this.itmSnooze1Day.Text = "1 Day";
            this.itmSnooze1Day.Click += new System.EventHandler(this.itmSnooze1Day_Click);
            // 
            // itmSnooze2Days
            // 
            this.itmSnooze2Days.Name = "itmSnooze2Days";
            this.itmSnooze2Days.Size = new System.Drawing.Size(132, 22);
            this.itmSnooze2Days.Text = "2 Days";
            this.itmSnooze2Days.Click += new System.EventHandler(this.itmSnooze2Days_Click);
            // 
            // itmSnooze3Days
            // 
            this.itmSnooze3Days.Name = "itmSnooze3Days";
            this.itmSnooze3Days.Size = new System.Drawing.Size(132, 22);
            this.itmSnooze3Days.Text = "3 Days";
            this.itmSnooze3Days.Click += new System.EventHandler(this.itmSnooze3Days_Click);
            // 
            // itmDismissAll
            // 
            this.itmDismissAll.Name = "itmDismissAll";
            this.itmDismissAll.Size = new System.Drawing.Size(260, 22);
            this.itmDismissAll.Text = "Dismiss All";
            this.itmDismissAll.Click += new System.EventHandler(this.itmDismissAll_Click);
            // 
            // itmReadToMe
            // 
            this.itmReadToMe.Name = "itmReadToMe";
            this.itmReadToMe.Size = new System.Drawing.Size(260, 22);
            this.itmReadToMe.Text = "Read Out Loud Active Notifications";
            this.itmReadToMe.Click += new System.EventHandler(this.itmReadToMe_Click);
            // 
            // itmSeperator2
            // 
            this.itmSeperator2.Name = "itmSeperator2";
            this.itmSeperator2.Size = new System.Drawing.Size(257, 6);
            // 
            // itmHelpTopics
            // 
            this.itmHelpTopics.Name = "itmHelpTopics";
            this.itmHelpTopics.Size = new System.Drawing.Size(260, 22);
            this.itmHelpTopics.Text = "Help Topics";
            this.itmHelpTopics.Click += new System.EventHandler(this.itmHelpTopics_Click);
            // 
            // itmExit
            // 
            this.itmExit.Name = "itmExit";
            this.itmExit.Size = new System.Drawing.Size(260, 22);
            this.itmExit.Text = "Exit";
            this.itmExit.Click += new System.EventHandler(this.itmExit_Click);
            // 
            // mnuMain
            // 
            this.mnuMain.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mnuFile,
            this.mnuManage,
            this.mnuNotification,
            this.mnuHelp});
            this.mnuMain.Location = new System.Drawing.Point(0, 0);
            this.mnuMain.Name = "mnuMain";
            this.mnuMain.Size = new System.Drawing.Size(890, 24);
            this.mnuMain.TabIndex = 2;
            this.mnuMain.Text = "Main";
            // 
            // mnuFile
            // 
            this.mnuFile.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mnuCloseWindow,
            this.mnuExit});
            this.mnuFile.Name = "mnuFile";
            this.mnuFile.Size = new System.Drawing.Size(37, 20);
            this.mnuFile.Text = "File";
            // 
            // mnuCloseWindow
            // 
            this.mnuCloseWindow.Name = "mnuCloseWindow";
            this.mnuCloseWindow.Size = new System.Drawing.Size(163, 22);
            this.mnuCloseWindow.Text = "Minimize to Tray";
            this.mnuCloseWindow.Click += new System.EventHandler(this.mnuCloseWindow_Click);
            // 
            // mnuExit
            // 
            this.mnuExit.Name = "mnuExit";
            this.mnuExit.Size = new System.Drawing.Size(163, 22);
            this.mnuExit.Text = "Exit";
            this.mnuExit.Click += new System.EventHandler(this.mnuExit_Click);
            // 
            // mnuManage
            // 
            this.mnuManage.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mnuSettings,
            this.toolStripSeparator2,
            this.mnuImportProfiles,
            this.mnuExportProfiles,
            this.toolStripSeparator1,
            this.mnuNewConnectionDD,
            this.mnuEditConnectionDD,
            this.mnuDeleteConnectionDD,
            this.mnuRefreshDD,
            this.mnuConnectDD,
            this.mnuDisconnectDD});
            this.mnuManage.Name = "mnuManage";
            this.mnuManage.Size = new System.Drawing.Size(62, 20);
            this.mnuManage.Text = "Manage";
            // 
            // mnuSettings
            // 
            this.mnuSettings.Name = "mnuSettings";
            this.mnuSettings.Size = new System.Drawing.Size(188, 22);
            this.mnuSettings.Text = "Settings";
            this.mnuSettings.Click += new System.EventHandler(this.mnuSettings_Click);
            // 
            // toolStripSeparator2
            // 
            this.toolStripSeparator2.Name = "toolStripSeparator2";
            this.toolStripSeparator2.Size = new System.Drawing.Size(185, 6);
            // 
            // mnuImportProfiles
            // 
            this.mnuImportProfiles.Name = "mnuImportProfiles";
            this.mnuImportProfiles.Size = new System.Drawing.Size(188, 22);
            this.mnuImportProfiles.Text = "Import Connection(s)";
            this.mnuImportProfiles.Click += new System.EventHandler(this.mnuImportProfiles_Click);
            // 
            // mnuExportProfiles
            // 
            this.mnuExportProfiles.Name = "mnuExportProfiles";
            this.mnuExportProfiles.Size = new System.Drawing.Size(188, 22);
            this.mnuExportProfiles.Text = "Export Connection(s)";
            this.mnuExportProfiles.Click += new System.EventHandler(this.mnuExportProfiles_Click);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(185, 6);
            // 
            // mnuNewConnectionDD
            // 
            this.mnuNewConnectionDD.Name = "mnuNewConnectionDD";
            this.mnuNewConnectionDD.Size = new System.Drawing.Size(188, 22);
            this.mnuNewConnectionDD.Text = "New Connection";
            this.mnuNewConnectionDD.Click += new System.EventHandler(this.mnuNewConnectionDD_Click);
            // 
            // mnuEditConnectionDD
            // 
            this.mnuEditConnectionDD.Enabled = false;
            this.mnuEditConnectionDD.Name = "mnuEditConnectionDD";
            this.mnuEditConnectionDD.Size = new System.Drawing.Size(188, 22);
            this.mnuEditConnectionDD.Text = "Edit Connection";
            this.mnuEditConnectionDD.Click += new System.EventHandler(this.mnuEditConnectionDD_Click);
            // 
            // mnuDeleteConnectionDD
            // 
            this.mnuDeleteConnectionDD.Enabled = false;
            this.mnuDeleteConnectionDD.Name = "mnuDeleteConnectionDD";
            this.mnuDeleteConnectionDD.Size = new System.Drawing.Size(188, 22);
            this.mnuDeleteConnectionDD.Text = "Delete Connection";
            this.mnuDeleteConnectionDD.Click += new System.EventHandler(this.mnuDeleteConnectionDD_Click);
            // 
            // mnuRefreshDD
            // 
            this.mnuRefreshDD.Name = "mnuRefreshDD";
            this.mnuRefreshDD.Size = new System.Drawing.Size(188, 22);
            this.mnuRefreshDD.Text = "Refresh";
            this.mnuRefreshDD.Click += new System.EventHandler(this.mnuRefreshDD_Click);
            // 
            // mnuConnectDD
            // 
            this.mnuConnectDD.Name = "mnuConnectDD";
            this.mnuConnectDD.Size = new System.Drawing.Size(188, 22);
            this.mnuConnectDD.Text = "Start Connection(s)";
            this.mnuConnectDD.Click += new System.EventHandler(this.mnuConnectDD_Click);
            // 
            // mnuDisconnectDD
            // 
            this.mnuDisconnectDD.Name = "mnuDisconnectDD";
            this.mnuDisconnectDD.Size = new System.Drawing.Size(188, 22);
            this.mnuDisconnectDD.Text = "Stop Connection(s)";
            this.mnuDisconnectDD.Click += new System.EventHandler(this.mnuDisconnectDD_Click);
            // 
            // mnuNotification
            // 
            this.mnuNotification.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mnuReadToMe,
            this.mnuDismissAll,
            this.mnuDismissSelected,
            this.mnuSnoozeSelected,
            this.mnuShowSnoozedItems});
            this.mnuNotification.Name = "mnuNotification";
            this.mnuNotification.Size = new System.Drawing.Size(82, 20);
            this.mnuNotification.Text = "Notification";
            // 
            // mnuReadToMe
            // 
            this.mnuReadToMe.Name = "mnuReadToMe";
            this.mnuReadToMe.Size = new System.Drawing.Size(260, 22);
            this.mnuReadToMe.Text = "Read Out Loud Active Notifications";
            this.mnuReadToMe.Click += new System.EventHandler(this.mnuReadToMe_Click);
            // 
            // mnuDismissAll
            // 
            this.mnuDismissAll.Name = "mnuDismissAll";
            this.mnuDismissAll.Size = new System.Drawing.Size(260, 22);
            this.mnuDismissAll.Text = "Dismiss All";
            this.mnuDismissAll.Click += new System.EventHandler(this.mnuDismissAll_Click);
            // 
            // mnuDismissSelected
            // 
            this.mnuDismissSelected.Name = "mnuDismissSelected";
            this.mnuDismissSelected.Size = new System.Drawing.Size(260, 22);
            this.mnuDismissSelected.Text = "Dismiss Selected";
            this.mnuDismissSelected.Click += new System.EventHandler(this.mnuDismissSelected_Click);
            // 
            // mnuSnoozeSelected
            // 
            this.mnuSnoozeSelected.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mnuSnooze15,
            this.mnuSnooze30,
            this.mnuSnooze1Hour,
            this.mnuSnooze2Hours,
            this.mnuSnooze3Hours,
            this.mnuSnooze4Hours,
            this.mnuSnooze5Hours,
            this.mnuSnooze6Hours,
            this.mnuSnooze12Hours,
            this.mnuSnooze1Day,
            this.mnuSnooze2Days,
            this.mnuSnooze3Days});
            this.mnuSnoozeSelected.Name = "mnuSnoozeSelected";
            this.mnuSnoozeSelected.Size = new System.Drawing.Size(260, 22);
            this.mnuSnoozeSelected.Text = "Snooze Selected";
            // 
            // mnuSnooze15
            // 
            this.mnuSnooze15.Name = "mnuSnooze15";
            this.mnuSnooze15.Size = new System.Drawing.Size(132, 22);
            this.mnuSnooze15.Text = "15 Minutes";
            this.mnuSnooze15.Click += new System.EventHandler(this.mnuSnooze15_Click);
            // 
            // mnuSnooze30
            // 
            this.mnuSnooze30.Name = "mnuSnooze30";
            this.mnuSnooze30.Size = new System.Drawing.Size(132, 22);
            this.mnuSnooze30.Text = "30 Minutes";
            this.mnuSnooze30.Click += new System.EventHandler(this.mnuSnooze30_Click);
            // 
            // mnuSnooze1Hour
            // 
            this.mnuSnooze1Hour.Name = "mnuSnooze1Hour";
            this.mnuSnooze1Hour.Size = new System.Drawing.Size(132, 22);
            this.mnuSnooze1Hour.Text = "1 Hour";
            this.mnuSnooze1Hour.Click += new System.EventHandler(this.mnuSnooze1Hour_Click);
            // 
            // mnuSnooze2Hours
            // 
            this.mnuSnooze2Hours.Name = "mnuSnooze2Hours";
            this.mnuSnooze2Hours.Size = new System.Drawing.Size(132, 22);
            this.mnuSnooze2Hours.Text = "2 Hours";
            this.mnuSnooze2Hours.Click += new System.EventHandler(this.mnuSnooze2Hours_Click);
            // 
            // mnuSnooze3Hours
            // 
            this.mnuSnooze3Hours.Name = "mnuSnooze3Hours";
            this.mnuSnooze3Hours.Size = new System.Drawing.Size(132, 22);
            this.mnuSnooze3Hours.Text = "3 Hours";
            this.mnuSnooze3Hours.Click += new System.EventHandler(this.mnuSnooze3Hours_Click);
            // 
            // mnuSnooze4Hours
            // 
            this.mnuSnooze4Hours.Name = "mnuSnooze4Hours";
            this.mnuSnooze4Hours.Size = new System.Drawing.Size(132, 22);
            this.mnuSnooze4Hours.Text = "4 Hours";
            this.mnuSnooze4Hours.Click += new System.EventHandler(this.mnuSnooze4Hours_Click);
            // 
            // mnuSnooze5Hours
            // 
            this.mnuSnooze5Hours.Name = "mnuSnooze5Hours";
            this.mnuSnooze5Hours.Size = new System.Drawing.Size(132, 22);
            this.mnuSnooze5Hours.Text = "5 Hours";
            this.mnuSnooze5Hours.Click += new System.EventHandler(this.mnuSnooze5Hours_Click);
            // 
            // mnuSnooze6Hours
            // 
            this.mnuSnooze6Hours.Name = "mnuSnooze6Hours";
            this.mnuSnooze6Hours.Size = new System.Drawing.Size(132, 22);
            this.mnuSnooze6Hours.Text = "6 Hours";
            this.mnuSnooze6Hours.Click += new System.EventHandler(this.mnuSnooze6Hours_Click);
            // 
            // mnuSnooze12Hours
            // 
            this.mnuSnooze12Hours.Name = "mnuSnooze12Hours";
            this.mnuSnooze12Hours.Size = new System.Drawing.Size(132, 22);
            this.mnuSnooze12Hours.Text = "12 Hours";
            this.mnuSnooze12Hours.Click += new System.EventHandler(this.mnuSnooze12Hours_Click);
            // 
            // mnuSnooze1Day
            // 
            this.mnuSnooze1Day.Name = "mnuSnooze1Day";
            this.mnuSnooze1Day.Size = new System.Drawing.Size(132, 22);
            this.mnuSnooze1Day.Text = "1 Day";
            this.mnuSnooze1Day.Click += new System.EventHandler(this.mnuSnooze1Day_Click);
            // 
            // mnuSnooze2Days
            // 
            this.mnuSnooze2Days.Name = "mnuSnooze2Days";
            this.mnuSnooze2Days.Size = new System.Drawing.Size(132, 22);
            this.mnuSnooze2Days.Text = "2 Days";
            this.mnuSnooze2Days.Click += new System.EventHandler(this.mnuSnooze2Days_Click);
            // 
            // mnuSnooze3Days
            // 
            this.mnuSnooze3Days.Name = "mnuSnooze3Days";
            this.mnuSnooze3Days.Size = new System.Drawing.Size(132, 22);
            this.mnuSnooze3Days.Text = "3 Days";
            this.mnuSnooze3Days.Click += new System.EventHandler(this.mnuSnooze3Days_Click);
            // 
            // mnuShowSnoozedItems
            // 
            this.mnuShowSnoozedItems.CheckOnClick = true;
            this.mnuShowSnoozedItems.Name = "mnuShowSnoozedItems";
            this.mnuShowSnoozedItems.Size = new System.Drawing.Size(260, 22);
            this.mnuShowSnoozedItems.Text = "Show Snoozed Items";
            this.mnuShowSnoozedItems.CheckedChanged += new System.EventHandler(this.mnuShowSnoozedItems_CheckedChanged);
            this.mnuShowSnoozedItems.Click += new System.EventHandler(this.mnuShowSnoozedItems_Click);
            // 
            // mnuHelp
            // 
            this.mnuHelp.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mnuHelpTopics,
            this.mnuAbout});
            this.mnuHelp.Name = "mnuHelp";
            this.mnuHelp.Size = new System.Drawing.Size(44, 20);
            this.mnuHelp.Text = "Help";
            // 
            // mnuHelpTopics
            // 
            this.mnuHelpTopics.Name = "mnuHelpTopics";
            this.mnuHelpTopics.Size = new System.Drawing.Size(137, 22);
            this.mnuHelpTopics.Text = "Help Topics";
            this.mnuHelpTopics.Click += new System.EventHandler(this.mnuHelpTopics_Click);
            // 
            // mnuAbout
            // 
            this.mnuAbout.Name = "mnuAbout";
            this.mnuAbout.Size = new System.Drawing.Size(137, 22);
            this.mnuAbout.Text = "About";
            this.mnuAbout.Click += new System.EventHandler(this.mnuAbout_Click);
            // 
            // btnClose
            // 
            this.btnClose.Location = new System.Drawing.Point(779, 419);
            this.btnClose.Name = "btnClose";
            this.btnClose.Size = new System.Drawing.Size(99, 23);
            this.btnClose.TabIndex = 4;
            this.btnClose.Text = "Minimize to Tray";
            this.btnClose.UseVisualStyleBackColor = true;
            this.btnClose.Click += new System.EventHandler(this.btnClose_Click);
            // 
            // btnDismiss
            // 
            this.btnDismiss.Location = new System.Drawing.Point(698, 419);
            this.btnDismiss.Name = "btnDismiss";
            this.btnDismiss.Size = new System.Drawing.Size(75, 23);
            this.btnDismiss.TabIndex = 5;
            this.btnDismiss.Text = "Dismiss";
            this.btnDismiss.UseVisualStyleBackColor = true;
            this.btnDismiss.Click += new System.EventHandler(this.btnDismiss_Click);
            // 
            // btnDismissAll
            // 
            this.btnDismissAll.Location = new System.Drawing.Point(617, 419);
            this.btnDismissAll.Name = "btnDismissAll";
            this.btnDismissAll.Size = new System.Drawing.Size(75, 23);
            this.btnDismissAll.TabIndex = 6;
            this.btnDismissAll.Text = "Dismiss All";
            this.btnDismissAll.UseVisualStyleBackColor = true;
            this.btnDismissAll.Click += new System.EventHandler(this.btnDismissAll_Click);
            // 
            // btnSnooze
            // 
            this.btnSnooze.Location = new System.Drawing.Point(204, 419);
            this.btnSnooze.Name = "btnSnooze";
            this.btnSnooze.Size = new System.Drawing.Size(75, 23);
            this.btnSnooze.TabIndex = 7;
            this.btnSnooze.Text = "Snooze";
            this.btnSnooze.UseVisualStyleBackColor = true;
            this.btnSnooze.Click += new System.EventHandler(this.btnSnooze_Click);
            // 
            // cboSnoozeTimeFrame
            // 
            this.cboSnoozeTimeFrame.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboSnoozeTimeFrame.FormattingEnabled = true;
            this.cboSnoozeTimeFrame.Items.AddRange(new object[] {
            "15 Minutes",
            "30 Minutes",
            "1 Hour",
            "2 Hours",
            "3 Hours",
            "4 Hours",
            "5 Hours",
            "6 Hours",
            "12 Hours",
            "1 Day",
            "2 Days",
            "3 Days"});
            this.cboSnoozeTimeFrame.Location = new System.Drawing.Point(285, 420);
            this.cboSnoozeTimeFrame.Name = "cboSnoozeTimeFrame";
            this.cboSnoozeTimeFrame.Size = new System.Drawing.Size(121, 21);
            this.cboSnoozeTimeFrame.TabIndex = 8;
            // 
            // chkShowSnoozedItems
            // 
            this.chkShowSnoozedItems.AutoSize = true;
            this.chkShowSnoozedItems.Location = new System.Drawing.Point(412, 423);
            this.chkShowSnoozedItems.Name = "chkShowSnoozedItems";
            this.chkShowSnoozedItems.Size = new System.Drawing.Size(126, 17);
            this.chkShowSnoozedItems.TabIndex = 9;
            this.chkShowSnoozedItems.Text = "Show Snoozed Items";
            this.chkShowSnoozedItems.UseVisualStyleBackColor = true;
            this.chkShowSnoozedItems.CheckedChanged += new System.EventHandler(this.chkShowSnoozedItems_CheckedChanged);
            // 
            // tvConnections
            // 
            this.tvConnections.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.tvConnections.ContextMenuStrip = this.cxtConnections;
            this.tvConnections.Location = new System.Drawing.Point(12, 27);
            this.tvConnections.Name = "tvConnections";
            this.tvConnections.Size = new System.Drawing.Size(186, 415);
            this.tvConnections.TabIndex = 10;
            this.tvConnections.NodeMouseDoubleClick += new System.Windows.Forms.TreeNodeMouseClickEventHandler(this.tvConnections_NodeMouseDoubleClick);
            this.tvConnections.KeyUp += new System.Windows.Forms.KeyEventHandler(this.tvConnections_KeyUp);
            this.tvConnections.NodeMouseClick += new System.Windows.Forms.TreeNodeMouseClickEventHandler(this.tvConnections_NodeMouseClick);
            this.tvConnections.KeyDown += new System.Windows.Forms.KeyEventHandler(this.tvConnections_KeyDown);
            // 
            // cxtConnections
            // 
            this.cxtConnections.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mnuNewConnection,
            this.mnuEditConnection,
            this.mnuDeleteConnection,
            this.mnuRefresh,
            this.mnuConnect,
            this.mnuDisconnect});
            this.cxtConnections.Name = "cxtConnections";
            this.cxtConnections.Size = new System.Drawing.Size(177, 136);
            // 
            // mnuNewConnection
            // 
            this.mnuNewConnection.Name = "mnuNewConnection";
            this.mnuNewConnection.Size = new System.Drawing.Size(176, 22);
            this.mnuNewConnection.Text = "New Connection";
            this.mnuNewConnection.Click += new System.EventHandler(this.mnuNewConnection_Click);
            // 
            // mnuEditConnection
            // 
            this.mnuEditConnection.Enabled = false;
            this.mnuEditConnection.Name = "mnuEditConnection";
            this.mnuEditConnection.Size = new System.Drawing.Size(176, 22);
            this.mnuEditConnection.Text = "Edit Connection";
            this.mnuEditConnection.Click += new System.EventHandler(this.mnuEditConnection_Click);
            // 
            // mnuDeleteConnection
            // 
            this.mnuDeleteConnection.Enabled = false;
            this.mnuDeleteConnection.Name = "mnuDeleteConnection";
            this.mnuDeleteConnection.Size = new System.Drawing.Size(176, 22);
            this.mnuDeleteConnection.Text = "Delete Connection";
            this.mnuDeleteConnection.Click += new System.EventHandler(this.mnuDeleteConnection_Click);
            // 
            // mnuRefresh
            // 
            this.mnuRefresh.Name = "mnuRefresh";
            this.mnuRefresh.Size = new System.Drawing.Size(176, 22);
            this.mnuRefresh.Text = "Refresh";
            this.mnuRefresh.Click += new System.EventHandler(this.mnuRefresh_Click);
            // 
            // mnuConnect
            // 
            this.mnuConnect.Name = "mnuConnect";
            this.mnuConnect.Size = new System.Drawing.Size(176, 22);
            this.mnuConnect.Text = "Start Connection(s)";
            this.mnuConnect.Click += new System.EventHandler(this.mnuConnect_Click);
            // 
            // mnuDisconnect
            // 
            this.mnuDisconnect.Name = "mnuDisconnect";
            this.mnuDisconnect.Size = new System.Drawing.Size(176, 22);
            this.mnuDisconnect.Text = "Stop Connection(s)";
            this.mnuDisconnect.Click += new System.EventHandler(this.mnuDisconnect_Click);
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.gvNotifications);
            this.panel1.Location = new System.Drawing.Point(204, 27);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(674, 237);
            this.panel1.TabIndex = 14;
            // 
            // gvNotifications
            // 
            this.gvNotifications.AllowUserToAddRows = false;
            this.gvNotifications.AllowUserToDeleteRows = false;
            this.gvNotifications.AllowUserToResizeRows = false;
            dataGridViewCellStyle1.BackColor = System.Drawing.SystemColors.Window;
            dataGridViewCellStyle1.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(51)))), ((int)(((byte)(51)))), ((int)(((byte)(51)))));
            this.gvNotifications.AlternatingRowsDefaultCellStyle = dataGridViewCellStyle1;
            this.gvNotifications.AutoSizeRowsMode = System.Windows.Forms.DataGridViewAutoSizeRowsMode.AllCells;
            this.gvNotifications.BackgroundColor = System.Drawing.SystemColors.Window;
            this.gvNotifications.CellBorderStyle = System.Windows.Forms.DataGridViewCellBorderStyle.None;
            this.gvNotifications.ClipboardCopyMode = System.Windows.Forms.DataGridViewClipboardCopyMode.Disable;
            this.gvNotifications.ColumnHeadersBorderStyle = System.Windows.Forms.DataGridViewHeaderBorderStyle.Single;
            dataGridViewCellStyle2.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle2.BackColor = System.Drawing.SystemColors.Menu;
            dataGridViewCellStyle2.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle2.ForeColor = System.Drawing.SystemColors.ActiveCaption;
            dataGridViewCellStyle2.Padding = new System.Windows.Forms.Padding(4, 8, 4, 8);
            dataGridViewCellStyle2.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle2.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle2.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.gvNotifications.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle2;
            this.gvNotifications.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.gvNotifications.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.colAllSubject,
            this.colAllDate,
            this.colAllSnoozedUntil,
            this.colCategoryType,
            this.colReminderID,
            this.colDateUTC,
            this.colAllConnectionProfile,
            this.colSnoozedUntilUTC,
            this.colPhonicSubject,
            this.colProfileGUID,
            this.colReminderType,
            this.colUserID,
            this.colBodyText});
            dataGridViewCellStyle4.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle4.BackColor = System.Drawing.SystemColors.Menu;
            dataGridViewCellStyle4.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle4.ForeColor = System.Drawing.SystemColors.InactiveCaptionText;
            dataGridViewCellStyle4.Padding = new System.Windows.Forms.Padding(4, 1, 4, 0);
            dataGridViewCellStyle4.SelectionBackColor = System.Drawing.SystemColors.GradientActiveCaption;
            dataGridViewCellStyle4.SelectionForeColor = System.Drawing.SystemColors.InactiveCaptionText;
            dataGridViewCellStyle4.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
            this.gvNotifications.DefaultCellStyle = dataGridViewCellStyle4;
            this.gvNotifications.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gvNotifications.GridColor = System.Drawing.Color.FromArgb(((int)(((byte)(226)))), ((int)(((byte)(226)))), ((int)(((byte)(226)))));
            this.gvNotifications.Location = new System.Drawing.Point(0, 0);
            this.gvNotifications.Name = "gvNotifications";
            this.gvNotifications.RowHeadersBorderStyle = System.Windows.Forms.DataGridViewHeaderBorderStyle.Single;
            dataGridViewCellStyle3.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle3.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle3.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle3.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle3.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle3.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle3.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.gvNotifications.RowHeadersDefaultCellStyle = dataGridViewCellStyle3;
            this.gvNotifications.RowTemplate.Resizable = System.Windows.Forms.DataGridViewTriState.True;
            this.gvNotifications.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.gvNotifications.Size = new System.Drawing.Size(674, 237);
            this.gvNotifications.TabIndex = 18;
            this.gvNotifications.MouseClick += new System.Windows.Forms.MouseEventHandler(this.gvNotifications_MouseClick);
            this.gvNotifications.KeyDown += new System.Windows.Forms.KeyEventHandler(this.gvNotifications_KeyDown);
            this.gvNotifications.KeyUp += new System.Windows.Forms.KeyEventHandler(this.gvNotifications_KeyUp);
            // 
            // colAllSubject
            // 
            this.colAllSubject.DataPropertyName = "Subject";
            this.colAllSubject.FillWeight = 20F;
            this.colAllSubject.HeaderText = "Subject";
            this.colAllSubject.Name = "colAllSubject";
            this.colAllSubject.ReadOnly = true;
            this.colAllSubject.Width = 190;
            // 
            // colAllDate
            // 
            this.colAllDate.DataPropertyName = "TimeOccurredDT";
            this.colAllDate.FillWeight = 80F;
            this.colAllDate.HeaderText = "Date";
            this.colAllDate.Name = "colAllDate";
            this.colAllDate.ReadOnly = true;
            this.colAllDate.Width = 95;
            // 
            // colAllSnoozedUntil
            // 
            this.colAllSnoozedUntil.DataPropertyName = "SnoozeTimeDT";
            this.colAllSnoozedUntil.HeaderText = "Snoozed Until";
            this.colAllSnoozedUntil.Name = "colAllSnoozedUntil";
            this.colAllSnoozedUntil.Width = 115;
            // 
            // colCategoryType
            // 
            this.colCategoryType.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.colCategoryType.DataPropertyName = "CategoryType";
            this.colCategoryType.HeaderText = "Type";
            this.colCategoryType.Name = "colCategoryType";
            this.colCategoryType.ReadOnly = true;
            // 
            // colReminderID
            // 
            this.colReminderID.DataPropertyName = "ReminderID";
            this.colReminderID.HeaderText = "Reminder ID";
            this.colReminderID.Name = "colReminderID";
            this.colReminderID.Visible = false;
            // 
            // colDateUTC
            // 
            this.colDateUTC.DataPropertyName = "TimeOccurredUTC";
            this.colDateUTC.HeaderText = "Date UTC";
            this.colDateUTC.Name = "colDateUTC";
            this.colDateUTC.Visible = false;
            // 
            // colAllConnectionProfile
            // 
            this.colAllConnectionProfile.DataPropertyName = "OwnerProfileName";
            this.colAllConnectionProfile.HeaderText = "Connection Profile";
            this.colAllConnectionProfile.Name = "colAllConnectionProfile";
            this.colAllConnectionProfile.Width = 145;
            // 
            // colSnoozedUntilUTC
            // 
            this.colSnoozedUntilUTC.DataPropertyName = "SnoozeTimeUTC";
            this.colSnoozedUntilUTC.HeaderText = "Snoozed Until UTC";
            this.colSnoozedUntilUTC.Name = "colSnoozedUntilUTC";
            this.colSnoozedUntilUTC.Visible = false;
            // 
            // colPhonicSubject
            // 
            this.colPhonicSubject.DataPropertyName = "PhonicSubject";
            this.colPhonicSubject.HeaderText = "Phonic Subject";
            this.colPhonicSubject.Name = "colPhonicSubject";
            this.colPhonicSubject.Visible = false;
            // 
            // colProfileGUID
            // 
            this.colProfileGUID.DataPropertyName = "ProfileGUID";
            this.colProfileGUID.HeaderText = "Profile GUID";
            this.colProfileGUID.Name = "colProfileGUID";
            this.colProfileGUID.Visible = false;
            // 
            // colReminderType
            // 
            this.colReminderType.DataPropertyName = "ReminderType";
            this.colReminderType.HeaderText = "Reminder Type";
            this.colReminderType.Name = "colReminderType";
            this.colReminderType.Visible = false;
            // 
            // colUserID
            // 
            this.colUserID.DataPropertyName = "UserID";
            this.colUserID.HeaderText = "User ID";
            this.colUserID.Name = "colUserID";
            this.colUserID.Visible = false;
            // 
            // colBodyText
            // 
            this.colBodyText.DataPropertyName = "BodyText";
            this.colBodyText.HeaderText = "Body Text";
            this.colBodyText.Name = "colBodyText";
            this.colBodyText.Visible = false;
            // 
            // tmrUpdater
            // 
            this.tmrUpdater.Enabled = true;
            this.tmrUpdater.Interval = 20000;
            this.tmrUpdater.Tick += new System.EventHandler(this.tmrUpdater_Tick);
            // 
            // tmrAlertFlasher
            // 
            this.tmrAlertFlasher.Interval = 700;
            this.tmrAlertFlasher.Tick += new System.EventHandler(this.tmrAlertFlasher_Tick);
            // 
            // tmrSoundInterval
            // 
            this.tmrSoundInterval.Interval = 1000;
            this.tmrSoundInterval.Tick += new System.EventHandler(this.tmrSoundInterval_Tick);
            // 
            // tmrAutoConnect
            // 
            this.tmrAutoConnect.Enabled = true;
            this.tmrAutoConnect.Interval = 5000;
            this.tmrAutoConnect.Tick += new System.EventHandler(this.tmrAutoConnect_Tick);
            // 
            // panel2
            // 
            this.panel2.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panel2.Controls.Add(this.webNotification);
            this.panel2.Location = new System.Drawing.Point(205, 270);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(673, 143);
            this.panel2.TabIndex = 18;
            // 
            // webNotification
            // 
            this.webNotification.Dock = System.Windows.Forms.DockStyle.Fill;
            this.webNotification.Location = new System.Drawing.Point(0, 0);
            this.webNotification.MinimumSize = new System.Drawing.Size(20, 20);
            this.webNotification.Name = "webNotification";
            this.webNotification.Size = new System.Drawing.Size(671, 141);
            this.webNotification.TabIndex = 0;
            // 
            // tmrAsyncRequestChecker
            // 
            this.tmrAsyncRequestChecker.Tick += new System.EventHandler(this.tmrAsyncRequestChecker_Tick);
            // 
            // tmrCheckVoiceThread
            // 
            this.tmrCheckVoiceThread.Enabled = true;
            this.tmrCheckVoiceThread.Interval = 1000;
            this.tmrCheckVoiceThread.Tick += new System.EventHandler(this.tmrCheckVoiceThread_Tick);
            // 
            // frmMain
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(890, 453);
            this.Controls.Add(this.panel2);
            this.Controls.Add(this.mnuMain);
            this.Controls.Add(this.tvConnections);
            this.Controls.Add(this.btnDismiss);
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.btnDismissAll);
            this.Controls.Add(this.chkShowSnoozedItems);
            this.Controls.Add(this.btnSnooze);
            this.Controls.Add(this.cboSnoozeTimeFrame);
            this.Controls.Add(this.btnClose);
            this.DoubleBuffered = true;
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.HelpButton = true;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MainMenuStrip = this.mnuMain;
            this.MaximizeBox = false;
            this.Name = "frmMain";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = " MivoVio";
            this.Load += new System.EventHandler(this.frmMain_Load);
            this.Shown += new System.EventHandler(this.frmMain_Shown);
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.frmMain_FormClosing);
            this.Resize += new System.EventHandler(this.frmMain_Resize);
            this.HelpRequested += new System.Windows.Forms.HelpEventHandler(this.frmMain_HelpRequested);
            this.cxtTray.ResumeLayout(false);
            this.mnuMain.ResumeLayout(false);
            this.mnuMain.PerformLayout();
            this.cxtConnections.ResumeLayout(false);
            this.panel1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.gvNotifications)).EndInit();
            this.panel2.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion

        private NotifyIcon notMain;
        private ContextMenuStrip cxtTray;
        private ToolStripMenuItem itmOpen;
        private ToolStripSeparator itmSeperator1;
        private ToolStripMenuItem itmExit;
        private MenuStrip mnuMain;
        private ToolStripMenuItem mnuFile;
        private ToolStripMenuItem mnuExit;
        private ToolStripMenuItem mnuNotification;
        private ToolStripMenuItem mnuDismissAll;
        private ToolStripMenuItem mnuDismissSelected;
        private ToolStripMenuItem mnuSnoozeSelected;
        private ToolStripMenuItem mnuSnooze15;
        private ToolStripMenuItem mnuSnooze30;
        private ToolStripMenuItem mnuSnooze1Hour;
        private ToolStripMenuItem mnuSnooze2Hours;
        private ToolStripMenuItem mnuSnooze3Hours;
        private ToolStripMenuItem mnuSnooze4Hours;
        private ToolStripMenuItem mnuSnooze5Hours;
        private ToolStripMenuItem mnuSnooze6Hours;
        private ToolStripMenuItem mnuSnooze12Hours;
        private ToolStripMenuItem mnuSnooze1Day;
        private ToolStripMenuItem mnuSnooze2Days;
        private ToolStripMenuItem mnuSnooze3Days;
        private ToolStripMenuItem mnuShowSnoozedItems;
        private ToolStripMenuItem mnuHelp;
        private ToolStripMenuItem mnuAbout;
        private Button btnClose;
        private Button btnDismiss;
        private Button btnDismissAll;
        private Button btnSnooze;
        private ComboBox cboSnoozeTimeFrame;
        private CheckBox chkShowSnoozedItems;
        private TreeView tvConnections;
        private Panel panel1;
        private ToolStripMenuItem mnuManage;
        private ToolStripMenuItem mnuCloseWindow;
        private Timer tmrUpdater;
        private ContextMenuStrip cxtConnections;
        private ToolStripMenuItem mnuConnect;
        private ToolStripMenuItem mnuDisconnect;
        private ToolStripMenuItem mnuNewConnection;
        private ToolStripMenuItem mnuEditConnection;
        private ToolStripMenuItem mnuDeleteConnection;
        private ToolStripMenuItem mnuRefresh;
        public List<int> CurrentReminderIndices = new List<int>();
        public string RemindersKey = "";
        public BalloonTypes BalloonTypeAction = BalloonTypes.Notify;
        private ToolStripMenuItem itmPlaySounds;
        private ToolStripMenuItem mnuSettings;
        private ToolStripMenuItem itmManageSettings;
        private ToolStripMenuItem mnuImportProfiles;
        private ToolStripMenuItem mnuExportProfiles;
        private ToolStripSeparator itmSeperator3;
        private ToolStripMenuItem itmSnoozeAll;
        private ToolStripMenuItem itmDismissAll;
        private ToolStripSeparator itmSeperator2;
        private ToolStripMenuItem itmSnooze15;
        private ToolStripMenuItem itmSnooze30;
        private ToolStripMenuItem itmSnooze1Hour;
        private ToolStripMenuItem itmSnooze2Hours;
        private ToolStripMenuItem itmSnooze3Hours;
        private ToolStripMenuItem itmSnooze4Hours;
        private ToolStripMenuItem itmSnooze5Hours;
        private ToolStripMenuItem itmSnooze6Hours;
        private ToolStripMenuItem itmSnooze12Hours;
        private ToolStripMenuItem itmSnooze1Day;
        private ToolStripMenuItem itmSnooze2Days;
        private ToolStripMenuItem itmSnooze3Days;
        private ToolStripSeparator toolStripSeparator1;
        private ToolStripMenuItem mnuNewConnectionDD;
        private ToolStripMenuItem mnuEditConnectionDD;
        private ToolStripMenuItem mnuDeleteConnectionDD;
        private ToolStripMenuItem mnuConnectDD;
        private ToolStripMenuItem mnuDisconnectDD;
        private ToolStripSeparator toolStripSeparator2;
        private ToolStripMenuItem mnuRefreshDD;
        private Timer tmrAlertFlasher;
        private Timer tmrSoundInterval;
        private Timer tmrAutoConnect;
        private Panel panel2;
        private DataGridView gvNotifications;
        private Timer tmrAsyncRequestChecker;
        private ToolStripMenuItem itmReadToMe;
        private Timer tmrCheckVoiceThread;
        private ToolStripMenuItem mnuReadToMe;
        private WebBrowser webNotification;
        private DataGridViewTextBoxColumn colAllSubject;
        private DataGridViewTextBoxColumn colAllDate;
        private DataGridViewTextBoxColumn colAllSnoozedUntil;
        private DataGridViewTextBoxColumn colCategoryType;
        private DataGridViewTextBoxColumn colReminderID;
        private DataGridViewTextBoxColumn colDateUTC;
        private DataGridViewTextBoxColumn colAllConnectionProfile;
        private DataGridViewTextBoxColumn colSnoozedUntilUTC;
        private DataGridViewTextBoxColumn colPhonicSubject;
        private DataGridViewTextBoxColumn colProfileGUID;
        private DataGridViewTextBoxColumn colReminderType;
        private DataGridViewTextBoxColumn colUserID;
        private DataGridViewTextBoxColumn colBodyText;
        private ToolStripMenuItem mnuHelpTopics;
        private ToolStripMenuItem itmHelpTopics;
               
    }
}
