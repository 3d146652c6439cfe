/*
 * Keeps one process-wide settings object, filled lazily from an XML file the first time
 * GlobalSettings is read and written back to that file by the SaveSettings overloads.
 * LoadSettingsFromFile creates the file with default values when it is absent, then copies each
 * recognised child of the Settings element into the shared object. WriteSettingsToFile emits the
 * same element names, each carrying a single value attribute, so the two methods must stay in
 * step. Every public entry point locks on SettingsKey, and because C# locks are re-entrant on the
 * owning thread, the nested calls from the getter into loading and from loading into saving do not
 * block.
 */
using System;
using System.IO;
using MivoVio.HelperClasses;
using MivoVio.Data;
using System.Xml;

namespace MivoVio.DataHandlers
{
    public class SettingsHandler
    {
        /// <summary>
        /// Set only after a load that raised no exception; while it is false, every read of
        /// GlobalSettings tries to load from the file again.
        /// </summary>
        public static bool HasLoadedFromFile = false;

        /// <summary>
        /// The shared instance. Loading writes parsed values into this existing object, so any
        /// setting missing from the file or failing to parse keeps the value it already held here.
        /// </summary>
        private static Settings globalSettings = new Settings();
        /// <summary>
        /// Lock object for every method in this class; WriteSettingsToFile takes no lock of its own
        /// and relies on its callers holding this one.
        /// </summary>
        public static string SettingsKey = "";

