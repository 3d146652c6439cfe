#region Using Statements
using System;
using System.Xml;
using System.Text;
using System.IO;
using System.Collections.Generic;
using MivoVio.Data;
using MivoVio.HelperClasses;
#endregion

namespace MivoVio.DataHandlers
{
    /*
     * Class to handle the Internal and Plugin Reminders.  This is done statically
     * So it makes it easier to pass data back forth between the two main external
     * interfaces
     */
    public class InternalReminderHandler
    {
        #region Variables
        /*      
         * This is the main reminder dictionary that stores all
         * of the internal reminders
         */
        private static Dictionary<string, Reminder> Reminders = new Dictionary<string, Reminder>();

        /*      
         * Object thats used for the locker
         */
        private static object RemindersLocker = new Object();
        #endregion

        #region Loading Methods
        /*      
         * The file load call for the normal internal reminders, no batch
         */
        public static void LoadRemindersFromFile()
        {
            try
            {
                LoadRemindersFromFile(AppPath.InternalAlertsFilePath);
            }
            catch (Exception ex)
            {
                String errorString = "Error occurred while loading internal reminders from file";
                TrackingHelper.TrackError(TrackingHelper.RecordType.Both, "Error Occurred", errorString, errorString, ex);
            }
        }

        /*      
         * The file load call for the normal internal reminders, batch load
         * method
         */
        public static void LoadRemindersFromFile(string fileLocation)
        {
            lock (RemindersLocker)
            {
                foreach (Reminder newReminder in InternalReminderHandler.GetRemindersFromFile(fileLocation))
                {
                    Reminders[newReminder.ReminderID] = newReminder;
                }
            }
        }

        /*      
         * The batch job that loads the reminders from file into a list, and then
         * returns the list to the call, so it can handle it accordingly.
         */
        public static List<Reminder> GetRemindersFromFile(string fileLocation)
        {
            List<Reminder> fileReminders = new List<Reminder>();

            FileInfo fileInfo = new FileInfo(fileLocation);
            if (fileInfo.Extension.ToUpperInvariant().Contains("XML"))
            {
                XmlTextReader xmlRead = null;
                try
                {
                    if (!File.Exists(fileLocation))
                    {
                        XmlTextWriter xmlWriter = new XmlTextWriter(fileLocation, null);
                        xmlWriter.WriteStartDocument();
                        xmlWriter.WriteStartElement("Reminders");
                        xmlWriter.WriteEndElement();
                        xmlWriter.Flush();
                        xmlWriter.Close();
                    }

                    xmlRead = new XmlTextReader(fileLocation);
                    xmlRead.XmlResolver = null;
                    while (xmlRead.Read())
                    {
                        switch (xmlRead.NodeType)
                        {
                            case XmlNodeType.Element:
                                if (xmlRead.Name == "Reminder")
                                {
                                    Reminder toProcess = InterpretReminder(ref xmlRead);
                                    if (toProcess != null)
                                    {
                                        fileReminders.Add(toProcess);
                                    }
                                }
                                break;

                        }
                    }
                    xmlRead.Close();
                }
                catch (Exception ex)
                {
                    String errorString = "Error occurred while getting internal reminders from file";
                    TrackingHelper.TrackError(TrackingHelper.RecordType.Both, "Error Occurred", errorString, errorString, ex);
                }
                finally
                {
                    if (xmlRead != null)
                    {
                        xmlRead.Close();
                    }
                }
            }

            return fileReminders;
        }

