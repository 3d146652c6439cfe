using System;
using System.IO;
using System.Reflection;

namespace MivoVio.HelperClasses
{
	/// <summary>
	/// Provides the paths of the application's files and folders.
	/// </summary>
	public class AppPath
	{
		public AppPath()
		{
		}

		/// <summary>
		/// Creates the log folder and log files if they are missing.
		/// </summary>
		public static void CheckLogFiles()
		{
			// Read once, because every read of AppStoragePath checks for the storage folder and
			// may create it.
			string appStoragePath = AppStoragePath;
			
			/** Check if any log files are missing and recreate if necessary **/
			if (!Directory.Exists(appStoragePath + @"Logs\"))
				Directory.CreateDirectory(appStoragePath + @"Logs\");
			
			// The Logs folder is created first because File.Create throws when the folder is
			// missing. The existence check keeps File.Create from emptying an existing log. Close
			// releases the stream that File.Create leaves open, so later writers can open the
			// file.
			if (!File.Exists(appStoragePath + @"Logs\ErrorLog.txt"))
				File.Create(appStoragePath + @"Logs\ErrorLog.txt").Close();

			if (!File.Exists(appStoragePath + @"Logs\ConnectionLog.txt"))
				File.Create(appStoragePath + @"Logs\ConnectionLog.txt").Close();
			
			if (!File.Exists(appStoragePath + @"Logs\NotificationLog.txt"))
				File.Create(appStoragePath + @"Logs\NotificationLog.txt").Close();
		}
		
		/// <summary>
		/// Returns the path containing all application files
		/// </summary>
		public static string AppBinPath
		{
			// GetDirectoryName returns the folder without a trailing backslash, so callers must
			// add one before a name.
			get { return(Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location)); }
		}
		
		/// <summary>
		/// Returns the path where the application's data is stored
		/// </summary>
		public static string AppStoragePath
		{
			get
			{
				string appSettingFolderPath = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData);
				
				// With the trailing backslash in place, folder and file names can be appended
				// directly, as in AppStoragePath + "Settings.xml".
				if (!appSettingFolderPath.EndsWith(@"\"))
					appSettingFolderPath += @"\";

				appSettingFolderPath = appSettingFolderPath + @"MivoVio\";
				
				// This runs on every access, so the folder is recreated if it is removed while the
				// program runs.
				if (!Directory.Exists(appSettingFolderPath))
					Directory.CreateDirectory(appSettingFolderPath);
					
				return(appSettingFolderPath);
			}
		}
		
		/// <summary>
		/// Returns the full path for the Connection Profiles file
		/// </summary>
		public static string ProfilesFilePath
		{
			get	{ return(AppStoragePath + "ConnectionProfiles.xml"); }
		}

		/// <summary>
		/// Returns the full path for the Client Settings file
		/// </summary>
		public static string SettingsFilePath
		{	
			get { return(AppStoragePath + "Settings.xml"); }
		}


		/// <summary>
		/// Returns the full path for the ApplicationEvents file
		/// </summary>
		public static string EventsFilePath
		{	
			get { return(AppStoragePath + "Events.xml"); }
		}

		/// <summary>
		/// Returns the path for the temporary storage of a web notification
		/// </summary>
		public static string BrowserNotificationFilePath
		{	
			get { return(AppStoragePath + @"TempNote.html"); }
		}
		
		/// <summary>
		/// Returns the path of the file containing new InternalAlerts readied for sending to the server
		/// </summary>
		public static string InternalAlertsFilePath
		{	
			get { return(AppStoragePath + @"InternalAlerts.xml"); }
		}

		/// <summary>
		/// Returns the path of the file containing Provider Information
		/// </summary>
		public static string ProviderFilePath
		{	
			get { return(AppStoragePath + @"Providers.xml"); }
		}

		/// <summary>
		/// Path of VoiceDictionary file
		/// </summary>
		public static string VoiceDictionaryFilePath
		{	
			get { return(AppStoragePath + @"VoiceDictionary.xml"); }
		}

		public static string PluginPath
		{	
			get 
			{ 
				// AppBinPath has no trailing backslash, hence the leading one here; the returned
				// path does end with one.
				if (!Directory.Exists(AppBinPath + @"\Plugins"))
					Directory.CreateDirectory(AppBinPath + @"\Plugins");	

				return(AppBinPath + @"\Plugins\"); 
			}
		}

		/// <summary>
		/// Path of error log file
		/// </summary>
		public static string ErrorLogFilePath
		{
			get 
			{ 
				string retPath = AppStoragePath + @"Logs\ErrorLog.txt";

				if (!Directory.Exists(AppStoragePath + @"Logs\"))
					Directory.CreateDirectory(AppStoragePath + @"Logs\");

				// Recreates a deleted log without emptying an existing one.
				if (!File.Exists(retPath))
					File.Create(retPath).Close();

				return retPath;
			}
		}

		/// <summary>
		/// Path of error log backup file
		/// </summary>
		public static string ErrorLogBakFilePath
		{
			get 
			{ 
				// Only the Logs folder is ensured here; the backup file itself is never created.
				string retPath = AppStoragePath + @"Logs\ErrorLog.bak";

				if (!Directory.Exists(AppStoragePath + @"Logs\"))
					Directory.CreateDirectory(AppStoragePath + @"Logs\");

				return retPath;
			}
		}

		/// <summary>
		/// Path of Connection log file
		/// </summary>
		public static string ConnectionLogFilePath
		{
			get 
			{ 
				string retPath = AppStoragePath + @"Logs\ConnectionLog.txt";

				if (!Directory.Exists(AppStoragePath + @"Logs\"))
					Directory.CreateDirectory(AppStoragePath + @"Logs\");

				if (!File.Exists(retPath))
					File.Create(retPath).Close();

				return retPath;
			}
		}

		/// <summary>
		/// Path of Connection log backup file
		/// </summary>
		public static string ConnectionLogBakFilePath
		{
			get 
			{ 
				string retPath = AppStoragePath + @"Logs\ConnectionLog.bak";

				if (!Directory.Exists(AppStoragePath + @"Logs\"))
					Directory.CreateDirectory(AppStoragePath + @"Logs\");

				return retPath;
			}
		}

		/// <summary>
		/// Path of Notification log file
		/// </summary>
		public static string NotificationLogFilePath
		{
			get 
			{ 
				string retPath = AppStoragePath + @"Logs\NotificationLog.txt";

				if (!Directory.Exists(AppStoragePath + @"Logs\"))
					Directory.CreateDirectory(AppStoragePath + @"Logs\");

				if (!File.Exists(retPath))
					File.Create(retPath).Close();

				return retPath;
			}
		}

		/// <summary>
		/// Path of NotificationLog backup file
		/// </summary>
		public static string NotificationLogBakFilePath
		{
			get 
			{ 
				string retPath = AppStoragePath + @"Logs\NotificationLog.bak";

				if (!Directory.Exists(AppStoragePath + @"Logs\"))
					Directory.CreateDirectory(AppStoragePath + @"Logs\");

				return retPath;
			}
		}
	}
}
