/*
 * A dialog that edits a connection profile. The constructor fills the type and plugin lists, loads
 * the profile by GUID or starts a new one, copies its values into the fields and enables the
 * fields that fit the chosen type. Save checks the required fields and writes the fields back onto
 * Profile. For a plugin profile it also records the plugin type name and creates the plugin
 * instance. It then saves through ConnectionProfileHandler and raises OnUpdate so the opener can
 * refresh. The type list's index is cast directly to and from ConnectionProfileType, so the list
 * order must follow the enum's values.
 */
namespace MivoVio
{
    using System;
    using System.ComponentModel;
    using System.Windows.Forms;
    using MivoVio.Data;
    using MivoVio.DataHandlers;
    using MivoVio.HelperClasses;

    /// <summary>
    /// Creates a new connection profile or edits an existing one. Nothing is changed before
    /// Save; Cancel closes without saving.
    /// </summary>
    public class frmConnectionProfile : Form
    {
        /// <summary>
        /// OnUpdate is raised only after a successful save, never on Cancel.
        /// </summary>
        public delegate void UpdateParentList();
        public event UpdateParentList OnUpdate;

        /// <summary>
        /// The profile being edited, or a new one when the GUID given was not found.
        /// </summary>
        public ConnectionProfile Profile;
        private IContainer components;
        private Label lblProfileName;
        private TextBox txtProfileName;
        private Label lblConnectionType;
        private ComboBox cboConnectionType;
        private Label lblConnectionURL;
        private TextBox txtConnectionURL;
        private Label lblAuthUsername;
        private TextBox txtAuthUsername;
        private Label lblAuthPassword;
        private TextBox txtAuthPassword;
        private Label lblDataUsername;
        private TextBox txtDataUsername;
        private Label lblPluginType;
        private ComboBox cboPluginType;
        private CheckBox chkStartAppConnected;
        private Button btnSave;
        private Button btnCancel;
        private Button btnHelp;

        public frmConnectionProfile(string profileGUID)
        {
            this.InitializeComponent();

            // The names are added in enum order, and the index casts in the constructor and in
            // SelectedType depend on that order.
            this.cboConnectionType.Items.AddRange(ViewManager.GetFormattedEnumNames(typeof(ConnectionProfile.ConnectionProfileType)).ToArray());
            this.cboPluginType.Items.AddRange(PluginHandler.GetTypesList().ToArray());

            // An empty or null GUID skips the lookup. A GUID that isn't found also gives null and
            // falls through to a new profile.
            this.Profile = string.IsNullOrEmpty(profileGUID) ? null : ConnectionProfileHandler.GetProfile(profileGUID);
            if (this.Profile == null)
            {
                this.Profile = new ConnectionProfile();
                this.Text = "New Connection";
            }
            else
            {
                this.Text = "Edit Connection";
            }

            this.txtProfileName.Text = this.Profile.ProfileName;
            // Changing the index from -1 raises SelectedIndexChanged, whose handler sets the
            // enabled state.
            this.cboConnectionType.SelectedIndex = (int)this.Profile.ConnectionType;
            this.txtConnectionURL.Text = this.Profile.ConnectionURL;
            this.txtAuthUsername.Text = this.Profile.AuthUsername;
            this.txtAuthPassword.Text = this.Profile.AuthPassword;
            this.txtDataUsername.Text = this.Profile.DataUsername;
            this.chkStartAppConnected.Checked = this.Profile.StartAppConnected;

            string pluginType;
            // With no saved plugin type, or with a saved name that isn't in the list, the plugin
            // list stays unselected. Save then asks for a Plugin Type if the type is plugin.
            if (this.Profile.CustomVars.TryGetValue(ConnectionProfile.CustomVariableTypes.PluginType, out pluginType))
            {
                for (int i = 0; i < this.cboPluginType.Items.Count; i++)
                {
                    // Only the type names inside the brackets are compared, so "a.dll (Ns.Plugin)"
                    // matches a saved value of "Ns.Plugin".
                    if (GetPluginTypeName(this.cboPluginType.Items[i].ToString()) == pluginType)
                    {
                        this.cboPluginType.SelectedIndex = i;
                        break;
                    }
                }
            }

            // This sets the enabled state once every field has been loaded, whether or not the
            // index change already did.
            this.ToggleTypeFields();
        }