        /// <summary>
        /// Reads the settings file into globalSettings. Errors are logged through TrackingHelper
        /// rather than thrown, and in that case HasLoadedFromFile stays false.
        /// </summary>
        public static void LoadSettingsFromFile()
        {
            string strSettingsPath;
            Settings settings;
            // Declared outside the try so the finally block can close it.
            XmlTextReader xReader = null;
            bool blnTemp;
            int intTemp;

            lock (SettingsKey)
            {
                try
                {
                    strSettingsPath = AppPath.SettingsFilePath;

                    // if file doesn't exist, write out a new one
                    if (!File.Exists(strSettingsPath))
                    {
                        // The new default object replaces globalSettings through SaveSettings and
                        // is written out, so the read below parses those same defaults back into
                        // it.
                        settings = new Settings();
                        SaveSettings(settings, strSettingsPath);
                    }

                    // If an exception is thrown before Close further down, or the file has no
                    // Settings element, the finally block below closes this reader.
                    xReader = new XmlTextReader(AppPath.SettingsFilePath);
                    // Stops the reader from resolving external resources, such as a DTD referenced
                    // by the file.
                    xReader.XmlResolver = null;

                    // start the reader, then run through all of the nodes
                    while (xReader.Read())
                    {
                        // The XML declaration and the child elements have other names, so this
                        // first matches on the opening Settings element.
                        if (xReader.Name.ToUpperInvariant() == "SETTINGS")
                        {
                            blnTemp = false;
                            intTemp = -1;

                            // Steps off the Settings start element onto its first child.
                            xReader.Read();

                            // loop until we reach the end element
                            while (xReader.Name.ToUpperInvariant() != "SETTINGS"
                                   && xReader.NodeType != XmlNodeType.EndElement)
                            {
                                // The enclosing loop ends at the first end-element node of any
                                // name, so it relies on each child being an empty element carrying
                                // an attribute, as WriteSettingsToFile writes them; a child with
                                // its own closing tag would end parsing there. Nodes such as
                                // whitespace are neither elements nor end elements and are stepped
                                // over.
                                if (xReader.NodeType == XmlNodeType.Element)
                                {
                                    // Names are compared case-insensitively and element order in
                                    // the file does not matter; an element name with no case here
                                    // is ignored.
                                    switch (xReader.Name.ToUpperInvariant())
                                    {
                                        case "NOTIFICATIONSOUNDFILE":
                                            // A missing value attribute stores null here.
                                            globalSettings.NotificationSoundFile = xReader["value"];
                                            break;
                                        case "NOTIFYPOPUPBALLOON":
                                            // If the value attribute is missing, the indexer
                                            // returns null and ToLowerInvariant throws, which
                                            // aborts the rest of the load through the catch below.
                                            // A value other than true or false, for example "yes",
                                            // fails the parse and leaves the setting unchanged.
                                            if (!bool.TryParse(xReader["value"].ToLowerInvariant(), out blnTemp)) { break; }

                                            globalSettings.NotifyPopupBalloon = blnTemp;
                                            break;
                                        case "NOTIFYANIMATEICON":
                                            if (!bool.TryParse(xReader["value"].ToLowerInvariant(), out blnTemp)) { break; }

                                            globalSettings.NotifyAnimateIcon = blnTemp;
                                            break;
                                        case "NOTIFYPLAYSOUND":
                                            if (!bool.TryParse(xReader["value"].ToLowerInvariant(), out blnTemp)) { break; }

                                            globalSettings.NotifyPlaySound = blnTemp;
                                            break;
                                        case "NOTIFYSHOWINTERFACE":
                                            if (!bool.TryParse(xReader["value"].ToLowerInvariant(), out blnTemp)) { break; }

                                            globalSettings.NotifyShowInterface = blnTemp;
                                            break;
                                        case "NOTASKBARMINIMIZED":
                                            if (!bool.TryParse(xReader["value"].ToLowerInvariant(), out blnTemp)) { break; }

                                            globalSettings.NoTaskbarMinimized = blnTemp;
                                            break;
                                        case "NOTIFYONLYMINIMIZED":
                                            if (!bool.TryParse(xReader["value"].ToLowerInvariant(), out blnTemp)) { break; }

                                            globalSettings.NotifyOnlyMinimized = blnTemp;
                                            break;
                                        case "ENABLEERRORLOGGING":
                                            if (!bool.TryParse(xReader["value"].ToLowerInvariant(), out blnTemp)) { break; }

                                            globalSettings.EnableErrorLogging = blnTemp;
                                            break;
                                        case "ENABLEERRORNOTIFICATIONS":
                                            if (!bool.TryParse(xReader["value"].ToLowerInvariant(), out blnTemp)) { break; }

                                            globalSettings.EnableErrorNotifications = blnTemp;
                                            break;
                                        case "ENABLECONNECTIONLOGGING":
                                            if (!bool.TryParse(xReader["value"].ToLowerInvariant(), out blnTemp)) { break; }

                                            globalSettings.EnableConnectionLogging = blnTemp;
                                            break;
                                        case "ENABLECONNECTIONNOTIFICATIONS":
                                            if (!bool.TryParse(xReader["value"].ToLowerInvariant(), out blnTemp)) { break; }

                                            globalSettings.EnableConnectionNotifications = blnTemp;
                                            break;
                                        case "ENABLENOTIFICATIONLOGGING":
                                            if (!bool.TryParse(xReader["value"].ToLowerInvariant(), out blnTemp)) { break; }

                                            globalSettings.EnableNotificationLogging = blnTemp;
                                            break;
                                        case "AUTONAVIGATENEWALERTS":
                                            if (!bool.TryParse(xReader["value"].ToLowerInvariant(), out blnTemp)) { break; }

                                            globalSettings.AutoNavigateNewAlerts = blnTemp;
                                            break;
                                        case "MINIMIZEONDISMISSALL":
                                            if (!bool.TryParse(xReader["value"].ToLowerInvariant(), out blnTemp)) { break; }

                                            globalSettings.MinimizeOnDismissAll = blnTemp;
                                            break;
                                        case "MESSAGEONFIRSTMINIMIZE":
                                            if (!bool.TryParse(xReader["value"].ToLowerInvariant(), out blnTemp)) { break; }

                                            globalSettings.MessageOnFirstMinimize = blnTemp;
                                            break;
                                        case "NOTIFYREADTOME":
                                            if (!bool.TryParse(xReader["value"].ToLowerInvariant(), out blnTemp)) { break; }

                                            globalSettings.NotifyReadToMe = blnTemp;
                                            break;
                                        case "ISFIRSTLOAD":
                                            if (!bool.TryParse(xReader["value"].ToLowerInvariant(), out blnTemp)) { break; }

                                            globalSettings.IsFirstLoad = blnTemp;
                                            break;
                                        case "SOUNDINTERVAL":
                                            // A value of "30" sets an interval of 30; text such as
                                            // "abc", or a number outside the Int32 range, fails
                                            // the parse and keeps the old value.
                                            if (int.TryParse(xReader["value"].ToLowerInvariant(), out intTemp))
                                            {
                                                globalSettings.SoundInterval = intTemp;
                                            }
                                            break;
                                    }
                                }

                                // move to next node
                                xReader.Read();
                            } // end while looking for element
                            // Closing here ends the outer loop, so only the first Settings element
                            // in the file is read.
                            xReader.Close();

                            // end loop, we'll assumed we have all the info needed
                        } // end if element reached
                    } // end while

                    // Also reached when the file has no Settings element, in which case
                    // globalSettings keeps its prior values and is still marked as loaded.
                    HasLoadedFromFile = true;
                } // end try
                catch (Exception ex)
                {
                    string strMessage = "Error occurred while loading settings from file";
                    // The exception is logged and not rethrown; callers see no failure apart from
                    // HasLoadedFromFile staying false, and values parsed before the error remain
                    // in globalSettings.
                    TrackingHelper.TrackError(TrackingHelper.RecordType.Both, "Error Occurred", strMessage, strMessage, ex);
                }
                finally
                {
                    if (xReader != null)
                    {
                        // Covers the paths where the close inside the loop was not reached: an
                        // exception, or a file without a Settings element.
                        xReader.Close();
                    }
                }
            } // end lock
        }

