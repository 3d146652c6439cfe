using System;
using System.IO;
using System.Xml;
using System.Collections.Generic;
using MivoVio.Data;
using MivoVio.HelperClasses;

namespace MivoVio.DataHandlers
{
    public class ConnectionProfileHandler
    {
        #region Declarations

        //Collection of user defined profiles
        public static Dictionary<string, ConnectionProfile> Profiles = new Dictionary<string, ConnectionProfile>();

        //Object used to lock Profile read/writes
        public static String ProfileLocker = "";

        #endregion

        //This method loads the connection profiles from the file
        public static void LoadProfilesFromFile()
        {
            try
            {
                ConnectionProfileHandler.LoadProfilesFromFile(AppPath.ProfilesFilePath);
            }
            catch (Exception ex)
            {
                string errMessage = "Error occurred while loading profiles from file";

                //Track error
                TrackingHelper.TrackError(TrackingHelper.RecordType.Both, "Error Occurred", errMessage, errMessage, ex);
            }
        }

        public static void CleanProfiles(List<ConnectionProfile> profiles)
        {
            //Go through each profile
            foreach (ConnectionProfile profile in profiles)
            {
                //Check if the profile is a plugin profile
                if (profile.ConnectionType == ConnectionProfile.ConnectionProfileType.PluginProvider)
                {
                    //Check if the plugin dll is available
                    if (!PluginHandler.IsPluginAvailable(profile.ProfileGUID))
                    {
                        //Plugin dll is not available, delete profile
                        ConnectionProfileHandler.DeleteProfile(profile.ProfileGUID);
                    }
                }
            }
        }

        //This method loads the connection profiles from the file
        public static void LoadProfilesFromFile(string fileLocation)
        {
            lock (ConnectionProfileHandler.ProfileLocker)
            {
                //Local profile list
                List<ConnectionProfile> profs = ConnectionProfileHandler.GetProfilesFromFile(fileLocation);

                //Populate main profiles collection
                foreach (ConnectionProfile prof in profs)
                {
                    ConnectionProfileHandler.Profiles[prof.ProfileGUID] = prof;
                }

                //Clean loaded profiles
                ConnectionProfileHandler.CleanProfiles(profs);
            }
        }

        //This method gets the profiles from a specified location
        public static List<ConnectionProfile> GetProfilesFromFile(string fileLocation)
        {
            List<ConnectionProfile> loadedProfiles = new List<ConnectionProfile>();

            //Set xml file info
            FileInfo xmlFile = new FileInfo(fileLocation);

            //Check if the file extension is xml
            if (xmlFile.Extension.ToUpperInvariant().Contains("XML"))
            {
                XmlTextReader xmlRead = null;
                try
                {
                    //Check and see if the file exists
                    if (File.Exists(fileLocation) == false)
                    {
                        //Create the file
                        XmlTextWriter xmlCreateFile = new XmlTextWriter(fileLocation, null);

                        //Start the file
                        xmlCreateFile.WriteStartDocument();

                        //Write the root element
                        xmlCreateFile.WriteStartElement("Profiles");
                        xmlCreateFile.WriteEndElement();

                        //Flush all data
                        xmlCreateFile.Flush();

                        //Close the file
                        xmlCreateFile.Close();
                    }

                    //Create the xml reader
                    xmlRead = new XmlTextReader(fileLocation);

                    //Do not resolve external entities
                    xmlRead.XmlResolver = null;

                    //Read the file
                    while (xmlRead.Read())
                    {
                        //Get the node type
                        XmlNodeType nType = xmlRead.NodeType;

                        //Check if the element is called Profile
                        if (nType == XmlNodeType.Element && xmlRead.Name == "Profile")
                        {
                            //Inturpret the profile
                            ConnectionProfile interp = ConnectionProfileHandler.InterpretProfile(ref xmlRead);

                            //Check if the inturpreted value is usable
                            if (interp != null)
                            {
                                //Add entry to collection
                                loadedProfiles.Add(interp);
                            }
                        }
                    }

                    //Close the reader
                    xmlRead.Close();
                }
                catch (Exception ex)
                {
                    string errMessage = "Error occurred while getting profiles from file";

                    //Track error
                    TrackingHelper.TrackError(TrackingHelper.RecordType.Both, "Error Occurred", errMessage, errMessage, ex);
                }
                finally
                {
                    //Close the reader after an error too
                    if (xmlRead != null)
                    {
                        xmlRead.Close();
                    }
                }
            }

            //Return the loaded profiles
            return loadedProfiles;
        }

