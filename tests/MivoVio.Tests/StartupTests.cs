/*
 * Opens the main window on the shared UI thread and checks what startup builds. One test adds a
 * profile, then checks the product folders in the tree and that the notification grid has a data
 * source. The other resets with IsFirstLoad set, answers the welcome dialog by clicking through
 * its steps, and reads the saved settings file to confirm the choices were stored.
 */
using System.IO;
using System.Linq;
using System.Windows.Forms;
using MivoVio.Data;
using MivoVio.DataHandlers;
using Xunit;

namespace MivoVio.Tests
{
    public class StartupTests
    {
        [Fact]
        public void MainWindowBuildsTheTreeWithEveryProductFolder()
        {
            TestEnvironment.Reset();
            ConnectionProfile stats = TestEnvironment.AddProfile("Stats", ConnectionProfile.ConnectionProfileType.SmarterStats);

            Ui.Run(() =>
            {
                frmMain frm = new frmMain();
                frm.Show();
                Ui.Pump(300);

                TreeView tree = Ui.Get<TreeView>(frm, "tvConnections");
                string[] names = tree.Nodes.Cast<TreeNode>().Select(n => n.Name).ToArray();
                // The top-level nodes come in this fixed order, and every product folder is
                // present even when it holds no profiles. The single profile added above becomes
                // the first child of its folder.
                Assert.Equal(new[] { "tvAllNotifications", "tvSmarterMail", "tvSmarterTrack", "tvSmarterStats", "tvExternalProvider", "tvPluginProvider" }, names);
                Assert.Equal(stats.ProfileGUID, tree.Nodes["tvSmarterStats"].Nodes[0].Name);
                Assert.NotNull(Ui.Get<DataGridView>(frm, "gvNotifications").DataSource);
                frm.Dispose();
            });
        }

        [Fact]
        public void FirstStartWalksTheWelcomeStepsAndSavesTheChoice()
        {
            string storage = TestEnvironment.Reset(isFirstLoad: true);
            var steps = new System.Collections.Generic.List<frmFirstLoad.Steps>();

            Ui.Run(() =>
            {
                frmMain frm = new frmMain();
                // AnswerDialogs passes the modal welcome dialog to this callback, which records
                // the step at the start, after Next and after Previous. It then clears the voice
                // box and clicks Next and Finish, which close the dialog.
                var dialogs = Ui.AnswerDialogs(() => { frm.Show(); Ui.Pump(1500); }, dialog =>
                {
                    frmFirstLoad welcome = (frmFirstLoad)dialog;
                    steps.Add(welcome.CurrentStep);
                    Ui.Click(welcome, "btnNext");
                    steps.Add(welcome.CurrentStep);
                    Ui.Click(welcome, "btnPrevious");
                    steps.Add(welcome.CurrentStep);
                    Ui.Get<CheckBox>(welcome, "chkEnableVoice").Checked = false;
                    Ui.Click(welcome, "btnNext");
                    Ui.Click(welcome, "btnFinish");
                });
                Assert.Equal(new[] { "Welcome" }, dialogs);
                frm.Dispose();
            });

            // Next moves from Step1 to Step2, and Previous returns to Step1.
            Assert.Equal(new[] { frmFirstLoad.Steps.Step1, frmFirstLoad.Steps.Step2, frmFirstLoad.Steps.Step1 }, steps.ToArray());
            // After Finish, IsFirstLoad is saved as False, and the cleared voice box is saved as
            // NotifyReadToMe False.
            string xml = File.ReadAllText(Path.Combine(storage, "Settings.xml"));
            Assert.Contains("<IsFirstLoad value=\"False\" />", xml);
            Assert.Contains("<NotifyReadToMe value=\"False\" />", xml);
        }
    }
}
