/*
 * Drives the application's dialogs through the Ui helpers, which find controls by name, set them,
 * click buttons and answer any message boxes, and then checks what reached storage rather than
 * what the form holds in memory. Each test but the last starts with TestEnvironment.Reset, and the
 * connection-profile tests clear the handler and reload from the profiles file before asserting. A
 * refused save is shown by the strings Ui.AnswerDialogs returns, one for each dialog it answered,
 * together with an unchanged store afterwards.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using MivoVio.Data;
using MivoVio.DataHandlers;
using MivoVio.HelperClasses;
using Xunit;

namespace MivoVio.Tests
{
    public class DialogTests
    {
        [Fact]
        public void NewConnectionIsSavedToTheProfilesFile()
        {
            // Reset returns the storage folder, which is used below to read ConnectionProfiles.xml
            // directly.
            string storage = TestEnvironment.Reset();
            bool updated = false;

            Ui.Run(() =>
            {
                frmConnectionProfile frm = new frmConnectionProfile("");
                // The flag records that the form raised OnUpdate; it is checked only after Ui.Run
                // has returned.
                frm.OnUpdate += () => updated = true;
                frm.Show();
                Ui.Get<TextBox>(frm, "txtProfileName").Text = "Helpdesk";
                // The index is the enum's integer value, so this only works while the combo's
                // items are in the same order as ConnectionProfileType.
                Ui.Get<ComboBox>(frm, "cboConnectionType").SelectedIndex = (int)ConnectionProfile.ConnectionProfileType.ExternalProvider;
                Ui.Get<TextBox>(frm, "txtConnectionURL").Text = "http://127.0.0.1:9/NotifyService.asmx";
                Ui.Get<TextBox>(frm, "txtAuthUsername").Text = "agent";
                Ui.Get<TextBox>(frm, "txtAuthPassword").Text = "s3cret";
                Ui.Get<TextBox>(frm, "txtDataUsername").Text = "alice";
                Ui.Click(frm, "btnSave");
                frm.Dispose();
            });

            Assert.True(updated);
            // The raw file must contain Encryption.ToBase64 of the password, so the password is
            // stored in that encoded form, while the reloaded profile below gives back the plain
            // "s3cret".
            Assert.Contains(Encryption.ToBase64("s3cret"), File.ReadAllText(Path.Combine(storage, "ConnectionProfiles.xml")));
            // Clearing and then reloading makes every assertion below read what was written to the
            // file, not the profile object the form created.
            ConnectionProfileHandler.ClearProfiles();
            ConnectionProfileHandler.LoadProfilesFromFile();
            ConnectionProfile saved = ConnectionProfileHandler.GetAllProfiles().Single();
            Assert.Equal("Helpdesk", saved.ProfileName);
            Assert.Equal(ConnectionProfile.ConnectionProfileType.ExternalProvider, saved.ConnectionType);
            Assert.Equal("http://127.0.0.1:9/NotifyService.asmx", saved.ConnectionURL);
            Assert.Equal("agent", saved.AuthUsername);
            Assert.Equal("s3cret", saved.AuthPassword);
            Assert.Equal("alice", saved.DataUsername);
            // A newly saved profile comes back as Stopped.
            Assert.Equal(ConnectionProfile.ConnectionStatusType.Stopped, saved.ConnectionStatus);
        }

        [Fact]
        public void EditConnectionChangesTheProfileOnlyOnSave()
        {
            TestEnvironment.Reset();
            ConnectionProfile profile = TestEnvironment.AddProfile("Mail", ConnectionProfile.ConnectionProfileType.SmarterMail);

            Ui.Run(() =>
            {
                frmConnectionProfile frm = new frmConnectionProfile(profile.ProfileGUID);
                frm.Show();
                Assert.Equal("Mail", Ui.Get<TextBox>(frm, "txtProfileName").Text);
                Ui.Get<TextBox>(frm, "txtProfileName").Text = "Mail server";
                Ui.Get<ComboBox>(frm, "cboConnectionType").SelectedIndex = (int)ConnectionProfile.ConnectionProfileType.SmarterStats;
                // Changing the controls leaves the profile object alone until Save is clicked; the
                // name is still "Mail" at this point.
                Assert.Equal("Mail", profile.ProfileName);
                Ui.Click(frm, "btnSave");
                frm.Dispose();
            });

            ConnectionProfileHandler.ClearProfiles();
            ConnectionProfileHandler.LoadProfilesFromFile();
            // The edited values are found under the original GUID after a reload from file.
            ConnectionProfile saved = ConnectionProfileHandler.GetProfile(profile.ProfileGUID);
            Assert.Equal("Mail server", saved.ProfileName);
            Assert.Equal(ConnectionProfile.ConnectionProfileType.SmarterStats, saved.ConnectionType);
        }

        [Fact]
        public void ConnectionWithoutNameOrUrlIsRefused()
        {
            TestEnvironment.Reset();

            Ui.Run(() =>
            {
                frmConnectionProfile frm = new frmConnectionProfile("");
                frm.Show();
                // An empty form gives one "Missing Value" dialog, and with only a name filled in
                // the save is still refused with the same dialog, so the URL is required as well.
                Assert.Equal(new[] { "Missing Value" }, Ui.AnswerDialogs(() => Ui.Click(frm, "btnSave")));
                Ui.Get<TextBox>(frm, "txtProfileName").Text = "No address";
                Assert.Equal(new[] { "Missing Value" }, Ui.AnswerDialogs(() => Ui.Click(frm, "btnSave")));
                frm.Dispose();
            });

            // Neither refused save added a profile.
            Assert.Empty(ConnectionProfileHandler.GetAllProfiles());
        }

        [Fact]
        public void SettingsSavedThroughTheDialogLoadBack()
        {
            TestEnvironment.Reset();

            Ui.Run(() =>
            {
                frmSettings frm = new frmSettings();
                frm.Show();
                Ui.Get<CheckBox>(frm, "chkNotifyPlaySound").Checked = false;
                Ui.Get<CheckBox>(frm, "chkEnableConnectionNotifications").Checked = true;
                // Index 2 is expected to load back as a SoundInterval of 10000 below, which
                // depends on the order of the combo's items.
                Ui.Get<ComboBox>(frm, "cboSoundInterval").SelectedIndex = 2;
                Ui.Click(frm, "btnSave");
                frm.Dispose();
            });

            SettingsHandler.SaveSettings(new Settings(), TestEnvironment.TempPath(".xml"));
            // The assertions follow a load from file, so they check the values that the dialog's
            // save persisted.
            SettingsHandler.LoadSettingsFromFile();
            Assert.False(SettingsHandler.GlobalSettings.NotifyPlaySound);
            Assert.True(SettingsHandler.GlobalSettings.EnableConnectionNotifications);
            Assert.Equal(10000, SettingsHandler.GlobalSettings.SoundInterval);
        }

        [Fact]
        public void SettingsRefuseASoundFileThatDoesNotExist()
        {
            TestEnvironment.Reset();

            Ui.Run(() =>
            {
                frmSettings frm = new frmSettings();
                frm.Show();
                Ui.Get<CheckBox>(frm, "chkNotifyPlaySound").Checked = false;
                Ui.Get<TextBox>(frm, "txtSoundFile").Text = "/nowhere/missing.wav";
                // The path does not exist, so Save answers with a single "Sound File Not Found"
                // dialog and stops.
                Assert.Equal(new[] { "Sound File Not Found" }, Ui.AnswerDialogs(() => Ui.Click(frm, "btnSave")));
                frm.Dispose();
            });

            // NotifyPlaySound still holds its earlier value, so the unchecked box was not applied
            // by the refused save.
            Assert.True(SettingsHandler.GlobalSettings.NotifyPlaySound);
        }

        [Fact]
        public void ExportedProfilesImportBack()
        {
            TestEnvironment.Reset();
            // The last assertion expects the passwords "Tickets-pw" and "Other-pw", so the export
            // and import must carry the passwords these two profiles are given here.
            TestEnvironment.AddProfile("Tickets", ConnectionProfile.ConnectionProfileType.SmarterTrack, "http://127.0.0.1:7/a.asmx");
            TestEnvironment.AddProfile("Other", ConnectionProfile.ConnectionProfileType.ExternalProvider, "http://127.0.0.1:8/b.asmx");
            string file = TestEnvironment.TempPath(".xml");
            bool updated = false;

            Ui.Run(() =>
            {
                frmImportExport export = new frmImportExport { DataType = frmImportExport.DataInteractionType.Export };
                export.Show();
                Ui.Get<TextBox>(export, "txtFilePath").Text = file;
                Ui.Click(export, "btnAction");
                export.Dispose();
            });

            // Deleting every profile means that anything present at the end came from the imported
            // file.
            foreach (ConnectionProfile profile in ConnectionProfileHandler.GetAllProfiles())
                ConnectionProfileHandler.DeleteProfile(profile.ProfileGUID);

            Ui.Run(() =>
            {
                frmImportExport import = new frmImportExport { DataType = frmImportExport.DataInteractionType.Import };
                import.OnUpdate += () => updated = true;
                import.Show();
                Ui.Get<TextBox>(import, "txtFilePath").Text = file;
                // Once the path is set, both profiles from the exported file are listed, and both
                // are checked.
                Assert.Equal(2, Ui.Get<CheckedListBox>(import, "clbProfiles").CheckedItems.Count);
                Ui.Click(import, "btnAction");
                import.Dispose();
            });

            Assert.True(updated);
            // Reload from file again so the comparison reads the stored profiles.
            ConnectionProfileHandler.ClearProfiles();
            ConnectionProfileHandler.LoadProfilesFromFile();
            var back = ConnectionProfileHandler.GetAllProfiles().OrderBy(p => p.ProfileName).Select(p => p.ProfileName + "|" + p.ConnectionType + "|" + p.ConnectionURL + "|" + p.AuthPassword);
            Assert.Equal(new[] { "Other|ExternalProvider|http://127.0.0.1:8/b.asmx|Other-pw", "Tickets|SmarterTrack|http://127.0.0.1:7/a.asmx|Tickets-pw" }, back);
        }

        [Fact]
        public void ImportRefusesAFileThatDoesNotExist()
        {
            TestEnvironment.Reset();
            // TempPath only yields a path; nothing creates the file, and that is what makes the
            // import fail.
            string file = TestEnvironment.TempPath(".xml");

            Ui.Run(() =>
            {
                frmImportExport import = new frmImportExport { DataType = frmImportExport.DataInteractionType.Import };
                import.Show();
                Ui.Get<TextBox>(import, "txtFilePath").Text = file;
                Assert.Equal(new[] { "File Not Found" }, Ui.AnswerDialogs(() => Ui.Click(import, "btnAction")));
                import.Dispose();
            });

            // The refused import did not create the file.
            Assert.False(File.Exists(file));
        }

        [Fact]
        public void AboutShowsThePictureAndVersion()
        {
            Ui.Run(() =>
            {
                frmAbout frm = new frmAbout();
                frm.Show();
                Assert.NotNull(Ui.Get<PictureBox>(frm, "picIcon").Image);
                Assert.Equal("Version " + typeof(frmAbout).Assembly.GetName().Version.ToString(3), Ui.Get<Label>(frm, "lblVersion").Text);
                frm.Dispose();
            });
        }
    }
}