        //This method inturprets a node to be a profile to be used in the program
        public static ConnectionProfile InterpretProfile(ref XmlTextReader xmlRead)
        {
            ConnectionProfile thisProfile = new ConnectionProfile();

            //Extract GUID
            String szGUID = (xmlRead["guid"] == null) ? "" : xmlRead["guid"];
            if (String.IsNullOrEmpty(szGUID))
                return null;

            //Populate values
            thisProfile.ProfileGUID = szGUID;

            //Move reader forward
            xmlRead.Read();

            //Read the profile's elements
            while (xmlRead.Name.ToUpperInvariant() != "PROFILE" && xmlRead.NodeType != XmlNodeType.EndElement)
            {
                //Check if it is an element
                if (xmlRead.NodeType == XmlNodeType.Element)
                {
                    //Get the element name
                    String eleName = xmlRead.Name.ToUpperInvariant();
                    switch (eleName)
                    {
                        case "PROFILENAME":
                            thisProfile.ProfileName = xmlRead["value"];
                            break;
                        case "CONNECTIONTYPE":
                            String conType = xmlRead["value"];
                            if (conType.ToUpperInvariant().Contains("SMARTERMAIL"))
                            {
                                thisProfile.ConnectionType = ConnectionProfile.ConnectionProfileType.SmarterMail;
                            }
                            else if (conType.ToUpperInvariant().Contains("SMARTERSTATS"))
                            {
                                thisProfile.ConnectionType = ConnectionProfile.ConnectionProfileType.SmarterStats;
                            }
                            else if (conType.ToUpperInvariant().Contains("SMARTERTRACK"))
                            {
                                thisProfile.ConnectionType = ConnectionProfile.ConnectionProfileType.SmarterTrack;
                            }
                            else if (conType.ToUpperInvariant().Contains("EXTERNALPROVIDER"))
                            {
                                thisProfile.ConnectionType = ConnectionProfile.ConnectionProfileType.ExternalProvider;
                            }
                            else if (conType.ToUpperInvariant().Contains("PLUGINPROVIDER"))
                            {
                                thisProfile.ConnectionType = ConnectionProfile.ConnectionProfileType.PluginProvider;
                            }
                            else
                            {
                                thisProfile.ConnectionType = ConnectionProfile.ConnectionProfileType.SmarterTrack;
                            }
                            break;
                        case "CONNECTIONURL":
                            thisProfile.ConnectionURL = xmlRead["value"];
                            break;
                        case "AUTHUSERNAME":
                            thisProfile.AuthUsername = xmlRead["value"];
                            break;
                        case "AUTHPASSWORD":
                            thisProfile.AuthPassword = Encryption.FromBase64(xmlRead["value"]);
                            break;
                        case "DATAUSERNAME":
                            thisProfile.DataUsername = xmlRead["value"];
                            break;
                        case "STARTAPPCONNECTED":
                            thisProfile.StartAppConnected = (xmlRead["value"].ToUpperInvariant().Contains("TRUE")) ? true : false;
                            break;
                        case "CUSTOMVARIABLE":
                            ConnectionProfile.CustomVariableTypes cvType = ConnectionProfile.CustomVariableTypes.PluginType;
                            switch (xmlRead["type"].ToUpperInvariant())
                            {
                                case "PLUGINTYPE":
                                    cvType = ConnectionProfile.CustomVariableTypes.PluginType;
                                    break;
                            }
                            thisProfile.CustomVars[cvType] = xmlRead["value"];
                            break;
                    }
                }

                //Continue reader
                xmlRead.Read();
            }

            //Check if the profile is a plugin type
            if (thisProfile.ConnectionType == ConnectionProfile.ConnectionProfileType.PluginProvider)
            {
                String szPluginType = thisProfile.CustomVars[ConnectionProfile.CustomVariableTypes.PluginType];
                PluginHandler.CreatePluginInstance(thisProfile.ProfileGUID, ((szPluginType == null) ? String.Empty : szPluginType));
            }

            return thisProfile;
        }

        //This method writes the profiles to the file
        public static void WriteProfilesToFile()
        {
            try
            {
                lock (ConnectionProfileHandler.ProfileLocker)
                {
                    ConnectionProfileHandler.WriteProfilesToFile(AppPath.ProfilesFilePath, new List<ConnectionProfile>(ConnectionProfileHandler.Profiles.Values));
                }
            }
            catch (Exception ex)
            {
                string errMessage = "Error occursred while writing profiles to file";

                //Track error
                TrackingHelper.TrackError(TrackingHelper.RecordType.Both, "Error Occurred", errMessage, errMessage, ex);
            }
        }

