using System;
using System.Collections.Generic;
using MivoVio.Data;
using MivoVio.Data.Providers;
using System.Xml;
using MivoVio.HelperClasses;
using System.IO;

namespace MivoVio.DataHandlers
{
    /// <summary>
    /// Holds the provider settings in memory, keyed by GUID, and moves them to and from the XML
    /// provider file.
    /// </summary>
    public class ProviderHandler
    {
        public static Dictionary<string, Provider> Providers = new Dictionary<string, Provider>();//stores all the external providers.
        public static object ProviderLocker = new object();//keep thread-safe

        #region Files

        /// <summary>
        /// Reads the providers from the app's provider file and stores
        /// them in this class.
        /// </summary>
        public static void LoadProvidersFromFile()
        {
            try
            {
                LoadProvidersFromFile(AppPath.ProviderFilePath);
            }
            catch (Exception ex)
            {
                string message = "Error occurred while loading providers from file";
                TrackingHelper.TrackError(TrackingHelper.RecordType.Both, "Error Occurred",
                    message,
                    message,
                    ex);
            }
        }
        /// <summary>
        /// Reads the providers from the given file and stores
        /// them in this class.
        /// </summary>
        /// <param name="fileLocation">The location of the file to load</param>
        public static void LoadProvidersFromFile(string fileLocation)
        {
            // A reload merges into the dictionary: entries with the same GUID are replaced, and
            // providers missing from the file are kept.
            lock (ProviderLocker)
            {
                foreach (Provider p in GetProvidersFromFile(fileLocation))
                    Providers[p.ProviderGUID] = p;
            }
        }
        /// <summary>
        /// Gets all the providers from a given file.
        /// </summary>
        /// <param name="fileLocation">The file location to read from</param>
        /// <returns>A list of the providers we can find</returns>
        public static List<Provider> GetProvidersFromFile(string fileLocation)
        {
            List<Provider> providers = new List<Provider>();

            //don't try it unless it's an xml-like file.
            FileInfo info = new FileInfo(fileLocation);

            // Files whose extension lacks "XML" yield an empty list without touching the disk, so
            // no empty file is created for them.
            if (info.Extension.ToUpperInvariant().Contains("XML"))
            {
                XmlTextReader xmlRead = null;
                try
                {
                    #region Read from File

                    //if the file doesn't exist, write an empty provider list
                    if (!File.Exists(fileLocation))
                    {
                        // A missing file is first created as an empty Providers element so the
                        // read below always has a document to parse.
                        XmlTextWriter xmlWrite = new XmlTextWriter(fileLocation, null);
                        xmlWrite.WriteStartDocument();
                        xmlWrite.WriteStartElement("Providers");
                        xmlWrite.WriteEndElement();
                        xmlWrite.Flush();
                        xmlWrite.Close();
                    }

                    xmlRead = new XmlTextReader(fileLocation);
                    // External entities and DTD references are not resolved while reading the
                    // provider file.
                    xmlRead.XmlResolver = null;

                    while (xmlRead.Read())
                    {
                        XmlNodeType nType = xmlRead.NodeType;
                        // if node type is an element
                        if (nType == XmlNodeType.Element && xmlRead.Name == "Provider")
                        {
                            // The reader is passed by ref and advanced by InterpretProvider, so
                            // the outer Read loop resumes after that provider's content.
                            Provider p = InterpretProvider(ref xmlRead);

                            if (p != null)
                                providers.Add(p);
                        }
                    }
                    // On an exception the reader is closed below, and providers read before the
                    // failure are still returned.
                    xmlRead.Close();
                    #endregion
                }
                catch (Exception ex)
                {
                    string message = "Error occurred while getting providers from file";
                    TrackingHelper.TrackError(TrackingHelper.RecordType.Both, "Error Occurred",
                        message,
                        message,
                        ex);
                }
                finally
                {
                    if (xmlRead != null)
                        xmlRead.Close();
                }
            }

            return providers;
        }
        /// <summary>
        /// Converts the xmlreader's actions into instructions for the provider.
        /// </summary>
        /// <param name="xmlRead">The xml reader reading the file</param>
        /// <returns>A provider containing information from the file</returns>
        public static Provider InterpretProvider(ref XmlTextReader xmlRead)
        {
            // The constructor assigns a fresh GUID, which is overwritten by the file's guid
            // attribute below.
            Provider provider = new Provider();
            String guid = (xmlRead["guid"] == null) ? "" : xmlRead["guid"];
            // A Provider element without a guid attribute is skipped, because the dictionary is
            // keyed by that GUID.
            if (String.IsNullOrEmpty(guid))
                return null;

            provider.ProviderGUID = guid;

            bool enabled = false;

            xmlRead.Read(); // Read the start tag.
            // The loop stops at the Provider end tag or at any end element, so child elements are
            // expected to be self-closing, as the writer emits them.
            while (xmlRead.Name.ToUpperInvariant() != "PROVIDER" && xmlRead.NodeType != XmlNodeType.EndElement)
            {
                if (xmlRead.NodeType == XmlNodeType.Element)
                {
                    switch (xmlRead.Name.ToUpperInvariant())
                    {
                        case "PROVIDERNAME":
                            provider.ProviderName = xmlRead["value"];
                            break;
                        case "PROVIDERURL":
                            provider.ProviderURL = xmlRead["value"];
                            break;
                        case "ENABLED":
                            // An unparsable Enabled value leaves the constructor default of false.
                            if (!bool.TryParse(xmlRead["value"], out enabled))
                                break;
                            provider.Enabled = enabled;
                            break;
                        case "PROVIDERFIELDS":
                            // Each pass steps off ProviderFields or the end of the last field and
                            // stops at the closing ProviderFields tag; an empty ProviderFields
                            // element has no fields. Each ReadProviderField call consumes one
                            // field.
                            while (!xmlRead.IsEmptyElement && xmlRead.Read() && xmlRead.NodeType != XmlNodeType.EndElement)
                            {
                                // read the provider fields...
                                if (xmlRead.Name.ToUpperInvariant() == "PROVIDERFIELD")
                                    ReadProviderField(ref xmlRead, ref provider);
                                // Guards against an endless loop when the document ends before the
                                // closing tag is found.
                                if (xmlRead.EOF)
                                    break;
                            }
                            break;
                    }
                }

                xmlRead.Read();
            }

            return provider;
        }
        /// <summary>
        /// Reads a provider field into the provider fields section of a bigger provider object.
        /// </summary>
        /// <param name="xmlRead">The xml reader provided</param>
        /// <param name="rProvider">The provider which the field must be added to.</param>
        public static void ReadProviderField(ref XmlTextReader xmlRead, ref Provider rProvider)
        {
            // Moves off the current node before scanning Key and Val, which are read from their
            // value attributes.
            xmlRead.Read();
            ProviderField providerField = new ProviderField();

            while (xmlRead.Name.ToUpperInvariant() != "PROVIDERFIELD" && xmlRead.NodeType != XmlNodeType.EndElement)
            {
                if (xmlRead.NodeType == XmlNodeType.Element)
                {
                    switch (xmlRead.Name.ToUpperInvariant())
                    {
                        case "KEY":
                            providerField.Key = xmlRead["value"];
                            break;
                        case "VAL":
                            providerField.Val = xmlRead["value"];
                            break;
                    }
                }
                xmlRead.Read();
            }

            // The field is added even if Key or Val is absent, leaving those values null.
            rProvider.ProviderFields.Add(providerField);
        }
        /// <summary>
        /// Writes the current providers to the application's provider file.
        /// </summary>
        public static void WriteProvidersToFile()
        {
            try
            {
                // Copies the values under the lock so the writer enumerates a snapshot.
                lock (ProviderLocker)
                {
                    WriteProvidersToFile(AppPath.ProviderFilePath, new List<Provider>(Providers.Values));
                }
            }
            catch (Exception ex)
            {
                string message = "Error occurred while writing providers to file";
                TrackingHelper.TrackError(TrackingHelper.RecordType.Both, "Error Occurred",
                    message,
                    message,
                    ex);
            }
        }
        /// <summary>
        /// Writes the current providers to the given file.
        /// </summary>
        /// <param name="fileLocation">The file to write to</param>
        public static void WriteProvidersToFile(string fileLocation)
        {
            try
            {
                lock (ProviderLocker)
                {
                    WriteProvidersToFile(fileLocation, new List<Provider>(Providers.Values));
                }
            }
            catch (Exception ex)
            {
                string message = "Error occurred while writing providers to file";
                TrackingHelper.TrackError(TrackingHelper.RecordType.Both, "Error Occurred",
                    message,
                    message,
                    ex);
            }
        }
        /// <summary>
        /// Overwrites the whole file with the given list; for each provider it writes the guid
        /// attribute and self-closing child elements, matching the layout the reader expects.
        /// </summary>
        public static void WriteProvidersToFile(string fileLocation, List<Provider> providers)
        {
            try
            {
                //Only one thread can write to this file at a time
                lock (ProviderLocker)
                {
                    // A null encoding makes XmlTextWriter write UTF-8 without an encoding
                    // attribute.
                    XmlTextWriter xmlTW = new XmlTextWriter(fileLocation, null);
                    xmlTW.WriteStartDocument();
                    xmlTW.WriteStartElement("Providers");
                    foreach (Provider p in providers)
                    {
                        xmlTW.WriteStartElement("Provider");
                        xmlTW.WriteAttributeString("guid", p.ProviderGUID);
                        xmlTW.WriteStartElement("ProviderName");
                        xmlTW.WriteAttributeString("value", p.ProviderName);
                        xmlTW.WriteEndElement();
                        xmlTW.WriteStartElement("ProviderURL");
                        xmlTW.WriteAttributeString("value", p.ProviderURL);
                        xmlTW.WriteEndElement();
                        xmlTW.WriteStartElement("Enabled");
                        xmlTW.WriteAttributeString("value", p.Enabled.ToString());
                        xmlTW.WriteEndElement();
                        xmlTW.WriteStartElement("ProviderFields");
                        foreach (ProviderField pf in p.ProviderFields)
                        {
                            xmlTW.WriteStartElement("ProviderField");
                            xmlTW.WriteStartElement("Key");
                            xmlTW.WriteAttributeString("value", pf.Key);
                            xmlTW.WriteEndElement();
                            xmlTW.WriteStartElement("Val");
                            xmlTW.WriteAttributeString("value", pf.Val);
                            xmlTW.WriteEndElement();
                            xmlTW.WriteEndElement();
                        }
                        xmlTW.WriteEndElement();
                        xmlTW.WriteEndElement();
                    }
                    xmlTW.WriteEndElement();
                    xmlTW.Flush();
                    xmlTW.Close();
                }
            }
            catch (Exception ex)
            {
                string message = "Error occurred while writing providers to file";
                TrackingHelper.TrackError(TrackingHelper.RecordType.Both, "Error Occurred",
                    message,
                    message,
                    ex);
            }
        }
        #endregion
        #region Providers

        /// <summary>Get a provider, thread-safe</summary>
        /// <returns>The provider or null</returns>
        public static Provider GetProvider(string id)
        {
            Provider provider = null;
            lock (ProviderLocker)
            {
                Providers.TryGetValue(id, out provider);
            }
            return provider;
        }
        /// <summary>
        /// Saves a provider, thread-safe.
        /// </summary>
        /// <param name="provider">The provider to save.</param>
        /// <param name="writeToFile">Whether we should save the file.</param>
        public static void SaveProvider(Provider provider, bool writeToFile)
        {
            lock (ProviderLocker)
            {
                Providers[provider.ProviderGUID] = provider;
                // Writing the file takes ProviderLocker again from inside this lock; that is
                // allowed because Monitor locks are re-entrant on the same thread.
                if (writeToFile)
                    WriteProvidersToFile();
            }
        }
        /// <summary>Delete a provider, thread-safe</summary>
        public static void DeleteProvider(string id)
        {
            lock (ProviderLocker)
            {
                Provider p = null;
                if (Providers.TryGetValue(id, out p))
                {
                    // Only the in-memory entry is removed; the file stays unchanged until the next
                    // write.
                    if (p != null)
                        Providers.Remove(id);
                }
            }
        }

        #endregion
    }
}
