/*
 * Writes translation requests as XML files and reads them back. Each Submit overload checks that
 * the source file exists, gets a root document stream from CTransXMLPacker, has _AddChildNode load
 * it into the shared XmlDoc field and append one Header element, then saves XmlDoc under a GUID or
 * caller-given name. GetXmlFiles works in reverse: for each .xml file in a folder it loads the
 * file into XmlDoc, and _LoadAttributes copies the Header attributes into an entry that is
 * appended to XmlFiles. XmlDoc carries state between these steps, so each load has to come before
 * the read or save that follows it.
 */
namespace Talnolia.TransClient.Common
{
    using System;
    using Talnolia.Common;
    using System.Xml;
    using System.Collections;
    using System.IO;

    /// <summary>
    /// Builds translation request XML documents (a TalnoliaRequest root with one Header element
    /// holding the request as attributes) and reads a folder of them back into
    /// CTransRequestAttributes entries.
    /// </summary>
    public class CTransRequestSubmit
    {
        /// <summary>
        /// Rebuilt by every GetXmlFiles call with one slot per file found; the entries that read a
        /// Header are also added to XmlFiles.
        /// </summary>
        private CTransRequestAttributes[] TransRequestAttributes;
        /// <summary>
        /// Accumulates entries across GetXmlFiles calls; nothing in this class clears it, so a
        /// second call on the same instance appends to the first call's entries.
        /// </summary>
        public ArrayList XmlFiles;
        /// <summary>
        /// Replaced by each _LoadXmlFile call; Submit and GetXmlFiles read it after the helper that
        /// fills it, so the order of those calls matters.
        /// </summary>
        private XmlDocument XmlDoc;
        /// <summary>
        /// Set only by _CreateXmlFile and read by the path-based _AddChildNode, so _CreateXmlFile
        /// has to run first on an instance.
        /// </summary>
        private string FilePath;
        private string RootNodeName;
        private string ChildNodeName;

        /// <summary>
        /// These fields hold the attribute names written on Header, not request values;
        /// _AddChildNode and _LoadAttributes use the same names, so changing one changes both the
        /// written and the read format.
        /// </summary>
        private string EMailAddress;
        private string SourceLanguage;
        private string TargetLanguage;
        private string SourceFilePath;
        private string SubmitType;
        private string Formality;
        private string MultiModeTranslation;
        private string DictionaryProfile;


        /// <summary>
        /// _AddChildNode finds the root by RootNodeName, so the document the packer produces needs
        /// a root element with this name.
        /// </summary>
        public CTransRequestSubmit()
        {
            XmlFiles = new ArrayList();
            RootNodeName = "TalnoliaRequest";
            ChildNodeName = "Header";
            EMailAddress = "EMailAddress";
            SourceLanguage = "SourceLanguage";
            TargetLanguage = "TargetLanguage";
            SourceFilePath = "SourceFilePath";
            SubmitType = "SubmitType";
            Formality = "Formality";
            MultiModeTranslation = "MultiModeTranslation";
            DictionaryProfile =     "DictionaryProfile";
        }

        /// <summary>
        /// Submits a Translation Request. Saves the Translation Request in the RequestFolder.
        /// </summary>
        /// <param name="pEMailAddress">Email address for Mail Based Clients. Talnolia Name Key for the Addin Based Clients</param>
        /// <param name="pSourceLanguage">Source Language identifier</param>
        /// <param name="pTargetLanguage">Target Language identifier</param>
        /// <param name="pSourceFilePath">Absolute Path of the Source File</param>
        /// <param name="pRequestType">Type of the Request</param>
        public void Submit(string pEMailAddress, string pSourceLanguage, string pTargetLanguage, string pSourceFilePath, ERequestType pRequestType, bool pFormality, bool pMultiModeTranslation, string pDictionaryProfile)
        {
            try
            {
                // A missing source file throws a plain Exception with no message, which the catch
                // logs and rethrows, and nothing is written. Only existence is checked, not
                // readability.
                if (File.Exists(pSourceFilePath))
                {
                    Guid GuidObject = Guid.NewGuid();
                    Stream XmlStream = new MemoryStream();

                    XmlStream = _CreateXmlFileStream();
                    XmlStream.Position = 0;

                    // The document saved below is the XmlDoc field that _AddChildNode leaves
                    // holding the updated document, so these calls have to stay in this order.
                    _AddChildNode(XmlStream, pEMailAddress,pSourceLanguage,pTargetLanguage,pSourceFilePath,pRequestType, pFormality, pMultiModeTranslation, pDictionaryProfile);

                    // Requests go into a "Talnolia" subfolder of the registry request folder,
                    // which is created on first use.
                    string TempPath = CTransRegistry.GetRequestFolder() + "\\" + "Talnolia";
                    if (!Directory.Exists(TempPath))
                    {
                        Directory.CreateDirectory(TempPath);
                    }

                    // The file name is the GUID in its default hyphenated 36-character form plus
                    // .xml, such as xxxxxxxx-xxxx-xxxx-xxxx-xxxxxxxxxxxx.xml, so separate
                    // submissions get distinct files.
                    XmlDoc.Save(TempPath + "\\" + GuidObject.ToString() + ".xml");
                }
                else
                {
                    Exception Ex = new Exception();
                    throw Ex;
                }
            }
            catch (Exception Ex)
            {
                CTransEvents.Log(this, System.Diagnostics.EventLogEntryType.Error, Ex);
                throw Ex;
            }
        }

