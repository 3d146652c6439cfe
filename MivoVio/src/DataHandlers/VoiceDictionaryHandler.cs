/*
 * Keeps an in-memory table of text rewrite rules keyed by their match text, loads it from and
 * saves it to an XML file, and applies it to text. Loading reads VoiceEntry elements through
 * GetVoiceEntriesFromFile and InterpretVoiceEntry, and first creates the file with
 * WriteDefaultEntries when it is missing. Saving writes each entry through WriteEntry.
 * PhonicConvert runs the rules over the input, either as regular expressions or as whole-word
 * replacements. In this class, every read and change of VoiceDictionary happens under VoiceLocker,
 * so loading, saving and converting do not overlap.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using System.Xml;
using MivoVio.Data.Voice;
using System.Text.RegularExpressions;
using MivoVio.HelperClasses;

namespace MivoVio.DataHandlers
{
    /// <summary>
    /// Handles the MivoVio voice dictionary
    /// </summary>
    public class VoiceDictionaryHandler
    {
        #region
        /*Used to store all voice conversion entries   */
        public static Dictionary<string, VoiceEntry> VoiceDictionary = new Dictionary<string, VoiceEntry>();
        /*Locker used to lock across multiple entry points to avoid timing issues            */
        public static Object VoiceLocker = new Object();
        #endregion

        #region Read Write Voice Entries
        /// <summary>
        /// Loads the default dictionary file and logs any exception through TrackingHelper instead
        /// of throwing. If the failure comes before the merge starts, the dictionary keeps its
        /// current entries.
        /// </summary>
        public static void LoadVoiceEntriesFromFile()
        {
            try
            {
                LoadVoiceEntriesFromFile(AppPath.VoiceDictionaryFilePath);
            }
            catch (Exception ex)
            {
                String exceptionMessage = "Error occurred while loading voice entries from file";
                TrackingHelper.TrackError(TrackingHelper.RecordType.Both, "Error Occurred", exceptionMessage, exceptionMessage, ex);
            }
        }
        /// <summary>
        /// Loads the voice entries from the file given and appends it to the current dictionary
        /// </summary>
        /// <param name="fileLocation"></param>
        public static void LoadVoiceEntriesFromFile(string fileLocation)
        {
            // Entries are merged, not reset: a file entry replaces any existing entry with the
            // same Key, and among duplicates in one file the last one wins. Entries already in the
            // dictionary but absent from the file stay.
            lock (VoiceLocker)
            {
                foreach (VoiceEntry entry in GetVoiceEntriesFromFile(fileLocation))
                {
                    VoiceDictionary[entry.Key] = entry;
                }
            }
        }
        /// <summary>
        /// Gets a List of voice entries from a file
        /// </summary>
        /// <param name="fileLocation"></param>
        /// <returns></returns>
        public static List<VoiceEntry> GetVoiceEntriesFromFile(string fileLocation)
        {
            // Failures inside the XML branch are logged, and the entries read before the failure
            // are still returned.
            List<VoiceEntry> voiceEntryList = new List<VoiceEntry>();
            FileInfo file = new FileInfo(fileLocation);

            // Only a path whose extension contains XML in any letter case is read; any other path
            // returns an empty list without touching the disk.
            if (file.Extension.ToUpperInvariant().Contains("XML"))
            {
                XmlTextReader Xtr = null;
                try
                {
                    // A missing file is first created holding only the default entries, so a first
                    // run writes them and then loads them back.
                    if (!File.Exists(fileLocation))
                    {
                        XmlTextWriter Xtw = new XmlTextWriter(fileLocation, null);
                        Xtw.WriteStartDocument();
                        Xtw.WriteStartElement("VoiceEntries");
                        WriteDefaultEntries(ref Xtw);
                        Xtw.WriteEndElement();
                        Xtw.Flush();
                        Xtw.Close();
                    }

                    Xtr = new XmlTextReader(fileLocation);
                    // With no resolver, the reader does not fetch external resources that the file
                    // refers to.
                    Xtr.XmlResolver = null;
                    while (Xtr.Read())
                    {
                        XmlNodeType XNT = Xtr.NodeType;

                        // Only VoiceEntry elements become entries; the root element and all other
                        // nodes are passed over.
                        if (XNT == XmlNodeType.Element && Xtr.Name == "VoiceEntry")
                        {
                            VoiceEntry entry = InterpretVoiceEntry(ref Xtr);
                            if (entry != null)
                                voiceEntryList.Add(entry);
                        }
                    }
                    Xtr.Close();
                }
                catch (Exception ex)
                {
                    String exceptionMessage = "Error occurred while getting voice entries from file";
                    TrackingHelper.TrackError(TrackingHelper.RecordType.Both, "Error Occurred", exceptionMessage, exceptionMessage, ex);
                }
                finally
                {
                    // The reader is also closed here, so it is released when parsing throws.
                    if (Xtr != null)
                        Xtr.Close();
                }
            }
            return voiceEntryList;
        }
        /// <summary>
        /// Builds an entry from the attributes of the element the reader stands on, moving the
        /// reader through those attributes; attributes with other names are ignored.
        /// </summary>
        public static VoiceEntry InterpretVoiceEntry(ref XmlTextReader xmlRead)
        {
            VoiceEntry entry = new VoiceEntry();
            while (xmlRead.MoveToNextAttribute())
            {
                switch (xmlRead.Name)
                {
                    case "entryType":
                        // Matching ignores case and surrounding spaces, so "ReplaceText" as
                        // written by WriteEntry reads back correctly. An unrecognised value leaves
                        // the entry type set by the constructor.
                        switch (xmlRead.Value.ToUpperInvariant().Trim())
                        {
                            case "REPLACETEXT":
                                entry.EntryType = VoiceEntry.VoiceEntryType.ReplaceText;
                                break;
                            case "REPLACEREGEX":
                                entry.EntryType = VoiceEntry.VoiceEntryType.ReplaceRegex;
                                break;
                        }
                        break;
                    case "key":
                        // A missing key attribute leaves the constructor's empty Key.
                        entry.Key = xmlRead.Value;
                        break;
                    case "val":
                        entry.Val = xmlRead.Value;
                        break;
                }
            }
            return entry;
        }

        /// <summary>
        /// Writes the Default Voice Entries on startup
        /// </summary>
        /// <param name="xmlWrite"></param>
        public static void WriteDefaultEntries(ref XmlTextWriter xmlWrite)
        {
            // These defaults are only written when GetVoiceEntriesFromFile creates a missing file;
            // an existing file is read as it stands.
            WriteEntry(ref xmlWrite, new VoiceEntry(VoiceEntry.VoiceEntryType.ReplaceText,"KB", "K B"));
            WriteEntry(ref xmlWrite, new VoiceEntry(VoiceEntry.VoiceEntryType.ReplaceText, "MB", "M B"));
            WriteEntry(ref xmlWrite, new VoiceEntry(VoiceEntry.VoiceEntryType.ReplaceText, "GB", "G B"));
            WriteEntry(ref xmlWrite, new VoiceEntry(VoiceEntry.VoiceEntryType.ReplaceText, "TB", "T B"));

            // The comma is part of the key because ReplaceText compares whole space-separated
            // words, so "Mon," matches in "Mon, 3" but a bare "Mon" does not.
            WriteEntry(ref xmlWrite, new VoiceEntry(VoiceEntry.VoiceEntryType.ReplaceText, "Mon,", "Monday,"));
            WriteEntry(ref xmlWrite, new VoiceEntry(VoiceEntry.VoiceEntryType.ReplaceText, "Tue,", "Tuesday,"));
            WriteEntry(ref xmlWrite, new VoiceEntry(VoiceEntry.VoiceEntryType.ReplaceText, "Wed,", "Wednesday,"));
            WriteEntry(ref xmlWrite, new VoiceEntry(VoiceEntry.VoiceEntryType.ReplaceText, "Thu,", "Thursday,"));
            WriteEntry(ref xmlWrite, new VoiceEntry(VoiceEntry.VoiceEntryType.ReplaceText, "Fri,", "Friday,"));
            WriteEntry(ref xmlWrite, new VoiceEntry(VoiceEntry.VoiceEntryType.ReplaceText, "Sat,", "Saturday,"));
            WriteEntry(ref xmlWrite, new VoiceEntry(VoiceEntry.VoiceEntryType.ReplaceText, "Sun,", "Sunday,"));

            WriteEntry(ref xmlWrite, new VoiceEntry(VoiceEntry.VoiceEntryType.ReplaceText, "4", "forr"));
            //Note: We purposefully only ignore the ticket number part in the ticket data. We let SN program do this to ensure a consitant lexicon, even after the user updates the voice file.
            WriteEntry(ref xmlWrite, new VoiceEntry(VoiceEntry.VoiceEntryType.ReplaceRegex, "\\[?(?<ticketnumber>[\\da-fA-F]{3}-[\\da-fA-F]{8}-[\\da-fA-F]{4})\\]?", ""));
        }

        /// <summary>
        /// Writes a voice entry to the writer given
        /// </summary>
        /// <param name="xmlWrite"></param>
        /// <param name="entry"></param>
        public static void WriteEntry(ref XmlTextWriter xmlWrite, VoiceEntry entry)
        {
            xmlWrite.WriteStartElement("VoiceEntry");
            // The enum name is written, which is the form InterpretVoiceEntry parses back.
            xmlWrite.WriteAttributeString("entryType", entry.EntryType.ToString());
            xmlWrite.WriteAttributeString("key", entry.Key);
            xmlWrite.WriteAttributeString("val", entry.Val);
            xmlWrite.WriteEndElement();
        }

        /// <summary>
        /// Writes the voice entries to the default file
        /// </summary>
        public static void WriteVoiceEntriesToFile()
        {
            try
            {
                // The snapshot of values is taken under the lock, so a load in progress finishes
                // first.
                lock (VoiceLocker)
                {
                    WriteVoiceEntriesToFile(AppPath.VoiceDictionaryFilePath, new List<VoiceEntry>(VoiceDictionary.Values));
                }
            }
            catch (Exception ex)
            {
                String exceptionMessage = "Error occurred while writing voice entries to file";
                TrackingHelper.TrackError(TrackingHelper.RecordType.Both, "Error Occurred", exceptionMessage, exceptionMessage, ex);
            }
        }

        /// <summary>
        /// Unlike the parameterless overload, this one lets write errors reach the caller.
        /// </summary>
        public static void WriteVoiceEntriesToFile(string fileLocation)
        {
            lock (VoiceLocker)
            {
                // The values are copied into a new list while the lock is held. The writing
                // overload locks again on the same thread, and a .NET lock can be re-entered by
                // the thread that holds it, so this does not block.
                WriteVoiceEntriesToFile(fileLocation, new List<VoiceEntry>(VoiceDictionary.Values));
            }
        }

        /// <summary>
        /// Writes the given voice entries to the the given file
        /// </summary>
        /// <param name="voiceEntries"></param>
        public static void WriteVoiceEntriesToFile(string fileLocation, List<VoiceEntry> voiceEntries)
        {
            lock (VoiceLocker)
            {
                // The file is written as a new document with a VoiceEntries root holding one
                // VoiceEntry element per entry, in list order.
                XmlTextWriter Xtw = new XmlTextWriter(fileLocation, null);
                Xtw.WriteStartDocument();
                Xtw.WriteStartElement("VoiceEntries");

                foreach (VoiceEntry entry in voiceEntries)
                {
                    WriteEntry(ref Xtw, entry);
                }

                Xtw.WriteEndElement();
                Xtw.Flush();
                Xtw.Close();
            }
        }
        #endregion

        /// <summary>
        /// Convert text to the proper voice samples as defined in the dictionary file entries
        /// </summary>
        /// <param name="originalText"></param>
        /// <returns></returns>
        public static string PhonicConvert(string originalText)
        {
            // The lock is held for the whole conversion, so a concurrent load or save waits until
            // this method returns.
            lock (VoiceLocker)
            {
                string result = originalText;

                // Rules apply one after another, each to the output of the ones before, in the
                // dictionary's enumeration order. With an empty dictionary the input comes back
                // unchanged.
                foreach (KeyValuePair<string, VoiceEntry> dicEntry in VoiceDictionary)
                {
                    switch (dicEntry.Value.EntryType)
                    {
                        case VoiceEntry.VoiceEntryType.ReplaceRegex:
                            // The key is used as a regular expression pattern and the value as its
                            // replacement, so group references such as $1 in the value are
                            // expanded. An invalid pattern makes Regex.Replace throw out of this
                            // method.
                            result = Regex.Replace(result, dicEntry.Value.Key, dicEntry.Value.Val);
                            break;
                        case VoiceEntry.VoiceEntryType.ReplaceText:
                            // Splitting on single spaces keeps an empty string for each extra
                            // space, so the rejoin restores the original spacing; for example, "5
                            // KB" splits into 5, an empty string and KB, and becomes "5  K B".
                            List<string> textWords = new List<string>(result.Split(' '));
                            for (int i = 0; i < textWords.Count; i++)
                            {
                                // The comparison is exact and case-sensitive, so "kb" or "KB." is
                                // left as it is.
                                if (textWords[i] == dicEntry.Value.Key)
                                {
                                    // Every matching word is replaced; "4 of 4" becomes
                                    // "forr of forr".
                                    textWords[i] = dicEntry.Value.Val;
                                }
                            }
                            result = String.Join(" ", textWords.ToArray());
                            break;
                    }
                }
                return result;
            }
        }
    }
}