        /// <summary>
        /// The plugin list reads "file.dll (Full.Type.Name)"; the type name is inside the
        /// brackets.
        /// </summary>
        private static string GetPluginTypeName(string entry)
        {
            int start = entry.LastIndexOf(" (");
            // For "p.dll (Ns.Plugin)", start is 5, Substring(7) gives "Ns.Plugin)" and TrimEnd
            // gives "Ns.Plugin". An entry without " (" is returned whole.
            return (start < 0) ? entry : entry.Substring(start + 2).TrimEnd(')');
        }

        private ConnectionProfile.ConnectionProfileType SelectedType
        {
            get { return (ConnectionProfile.ConnectionProfileType)this.cboConnectionType.SelectedIndex; }
        }

        /// <summary>
        /// The plugin list serves the plugin type only; the URL and logins serve the others.
        /// </summary>
        private void ToggleTypeFields()
        {
            // Disabled fields keep their text, and Save still copies it onto the profile.
            bool isPlugin = this.SelectedType == ConnectionProfile.ConnectionProfileType.PluginProvider;
            this.cboPluginType.Enabled = isPlugin;
            this.txtConnectionURL.Enabled = !isPlugin;
            this.txtAuthUsername.Enabled = !isPlugin;
            this.txtAuthPassword.Enabled = !isPlugin;
            this.txtDataUsername.Enabled = !isPlugin;
        }

        private void cboConnectionType_SelectedIndexChanged(object sender, EventArgs e)
        {
            this.ToggleTypeFields();
        }