        public static Reminder InterpretReminder(ref XmlTextReader xmlRead)
        {
            Reminder retReminder = new Reminder();
            string guid = xmlRead["guid"] == null ? "" : xmlRead["guid"];
            if (string.IsNullOrEmpty(guid))
            {
                return null;
            }
            retReminder.ReminderID = guid;

            DateTime dtOutput = DateTime.MinValue;

            xmlRead.Read();
            while (xmlRead.Name.ToUpperInvariant() != "REMINDER" && xmlRead.NodeType != XmlNodeType.EndElement)
            {
                if(xmlRead.NodeType == XmlNodeType.Element)
                {
                    switch (xmlRead.Name.ToUpperInvariant())
                    {
                        case "SUBJECT":
                            retReminder.Subject = xmlRead["value"];
                            break;

                        case "PHONICSUBJECT":
                            retReminder.PhonicSubject = xmlRead["value"];
                            break;

                        case "BODYTEXT":
                            retReminder.BodyText = xmlRead["value"];
                            break;

                        case "SNOOZETIMEUTC":
                            if (DateTime.TryParse(xmlRead["value"], out dtOutput))
                            {
                                if (dtOutput > DateTime.MinValue)
                                {
                                    retReminder.SnoozeTimeUTC = dtOutput;
                                }
                            }
                            break;

                        case "TIMEOCCURREDUTC":
                            if (DateTime.TryParse(xmlRead["value"], out dtOutput))
                            {
                                if (dtOutput > DateTime.MinValue)
                                {
                                    retReminder.TimeOccurredUTC = dtOutput;
                                }
                            }
                            break;

                        case "OWNERPROFILENAME":
                            retReminder.OwnerProfileName = xmlRead["value"];
                            break;

                        case "REMINDERTYPE":
                            switch ((xmlRead["value"] ?? string.Empty).ToUpperInvariant())
                            {
                                case "INTERNAL":
                                    retReminder.ReminderType = Reminder.AlertType.Internal;
                                    break;
                                case "WEBSERVICE":
                                    retReminder.ReminderType = Reminder.AlertType.WebService;
                                    break;
                                case "PLUGIN":
                                    retReminder.ReminderType = Reminder.AlertType.Plugin;
                                    break;
                            }

                            break;

                        case "PROFILEGUID":
                            retReminder.ProfileGUID = xmlRead["value"];
                            break;
                    }
                }
                xmlRead.Read();
            }

            return retReminder;
        }

        #endregion

        #region Write To File Methods

        /*      
         * Call to see if there are any alerts and to write
         * the alerts to disk.
         */
        public static void WriteRemindersToFile()
        {
            try
            {
                lock (RemindersLocker)
                {
                    WriteRemindersToFile(AppPath.InternalAlertsFilePath, new List<Reminder>(Reminders.Values));
                }
            }
            catch (Exception ex)
            {
                String errorString = "Error occurred while writing internal reminders to file";
                TrackingHelper.TrackError(TrackingHelper.RecordType.Both, "Error Occurred", errorString, errorString, ex);
            }
        }

        /*      
         * This call allows the writing of any list of reminders
         * to disk under the name provided by the parameter
         */
        public static void WriteRemindersToFile(string fileLocation)
        {
            try
            {
                lock (RemindersLocker)
                {
                    WriteRemindersToFile(fileLocation, new List<Reminder>(Reminders.Values));
                }
            }
            catch (Exception ex)
            {
                String errorString = "Error occurred while writing internal reminders to file";
                TrackingHelper.TrackError(TrackingHelper.RecordType.Both, "Error Occurred", errorString, errorString, ex);
            }
        }

        /*      
         * This call allows the writing of any list of reminders
         * to disk under the name provided by the parameter
         */
        public static void WriteRemindersToFile(string fileLocation, List<Reminder> reminders)
        {
            XmlTextWriter xmlWriter = null;
            try
            {
                lock (RemindersLocker)
                {
                    xmlWriter = new XmlTextWriter(fileLocation, null);
                    xmlWriter.WriteStartDocument();
                    xmlWriter.WriteStartElement("Reminders");
                    foreach (Reminder rm in reminders)
                    {
                        xmlWriter.WriteStartElement("Reminder");
                        xmlWriter.WriteAttributeString("guid", rm.ReminderID);

                        xmlWriter.WriteStartElement("Subject");
                        xmlWriter.WriteAttributeString("value", rm.Subject);
                        xmlWriter.WriteEndElement();

                        xmlWriter.WriteStartElement("PhonicSubject");
                        xmlWriter.WriteAttributeString("value", rm.PhonicSubject);
                        xmlWriter.WriteEndElement();

                        xmlWriter.WriteStartElement("BodyText");
                        xmlWriter.WriteAttributeString("value", rm.BodyText);
                        xmlWriter.WriteEndElement();

                        xmlWriter.WriteStartElement("SnoozeTimeUTC");
                        xmlWriter.WriteAttributeString("value", rm.SnoozeTimeUTC.ToString("s"));
                        xmlWriter.WriteEndElement();

                        xmlWriter.WriteStartElement("TimeOccurredUTC");
                        xmlWriter.WriteAttributeString("value", rm.TimeOccurredUTC.ToString("s"));
                        xmlWriter.WriteEndElement();

                        xmlWriter.WriteStartElement("OwnerProfileName");
                        xmlWriter.WriteAttributeString("value", rm.OwnerProfileName);
                        xmlWriter.WriteEndElement();

                        xmlWriter.WriteStartElement("ReminderType");
                        xmlWriter.WriteAttributeString("value", rm.ReminderType.ToString());
                        xmlWriter.WriteEndElement();

                        xmlWriter.WriteStartElement("ProfileGUID");
                        xmlWriter.WriteAttributeString("value", rm.ProfileGUID);
                        xmlWriter.WriteEndElement();

                        xmlWriter.WriteEndElement();

                    }
                    xmlWriter.WriteEndElement();
                    xmlWriter.Flush();
                    xmlWriter.Close();
                }
            }
            catch (Exception ex)
            {
                // Logged only: a notification of it would be saved through this same write and
                // fail again, over and over.
                String errorString = "Error occurred while writing internal reminders to file";
                TrackingHelper.TrackError(TrackingHelper.RecordType.Log, "Error Occurred", errorString, errorString, ex);
            }
            finally
            {
                if (xmlWriter != null)
                {
                    xmlWriter.Close();
                }
            }
        }

