#region Using Statements
using System;
using System.Windows.Forms;
using MivoVio.HelperClasses;
#endregion

namespace MivoVio.Data
{
    /*
     * Class to represent the program settings.
     */
    public class Settings
    {
        public string NotificationSoundFile { get; set; }
        public bool NotifyPopupBalloon { get; set; }
        public bool NotifyAnimateIcon { get; set; }
        public bool NotifyPlaySound { get; set; }
        public bool NotifyShowInterface { get; set; }
        public bool NoTaskbarMinimized { get; set; }
        public bool NotifyOnlyMinimized { get; set; }
        public bool EnableErrorLogging { get; set; }
        public bool EnableErrorNotifications { get; set; }
        public bool EnableConnectionLogging { get; set; }
        public bool EnableConnectionNotifications { get; set; }
        public bool EnableNotificationLogging { get; set; }
        public bool AutoNavigateNewAlerts { get; set; }
        public bool MinimizeOnDismissAll { get; set; }
        public bool MessageOnFirstMinimize { get; set; }
        public bool NotifyReadToMe { get; set; }
        public bool IsFirstLoad { get; set; }
        public int SoundInterval { get; set; }

        #region Constructors
        /*
         * Default constructor for the Settings class.  The settings are given 
         * default values
         */
        public Settings()
        {
            NotificationSoundFile = AppPath.AppBinPath + "\\Sounds\\NewReminder.wav";
            NotifyPopupBalloon = true;
            NotifyAnimateIcon = true;
            NotifyPlaySound = true;
            NotifyShowInterface = false;
            NoTaskbarMinimized = true;
            NotifyOnlyMinimized = false;
            EnableErrorLogging = true;
            EnableErrorNotifications = false;
            EnableConnectionLogging = false;
            EnableConnectionNotifications = false;
            EnableNotificationLogging = false;
            AutoNavigateNewAlerts = true;
            MinimizeOnDismissAll = false;
            MessageOnFirstMinimize = true;
            NotifyReadToMe = true;
            IsFirstLoad = true;
            SoundInterval = -1;
        }
        #endregion

        #region Public Methods
        /*      
         * When no errors or connections need to show, this cuts down on a lot of process
         * being done on the program.
         */
        public bool ShouldShowMivoVio()
        {
            // Only error and connection notifications decide this. The other Notify and Enable
            // flags have no effect on the result.
            if (this.EnableErrorNotifications || this.EnableConnectionNotifications)
            {
                return true;
            }
            else
            {
                return false;
            }
        }

        /*      
        * When the soundfile is saved to the disk, if the MivoVio program
        * folder is migrated to another location, the sound won't play if it is
        * a hardcode full path.  Using the ".\" in the path it becomes base on the
        * current location of the program.
        */
        public string GetSoundFile()
        {
            // A null NotificationSoundFile throws here, because StartsWith is called on it before
            // any check.
            string retVal = this.NotificationSoundFile;
            if (retVal.StartsWith(".\\"))
            {
                // The leading ".\" is swapped for AppPath.AppBinPath and the rest is kept, so
                // ".\Sounds\a.wav" becomes AppBinPath followed by "Sounds\a.wav". This rebuilds
                // the full path under the program's current folder.
                return retVal.Substring(0, 2).Replace(".\\", AppPath.AppBinPath) + retVal.Substring(2, retVal.Length - 2);
            }
            else
            {
                // Paths without the ".\" prefix, such as the default from the constructor, come
                // back unchanged.
                return retVal;
            }
        }

        /*      
         * When the soundfile is saved to the disk, if the MivoVio program
         * folder is migrated to another location, the sound won't play if it is
         * a hardcode full path.  Using the ".\" in the path it becomes base on the
         * current location of the program.
         */
        public void SetSoundFile(string soundFile)
        {
            // A null soundFile throws here. Paths under the program folder are stored in the
            // relative ".\" form so the setting still works after the folder moves. GetSoundFile
            // turns them back into full paths.
            if (soundFile.StartsWith(AppPath.AppBinPath))
            {
                this.NotificationSoundFile = soundFile.Replace(AppPath.AppBinPath, ".\\");
            }
            else
            {
                this.NotificationSoundFile = soundFile;
            }
        }

        #endregion
    }
}