        //This method will start the profiles set to be connected on program start
        public static void StartAppConnectedProfiles()
        {
            lock (ConnectionProfileHandler.ProfileLocker)
            {
                foreach (KeyValuePair<string, ConnectionProfile> prof in ConnectionProfileHandler.Profiles)
                {
                    //Check if the profile is set to start up connected
                    if (prof.Value.StartAppConnected)
                    {
                        prof.Value.StartConnections(false);
                    }
                }
            }
        }

        //This method writes the profiles to the file (file location specified)
        public static void WriteProfilesToFile(string fileLocation)
        {
            lock (ConnectionProfileHandler.ProfileLocker)
            {
                WriteProfilesToFile(fileLocation, new List<ConnectionProfile>(ConnectionProfileHandler.Profiles.Values));
            }
        }

        //This method writes the profiles to the file
        public static void WriteProfilesToFile(string fileLocation, List<ConnectionProfile> profiles)
        {
            lock (ConnectionProfileHandler.ProfileLocker)
            {
                //Create the xml writer
                XmlTextWriter xmlWrite = new XmlTextWriter(fileLocation, null);

                try
                {
                    //Write the document start
                    xmlWrite.WriteStartDocument();

                    //Write the root element
                    xmlWrite.WriteStartElement("Profiles");


                    //Write each profile into it's own element
                    foreach (ConnectionProfile profile in profiles)
                    {
                        xmlWrite.WriteStartElement("Profile");

                        //Write the profile GUID
                        xmlWrite.WriteAttributeString("guid", profile.ProfileGUID);

                        //Write the profile's name
                        xmlWrite.WriteStartElement("ProfileName");
                        xmlWrite.WriteAttributeString("value", profile.ProfileName);
                        xmlWrite.WriteEndElement();

                        //Write the profile's type
                        xmlWrite.WriteStartElement("ConnectionType");
                        xmlWrite.WriteAttributeString("value", profile.ConnectionType.ToString());
                        xmlWrite.WriteEndElement();

                        //Write the profile's connection URL
                        xmlWrite.WriteStartElement("ConnectionURL");
                        xmlWrite.WriteAttributeString("value", profile.ConnectionURL);
                        xmlWrite.WriteEndElement();

                        //Write the profile's auth username
                        xmlWrite.WriteStartElement("AuthUsername");
                        xmlWrite.WriteAttributeString("value", profile.AuthUsername);
                        xmlWrite.WriteEndElement();

                        //Write the profile's auth password
                        xmlWrite.WriteStartElement("AuthPassword");
                        xmlWrite.WriteAttributeString("value", Encryption.ToBase64(profile.AuthPassword));
                        xmlWrite.WriteEndElement();

                        //Write the profile's data username
                        xmlWrite.WriteStartElement("DataUsername");
                        xmlWrite.WriteAttributeString("value", profile.DataUsername);
                        xmlWrite.WriteEndElement();

                        //Write the profile's start app connected state
                        xmlWrite.WriteStartElement("StartAppConnected");
                        xmlWrite.WriteAttributeString("value", profile.StartAppConnected.ToString());
                        xmlWrite.WriteEndElement();

                        //Write the profile's custom vars
                        foreach (KeyValuePair<ConnectionProfile.CustomVariableTypes, String> customVar in profile.CustomVars)
                        {
                            xmlWrite.WriteStartElement("CustomVariable");
                            xmlWrite.WriteAttributeString("type", customVar.Key.ToString());
                            xmlWrite.WriteAttributeString("value", customVar.Value);
                            xmlWrite.WriteEndElement();
                        }

                        xmlWrite.WriteEndElement();
                    }

                    //Close the tags
                    xmlWrite.WriteEndElement();

                    //Vaccuum the output stream
                    xmlWrite.Flush();

                    //Close the document
                    xmlWrite.Close();
                }
                finally
                {
                    //Close the document after an error too
                    xmlWrite.Close();
                }
            }
        }

        //This method clears all the profiles
        public static void ClearProfiles()
        {
            lock (ConnectionProfileHandler.ProfileLocker)
            {
                //Clear all profiles
                ConnectionProfileHandler.Profiles.Clear();
            }
        }

        //This method gets a profile by its GUID
        public static ConnectionProfile GetProfile(string profileGUID)
        {
            ConnectionProfile retVal = null;

            lock (ConnectionProfileHandler.ProfileLocker)
            {
                if (ConnectionProfileHandler.Profiles.ContainsKey(profileGUID))
                {
                    retVal = ConnectionProfileHandler.Profiles[profileGUID];
                }
            }

            return retVal;
        }

