/*
 * Copies every field of SettingsHandler.GlobalSettings into its control in the constructor, and
 * copies them back into the same object when Save is clicked. Save then persists the settings
 * through SettingsHandler.SaveSettings and raises OnUpdate. The sound-interval combo is built so
 * that its item indices match SoundIntervals, which maps the selection back to milliseconds.
 * Controls and settings are paired one to one, so a new setting needs a line in both the
 * constructor and btnSave_Click. Settings are read only once, so on Save the controls overwrite
 * any values changed elsewhere while the dialog was open.
 */
namespace MivoVio
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.IO;
    using System.Windows.Forms;
    using MivoVio.Data;
    using MivoVio.DataHandlers;
    using MivoVio.HelperClasses;

    /// <summary>
    /// Edits the user settings in SettingsHandler.GlobalSettings. Save writes them to the
    /// settings file; Cancel changes nothing.
    /// </summary>
    public class frmSettings : Form
    {
        /// <summary>
        /// Raised only after a successful save; Cancel and a failed sound-file check do not raise
        /// it.
        /// </summary>
        public delegate void UpdateParentList();
        public event UpdateParentList OnUpdate;

        /// <summary>
        /// The intervals offered for repeating the sound while the window stays hidden, in
        /// milliseconds; -1 is never.
        /// </summary>
        private List<int> SoundIntervals = new List<int>(new int[] { -1, 5000, 10000, 30000, 60000, 300000 });
        private IContainer components;
        private CheckBox chkNotifyPopupBalloon;
        private CheckBox chkNotifyAnimateIcon;
        private CheckBox chkNotifyPlaySound;
        private CheckBox chkNotifyShowInterface;
        private CheckBox chkNoTaskbarMinimized;
        private CheckBox chkNotifyOnlyMinimized;
        private CheckBox chkNotifyReadToMe;
        private CheckBox chkAutoNavigateNewAlerts;
        private CheckBox chkMinimizeOnDismissAll;
        private CheckBox chkMessageOnFirstMinimize;
        private CheckBox chkEnableErrorLogging;
        private CheckBox chkEnableErrorNotifications;
        private CheckBox chkEnableConnectionLogging;
        private CheckBox chkEnableConnectionNotifications;
        private CheckBox chkEnableNotificationLogging;
        private Label lblSoundFile;
        private TextBox txtSoundFile;
        private Button btnBrowse;
        private Label lblSoundInterval;
        private ComboBox cboSoundInterval;
        private Button btnSave;
        private Button btnCancel;
        private Button btnHelp;

        public frmSettings()
        {
            this.InitializeComponent();

            // Shows the current values; GlobalSettings is not changed until Save.
            Settings settings = SettingsHandler.GlobalSettings;
            this.chkNotifyPopupBalloon.Checked = settings.NotifyPopupBalloon;
            this.chkNotifyAnimateIcon.Checked = settings.NotifyAnimateIcon;
            this.chkNotifyPlaySound.Checked = settings.NotifyPlaySound;
            this.chkNotifyShowInterface.Checked = settings.NotifyShowInterface;
            this.chkNoTaskbarMinimized.Checked = settings.NoTaskbarMinimized;
            this.chkNotifyOnlyMinimized.Checked = settings.NotifyOnlyMinimized;
            this.chkNotifyReadToMe.Checked = settings.NotifyReadToMe;
            this.chkAutoNavigateNewAlerts.Checked = settings.AutoNavigateNewAlerts;
            this.chkMinimizeOnDismissAll.Checked = settings.MinimizeOnDismissAll;
            this.chkMessageOnFirstMinimize.Checked = settings.MessageOnFirstMinimize;
            this.chkEnableErrorLogging.Checked = settings.EnableErrorLogging;
            this.chkEnableErrorNotifications.Checked = settings.EnableErrorNotifications;
            this.chkEnableConnectionLogging.Checked = settings.EnableConnectionLogging;
            this.chkEnableConnectionNotifications.Checked = settings.EnableConnectionNotifications;
            this.chkEnableNotificationLogging.Checked = settings.EnableNotificationLogging;
            this.txtSoundFile.Text = settings.GetSoundFile();

            // The order of these labels must match SoundIntervals, because SelectedIndex is used
            // to index that list.
            this.cboSoundInterval.Items.AddRange(new object[] { "Never", "Every 5 seconds", "Every 10 seconds", "Every 30 seconds", "Every minute", "Every 5 minutes" });
            // An interval not in the list is offered as it is; 0 or less counts as never.
            int interval = (settings.SoundInterval > 0) ? settings.SoundInterval : -1;
            // For example, a stored 45000 is not in the list, so it is added at index 6 with the
            // label "Every 45 seconds". A stored 0 becomes -1 and selects "Never" at index 0. The
            // label uses the current culture, so 1500 may show as "1.5" or "1,5".
            if (!this.SoundIntervals.Contains(interval))
            {
                this.SoundIntervals.Add(interval);
                this.cboSoundInterval.Items.Add("Every " + (interval / 1000.0).ToString() + " seconds");
            }
            // After the append above, IndexOf always finds interval, so an index is always
            // selected.
            this.cboSoundInterval.SelectedIndex = this.SoundIntervals.IndexOf(interval);
        }

        private void btnBrowse_Click(object sender, EventArgs e)
        {
            using (OpenFileDialog dialog = new OpenFileDialog())
            {
                dialog.Filter = "Wave files (*.wav)|*.wav";
                // Starts the dialog at the current sound file.
                dialog.FileName = this.txtSoundFile.Text;
                if (dialog.ShowDialog(this) == DialogResult.OK)
                {
                    this.txtSoundFile.Text = dialog.FileName;
                }
            }
        }

        private void btnSave_Click(object sender, EventArgs e)
        {
            // File.Exists is false for an empty path, so Save requires an existing sound file even
            // when the play-sound box is unchecked.
            if (!File.Exists(this.txtSoundFile.Text))
            {
                MessageBox.Show("The sound file \"" + this.txtSoundFile.Text + "\" does not exist.", "Sound File Not Found", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }

            // Changes the shared settings object in place; nothing is persisted until SaveSettings
            // below.
            Settings settings = SettingsHandler.GlobalSettings;
            settings.NotifyPopupBalloon = this.chkNotifyPopupBalloon.Checked;
            settings.NotifyAnimateIcon = this.chkNotifyAnimateIcon.Checked;
            settings.NotifyPlaySound = this.chkNotifyPlaySound.Checked;
            settings.NotifyShowInterface = this.chkNotifyShowInterface.Checked;
            settings.NoTaskbarMinimized = this.chkNoTaskbarMinimized.Checked;
            settings.NotifyOnlyMinimized = this.chkNotifyOnlyMinimized.Checked;
            settings.NotifyReadToMe = this.chkNotifyReadToMe.Checked;
            settings.AutoNavigateNewAlerts = this.chkAutoNavigateNewAlerts.Checked;
            settings.MinimizeOnDismissAll = this.chkMinimizeOnDismissAll.Checked;
            settings.MessageOnFirstMinimize = this.chkMessageOnFirstMinimize.Checked;
            settings.EnableErrorLogging = this.chkEnableErrorLogging.Checked;
            settings.EnableErrorNotifications = this.chkEnableErrorNotifications.Checked;
            settings.EnableConnectionLogging = this.chkEnableConnectionLogging.Checked;
            settings.EnableConnectionNotifications = this.chkEnableConnectionNotifications.Checked;
            settings.EnableNotificationLogging = this.chkEnableNotificationLogging.Checked;
            settings.SetSoundFile(this.txtSoundFile.Text);
            // The DropDownList style and the index chosen in the constructor keep SelectedIndex
            // valid. "Never" saves -1, so a stored value of 0 or less comes back as -1.
            settings.SoundInterval = this.SoundIntervals[this.cboSoundInterval.SelectedIndex];
            // Saved before OnUpdate, so listeners run after the settings file is written.
            SettingsHandler.SaveSettings();

            if (this.OnUpdate != null)
            {
                this.OnUpdate();
            }

            this.DialogResult = DialogResult.OK;
            this.Close();
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            // Controls are copied back only in Save, so Cancel leaves GlobalSettings as it was.
            this.DialogResult = DialogResult.Cancel;
            this.Close();
        }

        private void btnHelp_Click(object sender, EventArgs e)
        {
            // The Help button and F1 (below) open the same settings topic.
            ViewManager.OpenHelp(ViewManager.HelpCriteria.Settings);
        }

        private void frmSettings_HelpRequested(object sender, HelpEventArgs hlpevent)
        {
            ViewManager.OpenHelp(ViewManager.HelpCriteria.Settings);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.chkNotifyPopupBalloon = new System.Windows.Forms.CheckBox();
            this.chkNotifyAnimateIcon = new System.Windows.Forms.CheckBox();
            this.chkNotifyPlaySound = new System.Windows.Forms.CheckBox();
            this.chkNotifyShowInterface = new System.Windows.Forms.CheckBox();
            this.chkNoTaskbarMinimized = new System.Windows.Forms.CheckBox();
            this.chkNotifyOnlyMinimized = new System.Windows.Forms.CheckBox();
            this.chkNotifyReadToMe = new System.Windows.Forms.CheckBox();
            this.chkAutoNavigateNewAlerts = new System.Windows.Forms.CheckBox();
            this.chkMinimizeOnDismissAll = new System.Windows.Forms.CheckBox();
            this.chkMessageOnFirstMinimize = new System.Windows.Forms.CheckBox();
            this.chkEnableErrorLogging = new System.Windows.Forms.CheckBox();
            this.chkEnableErrorNotifications = new System.Windows.Forms.CheckBox();
            this.chkEnableConnectionLogging = new System.Windows.Forms.CheckBox();
            this.chkEnableConnectionNotifications = new System.Windows.Forms.CheckBox();
            this.chkEnableNotificationLogging = new System.Windows.Forms.CheckBox();
            this.lblSoundFile = new System.Windows.Forms.Label();
            this.txtSoundFile = new System.Windows.Forms.TextBox();
            this.btnBrowse = new System.Windows.Forms.Button();
            this.lblSoundInterval = new System.Windows.Forms.Label();
            this.cboSoundInterval = new System.Windows.Forms.ComboBox();
            this.btnSave = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.btnHelp = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // chkNotifyPopupBalloon
            // 
            this.chkNotifyPopupBalloon.AutoSize = true;
            this.chkNotifyPopupBalloon.Location = new System.Drawing.Point(12, 12);
            this.chkNotifyPopupBalloon.Name = "chkNotifyPopupBalloon";
            this.chkNotifyPopupBalloon.Size = new System.Drawing.Size(230, 17);
            this.chkNotifyPopupBalloon.TabIndex = 0;
            this.chkNotifyPopupBalloon.Text = "Show a balloon in the tray for new alerts";
            this.chkNotifyPopupBalloon.UseVisualStyleBackColor = true;
            // 
            // chkNotifyAnimateIcon
            // 
            this.chkNotifyAnimateIcon.AutoSize = true;
            this.chkNotifyAnimateIcon.Location = new System.Drawing.Point(252, 12);
            this.chkNotifyAnimateIcon.Name = "chkNotifyAnimateIcon";
            this.chkNotifyAnimateIcon.Size = new System.Drawing.Size(230, 17);
            this.chkNotifyAnimateIcon.TabIndex = 1;
            this.chkNotifyAnimateIcon.Text = "Flash the tray icon for new alerts";
            this.chkNotifyAnimateIcon.UseVisualStyleBackColor = true;
            // 
            // chkNotifyPlaySound
            // 
            this.chkNotifyPlaySound.AutoSize = true;
            this.chkNotifyPlaySound.Location = new System.Drawing.Point(12, 35);
            this.chkNotifyPlaySound.Name = "chkNotifyPlaySound";
            this.chkNotifyPlaySound.Size = new System.Drawing.Size(230, 17);
            this.chkNotifyPlaySound.TabIndex = 2;
            this.chkNotifyPlaySound.Text = "Play a sound for new alerts";
            this.chkNotifyPlaySound.UseVisualStyleBackColor = true;
            // 
            // chkNotifyShowInterface
            // 
            this.chkNotifyShowInterface.AutoSize = true;
            this.chkNotifyShowInterface.Location = new System.Drawing.Point(252, 35);
            this.chkNotifyShowInterface.Name = "chkNotifyShowInterface";
            this.chkNotifyShowInterface.Size = new System.Drawing.Size(230, 17);
            this.chkNotifyShowInterface.TabIndex = 3;
            this.chkNotifyShowInterface.Text = "Show the window for new alerts";
            this.chkNotifyShowInterface.UseVisualStyleBackColor = true;
            // 
            // chkNoTaskbarMinimized
            // 
            this.chkNoTaskbarMinimized.AutoSize = true;
            this.chkNoTaskbarMinimized.Location = new System.Drawing.Point(12, 58);
            this.chkNoTaskbarMinimized.Name = "chkNoTaskbarMinimized";
            this.chkNoTaskbarMinimized.Size = new System.Drawing.Size(230, 17);
            this.chkNoTaskbarMinimized.TabIndex = 4;
            this.chkNoTaskbarMinimized.Text = "Hide from the taskbar when minimized";
            this.chkNoTaskbarMinimized.UseVisualStyleBackColor = true;
            // 
            // chkNotifyOnlyMinimized
            // 
            this.chkNotifyOnlyMinimized.AutoSize = true;
            this.chkNotifyOnlyMinimized.Location = new System.Drawing.Point(252, 58);
            this.chkNotifyOnlyMinimized.Name = "chkNotifyOnlyMinimized";
            this.chkNotifyOnlyMinimized.Size = new System.Drawing.Size(230, 17);
            this.chkNotifyOnlyMinimized.TabIndex = 5;
            this.chkNotifyOnlyMinimized.Text = "Notify only while minimized";
            this.chkNotifyOnlyMinimized.UseVisualStyleBackColor = true;
            // 
            // chkNotifyReadToMe
            // 
            this.chkNotifyReadToMe.AutoSize = true;
            this.chkNotifyReadToMe.Location = new System.Drawing.Point(12, 81);
            this.chkNotifyReadToMe.Name = "chkNotifyReadToMe";
            this.chkNotifyReadToMe.Size = new System.Drawing.Size(230, 17);
            this.chkNotifyReadToMe.TabIndex = 6;
            this.chkNotifyReadToMe.Text = "Read new alerts out loud";
            this.chkNotifyReadToMe.UseVisualStyleBackColor = true;
            // 
            // chkAutoNavigateNewAlerts
            // 
            this.chkAutoNavigateNewAlerts.AutoSize = true;
            this.chkAutoNavigateNewAlerts.Location = new System.Drawing.Point(252, 81);
            this.chkAutoNavigateNewAlerts.Name = "chkAutoNavigateNewAlerts";
            this.chkAutoNavigateNewAlerts.Size = new System.Drawing.Size(230, 17);
            this.chkAutoNavigateNewAlerts.TabIndex = 7;
            this.chkAutoNavigateNewAlerts.Text = "Go to the profile of a new alert";
            this.chkAutoNavigateNewAlerts.UseVisualStyleBackColor = true;
            // 
            // chkMinimizeOnDismissAll
            // 
            this.chkMinimizeOnDismissAll.AutoSize = true;
            this.chkMinimizeOnDismissAll.Location = new System.Drawing.Point(12, 104);
            this.chkMinimizeOnDismissAll.Name = "chkMinimizeOnDismissAll";
            this.chkMinimizeOnDismissAll.Size = new System.Drawing.Size(230, 17);
            this.chkMinimizeOnDismissAll.TabIndex = 8;
            this.chkMinimizeOnDismissAll.Text = "Minimize after Dismiss All";
            this.chkMinimizeOnDismissAll.UseVisualStyleBackColor = true;
            // 
            // chkMessageOnFirstMinimize
            // 
            this.chkMessageOnFirstMinimize.AutoSize = true;
            this.chkMessageOnFirstMinimize.Location = new System.Drawing.Point(252, 104);
            this.chkMessageOnFirstMinimize.Name = "chkMessageOnFirstMinimize";
            this.chkMessageOnFirstMinimize.Size = new System.Drawing.Size(230, 17);
            this.chkMessageOnFirstMinimize.TabIndex = 9;
            this.chkMessageOnFirstMinimize.Text = "Show a message on the first minimize";
            this.chkMessageOnFirstMinimize.UseVisualStyleBackColor = true;
            // 
            // chkEnableErrorLogging
            // 
            this.chkEnableErrorLogging.AutoSize = true;
            this.chkEnableErrorLogging.Location = new System.Drawing.Point(12, 127);
            this.chkEnableErrorLogging.Name = "chkEnableErrorLogging";
            this.chkEnableErrorLogging.Size = new System.Drawing.Size(230, 17);
            this.chkEnableErrorLogging.TabIndex = 10;
            this.chkEnableErrorLogging.Text = "Log errors";
            this.chkEnableErrorLogging.UseVisualStyleBackColor = true;
            // 
            // chkEnableErrorNotifications
            // 
            this.chkEnableErrorNotifications.AutoSize = true;
            this.chkEnableErrorNotifications.Location = new System.Drawing.Point(252, 127);
            this.chkEnableErrorNotifications.Name = "chkEnableErrorNotifications";
            this.chkEnableErrorNotifications.Size = new System.Drawing.Size(230, 17);
            this.chkEnableErrorNotifications.TabIndex = 11;
            this.chkEnableErrorNotifications.Text = "Show errors as notifications";
            this.chkEnableErrorNotifications.UseVisualStyleBackColor = true;
            // 
            // chkEnableConnectionLogging
            // 
            this.chkEnableConnectionLogging.AutoSize = true;
            this.chkEnableConnectionLogging.Location = new System.Drawing.Point(12, 150);
            this.chkEnableConnectionLogging.Name = "chkEnableConnectionLogging";
            this.chkEnableConnectionLogging.Size = new System.Drawing.Size(230, 17);
            this.chkEnableConnectionLogging.TabIndex = 12;
            this.chkEnableConnectionLogging.Text = "Log connections";
            this.chkEnableConnectionLogging.UseVisualStyleBackColor = true;
            // 
            // chkEnableConnectionNotifications
            // 
            this.chkEnableConnectionNotifications.AutoSize = true;
            this.chkEnableConnectionNotifications.Location = new System.Drawing.Point(252, 150);
            this.chkEnableConnectionNotifications.Name = "chkEnableConnectionNotifications";
            this.chkEnableConnectionNotifications.Size = new System.Drawing.Size(230, 17);
            this.chkEnableConnectionNotifications.TabIndex = 13;
            this.chkEnableConnectionNotifications.Text = "Show connections as notifications";
            this.chkEnableConnectionNotifications.UseVisualStyleBackColor = true;
            // 
            // chkEnableNotificationLogging
            // 
            this.chkEnableNotificationLogging.AutoSize = true;
            this.chkEnableNotificationLogging.Location = new System.Drawing.Point(12, 173);
            this.chkEnableNotificationLogging.Name = "chkEnableNotificationLogging";
            this.chkEnableNotificationLogging.Size = new System.Drawing.Size(230, 17);
            this.chkEnableNotificationLogging.TabIndex = 14;
            this.chkEnableNotificationLogging.Text = "Log notifications";
            this.chkEnableNotificationLogging.UseVisualStyleBackColor = true;
            // 
            // lblSoundFile
            // 
            this.lblSoundFile.Location = new System.Drawing.Point(12, 208);
            this.lblSoundFile.Name = "lblSoundFile";
            this.lblSoundFile.Size = new System.Drawing.Size(110, 13);
            this.lblSoundFile.TabIndex = 15;
            this.lblSoundFile.Text = "Notification sound:";
            // 
            // txtSoundFile
            // 
            this.txtSoundFile.Location = new System.Drawing.Point(128, 205);
            this.txtSoundFile.Name = "txtSoundFile";
            this.txtSoundFile.Size = new System.Drawing.Size(262, 20);
            this.txtSoundFile.TabIndex = 16;
            // 
            // btnBrowse
            // 
            this.btnBrowse.Location = new System.Drawing.Point(396, 203);
            this.btnBrowse.Name = "btnBrowse";
            this.btnBrowse.Size = new System.Drawing.Size(75, 23);
            this.btnBrowse.TabIndex = 17;
            this.btnBrowse.Text = "Browse...";
            this.btnBrowse.UseVisualStyleBackColor = true;
            this.btnBrowse.Click += new System.EventHandler(this.btnBrowse_Click);
            // 
            // lblSoundInterval
            // 
            this.lblSoundInterval.Location = new System.Drawing.Point(12, 235);
            this.lblSoundInterval.Name = "lblSoundInterval";
            this.lblSoundInterval.Size = new System.Drawing.Size(110, 13);
            this.lblSoundInterval.TabIndex = 18;
            this.lblSoundInterval.Text = "Repeat the sound:";
            // 
            // cboSoundInterval
            // 
            this.cboSoundInterval.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboSoundInterval.Location = new System.Drawing.Point(128, 232);
            this.cboSoundInterval.Name = "cboSoundInterval";
            this.cboSoundInterval.Size = new System.Drawing.Size(160, 21);
            this.cboSoundInterval.TabIndex = 19;
            // 
            // btnSave
            // 
            this.btnSave.Location = new System.Drawing.Point(315, 268);
            this.btnSave.Name = "btnSave";
            this.btnSave.Size = new System.Drawing.Size(75, 23);
            this.btnSave.TabIndex = 20;
            this.btnSave.Text = "Save";
            this.btnSave.UseVisualStyleBackColor = true;
            this.btnSave.Click += new System.EventHandler(this.btnSave_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.Location = new System.Drawing.Point(396, 268);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 23);
            this.btnCancel.TabIndex = 21;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // btnHelp
            // 
            this.btnHelp.Location = new System.Drawing.Point(12, 268);
            this.btnHelp.Name = "btnHelp";
            this.btnHelp.Size = new System.Drawing.Size(75, 23);
            this.btnHelp.TabIndex = 22;
            this.btnHelp.Text = "Help";
            this.btnHelp.UseVisualStyleBackColor = true;
            this.btnHelp.Click += new System.EventHandler(this.btnHelp_Click);
            // 
            // frmSettings
            // 
            this.AcceptButton = this.btnSave;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(483, 303);
            this.Controls.Add(this.chkNotifyPopupBalloon);
            this.Controls.Add(this.chkNotifyAnimateIcon);
            this.Controls.Add(this.chkNotifyPlaySound);
            this.Controls.Add(this.chkNotifyShowInterface);
            this.Controls.Add(this.chkNoTaskbarMinimized);
            this.Controls.Add(this.chkNotifyOnlyMinimized);
            this.Controls.Add(this.chkNotifyReadToMe);
            this.Controls.Add(this.chkAutoNavigateNewAlerts);
            this.Controls.Add(this.chkMinimizeOnDismissAll);
            this.Controls.Add(this.chkMessageOnFirstMinimize);
            this.Controls.Add(this.chkEnableErrorLogging);
            this.Controls.Add(this.chkEnableErrorNotifications);
            this.Controls.Add(this.chkEnableConnectionLogging);
            this.Controls.Add(this.chkEnableConnectionNotifications);
            this.Controls.Add(this.chkEnableNotificationLogging);
            this.Controls.Add(this.lblSoundFile);
            this.Controls.Add(this.txtSoundFile);
            this.Controls.Add(this.btnBrowse);
            this.Controls.Add(this.lblSoundInterval);
            this.Controls.Add(this.cboSoundInterval);
            this.Controls.Add(this.btnSave);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnHelp);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmSettings";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Settings";
            this.HelpRequested += new System.Windows.Forms.HelpEventHandler(this.frmSettings_HelpRequested);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