        /// <summary>
        /// Writes every setting as an empty element with one value attribute under a Settings root.
        /// Element names must match the case labels in LoadSettingsFromFile, so adding a setting
        /// needs an entry in both places.
        /// </summary>
        private static void WriteSettingsToFile(Settings settings, string filePath)
        {
            string strFilePath;
            // Declared outside the try so the finally block can close it after a failure.
            XmlTextWriter settingsWriter = null;

            try
            {
                // A null or empty path falls back to the application's settings file.
                strFilePath = (filePath == null || filePath.Length == 0) ? AppPath.SettingsFilePath : filePath;
                // A null encoding makes the writer use UTF-8; the file at the path is created, or
                // overwritten if it exists.
                settingsWriter = new XmlTextWriter(strFilePath, null);

                settingsWriter.WriteStartDocument();
                settingsWriter.WriteStartElement("Settings");

                // Notification sound file...sets the default notification sound...must be WAV format
                settingsWriter.WriteStartElement("NotificationSoundFile");
                settingsWriter.WriteAttributeString("value", settings.NotificationSoundFile);
                settingsWriter.WriteEndElement();

                // Notification popup balloon...shows/hides the "status balloon" style notification popup window
                settingsWriter.WriteStartElement("NotifyPopupBalloon");
                // bool.ToString gives "True" or "False", which bool.TryParse in the loader reads
                // back regardless of case.
                settingsWriter.WriteAttributeString("value", settings.NotifyPopupBalloon.ToString());
                settingsWriter.WriteEndElement();

                // Notification animate icon...blinks the system tray icon when notifications are present
                settingsWriter.WriteStartElement("NotifyAnimateIcon");
                settingsWriter.WriteAttributeString("value", settings.NotifyAnimateIcon.ToString());
                settingsWriter.WriteEndElement();

                // Notification play sound...plays the alert sound for notifications
                settingsWriter.WriteStartElement("NotifyPlaySound");
                settingsWriter.WriteAttributeString("value", settings.NotifyPlaySound.ToString());
                settingsWriter.WriteEndElement();

                // Notification show interface...shows/hides the notification interface for notification alerts
                settingsWriter.WriteStartElement("NotifyShowInterface");
                settingsWriter.WriteAttributeString("value", settings.NotifyShowInterface.ToString());
                settingsWriter.WriteEndElement();

                // No taskbar minimized...shows/hides the Notify window in the taskbar when the application is minimized
                settingsWriter.WriteStartElement("NoTaskbarMinimized");
                settingsWriter.WriteAttributeString("value", settings.NoTaskbarMinimized.ToString());
                settingsWriter.WriteEndElement();

                // Notify only when minimized
                settingsWriter.WriteStartElement("NotifyOnlyMinimized");
                settingsWriter.WriteAttributeString("value", settings.NotifyOnlyMinimized.ToString());
                settingsWriter.WriteEndElement();

                // enable logging for errors
                settingsWriter.WriteStartElement("EnableErrorLogging");
                settingsWriter.WriteAttributeString("value", settings.EnableErrorLogging.ToString());
                settingsWriter.WriteEndElement();

                // enable logging/notifications for errors...also requires EnableErrorLogging to be "true"
                settingsWriter.WriteStartElement("EnableErrorNotifications");
                settingsWriter.WriteAttributeString("value", settings.EnableErrorNotifications.ToString());
                settingsWriter.WriteEndElement();

                // enable logging for connections...enable logging for connection events (start/stop/pause)
                settingsWriter.WriteStartElement("EnableConnectionLogging");
                settingsWriter.WriteAttributeString("value", settings.EnableConnectionLogging.ToString());
                settingsWriter.WriteEndElement();

                // enable notifications for connections...also requires EnableConnectionLogging to be "true"
                settingsWriter.WriteStartElement("EnableConnectionNotifications");
                settingsWriter.WriteAttributeString("value", settings.EnableConnectionNotifications.ToString());
                settingsWriter.WriteEndElement();

                // enable logging for notifications...this option only determines logging, not notifications
                settingsWriter.WriteStartElement("EnableNotificationLogging");
                settingsWriter.WriteAttributeString("value", settings.EnableNotificationLogging.ToString());
                settingsWriter.WriteEndElement();

                // enables focus changing on notification interface when new alerts come in
                settingsWriter.WriteStartElement("AutoNavigateNewAlerts");
                settingsWriter.WriteAttributeString("value", settings.AutoNavigateNewAlerts.ToString());
                settingsWriter.WriteEndElement();

                // enables minimizing when dismiss all alerts is called
                settingsWriter.WriteStartElement("MinimizeOnDismissAll");
                settingsWriter.WriteAttributeString("value", settings.MinimizeOnDismissAll.ToString());
                settingsWriter.WriteEndElement();

                // let the user know about diff forms of visibility when minimizing the application
                settingsWriter.WriteStartElement("MessageOnFirstMinimize");
                settingsWriter.WriteAttributeString("value", settings.MessageOnFirstMinimize.ToString());
                settingsWriter.WriteEndElement();

                // reads new notifications aloud when they come in
                settingsWriter.WriteStartElement("NotifyReadToMe");
                settingsWriter.WriteAttributeString("value", settings.NotifyReadToMe.ToString());
                settingsWriter.WriteEndElement();

                // keeps track of when the application is run for the first time
                settingsWriter.WriteStartElement("IsFirstLoad");
                settingsWriter.WriteAttributeString("value", settings.IsFirstLoad.ToString());
                settingsWriter.WriteEndElement();

                // keeps track of how long to delay the notification sound
                settingsWriter.WriteStartElement("SoundInterval");
                // The integer text is read back by int.TryParse in the loader.
                settingsWriter.WriteAttributeString("value", settings.SoundInterval.ToString());
                settingsWriter.WriteEndElement();

                // Closes the Settings root; the loader's inner loop stops at this end element.
                settingsWriter.WriteEndElement();

                settingsWriter.Flush();
                settingsWriter.Close();
            } // end try
            catch (Exception ex)
            {
                string strMessage = "Error occurred while writing settings to file";
                // Logged and swallowed, so SaveSettings returns normally even when nothing, or
                // only part of the file, was written.
                TrackingHelper.TrackError(TrackingHelper.RecordType.Both, "Error Occurred", strMessage, strMessage, ex);
            } // end catch
            finally
            {
                // Closed after an error too, so the file is not left locked.
                if (settingsWriter != null)
                {
                    settingsWriter.Close();
                }
            }
        }