        //This method gets a list of all profiles
        public static List<ConnectionProfile> GetAllProfiles()
        {
            List<ConnectionProfile> ConnectionProfiles = new List<ConnectionProfile>();

            lock (ConnectionProfileHandler.ProfileLocker)
            {
                //Get all profiles
                foreach (KeyValuePair<string, ConnectionProfile> profile in ConnectionProfileHandler.Profiles)
                {
                    ConnectionProfiles.Add(profile.Value);
                }
            }

            return ConnectionProfiles;
        }

        //This method gets a list of profiles of a specified type
        private static List<ConnectionProfile> GetConnectionProfiles(ConnectionProfile.ConnectionProfileType profileType)
        {
            List<ConnectionProfile> ConnectionProfiles = new List<ConnectionProfile>();

            lock (ConnectionProfileHandler.ProfileLocker)
            {
                //Get all profiles
                foreach (KeyValuePair<string, ConnectionProfile> profile in ConnectionProfileHandler.Profiles)
                {
                    if (profile.Value.ConnectionType == profileType)
                    {
                        ConnectionProfiles.Add(profile.Value);
                    }
                }
            }

            return ConnectionProfiles;
        }
        public static List<ConnectionProfile> GetSMProfiles()
        {
            return GetConnectionProfiles(ConnectionProfile.ConnectionProfileType.SmarterMail);
        }
        public static List<ConnectionProfile> GetSTProfiles()
        {
            return GetConnectionProfiles(ConnectionProfile.ConnectionProfileType.SmarterTrack);
        }
        public static List<ConnectionProfile> GetSSProfiles()
        {
            return GetConnectionProfiles(ConnectionProfile.ConnectionProfileType.SmarterStats);
        }
        public static List<ConnectionProfile> GetExternalProfiles()
        {
            return GetConnectionProfiles(ConnectionProfile.ConnectionProfileType.ExternalProvider);
        }

        public static List<ConnectionProfile> GetPluginProfiles()
        {
            return GetConnectionProfiles(ConnectionProfile.ConnectionProfileType.PluginProvider);
        }

        //This method saves a profile
        public static void SaveProfile(ConnectionProfile profile, bool writeToFile)
        {
            SaveProfile(profile, writeToFile, true);
        }

        //This method saves a profile
        public static void SaveProfile(ConnectionProfile profile, bool writeToFile, bool writeToLog)
        {
            lock (ConnectionProfileHandler.ProfileLocker)
            {
                ConnectionProfile oldProfile = new ConnectionProfile();

                if (writeToLog)
                {
                    if (ConnectionProfileHandler.Profiles.TryGetValue(profile.ProfileGUID, out oldProfile))
                    {
                        string message = "Connection profile \"" + profile.ProfileName + "\" has been saved";
                        TrackingHelper.TrackConnection(TrackingHelper.RecordType.Log, "Connection Profile Saved", message, message);
                    }
                    else
                    {
                        string message = "Connection profile \"" + profile.ProfileName + "\" has been created";
                        TrackingHelper.TrackConnection(TrackingHelper.RecordType.Log, "Connection Profile Created", message, message);
                    }
                }
                //Insert profile into collection.
                ConnectionProfileHandler.Profiles[profile.ProfileGUID] = profile;

                if (writeToFile)
                {
                    //Write profiles to file
                    ConnectionProfileHandler.WriteProfilesToFile();
                }
            }
        }
        //This method deletes a profile
        public static void DeleteProfile(String profileGUID)
        {
            lock (ConnectionProfileHandler.ProfileLocker)
            {
                //Check if the profile exists before deleting
                if (ConnectionProfileHandler.Profiles.ContainsKey(profileGUID))
                {
                    //Get connection profile
                    ConnectionProfile profile = ConnectionProfileHandler.Profiles[profileGUID];

                    //Create message
                    string message = "The connection profile \"" + profile.ProfileName + "\" has been deleted";

                    //Check if profile is a plugin type
                    if (profile.ConnectionType == ConnectionProfile.ConnectionProfileType.PluginProvider)
                    {
                        //Dismiss all reminders for this profile
                        profile.DismissAllReminders();

                        //Stop connections for this profile
                        profile.StopConnections();

                        //Remove the plugin provider instance
                        PluginHandler.RemoveProviderInstance(profileGUID);

                        InternalReminderHandler.WriteRemindersToFile();
                    }

                    //Track log
                    TrackingHelper.TrackConnection(TrackingHelper.RecordType.Log, "Connection Profile Deleted", message, message);

                    //Attempt to remove profile
                    ConnectionProfileHandler.Profiles.Remove(profileGUID);

                    //Write profiles to file
                    ConnectionProfileHandler.WriteProfilesToFile();
                }
            }
        }
    }
}
