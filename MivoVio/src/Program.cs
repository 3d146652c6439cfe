using System;
using System.Windows.Forms;
using System.Diagnostics;
using MivoVio.HelperClasses;

namespace MivoVio
{
    static class Program
    {
        /// <summary>
        /// The main entry point for the application.
        /// </summary>
        [STAThread]
        static void Main(params String[] args)
        {
            //Check if there is already an an instance of MivoVio open
            if (Process.GetProcessesByName(Process.GetCurrentProcess().ProcessName).Length > 1)
            {
                // The process list includes this instance, so more than one match means another
                // process with the same name is running.
                MessageBox.Show("You already have MivoVio running on this machine! Check your task tray for any open instances of MivoVio.", "Multiple Instances Detected", MessageBoxButtons.OK, MessageBoxIcon.Warning);

                //Take no futher action, exit app.
                Application.Exit();

                //Return from the main proc
                return;
            }

            //Enable Visual Styles
            Application.EnableVisualStyles();
            // Must be called before any window is created.
            Application.SetCompatibleTextRenderingDefault(false);

            // Only the first argument is checked, ignoring case.
            if (args != null && args.Length > 0 && args[0].ToLowerInvariant().Equals("/starthidden"))
            {
                // This form is not passed to Application.Run, so the message loop keeps running
                // after the form closes and ends only when Application.Exit is called.
                frmMain frm = new frmMain();
                //Make sure the app does not appear
                frm.Visible = false;
                frm.Hide();

                //Force the app to be minimized and to get minimized to tray.
                frm.WindowState = FormWindowState.Minimized;
                WindowStateManager.CurrentState = WindowStateManager.StateTypes.Minimized;

                //Run the app
                Application.Run();
            }
            else
            {
                Application.Run(new frmMain());
            }
        }
    }
}