        /// <summary>
        /// Submits a Translation Request. Saves the Translation Request in the given TargetDirectory.
        /// </summary>
        /// <param name="pEMailAddress">Email address for Mail Based Clients. Talnolia Name Key for the Addin Based Clients</param>
        /// <param name="pSourceLanguage">Source Language Identifier</param>
        /// <param name="pTargetLanguage">Target Language Identifier</param>
        /// <param name="pSourceFilePath">Absolute Path of the Source File</param>
        /// <param name="pRequestType">Type of the Request</param>
        /// <param name="pTargetDirectory">Absolute Target Directory Path</param>
        public void Submit(string pEMailAddress, string pSourceLanguage, string pTargetLanguage, string pSourceFilePath, ERequestType pRequestType, string pTargetDirectory, bool pFormality, bool pMultiModeTranslation, string pDictionaryProfile)
        {
            try
            {
                if (File.Exists(pSourceFilePath))
                {
                    Guid GuidObject = Guid.NewGuid();

                    Stream XmlStream = new MemoryStream();
                    XmlStream = _CreateXmlFileStream();

                    XmlStream.Position = 0;

                    _AddChildNode(XmlStream, pEMailAddress,pSourceLanguage,pTargetLanguage,pSourceFilePath,pRequestType, pFormality, pMultiModeTranslation, pDictionaryProfile);
                    // Unlike the first overload, this one does not create the target directory; if
                    // the directory does not exist, Save throws DirectoryNotFoundException, which
                    // is logged and rethrown.
                    XmlDoc.Save(pTargetDirectory + "\\" + GuidObject.ToString() + ".xml");
                }
                else
                {
                    Exception Ex = new Exception();
                    throw Ex;
                }
            }
            catch (Exception Ex)
            {
                CTransEvents.Log(this, System.Diagnostics.EventLogEntryType.Error, Ex);
                throw Ex;
            }
        }

        /// <summary>
        /// Submits a Translation Request. Save the Translation Request in the given Target Directory and with the given Guid String.
        /// </summary>
        /// <param name="pEMailAddress">Email address for Mail Based Clients. Talnolia Name Key for the Addin Based Clients</param>
        /// <param name="pSourceLanguage">Source Language Identifier</param>
        /// <param name="pTargetLanguage">Target Language Identifier</param>
        /// <param name="pSourceFilePath">Absolute Path of the Source File</param>
        /// <param name="pRequestType">Type of the Request</param>
        /// <param name="pTargetDirectory">Absolute Target Directory Path</param>
        /// <param name="pGuidString">Guid String</param>
        public void Submit(string pEMailAddress, string pSourceLanguage, string pTargetLanguage, string pSourceFilePath, ERequestType pRequestType, string pTargetDirectory, string pGuidString, bool pFormality, bool pMultiModeTranslation, string pDictionaryProfile)
        {
            try
            {
                Stream XmlStream = new MemoryStream();
                if (File.Exists(pSourceFilePath))
                {
                    XmlStream = _CreateXmlFileStream();
                    XmlStream.Position = 0;

                    _AddChildNode(XmlStream, pEMailAddress,pSourceLanguage,pTargetLanguage,pSourceFilePath,pRequestType, pFormality, pMultiModeTranslation, pDictionaryProfile);
                    // The caller's string is used as given for the file name: Save overwrites an
                    // existing file of that name, and characters that are invalid in a path make
                    // Save throw.
                    XmlDoc.Save(pTargetDirectory + "\\" + pGuidString + ".xml");
                }
                else
                {
                    Exception Ex = new Exception();
                    throw Ex;
                }
            }
            catch (Exception Ex)
            {
                CTransEvents.Log(this, System.Diagnostics.EventLogEntryType.Error, Ex);
                throw Ex;
            }
        }

