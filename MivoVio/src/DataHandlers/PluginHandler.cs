/*
 * Finds plugin assemblies in the plugin folder, creates one provider instance per profile GUID,
 * and turns the instances' notification events into saved reminders. LoadPluginProviders must run
 * first, since it fills the type-name-to-file and file-to-assembly maps that CreatePluginInstance
 * reads. Each created instance is subscribed to plgProvider_AddNotification. That handler finds
 * the instance's profile GUID by scanning the instance map, then saves a Plugin reminder built
 * from the event's attributes. The three maps are static and shared between all callers.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;

using MivoVio.Connector; 

namespace MivoVio.DataHandlers
{
    public class PluginHandler
    {
        //dictionary located in Types/index of all libraries in Plugin folder
        private static Dictionary<string,string> PluginTypeNames = new Dictionary<String,string>();
        /// <summary>
        /// Maps a plugin file path to the assembly loaded from it.
        /// </summary>
        private static Dictionary<string,Assembly> PluginProviderAssemblies = new Dictionary<string,Assembly>();
        /// <summary>
        /// Maps a profile GUID to the live provider instance created for it.
        /// </summary>
        private static Dictionary<string, INotifyPluginProvider> PluginProviderInstances = new Dictionary<string, INotifyPluginProvider>();

        //only modify the Plugin* dictionaries while holding the below lock
        private static object PluginLocker = new Object();
        
        /// <summary>
        /// Loads every file in the plugin folder whose extension is .dll or .exe in any letter
        /// case, and records each type's name against its file and each file's assembly. The whole
        /// scan holds PluginLocker. If loading a file or reading its types throws, the exception
        /// leaves the method, the lock is released, and later files are not processed.
        /// </summary>
        public static void LoadPluginProviders()
        {
            List<string> pluginNames = new List<string>();
            //load assemblies
            lock (PluginLocker)
            {
                List<string> files = new List<string>();
                foreach (string s in Directory.GetFiles(MivoVio.HelperClasses.AppPath.PluginPath))
                {
                    files.Add(s);
                }
                foreach (string file in files)
                {
                    FileInfo fi = new FileInfo(file);
                    if (fi.Extension.ToUpperInvariant() == ".DLL" || fi.Extension.ToUpperInvariant() == ".EXE")
                    {
                        Assembly assembly = Assembly.LoadFile(file);
                        foreach (System.Type type in assembly.GetTypes())
                        {
                            if (type.GetInterface("MivoVio.Connector.INotifyPluginProvider", true) != null)
                            {
                                pluginNames.Add(type.ToString());
                            }
                            // Only names that GetType resolves from their own ToString form are
                            // recorded. A name found in two files keeps the file scanned later;
                            // for example, X.Provider in a.dll and then in b.dll maps to b.dll.
                            Type thisType = assembly.GetType(type.ToString());
                            if (thisType != null)
                                PluginTypeNames[thisType.ToString()] = file;
                        }
                        PluginProviderAssemblies[file] = assembly;
                    }
                }
            }
        }
        /// <summary>
        /// Looks up the file for the type name, then that file's assembly, and creates the type
        /// with CreateInstance. An empty name, an unknown type or a type that is not a provider
        /// returns with nothing stored. A second call with the same profile GUID replaces the
        /// stored instance.
        /// </summary>
        public static void CreatePluginInstance(string profileGUID, string type)
        {
            if (string.IsNullOrEmpty(type))
                return;
            string path = string.Empty;
            PluginTypeNames.TryGetValue(type, out path);
            // TryGetValue leaves path null when the type name is unknown, so this check is what
            // stops an unknown type.
            if (path != null)
            {
                Assembly plgAssembly;
                PluginProviderAssemblies.TryGetValue(path, out plgAssembly);
                if (plgAssembly != null)
                {
                    INotifyPluginProvider plgProvider = plgAssembly.CreateInstance(type) as INotifyPluginProvider;
                    if (plgProvider == null)
                        return;
                    // The handler is attached before the instance is stored. An event raised in
                    // between finds no profile GUID and is dropped.
                    plgProvider.AddNotification += new NotifyHelper.AddNotificationDel(plgProvider_AddNotification);
                    lock (PluginLocker)
                    {
                        PluginProviderInstances[profileGUID] =plgProvider;
                    }
                }
            }
        }
        public static void RemoveProviderInstance(string profileGUID)
        {
            lock (PluginLocker)
            {
                if (PluginProviderInstances.ContainsKey(profileGUID))
                    PluginProviderInstances.Remove(profileGUID);
            }
        }
        public static Dictionary<string,INotifyPluginProvider> GetPluginProviderInstances()
        {
            Dictionary<string, INotifyPluginProvider> res;
            lock (PluginLocker)
            {
                // This is the shared dictionary itself, not a copy, so the caller sees later
                // additions and removals.
                res = PluginProviderInstances;
            }
            return res;
        }

        #region Plugin Provider Methods
        /// <summary>
        /// Lists every recorded type, not only provider types, as the file name followed by the
        /// type name, for example "a.dll (X.Provider)".
        /// </summary>
        public static List<string> GetTypesList()
        {
            List<string> TypeNames = new List<string>();
            lock (PluginLocker)
            {
                FileInfo tmpFile;
                foreach (KeyValuePair<string, string> x in PluginTypeNames)
                {
                    tmpFile = new FileInfo(x.Value);
                    TypeNames.Add(tmpFile.Name + " (" + x.Key + ")");
                }
            }
            return TypeNames;
        }
        //inject reminder from the event of the plugin.
        /// <summary>
        /// Inject reminder into MivoVio based on the event data we were provided
        /// </summary>
        public static void plgProvider_AddNotification(object sender, NotificationEventArgs e)
        {
            //else we're just sending "" (empty) this indicates we're not for a specific profile
            INotifyPluginProvider realSender = (INotifyPluginProvider)sender;
            // A null sender stays null through the cast above, while a sender that is not a
            // provider makes the cast throw. plgGuid stays empty for a null sender or an unmatched
            // instance, and then nothing is saved.
            string plgGuid = string.Empty;
            if (realSender != null) //for some plug ins (like the builtin method), we're sending this as null to indicate that they're notifications that are not bound to a reminder
            {
                // Reference lookup by value is a linear scan over all instances, under the lock.
                lock (PluginLocker)
                {
                    foreach (KeyValuePair<string, INotifyPluginProvider> pc in PluginProviderInstances)
                    {
                        if (realSender.Equals(pc.Value))
                        {
                            plgGuid = pc.Key;
                            break;
                        }
                    }
                }
            }
            if (plgGuid.Length > 0)
            {
                MivoVio.Data.Reminder Reminder = new MivoVio.Data.Reminder();
                DateTime parseDT;
                // Attributes are applied in order, so a repeated key overwrites the earlier value,
                // and keys outside the six listed are ignored.
                foreach (ReminderValuePair rvp in e.Notification.ReminderAttributes)
                {
                    // A date that fails to parse leaves parseDT at DateTime.MinValue, and that
                    // value is stored as the time.
                    parseDT = DateTime.MinValue;
                    switch (rvp.Key)
                    {
                        case ReminderValuePair.ReminderAttributes.Subject:
                            Reminder.Subject = rvp.Val;
                            break;
                        case ReminderValuePair.ReminderAttributes.PhonicSubject:
                            Reminder.PhonicSubject = rvp.Val;
                            break;
                        case ReminderValuePair.ReminderAttributes.CategoryType:
                            Reminder.CategoryType = rvp.Val;
                            break;
                        case ReminderValuePair.ReminderAttributes.BodyText:
                            Reminder.BodyText = rvp.Val;
                            break;
                        case ReminderValuePair.ReminderAttributes.TimeOccurredUTC:
                            DateTime.TryParse(rvp.Val, out parseDT);
                            Reminder.TimeOccurredUTC = parseDT;
                            break;
                        case ReminderValuePair.ReminderAttributes.SnoozeTimeUTC:
                            DateTime.TryParse(rvp.Val, out parseDT);
                            Reminder.SnoozeTimeUTC = parseDT;
                            break;
                        default:
                            break;
                    }
                }
                // If no profile has this GUID, the owner name falls back to "Plugin Providers".
                MivoVio.Data.ConnectionProfile prof = DataHandlers.ConnectionProfileHandler.GetProfile(plgGuid);
                if (prof != null)
                    Reminder.OwnerProfileName = prof.ProfileName;
                else
                    Reminder.OwnerProfileName = "Plugin Providers";
                Reminder.ProfileGUID = plgGuid;
                Reminder.ReminderType = MivoVio.Data.Reminder.AlertType.Plugin;
                MivoVio.DataHandlers.InternalReminderHandler.SaveReminder(Reminder, true);
            }
        }

        /// <summary>
        /// The values are copied while the lock is held, so the returned list does not change when
        /// instances are added or removed later.
        /// </summary>
        public static List<INotifyPluginProvider> GetAllPluginProviders()
        {
            List<INotifyPluginProvider> PluginList = new List<INotifyPluginProvider>();
            lock (PluginLocker)
            {
                foreach (KeyValuePair<string, INotifyPluginProvider> y in PluginProviderInstances)
                {
                    PluginList.Add(y.Value);
                }
            }
            return PluginList;
        }

        /// <summary>
        /// Returns null when id is not in the map.
        /// </summary>
        public static INotifyPluginProvider GetPluginProvider(string id)
        {
            INotifyPluginProvider result;
            lock (PluginLocker)
            {
                PluginProviderInstances.TryGetValue(id, out result);
            }
            return result;
        }
        /// <summary>
        /// id is checked for null before the lookup, so a null id gives false. An entry stored as
        /// null also counts as unavailable.
        /// </summary>
        public static bool IsPluginAvailable(string id)
        {
            INotifyPluginProvider provider;
            lock (PluginLocker)
            {
                if (id != null && PluginProviderInstances.TryGetValue(id, out provider) && provider != null)
                    return true;
            }
            return false;
        }
        #endregion
    }
}