        #endregion

        #region General Reminder Processing Methods

        /*      
         * Allows only the return of an internal reminder.
         */
        public static Reminder GetInternalReminder(string id)
        {
            Reminder retVal = null;

            if (SettingsHandler.GlobalSettings.ShouldShowMivoVio())
            {
                lock (RemindersLocker)
                {
                    Reminders.TryGetValue(id, out retVal);
                }
            }

            return retVal;
        }

        /*      
         * Allows only the return of an plugin reminder.
         */
        public static Reminder GetPluginReminder(string id)
        {
            Reminder retVal = null;
            lock (RemindersLocker)
            {
                Reminders.TryGetValue(id, out retVal);
                ConnectionProfile cp = retVal == null ? null : ConnectionProfileHandler.GetProfile(retVal.ProfileGUID);

                bool shouldRemove = true;
                if (cp != null)
                {
                    if (cp.ConnectionType == ConnectionProfile.ConnectionProfileType.PluginProvider)
                    {
                        shouldRemove = false;
                    }
                }

                if (shouldRemove)
                {
                    retVal = null;
                }
            }

            return retVal;
        }

        /*      
         * Allows the return of all Plugin only reminders
         */
        public static List<Reminder> GetAllPluginReminders(bool showSnoozedItems)
        {
            List<Reminder> reminders = new List<Reminder>();

            lock (RemindersLocker)
            {
                foreach (KeyValuePair<string, Reminder> kvp in Reminders)
                {
                    if (kvp.Value.ReminderType == Reminder.AlertType.Plugin)
                    {
                        bool isSnoozed = (kvp.Value.SnoozeTimeUTC > DateTime.UtcNow);
                        if (showSnoozedItems || !isSnoozed)
                        {
                            reminders.Add(kvp.Value);
                            if (!isSnoozed)
                            {
                                //If its not snoozed, I want to remove it from the ListView, so I snooze for -1 seconds
                                SnoozeReminderMethod(kvp.Value.ReminderID, -1);
                            }
                        }
                    }
                }
            }

            return reminders;
        }

        /*      
         * Allows the return of all Internal only reminders
         */
        public static List<Reminder> GetAllInternalReminders(bool showSnoozedItems)
        {
            List<Reminder> reminders = new List<Reminder>();

            lock (RemindersLocker)
            {
                foreach (KeyValuePair<string, Reminder> kvp in Reminders)
                {
                    if (kvp.Value.ReminderType == Reminder.AlertType.Internal)
                    {
                        bool isSnoozed = (kvp.Value.SnoozeTimeUTC > DateTime.UtcNow);
                        if (showSnoozedItems || !isSnoozed)
                        {
                            reminders.Add(kvp.Value);
                            if (!isSnoozed)
                            {
                                //If its not snoozed, I want to remove it from the ListView, so I snooze for -1 seconds
                                SnoozeReminderMethod(kvp.Value.ReminderID, -1);
                            }
                        }
                    }
                }
            }

            return reminders;
        }

        /*      
         * Allows the return of all internal reminders.  This includes internal and plugin
         * reminders
         */
        public static List<Reminder> GetAllReminders(bool showSnoozedItems)
        {
            List<Reminder> reminders = new List<Reminder>();

            if (SettingsHandler.GlobalSettings.ShouldShowMivoVio())
            {
                lock (RemindersLocker)
                {
                    foreach (KeyValuePair<string, Reminder> kvp in Reminders)
                    {
                        bool isSnoozed = (kvp.Value.SnoozeTimeUTC > DateTime.UtcNow);
                        if (showSnoozedItems || !isSnoozed)
                        {
                            reminders.Add(kvp.Value);
                            if (!isSnoozed)
                            {
                                //If its not snoozed, I want to remove it from the ListView, so I snooze for -1 seconds
                                SnoozeReminderMethod(kvp.Value.ReminderID, -1);
                            }
                        }
                    }
                }
            }

            return reminders;
        }