        /// <summary>
        /// Creates the directory if needed, records the full path in FilePath and has the packer
        /// write a root-only file there; the path-based _AddChildNode depends on the FilePath set
        /// here.
        /// </summary>
        private void _CreateXmlFile(string pFilename, string pDirectory)
        {
            try
            {
                if (!Directory.Exists(pDirectory))
                {
                    Directory.CreateDirectory(pDirectory);
                }

                CTransXMLPacker TransXMLPacker = new CTransXMLPacker();
                FilePath = pDirectory + "\\" + pFilename;
                TransXMLPacker.CreateXMLFile(FilePath, RootNodeName);
            }
            catch (Exception Ex)
            {
                CTransEvents.Log(this, System.Diagnostics.EventLogEntryType.Error, Ex);
                throw Ex;
            }
        }

        private Stream _CreateXmlFileStream()
        {
            try
            {
                CTransXMLPacker TransXMLPacker = new CTransXMLPacker();
                Stream XmlStream = new MemoryStream();
                XmlStream = TransXMLPacker.CreateXMLFileStream(RootNodeName);
                XmlStream.Position = 0;
                return XmlStream;
            }
            catch (Exception Ex)
            {
                CTransEvents.Log(this, System.Diagnostics.EventLogEntryType.Error, Ex);
                throw Ex;
            }
        }

        /// <summary>
        /// Reloads the file at FilePath, appends one Header element and saves back to the same
        /// path, so each call adds another Header to the file instead of replacing the previous
        /// one.
        /// </summary>
        private void _AddChildNode(string pEMailAddress, string pSourceLanguage, string pTargetLanguage, string pSourceFilePath, ERequestType pRequestType, bool pFormality, bool pMultiModeTranslation, string pDictionaryProfile)
        {
            try
            {
                _LoadXmlFile(FilePath);
                CTransConstants TransConstants = new CTransConstants();

                XmlNode ChildNode = XmlDoc.CreateElement(ChildNodeName);
                // The empty text child makes the element non-empty, so it is written with a
                // separate end tag instead of as a self-closing tag.
                ChildNode.AppendChild(XmlDoc.CreateTextNode(""));

                // SelectSingleNode with the bare root name matches only the document element; if
                // the loaded root has another name it returns null and AppendChild throws
                // NullReferenceException.
                XmlNode RootNode = XmlDoc.SelectSingleNode(RootNodeName);
                RootNode.AppendChild(ChildNode);

                XmlElement ChildNodeElement = (XmlElement)ChildNode;

                ChildNodeElement.SetAttribute(this.EMailAddress, pEMailAddress);
                ChildNodeElement.SetAttribute(this.SourceLanguage, pSourceLanguage);
                ChildNodeElement.SetAttribute(this.TargetLanguage, pTargetLanguage);
                // The request type is stored as its integer value, so an enum member with value 2
                // is written as "2"; _LoadAttributes passes this text to
                // CTransXMLPacker.GetRequestType when reading it back.
                ChildNodeElement.SetAttribute(this.SubmitType, Convert.ToInt32(pRequestType).ToString());
                ChildNodeElement.SetAttribute(this.SourceFilePath, pSourceFilePath);
                // Booleans are written as "y" or "n"; the reader treats "y" in any case as true,
                // and everything else, including a missing attribute, as false.
                ChildNodeElement.SetAttribute(this.Formality, (pFormality == true) ? "y":"n");
                ChildNodeElement.SetAttribute(this.MultiModeTranslation, (pMultiModeTranslation == true) ? "y" : "n");
                ChildNodeElement.SetAttribute(this.DictionaryProfile, pDictionaryProfile);

                XmlDoc.Save(FilePath);
            }
            catch (Exception Ex)
            {
                CTransEvents.Log(this, System.Diagnostics.EventLogEntryType.Error, Ex);
                throw Ex;
            }
        }

