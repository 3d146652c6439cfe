/*
 * Appends timestamped entries to one of three log files, picked by LogType through paths from
 * HelperClasses.AppPath, and can empty those files. WriteLog and ClearLog both hold
 * LogWriteLocker, so within the process no write or clear overlaps another. Before each append,
 * WriteLog calls RotateFileIfNeeded. Under the separate LogLocker, it renames a file over
 * 10,000,000 bytes to a .bak sibling and leaves an empty file in its place. Rotation failures are
 * swallowed so logging carries on.
 */
using System;
using System.Collections.Generic;
using System.IO;
namespace MivoVio.DataHandlers
{
    public class LogHandler
    {
        public static object LogLocker = new object(); // Lock object we are using to write to log
        public static object LogWriteLocker = new object(); // Lock object we are using to write to log
        /// <summary>
        /// Chooses both the target file and the layout of the entry. A value outside these three
        /// makes WriteLog and ClearLog return without touching any file.
        /// </summary>
        public enum LogType
        {
            Error,
            Connections,
            Notifications
        }
        /// <summary>
        /// Deletes the backup path given by AppPath and truncates the live log to zero length. A
        /// live log that doesn't exist is not created.
        /// </summary>
        public static void ClearLog(LogType type)
        {
            lock (LogWriteLocker)
            {
                string asPath = string.Empty;
                string bakPath = string.Empty;
                switch (type)
                {
                    case LogType.Error:
                        asPath = HelperClasses.AppPath.ErrorLogFilePath;
                        bakPath = HelperClasses.AppPath.ErrorLogBakFilePath;
                        break;

                    case LogType.Connections:
                        asPath = HelperClasses.AppPath.ConnectionLogFilePath;
                        bakPath = HelperClasses.AppPath.ConnectionLogBakFilePath;
                        break;

                    case LogType.Notifications:
                        asPath = HelperClasses.AppPath.NotificationLogFilePath;
                        bakPath = HelperClasses.AppPath.NotificationLogBakFilePath;
                        break;
                }
                if (string.IsNullOrEmpty(asPath)) return;

                // Delete Backup File
                if (!string.IsNullOrEmpty(bakPath) && File.Exists(bakPath)) File.Delete(bakPath);

                // Recreate file
                if (File.Exists(asPath))
                {
                    // Opening with append set to false truncates the file, and the empty using
                    // block closes it at once.
                    using (StreamWriter LogWriter = new StreamWriter(asPath, false))
                    {
                    }
                }
            }
        }
        /// <summary>
        /// Passes null for both message and content, so an Error entry gets empty Message and Stack
        /// Trace sections.
        /// </summary>
        public static void WriteLog(LogType type, string name)
        {
            WriteLog(type, name, null, null);
        }
        /// <summary>
        /// Content becomes the Notifications message or the Error stack trace, and message stays
        /// null.
        /// </summary>
        public static void WriteLog(LogType type, string name, string content)
        {
            WriteLog(type, name, null, content);
        }
        public static void WriteLog(LogType type, string name, string message, string content)
        {
            lock (LogWriteLocker)
            {
                string asPath = string.Empty;
                switch (type)
                {
                    case LogType.Error:
                        asPath = HelperClasses.AppPath.ErrorLogFilePath;
                        break;

                    case LogType.Connections:
                        asPath = HelperClasses.AppPath.ConnectionLogFilePath;
                        break;

                    case LogType.Notifications:
                        asPath = HelperClasses.AppPath.NotificationLogFilePath;
                        break;
                }
                if (string.IsNullOrEmpty(asPath)) return;

                // Check to see if we need to rotate the files, if too big
                RotateFileIfNeeded(asPath);

                // Append mode adds to the end of an existing file and creates the file if it is
                // missing.
                StreamWriter LogWriter = new StreamWriter(asPath, true);
                try
                {
                    switch (type)
                    {
                        case LogType.Error:
                            // Every layout starts with this header: local short date and time, the
                            // full UTC timestamp in parentheses, then name. A Connections entry
                            // has only the header.
                            LogWriter.WriteLine(DateTime.Now.ToShortDateString() + " " + DateTime.Now.ToShortTimeString() + " (" + DateTime.UtcNow.ToString() + ") " + name);
                            LogWriter.WriteLine("");
                            LogWriter.WriteLine("Message:");
                            LogWriter.WriteLine(message);
                            LogWriter.WriteLine("");
                            LogWriter.WriteLine("Stack Trace:");
                            LogWriter.WriteLine(content);
                            break;

                        case LogType.Connections:
                            LogWriter.WriteLine(DateTime.Now.ToShortDateString() + " " + DateTime.Now.ToShortTimeString() + " (" + DateTime.UtcNow.ToString() + ") " + name);
                            break;

                        case LogType.Notifications:
                            LogWriter.WriteLine(DateTime.Now.ToShortDateString() + " " + DateTime.Now.ToShortTimeString() + " (" + DateTime.UtcNow.ToString() + ") " + name);
                            LogWriter.WriteLine("");
                            LogWriter.WriteLine("Message:");
                            LogWriter.WriteLine(content);
                            break;
                    }
                    // Each entry ends with a blank line and a dashed rule, which separate it from
                    // the next entry.
                    LogWriter.WriteLine("");
                    LogWriter.WriteLine("-----------------------------------------------------------");
                }
                finally
                {
                    // Closed after a failed write too, so the file is not left open.
                    LogWriter.Close();
                }
            }
        }
        /// <summary>
        /// Check the specified log file to see if we need to rotate to a backup file
        /// </summary>
        /// <param name="fileName">log file to rotate if needed</param> 
        public static void RotateFileIfNeeded(string fileName)
        {
            // The outer catch swallows any failure, including one from FileInfo, so a rotation
            // problem never blocks the write that follows.
            try
            {
                // WriteLog reaches this point while holding LogWriteLocker, so on that path the
                // locks are taken in that order.
                lock (LogLocker)
                {
                    if (System.IO.File.Exists(fileName))
                    {
                        var fi = new System.IO.FileInfo(fileName);

                        // The comparison is strictly greater: a file of exactly 10,000,000 bytes
                        // stays, and one of 10,000,001 bytes rotates.
                        if (fi.Length > 10000000)
                        {
                            //Delete the .bak file
                            try
                            {
                                // This has its own try. If the old backup remains, Move throws
                                // because the destination exists, and the file stays unrotated.
                                System.IO.File.Delete(fileName + ".bak");
                            }
                            catch
                            {
                            }

                            try
                            {
                                System.Threading.Thread.Sleep(20);
                                System.IO.File.Move(fileName, fileName + ".bak");
                                // Create returns an open stream. Disposing it leaves an empty log
                                // and releases the handle before the caller's StreamWriter opens
                                // the file.
                                System.IO.File.Create(fileName).Dispose();
                            }
                            catch
                            {
                            }
                        }
                    }

                    // This pause runs on every call, whether or not a rotation happened, while
                    // LogLocker is held.
                    System.Threading.Thread.Sleep(20);
                }
            }
            catch
            {
            }
        }                                
    }
}