        /// <summary>
        /// The getter loads the file on first access, or again after a failed load, and returns the
        /// shared instance; the setter replaces that instance and writes it to the default path.
        /// </summary>
        public static Settings GlobalSettings
        {
            get
            {
                Settings settings;
                lock (SettingsKey)
                {
                    if (!HasLoadedFromFile)
                    {
                        // The current thread already holds the lock, and re-entering it inside
                        // LoadSettingsFromFile is allowed.
                        LoadSettingsFromFile();
                    }

                    settings = globalSettings;
                }
                return settings;
            }
            set
            {
                lock (SettingsKey)
                {
                    // HasLoadedFromFile is left as it is; if no load has succeeded yet, the next
                    // read loads from the file just written, which holds these same values.
                    SaveSettings(value);
                }
            }
        }

        /// <summary>
        /// Writes the current shared object, including any properties changed on it since loading,
        /// to the default settings path without replacing it.
        /// </summary>
        public static void SaveSettings()
        {
            lock (SettingsKey)
            {
                WriteSettingsToFile(globalSettings, null);
            }
        }

        /// <summary>
        /// Replaces the shared object, then writes it to the default path; the replacement stands
        /// even if the write fails and is only logged.
        /// </summary>
        public static void SaveSettings(Settings settings)
        {
            lock (SettingsKey)
            {
                globalSettings = settings;
                WriteSettingsToFile(settings, null);
            }
        }

        /// <summary>
        /// Same as the overload above but writes to filePath, where null or empty falls back to the
        /// default path. The loader calls this to create a missing settings file.
        /// </summary>
        public static void SaveSettings(Settings settings, string filePath)
        {
            lock (SettingsKey)
            {
                globalSettings = settings;
                WriteSettingsToFile(settings, filePath);
            }
        }
    }
}