        /// <summary>
        /// Builds the same Header as the path-based overload, but on a document loaded from
        /// pStream. It leaves the result in XmlDoc and also returns it serialised into a new
        /// MemoryStream. pStream is rewound and read but not written.
        /// </summary>
        private Stream _AddChildNode(Stream pStream, string pEMailAddress, string pSourceLanguage, string pTargetLanguage, string pSourceFilePath, ERequestType pRequestType, bool pFormality, bool pMultiModeTranslation, string pDictionaryProfile)
        {
            try
            {
                XmlNode ChildNode;
                XmlNode RootNode;
                XmlElement ChildNodeElement;
                _LoadXmlFile(pStream);
                CTransConstants TransConstants = new CTransConstants();

                ChildNode = XmlDoc.CreateElement(ChildNodeName);
                ChildNode.AppendChild(XmlDoc.CreateTextNode(""));

                RootNode = XmlDoc.SelectSingleNode(RootNodeName);
                RootNode.AppendChild(ChildNode);

                ChildNodeElement = (XmlElement)ChildNode;

                ChildNodeElement.SetAttribute(EMailAddress, pEMailAddress);
                ChildNodeElement.SetAttribute(SourceLanguage, pSourceLanguage);
                ChildNodeElement.SetAttribute(TargetLanguage, pTargetLanguage);
                ChildNodeElement.SetAttribute(SubmitType, Convert.ToInt32(pRequestType).ToString());
                ChildNodeElement.SetAttribute(SourceFilePath, pSourceFilePath);
                ChildNodeElement.SetAttribute(Formality, (pFormality == true) ? "y" : "n");
                ChildNodeElement.SetAttribute(MultiModeTranslation, (pMultiModeTranslation == true) ? "y" : "n");
                ChildNodeElement.SetAttribute(DictionaryProfile, pDictionaryProfile);

                // Saving into a fresh stream and rewinding it to position 0 lets a caller load the
                // result directly from the start.
                Stream NewStream = new MemoryStream();
                XmlDoc.Save(NewStream);
                NewStream.Position = 0;

                return NewStream;
            }
            catch (Exception Ex)
            {
                CTransEvents.Log(this, System.Diagnostics.EventLogEntryType.Error, Ex);
                throw Ex;
            }
        }

        private void _LoadXmlFile(string pFileName)
        {
            try
            {
                XmlDoc = new XmlDocument();
                // With XmlResolver set to null, Load does not fetch external DTDs or entities
                // referenced by the file.
                XmlDoc.XmlResolver = null;
                XmlDoc.Load(pFileName);
            }
            catch (Exception Ex)
            {
                CTransEvents.Log(this, System.Diagnostics.EventLogEntryType.Error, Ex);
                throw Ex;
            }
        }

        private void _LoadXmlFile(Stream pStream)
        {
            try
            {
                // Rewinding here means the caller's stream position does not matter; a
                // non-seekable stream makes this assignment throw NotSupportedException.
                pStream.Position = 0;
                XmlDoc = new XmlDocument();
                XmlDoc.Load(pStream);
            }
            catch (Exception Ex)
            {
                CTransEvents.Log(this, System.Diagnostics.EventLogEntryType.Error, Ex);
                throw Ex;
            }
        }