        /*      
         * Allows the saving of a reminder with the writing of the reminder to the
         * disk controlled by the method parameters
         */
        public static void SaveReminder(Reminder reminder, bool writeToFile)
        {
            lock (RemindersLocker)
            {
                Reminders[reminder.ReminderID] = reminder;
                if (writeToFile)
                {
                    WriteRemindersToFile();
                }
            }
        }

        /*      
         * Allow the removal of a reminder from the list of reminders
         * writing of the reminder to the disk controlled by the method parameters
         */
        public static void DismissReminder(string id, bool writeToFile)
        {
            lock (RemindersLocker)
            {
                Reminder newSelectReminder = null;

                if (Reminders.TryGetValue(id, out newSelectReminder))
                {
                    if (newSelectReminder != null)
                    {
                        Reminders.Remove(id);
                    }
                }
                if (writeToFile)
                {
                    WriteRemindersToFile();
                }
            }
        }

        /*      
         * Dismisses all of the Internal only reminders.  It has an
         * automatic call to update disk if needed vs turning off.
         */
        public static void DismissAllInternalReminders(bool writeToFile)
        {
            lock (RemindersLocker)
            {
                DismissAllOnType(Reminder.AlertType.Internal);
                if (writeToFile)
                {
                    WriteRemindersToFile();
                }
            }
        }

        /*      
         * Dismisses all of the Plugin only reminders.  It has an
         * automatic call to update disk if needed vs turning off.
         */
        public static void DismissAllPluginReminders(bool writeToFile)
        {
            lock (RemindersLocker)
            {
                DismissAllOnType(Reminder.AlertType.Plugin);
                if (writeToFile)
                {
                    WriteRemindersToFile();
                }
            }
        }

        /*      
         * This is the actual call that is doing the dismissal of
         * the reminders based on alert types. (plugin, internal, and
         * web service)
         */
        private static void DismissAllOnType(Reminder.AlertType disType)
        {
            List<string> remindersToRemove = new List<string>();
            foreach (KeyValuePair<string, Reminder> kvp in Reminders)
            {
                if (kvp.Value.ReminderType == disType)
                {
                    remindersToRemove.Add(kvp.Key);
                }
            }
            foreach (string key in remindersToRemove)
            {
                Reminders.Remove(key);
            }
        }

        /*      
         * This call allows the snoozing of reminders and the saving to disk
         * to the controlled by the method parameters
         */
        public static void SnoozeReminder(string id, int snoozeSeconds, bool writeToFile)
        {
            lock (RemindersLocker)
            {
                SnoozeReminderMethod(id, snoozeSeconds);

                if (writeToFile)
                {
                    WriteRemindersToFile();
                }
            }
        }

        /*      
         * This is the actual snoozing method that handles the 
         * internal mechanisms for the snoozing of reminders
         */
        private static void SnoozeReminderMethod(string id, int snoozeSeconds)
        {
            Reminder newSelectReminder = null;

            if (Reminders.TryGetValue(id, out newSelectReminder) && newSelectReminder != null)
            {
                if (snoozeSeconds <= 0)
                {
                    newSelectReminder.SnoozeTimeUTC = DateTime.MinValue;
                }
                else
                {
                    newSelectReminder.SnoozeTimeUTC = DateTime.UtcNow.AddSeconds(snoozeSeconds);
                }
            }


        }

        #endregion
    }

    /*      
     * Class to handle the notification page shown in the browser
     * message area.  This is done statically so it can be used from
     * any of the interfaces.
     */
    public class BrowserHandler
    {
        #region Variables
        /*      
         * Object thats used for the locker
         */
        public static object BrowserLocker = new Object();

        /*      
         * String that contains the last notification used
         * in the Browser Message area
         */
        public static string LastBrowserValue = String.Empty;
        #endregion

        #region Browser Methods
        public static void MakeSureFileExists()
        {
            lock (BrowserLocker)
            {
                if (!File.Exists(AppPath.BrowserNotificationFilePath))
                {
                    File.Create(AppPath.BrowserNotificationFilePath).Close();
                }
            }
        }

        public static void ClearBrowser(ref System.Windows.Forms.WebBrowser browser)
        {
            lock (BrowserLocker)
            {
                WriteNotification(string.Empty, AppPath.BrowserNotificationFilePath);
                browser.Refresh();
            }
        }

