/*
 * Lists connection profiles in a checked list and acts on the checked ones when the action button
 * is clicked. In export mode, Load lists every profile from ConnectionProfileHandler. In import
 * mode, the list follows the path in txtFilePath and is refilled on each change of its text.
 * ListedProfiles and clbProfiles share indices, so CheckedProfiles maps each checked index back to
 * its profile. Import saves the checked profiles, writes the profile store and raises OnUpdate;
 * export writes the checked profiles to the chosen path.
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
    /// Exports the checked connection profiles to a file, or imports the checked profiles of a
    /// file. DataType decides which, and is set before the dialog is shown.
    /// </summary>
    public class frmImportExport : Form
    {
        /// <summary>
        /// Raised only after an import, so the owner can refresh its profile list; an export does
        /// not raise it.
        /// </summary>
        public delegate void UpdateParentList();
        public event UpdateParentList OnUpdate;

        public enum DataInteractionType
        {
            Import,
            Export
        }

        /// <summary>
        /// Defaults to Import. Only Load sets the title and button text from it, so changing it
        /// after Load leaves them stale while the handlers follow the new value.
        /// </summary>
        public DataInteractionType DataType = DataInteractionType.Import;

        /// <summary>
        /// The profiles listed, in the order of the checked list.
        /// </summary>
        private List<ConnectionProfile> ListedProfiles = new List<ConnectionProfile>();
        private IContainer components;
        private Label lblFilePath;
        private TextBox txtFilePath;
        private Button btnBrowse;
        private Label lblProfiles;
        private CheckedListBox clbProfiles;
        private Button btnAction;
        private Button btnCancel;
        private Button btnHelp;

        public frmImportExport()
        {
            this.InitializeComponent();
        }

        private void frmImportExport_Load(object sender, EventArgs e)
        {
            this.Text = (this.DataType == DataInteractionType.Import) ? "Import Connection(s)" : "Export Connection(s)";
            this.btnAction.Text = (this.DataType == DataInteractionType.Import) ? "Import" : "Export";

            // Import starts with an empty list, which fills only once the path names an existing
            // file.
            if (this.DataType == DataInteractionType.Export)
            {
                this.ListProfiles(ConnectionProfileHandler.GetAllProfiles());
            }
        }

        /// <summary>
        /// Lists the profiles by name, all checked.
        /// </summary>
        private void ListProfiles(List<ConnectionProfile> profiles)
        {
            // The same list feeds the items in order, so item i of clbProfiles is
            // ListedProfiles[i]; items added to clbProfiles any other way would break
            // CheckedProfiles.
            this.ListedProfiles = profiles;
            this.clbProfiles.Items.Clear();
            foreach (ConnectionProfile profile in profiles)
            {
                this.clbProfiles.Items.Add(profile.ProfileName, true);
            }
        }

        /// <summary>
        /// Builds a new list on each get from the checked indices. For example, with three profiles
        /// listed and items 0 and 2 checked, it returns profiles 0 and 2; with none checked it
        /// returns an empty list, and the action still runs.
        /// </summary>
        private List<ConnectionProfile> CheckedProfiles
        {
            get
            {
                List<ConnectionProfile> profiles = new List<ConnectionProfile>();
                foreach (int index in this.clbProfiles.CheckedIndices)
                {
                    profiles.Add(this.ListedProfiles[index]);
                }
                return profiles;
            }
        }

        /// <summary>
        /// For import, the profiles of the file named are listed once it exists; reading a file
        /// that does not exist would create an empty one there.
        /// </summary>
        private void txtFilePath_TextChanged(object sender, EventArgs e)
        {
            if (this.DataType == DataInteractionType.Import)
            {
                // Trimming keeps stray spaces from failing File.Exists. Each edit that leaves an
                // existing path re-reads the file and re-checks every item, so earlier unchecking
                // is lost.
                string path = this.txtFilePath.Text.Trim();
                this.ListProfiles(File.Exists(path) ? ConnectionProfileHandler.GetProfilesFromFile(path) : new List<ConnectionProfile>());
            }
        }

        private void btnBrowse_Click(object sender, EventArgs e)
        {
            // Setting txtFilePath.Text below raises TextChanged, which lists the chosen file's
            // profiles in import mode.
            using (FileDialog dialog = (this.DataType == DataInteractionType.Import) ? (FileDialog)new OpenFileDialog() : new SaveFileDialog())
            {
                dialog.Filter = "XML files (*.xml)|*.xml";
                // A name typed without an extension gets ".xml" appended.
                dialog.DefaultExt = "xml";
                if (dialog.ShowDialog(this) == DialogResult.OK)
                {
                    this.txtFilePath.Text = dialog.FileName;
                }
            }
        }

        private void btnAction_Click(object sender, EventArgs e)
        {
            string path = this.txtFilePath.Text.Trim();
            // An empty or all-space path stops here and leaves the dialog open.
            if (path.Length == 0)
            {
                MessageBox.Show("Please choose a file.", "No File Chosen", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }

            if (this.DataType == DataInteractionType.Import)
            {
                // The file may have been moved or deleted since it was listed.
                if (!File.Exists(path))
                {
                    MessageBox.Show("The file \"" + path + "\" does not exist.", "File Not Found", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return;
                }

                // A profile with the GUID of an existing one replaces it; the file is written once.
                foreach (ConnectionProfile profile in this.CheckedProfiles)
                {
                    ConnectionProfileHandler.SaveProfile(profile, false);
                }
                ConnectionProfileHandler.WriteProfilesToFile();

                if (this.OnUpdate != null)
                {
                    this.OnUpdate();
                }
            }
            else
            {
                // The export goes to the path given, even when no profile is checked.
                ConnectionProfileHandler.WriteProfilesToFile(path, this.CheckedProfiles);
            }

            // Lets the caller of ShowDialog tell a finished action from Cancel; the early returns
            // above skip this and keep the dialog open.
            this.DialogResult = DialogResult.OK;
            this.Close();
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            this.DialogResult = DialogResult.Cancel;
            this.Close();
        }

        private void OpenHelp()
        {
            // The help topic follows DataType, so the Help button and F1 both open the page for
            // the current mode.
            ViewManager.OpenHelp((this.DataType == DataInteractionType.Import) ? ViewManager.HelpCriteria.Import : ViewManager.HelpCriteria.Export);
        }

        private void btnHelp_Click(object sender, EventArgs e)
        {
            this.OpenHelp();
        }

        private void frmImportExport_HelpRequested(object sender, HelpEventArgs hlpevent)
        {
            this.OpenHelp();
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
            this.lblFilePath = new System.Windows.Forms.Label();
            this.txtFilePath = new System.Windows.Forms.TextBox();
            this.btnBrowse = new System.Windows.Forms.Button();
            this.lblProfiles = new System.Windows.Forms.Label();
            this.clbProfiles = new System.Windows.Forms.CheckedListBox();
            this.btnAction = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.btnHelp = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // lblFilePath
            // 
            this.lblFilePath.Location = new System.Drawing.Point(12, 15);
            this.lblFilePath.Name = "lblFilePath";
            this.lblFilePath.Size = new System.Drawing.Size(60, 13);
            this.lblFilePath.TabIndex = 0;
            this.lblFilePath.Text = "File:";
            // 
            // txtFilePath
            // 
            this.txtFilePath.Location = new System.Drawing.Point(78, 12);
            this.txtFilePath.Name = "txtFilePath";
            this.txtFilePath.Size = new System.Drawing.Size(250, 20);
            this.txtFilePath.TabIndex = 1;
            this.txtFilePath.TextChanged += new System.EventHandler(this.txtFilePath_TextChanged);
            // 
            // btnBrowse
            // 
            this.btnBrowse.Location = new System.Drawing.Point(334, 10);
            this.btnBrowse.Name = "btnBrowse";
            this.btnBrowse.Size = new System.Drawing.Size(75, 23);
            this.btnBrowse.TabIndex = 2;
            this.btnBrowse.Text = "Browse...";
            this.btnBrowse.UseVisualStyleBackColor = true;
            this.btnBrowse.Click += new System.EventHandler(this.btnBrowse_Click);
            // 
            // lblProfiles
            // 
            this.lblProfiles.Location = new System.Drawing.Point(12, 44);
            this.lblProfiles.Name = "lblProfiles";
            this.lblProfiles.Size = new System.Drawing.Size(200, 13);
            this.lblProfiles.TabIndex = 3;
            this.lblProfiles.Text = "Connection profiles:";
            // 
            // clbProfiles
            // 
            this.clbProfiles.CheckOnClick = true;
            this.clbProfiles.Location = new System.Drawing.Point(12, 62);
            this.clbProfiles.Name = "clbProfiles";
            this.clbProfiles.Size = new System.Drawing.Size(397, 139);
            this.clbProfiles.TabIndex = 4;
            // 
            // btnAction
            // 
            this.btnAction.Location = new System.Drawing.Point(253, 212);
            this.btnAction.Name = "btnAction";
            this.btnAction.Size = new System.Drawing.Size(75, 23);
            this.btnAction.TabIndex = 5;
            this.btnAction.Text = "Import";
            this.btnAction.UseVisualStyleBackColor = true;
            this.btnAction.Click += new System.EventHandler(this.btnAction_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.Location = new System.Drawing.Point(334, 212);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 23);
            this.btnCancel.TabIndex = 6;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // btnHelp
            // 
            this.btnHelp.Location = new System.Drawing.Point(12, 212);
            this.btnHelp.Name = "btnHelp";
            this.btnHelp.Size = new System.Drawing.Size(75, 23);
            this.btnHelp.TabIndex = 7;
            this.btnHelp.Text = "Help";
            this.btnHelp.UseVisualStyleBackColor = true;
            this.btnHelp.Click += new System.EventHandler(this.btnHelp_Click);
            // 
            // frmImportExport
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(421, 247);
            this.Controls.Add(this.lblFilePath);
            this.Controls.Add(this.txtFilePath);
            this.Controls.Add(this.btnBrowse);
            this.Controls.Add(this.lblProfiles);
            this.Controls.Add(this.clbProfiles);
            this.Controls.Add(this.btnAction);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnHelp);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmImportExport";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Import / Export";
            this.Load += new System.EventHandler(this.frmImportExport_Load);
            this.HelpRequested += new System.Windows.Forms.HelpEventHandler(this.frmImportExport_HelpRequested);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