        private void btnSave_Click(object sender, EventArgs e)
        {
            bool isPlugin = this.SelectedType == ConnectionProfile.ConnectionProfileType.PluginProvider;
            string missingField = null;

            // The checks run in order and report only the first missing field. Text that is only
            // whitespace counts as empty.
            if (this.txtProfileName.Text.Trim().Length == 0)
                missingField = "Profile Name";
            else if (!isPlugin && this.txtConnectionURL.Text.Trim().Length == 0)
                missingField = "Connection URL";
            else if (isPlugin && this.cboPluginType.SelectedItem == null)
                missingField = "Plugin Type";

            if (missingField != null)
            {
                MessageBox.Show("Please enter a value for the field \"" + missingField + "\".", "Missing Value", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }

            // The name and URL are trimmed, but the usernames and password are stored exactly as
            // typed, spaces included.
            this.Profile.ProfileName = this.txtProfileName.Text.Trim();
            this.Profile.ConnectionType = this.SelectedType;
            this.Profile.ConnectionURL = this.txtConnectionURL.Text.Trim();
            this.Profile.AuthUsername = this.txtAuthUsername.Text;
            this.Profile.AuthPassword = this.txtAuthPassword.Text;
            this.Profile.DataUsername = this.txtDataUsername.Text;
            this.Profile.StartAppConnected = this.chkStartAppConnected.Checked;

            if (isPlugin)
            {
                string typeName = GetPluginTypeName(this.cboPluginType.SelectedItem.ToString());
                // The indexer adds the key or replaces an existing value.
                this.Profile.CustomVars[ConnectionProfile.CustomVariableTypes.PluginType] = typeName;
                // The instance is created before the profile is saved. If this throws, SaveProfile
                // and OnUpdate are not reached, although the profile fields above have already
                // been changed.
                PluginHandler.CreatePluginInstance(this.Profile.ProfileGUID, typeName);
            }

            ConnectionProfileHandler.SaveProfile(this.Profile, true);

            // The null check covers an opener that did not subscribe.
            if (this.OnUpdate != null)
            {
                this.OnUpdate();
            }

            // Setting DialogResult lets the caller of ShowDialog tell a save from a cancel.
            this.DialogResult = DialogResult.OK;
            this.Close();
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            // The profile is left as it was loaded, because fields are copied onto it only in
            // Save.
            this.DialogResult = DialogResult.Cancel;
            this.Close();
        }

        private void btnHelp_Click(object sender, EventArgs e)
        {
            ViewManager.OpenHelp(ViewManager.HelpCriteria.ConnectionProfile);
        }

        private void frmConnectionProfile_HelpRequested(object sender, HelpEventArgs hlpevent)
        {
            // F1 opens the same help topic as the Help button.
            ViewManager.OpenHelp(ViewManager.HelpCriteria.ConnectionProfile);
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
            this.lblProfileName = new System.Windows.Forms.Label();
            this.txtProfileName = new System.Windows.Forms.TextBox();
            this.lblConnectionType = new System.Windows.Forms.Label();
            this.cboConnectionType = new System.Windows.Forms.ComboBox();
            this.lblConnectionURL = new System.Windows.Forms.Label();
            this.txtConnectionURL = new System.Windows.Forms.TextBox();
            this.lblAuthUsername = new System.Windows.Forms.Label();
            this.txtAuthUsername = new System.Windows.Forms.TextBox();
            this.lblAuthPassword = new System.Windows.Forms.Label();
            this.txtAuthPassword = new System.Windows.Forms.TextBox();
            this.lblDataUsername = new System.Windows.Forms.Label();
            this.txtDataUsername = new System.Windows.Forms.TextBox();
            this.lblPluginType = new System.Windows.Forms.Label();
            this.cboPluginType = new System.Windows.Forms.ComboBox();
            this.chkStartAppConnected = new System.Windows.Forms.CheckBox();
            this.btnSave = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.btnHelp = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // lblProfileName
            // 
            this.lblProfileName.Location = new System.Drawing.Point(12, 15);
            this.lblProfileName.Name = "lblProfileName";
            this.lblProfileName.Size = new System.Drawing.Size(110, 13);
            this.lblProfileName.TabIndex = 0;
            this.lblProfileName.Text = "Profile Name:";
            // 
            // txtProfileName
            // 
            this.txtProfileName.Location = new System.Drawing.Point(128, 12);
            this.txtProfileName.Name = "txtProfileName";
            this.txtProfileName.Size = new System.Drawing.Size(280, 20);
            this.txtProfileName.TabIndex = 1;
            // 
            // lblConnectionType
            // 
            this.lblConnectionType.Location = new System.Drawing.Point(12, 42);
            this.lblConnectionType.Name = "lblConnectionType";
            this.lblConnectionType.Size = new System.Drawing.Size(110, 13);
            this.lblConnectionType.TabIndex = 2;
            this.lblConnectionType.Text = "Connection Type:";
            // 
            // cboConnectionType
            // 
            this.cboConnectionType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboConnectionType.Location = new System.Drawing.Point(128, 39);
            this.cboConnectionType.Name = "cboConnectionType";
            this.cboConnectionType.Size = new System.Drawing.Size(280, 21);
            this.cboConnectionType.TabIndex = 3;
            this.cboConnectionType.SelectedIndexChanged += new System.EventHandler(this.cboConnectionType_SelectedIndexChanged);
            // 
            // lblConnectionURL
            // 
            this.lblConnectionURL.Location = new System.Drawing.Point(12, 70);
            this.lblConnectionURL.Name = "lblConnectionURL";
            this.lblConnectionURL.Size = new System.Drawing.Size(110, 13);
            this.lblConnectionURL.TabIndex = 4;
            this.lblConnectionURL.Text = "Connection URL:";
            // 
            // txtConnectionURL
            // 
            this.txtConnectionURL.Location = new System.Drawing.Point(128, 67);
            this.txtConnectionURL.Name = "txtConnectionURL";
            this.txtConnectionURL.Size = new System.Drawing.Size(280, 20);
            this.txtConnectionURL.TabIndex = 5;
            // 
            // lblAuthUsername
            // 
            this.lblAuthUsername.Location = new System.Drawing.Point(12, 97);
            this.lblAuthUsername.Name = "lblAuthUsername";
            this.lblAuthUsername.Size = new System.Drawing.Size(110, 13);
            this.lblAuthUsername.TabIndex = 6;
            this.lblAuthUsername.Text = "Auth Username:";
            // 
            // txtAuthUsername
            // 
            this.txtAuthUsername.Location = new System.Drawing.Point(128, 94);
            this.txtAuthUsername.Name = "txtAuthUsername";
            this.txtAuthUsername.Size = new System.Drawing.Size(280, 20);
            this.txtAuthUsername.TabIndex = 7;
            // 
            // lblAuthPassword
            // 
            this.lblAuthPassword.Location = new System.Drawing.Point(12, 124);
            this.lblAuthPassword.Name = "lblAuthPassword";
            this.lblAuthPassword.Size = new System.Drawing.Size(110, 13);
            this.lblAuthPassword.TabIndex = 8;
            this.lblAuthPassword.Text = "Auth Password:";
            // 
            // txtAuthPassword
            // 
            this.txtAuthPassword.Location = new System.Drawing.Point(128, 121);
            this.txtAuthPassword.Name = "txtAuthPassword";
            this.txtAuthPassword.PasswordChar = '*';
            this.txtAuthPassword.Size = new System.Drawing.Size(280, 20);
            this.txtAuthPassword.TabIndex = 9;
            // 
            // lblDataUsername
            // 
            this.lblDataUsername.Location = new System.Drawing.Point(12, 151);
            this.lblDataUsername.Name = "lblDataUsername";
            this.lblDataUsername.Size = new System.Drawing.Size(110, 13);
            this.lblDataUsername.TabIndex = 10;
            this.lblDataUsername.Text = "Data Username:";
            // 
            // txtDataUsername
            // 
            this.txtDataUsername.Location = new System.Drawing.Point(128, 148);
            this.txtDataUsername.Name = "txtDataUsername";
            this.txtDataUsername.Size = new System.Drawing.Size(280, 20);
            this.txtDataUsername.TabIndex = 11;
            // 
            // lblPluginType
            // 
            this.lblPluginType.Location = new System.Drawing.Point(12, 178);
            this.lblPluginType.Name = "lblPluginType";
            this.lblPluginType.Size = new System.Drawing.Size(110, 13);
            this.lblPluginType.TabIndex = 12;
            this.lblPluginType.Text = "Plugin Type:";
            // 
            // cboPluginType
            // 
            this.cboPluginType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboPluginType.Location = new System.Drawing.Point(128, 175);
            this.cboPluginType.Name = "cboPluginType";
            this.cboPluginType.Size = new System.Drawing.Size(280, 21);
            this.cboPluginType.TabIndex = 13;
            // 
            // chkStartAppConnected
            // 
            this.chkStartAppConnected.AutoSize = true;
            this.chkStartAppConnected.Location = new System.Drawing.Point(128, 204);
            this.chkStartAppConnected.Name = "chkStartAppConnected";
            this.chkStartAppConnected.Size = new System.Drawing.Size(200, 17);
            this.chkStartAppConnected.TabIndex = 14;
            this.chkStartAppConnected.Text = "Start connected when MivoVio starts";
            this.chkStartAppConnected.UseVisualStyleBackColor = true;
            // 
            // btnSave
            // 
            this.btnSave.Location = new System.Drawing.Point(252, 235);
            this.btnSave.Name = "btnSave";
            this.btnSave.Size = new System.Drawing.Size(75, 23);
            this.btnSave.TabIndex = 15;
            this.btnSave.Text = "Save";
            this.btnSave.UseVisualStyleBackColor = true;
            this.btnSave.Click += new System.EventHandler(this.btnSave_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.Location = new System.Drawing.Point(333, 235);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 23);
            this.btnCancel.TabIndex = 16;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // btnHelp
            // 
            this.btnHelp.Location = new System.Drawing.Point(12, 235);
            this.btnHelp.Name = "btnHelp";
            this.btnHelp.Size = new System.Drawing.Size(75, 23);
            this.btnHelp.TabIndex = 17;
            this.btnHelp.Text = "Help";
            this.btnHelp.UseVisualStyleBackColor = true;
            this.btnHelp.Click += new System.EventHandler(this.btnHelp_Click);
            // 
            // frmConnectionProfile
            // 
            this.AcceptButton = this.btnSave;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(420, 270);
            this.Controls.Add(this.lblProfileName);
            this.Controls.Add(this.txtProfileName);
            this.Controls.Add(this.lblConnectionType);
            this.Controls.Add(this.cboConnectionType);
            this.Controls.Add(this.lblConnectionURL);
            this.Controls.Add(this.txtConnectionURL);
            this.Controls.Add(this.lblAuthUsername);
            this.Controls.Add(this.txtAuthUsername);
            this.Controls.Add(this.lblAuthPassword);
            this.Controls.Add(this.txtAuthPassword);
            this.Controls.Add(this.lblDataUsername);
            this.Controls.Add(this.txtDataUsername);
            this.Controls.Add(this.lblPluginType);
            this.Controls.Add(this.cboPluginType);
            this.Controls.Add(this.chkStartAppConnected);
            this.Controls.Add(this.btnSave);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnHelp);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmConnectionProfile";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Connection Profile";
            this.HelpRequested += new System.Windows.Forms.HelpEventHandler(this.frmConnectionProfile_HelpRequested);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