        public static void LoadBrowserNotification(ref System.Windows.Forms.WebBrowser browser, string notification)
        {
            lock (BrowserLocker)
            {
                string browserPath = AppPath.BrowserNotificationFilePath;
                if (WriteNotification(notification, browserPath))
                {
                    if (browser.Url == null)
                    {
                        browser.Url = new Uri(browserPath);
                    }
                    browser.Refresh();
                }
            }
        }

        private static bool WriteNotification(string notification, string filePath)
        {
            if (notification != LastBrowserValue)
            {
                //Encode the text, so markup in it shows as text, then replace all the \r\n with an actual <br /> tag, so it will break the line.
                string outputString = System.Net.WebUtility.HtmlEncode(notification).Replace("\r\n", "<br />").Replace("\n\n", "<br /><br />").Replace("\n", "<br />");
                outputString = outputString.Replace("\r", "<br />");

                #region Regex Replace

                //Some notifaction may already have links with them, so I need to ignore if they have a link in them already, so they don't get double linked.
                if (outputString.Contains("&lt;a href") || outputString.Contains("&lt;/a&gt;") || outputString.Contains("&lt;a target") || outputString.Contains("&lt;a class") || outputString.Contains("&lt;a style"))
                {
                    //Find all the <a links in the message, the only markup that is kept. The braces of the text are doubled, so string.Format shows them as they are.
                    List<string> replaceStrings = new List<string>();
                    int counter = 0;
                    outputString = outputString.Replace("{", "{{").Replace("}", "}}");
                    while (outputString.Contains("&lt;a "))
                    {
                        string subString = outputString.Substring(outputString.IndexOf("&lt;a "));
                        //A link tag that is never closed stays text.
                        if (!subString.Contains("&gt;"))
                        {
                            break;
                        }
                        string linkString = subString.Substring(0, subString.IndexOf("&gt;") + 4);
                        string replaceString = System.Net.WebUtility.HtmlDecode(linkString.Replace("{{", "{").Replace("}}", "}")).Replace("<a", "<a target=\"_blank\"");
                        outputString = outputString.Replace(linkString, "{" + counter.ToString() + "}");
                        replaceStrings.Add(replaceString);
                        counter++;
                    }
                    //preload all the fixed links back into the string.
                    outputString = string.Format(outputString.Replace("&lt;/a&gt;", "</a>"), replaceStrings.ToArray());

                    //Just want to squeeze out the look for links, so if they already have a target set, it gets replaced as blank.
                    outputString = outputString.Replace("target=\"_self\"", "target=\"_blank\"");
                    outputString = outputString.Replace("target=\"_parent\"", "target=\"_blank\"");
                    outputString = outputString.Replace("target=\"_top\"", "target=\"_blank\"");
                }
                else
                {
                    //Check and convert any ref link to actual links.
                    System.Text.RegularExpressions.Regex reg = new System.Text.RegularExpressions.Regex(@"http(s)?://([\w+?\.\w+])+([a-zA-Z0-9\~\!\@\#\$\%\^\&amp;\*\(\)_\-\=\+\\\/\?\.\:\;\'\,]*)?", System.Text.RegularExpressions.RegexOptions.IgnoreCase);
                    outputString = reg.Replace(outputString, "<a target='blank' href='$0'>$0</a>");
                }
                #endregion

                #region Create File

                //Now create a new web page that contains the proper required information for this to be displayed successfully.
                StringBuilder webpageBody = new StringBuilder();
                webpageBody.AppendLine("<html>");
                webpageBody.AppendLine("<head>");
                webpageBody.AppendLine("</head>");
                webpageBody.AppendLine("<body>");
                webpageBody.AppendLine("<div style=\"font: 9pt Arial, Verdana; color: #333333;\">");
                webpageBody.AppendLine(outputString);
                webpageBody.AppendLine("</div>");
                webpageBody.AppendLine("</body>");
                webpageBody.AppendLine("</html>");
                string webBody = webpageBody.ToString();

                //Create the file needed to write out.
                System.IO.StreamWriter outputFile = new StreamWriter(filePath, false);
                outputFile.Write(webBody);
                outputFile.Flush();
                outputFile.Close();

                #endregion

                #region Message processing

                //The message is the same so it doesn't need to be rechecked to dispaly.
                LastBrowserValue = notification;
                return true; 

                #endregion
            }

            return false;
        } 
        #endregion
    }
}
