/*
 * A two-step welcome wizard: step one offers a checkbox for reading aloud, step two shows
 * getting-started text, and Next, Previous and Finish switch the visible group box and buttons
 * while tracking the step in CurrentStep. Finish writes the checkbox into
 * SettingsHandler.GlobalSettings, clears IsFirstLoad and saves. Any close still clears IsFirstLoad
 * and saves.
 */
namespace MivoVio
{
    using System;
    using System.ComponentModel;
    using System.Windows.Forms;
    using MivoVio.DataHandlers;
    using MivoVio.HelperClasses;

    public class frmFirstLoad : Form
    {
        public Steps CurrentStep;
        /// <summary>
        /// Set once settings are saved; FormClosing reads it to decide whether to force
        /// NotifyReadToMe off.
        /// </summary>
        public bool HasSetSettings;
        private IContainer components;
        private Label lblWelcomeMessage;
        private CheckBox chkEnableVoice;
        private Button btnNext;
        private Button btnPrevious;
        private Button btnFinish;
        private GroupBox grpWelcome1;
        private GroupBox grpWelcome2;
        private Label lblWelcomeMessage2;
        private Button btnHelp;
        
        public frmFirstLoad()
        {
            this.InitializeComponent();
        }

        private void btnNext_Click(object sender, EventArgs e)
        {
            this.ShowStep2();
        }

        private void frmFirstLoad_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Closing without Finish discards the checkbox and turns reading aloud off.
            if (!HasSetSettings)
            {
                SettingsHandler.GlobalSettings.NotifyReadToMe = false;
            }

            SettingsHandler.GlobalSettings.IsFirstLoad = false;
            SettingsHandler.SaveSettings();
            HasSetSettings = true;
        }

        private void btnFinish_Click(object sender, EventArgs e)
        {
            SettingsHandler.GlobalSettings.NotifyReadToMe = this.chkEnableVoice.Checked;
            SettingsHandler.GlobalSettings.IsFirstLoad = false;
            SettingsHandler.SaveSettings();
            // Must be set before Close, because Close raises FormClosing, which would otherwise
            // reset NotifyReadToMe to false.
            HasSetSettings = true;
            
            this.Close();
        }

        private void frmFirstLoad_Load(object sender, EventArgs e)
        {
            // The layout puts grpWelcome2 at x 483 in a 934-wide client area. This shrinks the
            // form and stacks both boxes at (12, 12), so visibility alone picks which one shows.
            this.Size = new System.Drawing.Size(469, 238);
            this.grpWelcome1.Location = new System.Drawing.Point(12, 12);
            this.grpWelcome2.Location = new System.Drawing.Point(12, 12);
            this.ShowStep1();
        }

        /// <summary>
        /// Next and Finish share the location (375, 177), so each step shows only one of them.
        /// </summary>
        public void ShowStep1()
        {
            this.grpWelcome1.Visible = true;
            this.grpWelcome2.Visible = false;
            this.btnFinish.Visible = false;
            this.btnPrevious.Visible = false;
            this.btnNext.Visible = true;
            this.CurrentStep = Steps.Step1;
        }

        public void ShowStep2()
        {
            this.grpWelcome1.Visible = false;
            this.grpWelcome2.Visible = true;
            this.btnFinish.Visible = true;
            this.btnPrevious.Visible = true;
            this.btnNext.Visible = false;
            this.CurrentStep = Steps.Step2;
        }

        private void btnPrevious_Click(object sender, EventArgs e)
        {
            Steps z = this.CurrentStep;
            // From Step1 the button is hidden, so only Step2 goes back.
            if (z != Steps.Step2)
            {
                return;
            }

            this.ShowStep1();
        }

        private void btnHelp_Click(object sender, EventArgs e)
        {
            ViewManager.OpenHelp(ViewManager.HelpCriteria.WelcomeWindow);
        }