        /// <summary>
        /// Resets every field to an empty default, then overwrites them from each Header element
        /// and adds the same object to XmlFiles once per Header. A file with no Header keeps the
        /// defaults and adds nothing; a file with two Headers adds the same reference twice, and
        /// both show the second Header's values.
        /// </summary>
        private void _LoadAttributes(ref CTransRequestAttributes pTransRequestAttributes)
        {
            try
            {
                System.Xml.XPath.XPathNavigator Navigator = XmlDoc.CreateNavigator();
                System.Xml.XPath.XPathNodeIterator nodeIterator = Navigator.Select(Navigator.Compile("//" + RootNodeName + "/" + ChildNodeName));

                // GuidString is blanked here and filled by GetXmlFiles after this returns; because
                // XmlFiles holds the same object, the entry there also sees the file name.
                pTransRequestAttributes.GuidString = "";
                pTransRequestAttributes.EMailAddress = "";
                pTransRequestAttributes.SourceFilePath = "";
                pTransRequestAttributes.SourceLanguage = "";
                pTransRequestAttributes.SubmitType = ERequestType.OTHER;
                pTransRequestAttributes.TargetLanguage = "";
                pTransRequestAttributes.Formality = false;
                pTransRequestAttributes.MultiModeTranslation = false;
                pTransRequestAttributes.DictionaryProfile = "";

                while (nodeIterator.MoveNext())
                {
                    pTransRequestAttributes.EMailAddress = nodeIterator.Current.GetAttribute(EMailAddress, "");
                    pTransRequestAttributes.SourceFilePath = nodeIterator.Current.GetAttribute(SourceFilePath, "");
                    pTransRequestAttributes.SourceLanguage = nodeIterator.Current.GetAttribute(SourceLanguage, "");
                    pTransRequestAttributes.TargetLanguage = nodeIterator.Current.GetAttribute(TargetLanguage, "");
                    pTransRequestAttributes.SubmitType = CTransXMLPacker.GetRequestType(nodeIterator.Current.GetAttribute(SubmitType, ""));
                    pTransRequestAttributes.Formality = (nodeIterator.Current.GetAttribute(Formality, "").ToLower().Equals("y"));
                    pTransRequestAttributes.MultiModeTranslation = (nodeIterator.Current.GetAttribute(MultiModeTranslation, "").ToLower().Equals("y"));
                    pTransRequestAttributes.DictionaryProfile = nodeIterator.Current.GetAttribute(DictionaryProfile, "");

                    XmlFiles.Add(pTransRequestAttributes);
                }
            }
            catch (Exception Ex)
            {
                CTransEvents.Log(this, System.Diagnostics.EventLogEntryType.Error, Ex);
                throw Ex;
            }
        }

        public void GetXmlFiles(string pDirectoryPath)
        {
            try
            {
                if (Directory.Exists(pDirectoryPath))
                {

                    // On Windows the *.xml pattern matches extensions case-insensitively, so A.XML
                    // is returned; the case-sensitive IndexOf check below then sends it to the
                    // else branch, where it gets defaults and is not added to XmlFiles.
                    string[] XMLFilePaths = Directory.GetFiles(pDirectoryPath, "*.xml");
                    TransRequestAttributes = new CTransRequestAttributes[XMLFilePaths.Length];

                    for (int Counter = 0; Counter < XMLFilePaths.Length; Counter++)
                    {
                        TransRequestAttributes[Counter] = new CTransRequestAttributes();
                        // IndexOf searches the whole path, so ".xml" anywhere after the first
                        // character passes, including in a folder name.
                        if (XMLFilePaths[Counter].IndexOf(".xml") > 0)
                        {
                            // A malformed or unreadable file makes _LoadXmlFile throw, which ends
                            // the loop; entries added for earlier files stay in XmlFiles.
                            _LoadXmlFile(XMLFilePaths[Counter]);
                            _LoadAttributes(ref TransRequestAttributes[Counter]);
                            // GuidString keeps the extension: a file named 1234.xml gives
                            // "1234.xml", not the bare name used when it was saved.
                            TransRequestAttributes[Counter].GuidString = Path.GetFileName(XMLFilePaths[Counter]);
                        }

                        else
                        {
                            // Entries on this path keep GuidString null, because this branch does
                            // not set it and the constructor leaves it unassigned.
                            TransRequestAttributes[Counter].EMailAddress = "";
                            TransRequestAttributes[Counter].SourceFilePath = "";
                            TransRequestAttributes[Counter].SourceLanguage = "";
                            TransRequestAttributes[Counter].SubmitType = ERequestType.OTHER;
                            TransRequestAttributes[Counter].TargetLanguage = "";
                            TransRequestAttributes[Counter].Formality = false;
                            TransRequestAttributes[Counter].MultiModeTranslation = false;
                            TransRequestAttributes[Counter].DictionaryProfile = "";
                        }
                    }
                }
                else
                {
                    // A missing folder throws a plain Exception with no message, which is logged
                    // and rethrown; XmlFiles and the array keep their previous contents.
                    Exception Ex = new Exception();
                    throw Ex;
                }

            }
            catch (Exception Ex)
            {
                CTransEvents.Log(this, System.Diagnostics.EventLogEntryType.Error, Ex);
                throw Ex;
            }

        }
    }
}