        /// <summary>
        /// F1 opens the same help topic as the Help button.
        /// </summary>
        private void frmFirstLoad_HelpRequested(object sender, HelpEventArgs hlpevent)
        {
            ViewManager.OpenHelp(ViewManager.HelpCriteria.WelcomeWindow);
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmFirstLoad));
            this.lblWelcomeMessage = new System.Windows.Forms.Label();
            this.chkEnableVoice = new System.Windows.Forms.CheckBox();
            this.btnNext = new System.Windows.Forms.Button();
            this.btnPrevious = new System.Windows.Forms.Button();
            this.btnFinish = new System.Windows.Forms.Button();
            this.grpWelcome1 = new System.Windows.Forms.GroupBox();
            this.grpWelcome2 = new System.Windows.Forms.GroupBox();
            this.lblWelcomeMessage2 = new System.Windows.Forms.Label();
            this.btnHelp = new System.Windows.Forms.Button();
            this.grpWelcome1.SuspendLayout();
            this.grpWelcome2.SuspendLayout();
            this.SuspendLayout();
            // 
            // lblWelcomeMessage
            // 
            this.lblWelcomeMessage.Location = new System.Drawing.Point(6, 30);
            this.lblWelcomeMessage.Name = "lblWelcomeMessage";
            this.lblWelcomeMessage.Size = new System.Drawing.Size(427, 70);
            this.lblWelcomeMessage.TabIndex = 0;
            this.lblWelcomeMessage.Text = resources.GetString("lblWelcomeMessage.Text");
            // 
            // chkEnableVoice
            // 
            this.chkEnableVoice.AutoSize = true;
            this.chkEnableVoice.Checked = true;
            this.chkEnableVoice.CheckState = System.Windows.Forms.CheckState.Checked;
            this.chkEnableVoice.Location = new System.Drawing.Point(9, 117);
            this.chkEnableVoice.Name = "chkEnableVoice";
            this.chkEnableVoice.Size = new System.Drawing.Size(138, 17);
            this.chkEnableVoice.TabIndex = 1;
            this.chkEnableVoice.Text = "Enable reading out loud";
            this.chkEnableVoice.UseVisualStyleBackColor = true;
            // 
            // btnNext
            // 
            this.btnNext.Location = new System.Drawing.Point(375, 177);
            this.btnNext.Name = "btnNext";
            this.btnNext.Size = new System.Drawing.Size(75, 23);
            this.btnNext.TabIndex = 2;
            this.btnNext.Text = "Next";
            this.btnNext.UseVisualStyleBackColor = true;
            this.btnNext.Click += new System.EventHandler(this.btnNext_Click);
            // 
            // btnPrevious
            // 
            this.btnPrevious.Location = new System.Drawing.Point(294, 177);
            this.btnPrevious.Name = "btnPrevious";
            this.btnPrevious.Size = new System.Drawing.Size(75, 23);
            this.btnPrevious.TabIndex = 3;
            this.btnPrevious.Text = "Previous";
            this.btnPrevious.UseVisualStyleBackColor = true;
            this.btnPrevious.Click += new System.EventHandler(this.btnPrevious_Click);
            // 
            // btnFinish
            // 
            this.btnFinish.Location = new System.Drawing.Point(375, 177);
            this.btnFinish.Name = "btnFinish";
            this.btnFinish.Size = new System.Drawing.Size(75, 23);
            this.btnFinish.TabIndex = 4;
            this.btnFinish.Text = "Finish";
            this.btnFinish.UseVisualStyleBackColor = true;
            this.btnFinish.Click += new System.EventHandler(this.btnFinish_Click);
            // 
            // grpWelcome1
            // 
            this.grpWelcome1.Controls.Add(this.lblWelcomeMessage);
            this.grpWelcome1.Controls.Add(this.chkEnableVoice);
            this.grpWelcome1.Location = new System.Drawing.Point(12, 12);
            this.grpWelcome1.Name = "grpWelcome1";
            this.grpWelcome1.Size = new System.Drawing.Size(438, 159);
            this.grpWelcome1.TabIndex = 7;
            this.grpWelcome1.TabStop = false;
            this.grpWelcome1.Text = "Read Out Loud";
            // 
            // grpWelcome2
            // 
            this.grpWelcome2.Controls.Add(this.lblWelcomeMessage2);
            this.grpWelcome2.Location = new System.Drawing.Point(483, 12);
            this.grpWelcome2.Name = "grpWelcome2";
            this.grpWelcome2.Size = new System.Drawing.Size(438, 159);
            this.grpWelcome2.TabIndex = 8;
            this.grpWelcome2.TabStop = false;
            this.grpWelcome2.Text = "Getting Started";
            // 
            // lblWelcomeMessage2
            // 
            this.lblWelcomeMessage2.Location = new System.Drawing.Point(5, 30);
            this.lblWelcomeMessage2.Name = "lblWelcomeMessage2";
            this.lblWelcomeMessage2.Size = new System.Drawing.Size(427, 118);
            this.lblWelcomeMessage2.TabIndex = 0;
            this.lblWelcomeMessage2.Text = resources.GetString("lblWelcomeMessage2.Text");
            // 
            // btnHelp
            // 
            this.btnHelp.Location = new System.Drawing.Point(12, 177);
            this.btnHelp.Name = "btnHelp";
            this.btnHelp.Size = new System.Drawing.Size(75, 23);
            this.btnHelp.TabIndex = 9;
            this.btnHelp.Text = "Help";
            this.btnHelp.UseVisualStyleBackColor = true;
            this.btnHelp.Click += new System.EventHandler(this.btnHelp_Click);
            // 
            // frmFirstLoad
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(934, 212);
            this.ControlBox = false;
            this.Controls.Add(this.btnHelp);
            this.Controls.Add(this.grpWelcome2);
            this.Controls.Add(this.grpWelcome1);
            this.Controls.Add(this.btnFinish);
            this.Controls.Add(this.btnPrevious);
            this.Controls.Add(this.btnNext);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.Name = "frmFirstLoad";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Welcome";
            this.TopMost = true;
            this.Load += new System.EventHandler(this.frmFirstLoad_Load);
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.frmFirstLoad_FormClosing);
            this.HelpRequested += new System.Windows.Forms.HelpEventHandler(this.frmFirstLoad_HelpRequested);
            this.grpWelcome1.ResumeLayout(false);
            this.grpWelcome1.PerformLayout();
            this.grpWelcome2.ResumeLayout(false);
            this.ResumeLayout(false);
        }
        
        public enum Steps
        {
            Step1 = 0,
            Step2 = 1
        }
    }
}
