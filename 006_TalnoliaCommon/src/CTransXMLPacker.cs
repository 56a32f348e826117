/*
 * Builds and reads the XML packages that pass between client and server. Each package has one root
 * element with a Header child, whose attributes carry account, product, request and file data. It
 * may also have a File child holding Base64 text of file bytes run through CTransEncryption, or an
 * Error child. Creator methods start with CreateXMLFile(Stream, ...), which writes a bare root
 * into a stream and adopts it as the shared _XmlDoc; they then add children through
 * InsertChildNode and save the whole document back over that stream. Reader methods load with
 * external resolution off, walk every Header and copy attributes into ref parameters or into
 * fields exposed by the read-only properties. Methods with no source argument act on _XmlDoc, so a
 * loading constructor or a creator call must come first.
 */
using System;
using System.Diagnostics;
using System.Xml;
using System.IO;
using System.Text;
using System.Xml.XPath;
using Microsoft.Win32;
using System.Linq;

namespace Talnolia.Common
{
    /// <summary>
    /// The static helpers GetFileType, GetRequestType and GetProductType decode the integers that
    /// creators write from enum values. The number written for a member and the number decoded must
    /// therefore stay in step on both sides of the exchange.
    /// </summary>
    public class CTransXMLPacker
    {
        /// <summary>
        /// Shared document used by the parameterless members: DecryptInsertedFile(), IsError(ref
        /// ...), ReplaceFileNodeWithErrorNode(id, message), ModifyFileNodeContents(Stream) and
        /// GetAttributeValue(). The Stream and String constructors set it, and both CreateXMLFile
        /// overloads replace it, so each creator call discards the package held before.
        /// CreateXMLFileStream does not touch it.
        /// </summary>
        System.Xml.XmlDocument _XmlDoc = null;

        # region Attributes
        /// <summary>
        /// Header values parsed by GetActivationValue or GetAttributeValue. They keep their
        /// defaults (null, false, the enum's zero value) until one of those runs. Each run
        /// overwrites them, and when there are several Header nodes the last one wins.
        /// </summary>
        string _EmailAddress = null;
        EProductType _ProductType;
        ERequestType _RequestType;
        string _ActivationCode = null;
        string _MachineId = null;
        /// <summary>
        /// Only the Stream and String overloads of GetAttributeValue fill this field, from
        /// UserDateTime. Creators write that attribute in the pipe-less month/day/year form.
        /// </summary>
        string _ClientSubmitedDateTime = null;
        string _LocalisationId = null;
        string _SourceLanguage = null;
        string _TargetLanguage = null;
        string _FileName = null;
        bool _Formality = false;
        bool _MultiModeTranslation = false;
        string _DictionaryProfile = null;
        /// <summary>
        /// Set only by GetAttributeValue(Stream); the String and parameterless overloads leave it
        /// as it was.
        /// </summary>
        EFileType _FileType;
        string _Directory = null;
        /// <summary>
        /// Filled only by GetActivationValue, from the IsDelegate attribute compared in lower case
        /// with "true".
        /// </summary>
        bool _IsDelegate = false;
        # endregion

        /// <summary>
        /// Starts with an empty document, so a creator must run before any member that reads
        /// _XmlDoc. On an empty document SelectSingleNode returns null and the next member access
        /// throws.
        /// </summary>
        public CTransXMLPacker()
        {
            _XmlDoc = new System.Xml.XmlDocument();
        }
        /// <summary>
        /// Rewinds before loading, so a stream just written by a creator (left at its end) can be
        /// passed straight in; the stream must therefore be seekable. Setting XmlResolver to null
        /// stops the loader from fetching external DTDs or entities.
        /// </summary>
        public CTransXMLPacker(Stream pStream)
        {
            pStream.Position = 0;
            _XmlDoc = new System.Xml.XmlDocument { XmlResolver = null };
            _XmlDoc.Load(pStream);
        }
        /// <summary>
        /// Load failures are caught and dropped, so construction always succeeds. _XmlDoc then
        /// holds no loaded request, and later calls that look up the root get null and fail.
        /// </summary>
        public CTransXMLPacker(String pFileNameWithPath)
        {
            try
            {
                _XmlDoc = new System.Xml.XmlDocument { XmlResolver = null };
                _XmlDoc.Load(pFileNameWithPath);
            }
            catch (Exception e)
            {
                string exception = e.Message;
            }
        }

        /// <summary>
        /// Each getter below only returns its backing field; the surrounding try/catch rethrows and
        /// adds no handling.
        /// </summary>
        public bool IsDelegate
        {
            get
            {
                try
                {
                    return _IsDelegate;
                }
                catch (Exception e)
                {
                    throw e;
                }
            }
        }

        /// <summary>
        /// True only when FormalityForWord equals "y" in either case.
        /// </summary>
        public bool Formality
        {
            get
            {
                try
                {
                    return _Formality;
                }
                catch (Exception e)
                {
                    throw e;
                }
            }
        }

        /// <summary>
        /// True only when MultimodeTranslationForWord equals "y" in either case.
        /// </summary>
        public bool MultiModeTranslation
        {
            get
            {
                try
                {
                    return _MultiModeTranslation;
                }

                catch (Exception e)
                {
                    throw e;
                }
            }
        }
        /// <summary>
        /// Copied as-is from DictionaryProfile. After GetAttributeValue has run, a missing
        /// attribute reads as an empty string rather than null.
        /// </summary>
        public String DictionaryProfile
        {
            get
            {
                try
                {
                    return _DictionaryProfile;
                }

                catch (Exception e)
                {
                    throw e;
                }
            }
        }
        /// <summary>
        /// Filled by both GetActivationValue and every GetAttributeValue overload.
        /// </summary>
        public String EMailAddress
        {
            get
            {
                try
                {
                    return _EmailAddress;
                }
                catch (Exception e)
                {
                    throw e;
                }
            }
        }
        public String ActivationCode
        {
            get
            {
                try
                {
                    return _ActivationCode;
                }
                catch (Exception e)
                {
                    throw e;
                }

            }
        }
        /// <summary>
        /// Holds only the name part, since creators write Path.GetFileName of the source path;
        /// Directory below holds the rest.
        /// </summary>
        public String FileName
        {
            get
            {
                try
                {
                    return _FileName;
                }
                catch (Exception e)
                {
                    throw e;
                }
            }
        }
        public String Directory
        {
            get
            {
                try
                {
                    return _Directory;
                }
                catch (Exception e)
                {
                    throw e;
                }
            }
        }
        /// <summary>
        /// Read from the localizationID attribute by GetAttributeValue only. GetActivationValue
        /// skips it even though CreateActivatePackage writes it.
        /// </summary>
        public String LocalisationId
        {
            get
            {
                try
                {
                    return _LocalisationId;
                }
                catch (Exception e)
                {
                    throw e;
                }
            }
        }
        public String MachineId
        {
            get
            {
                try
                {
                    return _MachineId;
                }
                catch (Exception e)
                {
                    throw e;
                }
            }
        }

        public String ClientSubmitedDateTime
        {
            get
            {
                try
                {
                    return _ClientSubmitedDateTime;
                }
                catch (Exception e)
                {
                    throw e;
                }
            }
        }

        /// <summary>
        /// Decoded by GetProductType, which falls back instead of throwing when the attribute is
        /// missing.
        /// </summary>
        public EProductType ProductType
        {
            get
            {
                try
                {
                    return _ProductType;
                }
                catch (Exception e)
                {
                    throw e;
                }
            }
        }
        /// <summary>
        /// Decoded by GetRequestType; unrecognised text becomes Unknown.
        /// </summary>
        public ERequestType RequestType
        {
            get
            {
                try
                {
                    return _RequestType;
                }
                catch (Exception e)
                {
                    throw e;
                }
            }
        }
        public String SourceLanguage
        {
            get
            {
                try
                {
                    return _SourceLanguage;
                }
                catch (Exception e)
                {
                    throw e;
                }
            }
        }
        public String TargetLanguage
        {
            get
            {
                try
                {
                    return _TargetLanguage;
                }
                catch (Exception e)
                {
                    throw e;
                }
            }
        }

        /// <summary>
        /// Writes a document holding only the XML declaration and an empty root named pNodeName to
        /// pFilepath, then makes it the shared _XmlDoc. An invalid element name makes CreateElement
        /// throw before anything is saved.
        /// </summary>
        public bool CreateXMLFile(String pFilepath, String pNodeName)
        {
            System.Xml.XmlDocument pXMLDoc = null;
            System.Xml.XmlProcessingInstruction pXMLPI = null;
            System.Xml.XmlElement pXMLElem = null;
            try
            {
                pXMLDoc = new System.Xml.XmlDocument();
                pXMLPI = pXMLDoc.CreateProcessingInstruction("xml", "version='1.0' encoding='utf-8' ");
                pXMLDoc.AppendChild(pXMLPI);
                pXMLElem = pXMLDoc.CreateElement(pNodeName);
                pXMLDoc.AppendChild(pXMLElem);
                // Save replaces any existing file at pFilepath.
                pXMLDoc.Save(pFilepath);

                _XmlDoc = pXMLDoc;
                return true;
            }
            catch (Exception e)
            {
                throw e;
            }
            finally
            {
                pXMLPI = null;
                pXMLElem = null;
            }
        }
        /// <summary>
        /// Builds the same bare skeleton but only into a new MemoryStream and leaves _XmlDoc
        /// untouched. Save leaves the stream positioned at its end, so rewind it before reading.
        /// </summary>
        public Stream CreateXMLFileStream(String pNodeName)
        {
            System.Xml.XmlDocument pXMLDoc = null;
            System.Xml.XmlProcessingInstruction pXMLPI = null;
            System.Xml.XmlElement pXMLElem = null;
            try
            {
                pXMLDoc = new System.Xml.XmlDocument();
                pXMLPI = pXMLDoc.CreateProcessingInstruction("xml", "version='1.0' encoding='utf-8' ");
                pXMLDoc.AppendChild(pXMLPI);
                pXMLElem = pXMLDoc.CreateElement(pNodeName);
                pXMLDoc.AppendChild(pXMLElem);
                System.IO.Stream outStream = new MemoryStream();
                pXMLDoc.Save(outStream);
                return outStream;
            }
            catch (Exception e)
            {
                throw e;
            }
            finally
            {
                pXMLPI = null;
                pXMLElem = null;
            }
        }
        /// <summary>
        /// Entry point for every package creator: it writes the skeleton into the caller's stream,
        /// rewinds it and adopts the document as _XmlDoc. Callers then grow _XmlDoc and save again
        /// from position 0. That overwrite leaves no trailing bytes because the finished document
        /// is always longer than this skeleton, and a MemoryStream keeps its old length when
        /// shorter data is written.
        /// </summary>
        public Stream CreateXMLFile(Stream pStream, String pNodeName)
        {
            System.Xml.XmlDocument pXMLDoc = null;
            System.Xml.XmlProcessingInstruction pXMLPI = null;
            System.Xml.XmlElement pXMLElem = null;
            try
            {
                pXMLDoc = new System.Xml.XmlDocument();
                pXMLPI = pXMLDoc.CreateProcessingInstruction("xml", "version='1.0' encoding='utf-8' ");
                pXMLDoc.AppendChild(pXMLPI);
                pXMLElem = pXMLDoc.CreateElement(pNodeName);
                pXMLDoc.AppendChild(pXMLElem);
                pXMLDoc.Save(pStream);
                // Rewinding lets the caller's next Save start at the beginning and overwrite the
                // skeleton.
                pStream.Position = 0;
                _XmlDoc = pXMLDoc;
                return pStream;
            }
            catch (Exception e)
            {

                throw e;
            }
            finally
            {
                pXMLPI = null;
                pXMLElem = null;
            }
        }

        //------------------------Server to Client Activation Reply--------------------------------------

        public void GetActivationResponseValues(Stream pInputStream, ref bool pIsProductActive, ref EProductType pProductType,
                                                ref int pNumberOfMailsSent, ref int pErrorId, ref String pErrorMessage, ref String pLicenseStartDate)
        {
            // Parses an activation reply. pProductPackType stays empty unless a Header carries
            // PPT. CreateActivationResponse writes no PPT, so replies it builds fall to the
            // default set below.
            String pProductPackType = "";
            System.Xml.XmlDocument pXmlDoc = null;
            System.Xml.XPath.XPathNavigator pNav = null;
            System.Xml.XPath.XPathNodeIterator iter = null;
            try
            {
                pXmlDoc = new System.Xml.XmlDocument { XmlResolver = null };
                pInputStream.Position = 0;
                pXmlDoc.Load(pInputStream);
                pNav = pXmlDoc.CreateNavigator();
                // Every Header is visited, and with several the last one's values stay in the ref
                // parameters. With none, every ref parameter keeps the value the caller passed in.
                iter = pNav.Select(pNav.Compile("//TalnoliaRequest/Header"));
                while (iter.MoveNext())
                {
                    // A missing ErrorId comes back from GetAttribute as an empty string, which
                    // Convert.ToInt32 rejects with FormatException, so every reply must carry it.
                    pErrorId = Convert.ToInt32(iter.Current.GetAttribute("ErrorId", ""));
                    pErrorMessage = iter.Current.GetAttribute("ErrorMessage", "");
                    // Product fields are read only when ErrorId is 0 or below. An error reply
                    // leaves pIsProductActive, pProductType, pNumberOfMailsSent and
                    // pLicenseStartDate as the caller passed them.
                    if (pErrorId < 1)
                    {
                        // The match is trimmed and case-insensitive, so "y" and " Y " both mean
                        // active. CreateActivationResponse writes "y" or "n", and any other text
                        // reads as inactive.
                        if (iter.Current.GetAttribute("IsProductActive", "").Trim().ToUpper().Equals("Y"))
                        {
                            pIsProductActive = true;
                        }
                        else
                        {
                            pIsProductActive = false;
                        }
                        pProductType = GetProductType(iter.Current.GetAttribute("ProductType", ""));
                        // NumberOfMailsSent must be present and numeric, for the same reason as
                        // ErrorId.
                        pNumberOfMailsSent = Convert.ToInt32(iter.Current.GetAttribute("NumberOfMailsSent", ""));
                        // Passed through as text in the month/day/year|time form built by
                        // _DateTimeToString; it is not parsed here.
                        pLicenseStartDate = iter.Current.GetAttribute("LicenseStartDate", "");

                        try
                        {
                            pProductPackType = iter.Current.GetAttribute("PPT", "");
                        }
                        catch (Exception)
                        {
                        }

                    }
                }
                // Tested again after the loop so the language file is rebuilt once per reply, not
                // once per Header. Because pErrorId is a ref parameter, a reply with no Header
                // lets the caller's incoming value decide.
                if (pErrorId < 1)
                {
                    if (pProductPackType == "")
                    {
                        // An absent or empty PPT is treated as pack type "6", which
                        // AssignLanguages handles like every value other than "5".
                        pProductPackType = "6";
                    }

                    AssignLanguages(pProductPackType); //Change Language data file according to input
                }
            }
            catch (Exception e)
            {
                throw e;
            }
            finally
            {
                pXmlDoc = null;
                pNav = null;
                iter = null;
            }
        }
        /// <summary>
        /// Reads the install folder from a registry value under HKEY_LOCAL_MACHINE\SOFTWARE,
        /// through the subkeys named below. A missing key makes OpenSubKey return null and the next
        /// call throw. That error, like any other, becomes an empty string, so callers then build
        /// paths that begin with a bare backslash.
        /// </summary>
        string GetAppFolder()
        {
            RegistryKey hklm = null;
            RegistryKey ct = null;
            RegistryKey ut = null;
            try
            {
                hklm = Registry.LocalMachine.OpenSubKey("SOFTWARE");
                ct = hklm.OpenSubKey("Talnolia");
                ut = ct.OpenSubKey("TalnoliaDirectory");
                return ut.GetValue("TalnoliaDirectory").ToString();
            }
            catch (Exception)
            {
                return "";
            }
            finally
            {
                hklm = null;
                ct = null;
                ut = null;
            }
        }

        /// <summary>
        /// Chooses a DictionaryManager config by pack type: "5" takes the (Euro) file and any other
        /// value the (Global) one. It copies the choice over DictionaryManager.exe.config in the DM
        /// subfolder, replacing the existing file; copy errors reach the caller.
        /// </summary>
        void CreateDMConfig(String pProductPackType)
        {
            String StrSourceFileName = "";
            try
            {
                if (pProductPackType == "5")
                {
                    StrSourceFileName = "DictionaryManager(Euro).exe.config";
                }
                else
                {
                    StrSourceFileName = "DictionaryManager(Global).exe.config";
                }

                File.Copy(GetAppFolder() + @"\DM\" + StrSourceFileName, GetAppFolder() + @"\DM\DictionaryManager.exe.config", true);
            }
            catch (Exception e)
            {
                throw e;
            }
        }

        /// <summary>
        /// Rebuilds Languages.dat in the app folder from a pack-specific source file: "5" selects
        /// the first .dat name and every other value the second. The source bytes are decrypted
        /// with Chilkat Crypt2, and the result goes through CTransEncryption.EncryptByte before
        /// being written. Every exception is caught and dropped here, so a failure before the write
        /// leaves any existing Languages.dat in place and GetActivationResponseValues still returns
        /// normally.
        /// </summary>
        void AssignLanguages(String pProductPackType)
        {
            String StrFileName = "";
            Chilkat.Crypt2 oChilkat = null;
            CTransEncryption pEncyrpt = null;

            try
            {
                if (pProductPackType == "5")
                {
                    StrFileName = "eYB32.dat";
                }
                else
                {
                    StrFileName = "gXA21.dat";
                }

                //Create LanguageFile
                string qKey = "XXXXXXX";
                // The loop indexes qProperKey by the key text's length, so that text must not
                // exceed the 7-byte array. Convert.ToByte(char) also throws for a character above
                // 255; either failure ends the method through the catch.
                char[] qArray = new char[7];
                byte[] qProperKey = new byte[7];
                qArray = qKey.ToCharArray();
                for (int i = 0; i < qArray.Length; i++)
                {
                    qProperKey[i] = Convert.ToByte(qArray[i]);
                }

                oChilkat = new Chilkat.Crypt2();
                oChilkat.UnlockComponent("CHILKAT_UNLOCK_CODE");
                oChilkat.CryptAlgorithm = "rijndael"; //rc4 , rijndael
                oChilkat.SecretKey = qProperKey;
                oChilkat.Charset = "Unicode";
                oChilkat.EncodingMode = "Base64";

                // Reads the whole source file from the registry folder. If GetAppFolder returned
                // an empty string, the path becomes rooted at the current drive.
                byte[] pFileByteArray = System.IO.File.ReadAllBytes(GetAppFolder() + "\\" + StrFileName);

                byte[] pEncryptVal = oChilkat.DecryptBytes(pFileByteArray);
                pEncyrpt = new CTransEncryption();
                // The Chilkat output is re-encoded with CTransEncryption.EncryptByte, the same
                // call EncryptFileAndInsertIntoNode uses for package payloads, before
                // WriteAllBytes replaces Languages.dat.
                byte[] pDecryptVal = pEncyrpt.EncryptByte(pEncryptVal);

                System.IO.File.WriteAllBytes(GetAppFolder() + "\\Languages.dat", pDecryptVal);
            }
            catch (Exception)
            {
            }
            finally
            {
                if (oChilkat != null)
                {
                    oChilkat = null;
                }
                if (pEncyrpt != null)
                {
                    pEncyrpt = null;
                }
            }

        }

        /// <summary>
        /// Builds the server's activation reply. Its Header carries IsProductActive as "y" or "n",
        /// ProductType as an integer, NumberOfMailsSent, ErrorId, ErrorMessage and
        /// LicenseStartDate, which are the attributes GetActivationResponseValues reads back.
        /// </summary>
        public Stream CreateActivationResponse(bool pProductActive, EProductType pProductType, int pNumberOfMailsSent, int pErrorId, string pErrorMessage, DateTime pLicenseStartDate)
        {
            XmlElement pXMLReqElem = null;
            XmlNode pNode = null;
            Stream pStream;

            try
            {
                pStream = new MemoryStream();
                // CreateXMLFile replaces _XmlDoc, so any package this instance held before is
                // lost; pStream comes back as the same MemoryStream, rewound.
                pStream = this.CreateXMLFile(pStream, "TalnoliaRequest");
                pStream.Position = 0;
                // A bare name passed to the document's SelectSingleNode is evaluated from the
                // document node, so it returns the root element itself.
                pNode = _XmlDoc.SelectSingleNode("TalnoliaRequest");
                pXMLReqElem = this.InsertChildNode(_XmlDoc, pNode, "Header");
                if (pProductActive)
                {
                    pXMLReqElem.SetAttribute("IsProductActive", "y");

                }
                else
                {
                    pXMLReqElem.SetAttribute("IsProductActive", "n");
                }
                pXMLReqElem.SetAttribute("NumberOfMailsSent", pNumberOfMailsSent.ToString());
                // Enums are sent as their integer value: a member whose value is 2 is written as
                // "2", which GetProductType maps back.
                pXMLReqElem.SetAttribute("ProductType", System.Convert.ToInt32(pProductType).ToString());
                pXMLReqElem.SetAttribute("ErrorId", pErrorId.ToString());
                pXMLReqElem.SetAttribute("ErrorMessage", pErrorMessage);
                // The date is sent as text with a pipe between date and time and no zero padding.
                string strLicenseStartDate = _DateTimeToString(pLicenseStartDate);
                pXMLReqElem.SetAttribute("LicenseStartDate", strLicenseStartDate);

                // Saved over the skeleton from position 0. The stream is returned at its end, so
                // the reader must rewind it, which GetActivationResponseValues does.
                _XmlDoc.Save(pStream);

                return pStream;
            }
            catch (Exception e)
            {
                throw e;
            }
            finally
            {
                pXMLReqElem = null;
                pNode = null;
            }
        }
        /// <summary>
        /// Formats month/day/year|hours:minutes:seconds with no padding and drops fractions of a
        /// second. For example, month 3, day 5 of year Y at 09:07:03 gives "3/5/Y|9:7:3".
        /// </summary>
        private String _DateTimeToString(DateTime pDateTime)
        {
            String pDateTimeString = "";
            try
            {
                pDateTimeString = pDateTime.Month + "/" + pDateTime.Day + "/" + pDateTime.Year + "|" + pDateTime.TimeOfDay.Hours + ":" + pDateTime.TimeOfDay.Minutes + ":" + pDateTime.TimeOfDay.Seconds;
            }
            catch (Exception e)
            {
                throw e;
            }
            return pDateTimeString;
        }
        /// <summary>
        /// Reads only ErrorId and ErrorMessage from every Header, the pair CreateActivationError
        /// writes. A missing ErrorId throws FormatException, and a document with no Header leaves
        /// both ref parameters unchanged.
        /// </summary>
        public void GetActivationErrorValues(Stream pInputStream, ref int pErrorId, ref String pErrorMessage)
        {
            System.Xml.XmlDocument pXmlDoc = null;
            System.Xml.XPath.XPathNavigator pNav = null;
            System.Xml.XPath.XPathNodeIterator iter = null;

            try
            {
                // The input stream is rewound below, so it must be seekable.
                pXmlDoc = new System.Xml.XmlDocument { XmlResolver = null };
                pInputStream.Position = 0;
                pXmlDoc.Load(pInputStream);
                pNav = pXmlDoc.CreateNavigator();
                iter = pNav.Select(pNav.Compile("//TalnoliaRequest/Header"));
                while (iter.MoveNext())
                {
                    pErrorId = Convert.ToInt32(iter.Current.GetAttribute("ErrorId", ""));
                    pErrorMessage = iter.Current.GetAttribute("ErrorMessage", "");
                }
            }
            catch (Exception e)
            {
                throw e;
            }
            finally
            {
                pXmlDoc = null;
                pNav = null;
                iter = null;
            }
        }
        /// <summary>
        /// Builds an error-only activation reply whose Header has just ErrorId and ErrorMessage.
        /// Like CreateActivationResponse, it replaces _XmlDoc and returns the stream positioned at
        /// its end.
        /// </summary>
        public Stream CreateActivationError(int pErrorId, string pErrorMessage)
        {
            XmlElement pXMLReqElem = null;
            XmlNode pNode = null;

            try
            {
                Stream pStream = new MemoryStream();
                pStream = this.CreateXMLFile(pStream, "TalnoliaRequest");
                pStream.Position = 0;
                pNode = _XmlDoc.SelectSingleNode("TalnoliaRequest");
                pXMLReqElem = this.InsertChildNode(_XmlDoc, pNode, "Header");
                pXMLReqElem.SetAttribute("ErrorId", pErrorId.ToString());
                pXMLReqElem.SetAttribute("ErrorMessage", pErrorMessage);
                _XmlDoc.Save(pStream);
                return pStream;
            }
            catch (Exception e)
            {
                throw e;
            }
            finally
            {
                pXMLReqElem = null;
                pNode = null;
            }
        }

        //------------------------Client to Server Activation-------------------------------------------
        public Stream CreateActivatePackage(string pEmailAddress, EProductType pProductType, string pActivationCode, string pMachineId, String pLocalisationId, bool pIsDelegate)
        {
            // Builds the client's activation request with RequestType fixed to ProductActivation.
            // IsDelegate is written with bool.ToString ("True" or "False"), which
            // GetActivationValue compares in lower case. MachineID and localizationID must keep
            // this exact casing, because XML attribute names are case-sensitive and the readers
            // use the same spelling.
            XmlElement pXMLReqElem = null;
            XmlNode pNode = null;

            try
            {
                Stream pStream = new MemoryStream();
                pStream = this.CreateXMLFile(pStream, "TalnoliaRequest");
                pStream.Position = 0;
                pNode = _XmlDoc.SelectSingleNode("TalnoliaRequest");
                pXMLReqElem = this.InsertChildNode(_XmlDoc, pNode, "Header");
                pXMLReqElem.SetAttribute("EMailAddress", pEmailAddress);
                pXMLReqElem.SetAttribute("ProductType", System.Convert.ToInt32(pProductType).ToString());
                pXMLReqElem.SetAttribute("RequestType", System.Convert.ToInt32(ERequestType.ProductActivation).ToString());
                pXMLReqElem.SetAttribute("ActivationCode", pActivationCode);
                pXMLReqElem.SetAttribute("MachineID", pMachineId);
                pXMLReqElem.SetAttribute("localizationID", pLocalisationId);
                pXMLReqElem.SetAttribute("IsDelegate", pIsDelegate.ToString());

                _XmlDoc.Save(pStream);
                // Unlike the reply creators, this one rewinds, so the caller can send or read the
                // stream at once.
                pStream.Position = 0;
                return pStream;
            }
            catch (Exception e)
            {
                throw e;
            }
            finally
            {
                pXMLReqElem = null;
                pNode = null;
            }
        }
        /// <summary>
        /// Server-side reader for activation requests: it copies the Header values into the shared
        /// fields behind the properties. It does not read localizationID, so LocalisationId keeps
        /// any earlier value.
        /// </summary>
        public void GetActivationValue(String pXmlFileName)
        {
            System.Xml.XmlDocument pXmlDoc = null;
            System.Xml.XPath.XPathNavigator pNav = null;
            System.Xml.XPath.XPathNodeIterator iter = null;

            try
            {
                pXmlDoc = new System.Xml.XmlDocument { XmlResolver = null };
                pXmlDoc.Load(pXmlFileName);
                pNav = pXmlDoc.CreateNavigator();
                iter = pNav.Select(pNav.Compile("//TalnoliaRequest/Header"));
                while (iter.MoveNext())
                {
                    _EmailAddress = iter.Current.GetAttribute("EMailAddress", "");
                    _ActivationCode = iter.Current.GetAttribute("ActivationCode", "");
                    _ProductType = GetProductType(iter.Current.GetAttribute("ProductType", ""));
                    _MachineId = iter.Current.GetAttribute("MachineID", "");
                    _RequestType = GetRequestType(iter.Current.GetAttribute("RequestType", ""));
                    // The lower-case compare matches the "True" or "False" that
                    // CreateActivatePackage writes; a missing attribute reads as false.
                    if (iter.Current.GetAttribute("IsDelegate", "").ToLower() == "true")
                    {
                        _IsDelegate = true;
                    }
                    else
                    {
                        _IsDelegate = false;
                    }
                }
            }
            catch (Exception e)
            {
                throw e;
            }
            finally
            {
                pXmlDoc = null;
                pNav = null;
                iter = null;
            }

        }
        /// <summary>
        /// Same as the String overload, but reads from a stream that is rewound first and so must
        /// be seekable.
        /// </summary>
        public void GetActivationValue(Stream pXmlFileStream)
        {
            System.Xml.XmlDocument pXmlDoc = null;
            System.Xml.XPath.XPathNavigator pNav = null;
            System.Xml.XPath.XPathNodeIterator iter = null;

            try
            {
                pXmlDoc = new System.Xml.XmlDocument { XmlResolver = null };
                pXmlFileStream.Position = 0;
                pXmlDoc.Load(pXmlFileStream);
                pNav = pXmlDoc.CreateNavigator();
                iter = pNav.Select(pNav.Compile("//TalnoliaRequest/Header"));
                while (iter.MoveNext())
                {
                    _EmailAddress = iter.Current.GetAttribute("EMailAddress", "");
                    _ActivationCode = iter.Current.GetAttribute("ActivationCode", "");
                    _ProductType = GetProductType(iter.Current.GetAttribute("ProductType", ""));
                    _MachineId = iter.Current.GetAttribute("MachineID", "");
                    _RequestType = GetRequestType(iter.Current.GetAttribute("RequestType", ""));
                    if (iter.Current.GetAttribute("IsDelegate", "").ToLower() == "true")
                    {
                        _IsDelegate = true;
                    }
                    else
                    {
                        _IsDelegate = false;
                    }
                }
            }
            catch (Exception e)
            {
                throw e;
            }
            finally
            {
                pXmlDoc = null;
                pNav = null;
                iter = null;
            }
        }

        /// <summary>
        /// Thin wrappers over _CreatePackage that fix the RequestType. Batch passes the caller's
        /// file type, WordCheck and Word send WordDocument, and Text sends PlainText.
        /// </summary>
        public Stream CreateBatchPackage(String pEmailAddress, EProductType pProductType, String pActivationCode, String pMachineId, String pLocalisationId, String pSourceLanguage,
                                               String pTargetLanguage, String pFileNameWithPath, EFileType PFileType, bool pFormality, bool pMultiModeTranslation, string pDictionaryProfile)
        {
            try
            {
                Stream TPackage = new System.IO.MemoryStream();
                TPackage = _CreatePackage(pEmailAddress, pProductType, ERequestType.BatchDoc, pActivationCode, pMachineId, pLocalisationId, pSourceLanguage,
                                                 pTargetLanguage, pFileNameWithPath, PFileType, pFormality, pMultiModeTranslation, pDictionaryProfile);
                return TPackage;
            }
            catch (Exception e)
            {
                throw e;
            }
        }

        public Stream CreateWordCheckPackage(String pEmailAddress, EProductType pProductType, String pActivationCode, String pMachineId,
                                             String pLocalisationId, String pSourceLanguage, String pTargetLanguage, String pFileNameWithPath,
                                             bool pFormality, bool pMultiModeTranslation, string pDictionaryProfile)
        {
            try
            {
                Stream TPackage = new System.IO.MemoryStream();
                TPackage = _CreatePackage(pEmailAddress, pProductType, ERequestType.WordCheck, pActivationCode, pMachineId, pLocalisationId, pSourceLanguage,
                                         pTargetLanguage, pFileNameWithPath, EFileType.WordDocument, pFormality, pMultiModeTranslation, pDictionaryProfile);
                return TPackage;

            }
            catch (Exception e)
            {
                throw e;
            }
        }
        public Stream CreateWordPackage(String pEmailAddress, EProductType pProductType, String pActivationCode, String pMachineId,
                                        String pLocalisationId, String pSourceLanguage, String pTargetLanguage, String pFileNameWithPath,
                                        bool pFormality, bool pMultiModeTranslation, string pDictionaryProfile)
        {
            try
            {
                Stream TPackage = new System.IO.MemoryStream();
                TPackage = _CreatePackage(pEmailAddress, pProductType, ERequestType.WordDoc, pActivationCode, pMachineId, pLocalisationId, pSourceLanguage,
                                         pTargetLanguage, pFileNameWithPath, EFileType.WordDocument, pFormality, pMultiModeTranslation, pDictionaryProfile);
                return TPackage;
            }
            catch (Exception e)
            {
                throw e;
            }
        }
        public Stream CreateTextPackage(String pEmailAddress, EProductType pProductType, String pActivationCode, String pMachineId,
                                        String pLocalisationId, String pSourceLanguage, String pTargetLanguage, String pFileNameWithPath,
                                        bool pFormality, bool pMultiModeTranslation, string pDictionaryProfile)
        {
            try
            {
                Stream TPackage = new System.IO.MemoryStream();
                TPackage = _CreatePackage(pEmailAddress, pProductType, ERequestType.WordText, pActivationCode, pMachineId, pLocalisationId, pSourceLanguage,
                                         pTargetLanguage, pFileNameWithPath, EFileType.PlainText, pFormality, pMultiModeTranslation, pDictionaryProfile);
                return TPackage;
            }
            catch (Exception e)
            {
                throw e;
            }
        }

        /// <summary>
        /// Like _CreatePackage, but for web requests. It sets RequestType to Web, adds a URLString
        /// attribute, forces FileType to HtmlDocument and writes no formality, multimode or
        /// dictionary attributes. pFileNameWithPath must name an existing file, whose bytes become
        /// the File payload.
        /// </summary>
        public Stream CreateWebPackage(String pEmailAddress, EProductType pProductType, String pActivationCode, String pMachineId,
                                      String pLocalisationId, String pSourceLanguage, String pTargetLanguage, String pFileNameWithPath,
                                      string pUrlString)
        {
            XmlElement pXMLReqElem = null;
            XmlNode pNode = null;
            try
            {
                // The existence check runs first, so a missing input throws FileNotFoundException
                // before _XmlDoc is replaced.
                if (System.IO.File.Exists(pFileNameWithPath))
                {
                    Stream pStream = new MemoryStream();
                    pStream = this.CreateXMLFile(pStream, "TalnoliaRequest");
                    pStream.Position = 0;
                    pNode = _XmlDoc.SelectSingleNode("TalnoliaRequest");
                    pXMLReqElem = this.InsertChildNode(_XmlDoc, pNode, "Header");
                    pXMLReqElem.SetAttribute("EMailAddress", pEmailAddress);
                    pXMLReqElem.SetAttribute("ProductType", System.Convert.ToInt32(pProductType).ToString());
                    pXMLReqElem.SetAttribute("RequestType", System.Convert.ToInt32(ERequestType.Web).ToString());
                    pXMLReqElem.SetAttribute("ActivationCode", pActivationCode);
                    pXMLReqElem.SetAttribute("MachineID", pMachineId);
                    pXMLReqElem.SetAttribute("localizationID", pLocalisationId);
                    pXMLReqElem.SetAttribute("SourceLanguage", pSourceLanguage);
                    pXMLReqElem.SetAttribute("TargetLanguage", pTargetLanguage);
                    pXMLReqElem.SetAttribute("URLString", pUrlString);
                    pXMLReqElem.SetAttribute("File", Path.GetFileName(pFileNameWithPath));
                    pXMLReqElem.SetAttribute("Directory", Path.GetDirectoryName(pFileNameWithPath));
                    pXMLReqElem.SetAttribute("FileType", System.Convert.ToInt32(EFileType.HtmlDocument).ToString());
                    // UserDateTime takes local time from DateTime.Now in the pipe-less form, for
                    // example "3/5/Y 9:7:3".
                    pXMLReqElem.SetAttribute("UserDateTime", _DateTimeToStringWithNoPipe(DateTime.Now));
                    // pXMLReqElem is reused for File, a sibling of Header under the root; the
                    // Header attributes are already stored in _XmlDoc.
                    pXMLReqElem = this.InsertChildNode(_XmlDoc, pNode, "File");
                    // The payload is the file's bytes run through CTransEncryption.EncryptByte and
                    // then Base64-encoded, so it fits as XML text; DecryptInsertedFile reverses
                    // both steps.
                    pXMLReqElem.InnerText = this.EncryptFileAndInsertIntoNode(pFileNameWithPath);
                    pStream.Position = 0;
                    _XmlDoc.Save(pStream);
                    pStream.Position = 0;
                    return pStream;
                }

                else
                {
                    System.IO.FileNotFoundException fnf = new System.IO.FileNotFoundException("File not found");
                    throw fnf;
                }
            }
            catch (Exception e)
            {
                throw e;
            }

        }
        /// <summary>
        /// Shared builder for document packages, and its order matters. CreateXMLFile runs first to
        /// reset _XmlDoc and the stream, then the Header is filled, then the File element is added.
        /// Finally the whole document is saved over the stream, which is rewound for the caller.
        /// </summary>
        Stream _CreatePackage(String pEmailAddress, EProductType pProductType, ERequestType pRequestType, String pActivationCode, String pMachineId,
                              String pLocalisationId, String pSourceLanguage, String pTargetLanguage, String pFileNameWithPath,
                              EFileType PFileType, bool pFormality, bool pMultiModeTranslation, string pDictionaryProfile)
        {
            XmlElement pXMLReqElem = null;
            XmlNode pNode = null;
            try
            {
                // A missing file throws FileNotFoundException with the text "File not found" and
                // no path; the catch below rethrows it.
                if (System.IO.File.Exists(pFileNameWithPath))
                {
                    Stream pStream = new MemoryStream();
                    pStream = this.CreateXMLFile(pStream, "TalnoliaRequest");
                    pStream.Position = 0;
                    pNode = _XmlDoc.SelectSingleNode("TalnoliaRequest");
                    pXMLReqElem = this.InsertChildNode(_XmlDoc, pNode, "Header");
                    pXMLReqElem.SetAttribute("EMailAddress", pEmailAddress);
                    pXMLReqElem.SetAttribute("ProductType", System.Convert.ToInt32(pProductType).ToString());
                    pXMLReqElem.SetAttribute("RequestType", System.Convert.ToInt32(pRequestType).ToString());
                    pXMLReqElem.SetAttribute("ActivationCode", pActivationCode);
                    pXMLReqElem.SetAttribute("MachineID", pMachineId);
                    pXMLReqElem.SetAttribute("localizationID", pLocalisationId);
                    pXMLReqElem.SetAttribute("SourceLanguage", pSourceLanguage);
                    pXMLReqElem.SetAttribute("TargetLanguage", pTargetLanguage);
                    // The path is split into File and Directory. GetAttributeValue reads them back
                    // into FileName and Directory, and IsError returns them, so an error reply can
                    // be matched to its source file.
                    pXMLReqElem.SetAttribute("File", Path.GetFileName(pFileNameWithPath));
                    pXMLReqElem.SetAttribute("Directory", Path.GetDirectoryName(pFileNameWithPath));
                    pXMLReqElem.SetAttribute("FileType", System.Convert.ToInt32(PFileType).ToString());
                    // Booleans are written as "y" or "n"; readers test for "y" ignoring case, so
                    // any other value reads as false.
                    pXMLReqElem.SetAttribute("FormalityForWord", pFormality ? "y" : "n");
                    pXMLReqElem.SetAttribute("MultimodeTranslationForWord", pMultiModeTranslation ? "y" : "n");
                    pXMLReqElem.SetAttribute("DictionaryProfile", pDictionaryProfile);
                    pXMLReqElem.SetAttribute("UserDateTime", _DateTimeToStringWithNoPipe(DateTime.Now));
                    pXMLReqElem = this.InsertChildNode(_XmlDoc, pNode, "File");
                    pXMLReqElem.InnerText = this.EncryptFileAndInsertIntoNode(pFileNameWithPath);
                    _XmlDoc.Save(pStream);
                    pStream.Position = 0;
                    return pStream;
                }

                else
                {
                    System.IO.FileNotFoundException fnf = new System.IO.FileNotFoundException("File not found");
                    throw fnf;
                }
            }
            catch (Exception e)
            {
                throw e;
            }

        }

        /// <summary>
        /// Same layout as _DateTimeToString, but with a space where that one puts a pipe; this is
        /// the form written into UserDateTime.
        /// </summary>
        private String _DateTimeToStringWithNoPipe(DateTime pDateTime)
        {
            String pDateTimeString = "";
            try
            {
                pDateTimeString = pDateTime.Month + "/" + pDateTime.Day + "/" + pDateTime.Year + " " + pDateTime.TimeOfDay.Hours + ":" + pDateTime.TimeOfDay.Minutes + ":" + pDateTime.TimeOfDay.Seconds;
            }
            catch (Exception e)
            {
                throw e;
            }
            return pDateTimeString;
        }

        //---------------------------Common Functions----------------------------------------------------
        public byte[] DecryptInsertedFile(String pXmlFileNameWithPath)
        {
            // Decrypts the File payload of a package stored on disk. The loaded document is saved
            // to a MemoryStream and loaded again from it, so the nodes read below come from that
            // reparsed copy.
            System.Xml.XmlDocument pXmlDoc = null;
            System.IO.Stream pInputStream = null;
            System.Xml.XmlNode pNode = null;
            System.Xml.XmlNode pFileNode = null;
            CTransEncryption pEncyrpt = null;
            try
            {
                pXmlDoc = new System.Xml.XmlDocument { XmlResolver = null };
                pXmlDoc.Load(pXmlFileNameWithPath);

                pInputStream = new MemoryStream();
                pXmlDoc.Save(pInputStream);
                pInputStream.Position = 0;
                pXmlDoc.Load(pInputStream);

                // A missing root or File element gives null here, and the next member access
                // throws NullReferenceException, which the catch rethrows.
                pNode = pXmlDoc.SelectSingleNode("TalnoliaRequest");
                pFileNode = pNode.SelectSingleNode("File");
                String pInnerString = pFileNode.InnerText;
                pEncyrpt = new CTransEncryption();
                // Reverses EncryptFileAndInsertIntoNode. The Base64 text becomes bytes
                // (FormatException if it is not valid Base64), and those bytes then go through
                // CTransEncryption.DecryptByte.
                byte[] pInputByte = System.Convert.FromBase64String(pInnerString);

                byte[] pOutByte = pEncyrpt.DecryptByte(pInputByte);
                return pOutByte;
            }
            catch (Exception e)
            {
                throw e;
            }
            finally
            {
                pFileNode = null;
                pNode = null;
                pEncyrpt = null;
                pXmlDoc = null;

                // The close of the MemoryStream is wrapped, so an error while closing cannot
                // replace the result or the exception already in flight.
                try
                {
                    if (pInputStream != null)
                    {
                        pInputStream.Close();
                    }
                }
                catch (Exception e1)
                {
                    String pExep = e1.Message;
                }
                finally
                {
                    pInputStream = null;
                }

            }
        }
        /// <summary>
        /// Same as the path overload but works on the shared _XmlDoc. The instance must already
        /// hold a package, from the Stream or String constructor or a creator call.
        /// </summary>
        public byte[] DecryptInsertedFile()
        {
            System.Xml.XmlNode pNode = null;
            System.Xml.XmlNode pFileNode = null;
            CTransEncryption pEncyrpt = null;
            try
            {
                pNode = _XmlDoc.SelectSingleNode("TalnoliaRequest");
                pFileNode = pNode.SelectSingleNode("File");
                String pInnerString = pFileNode.InnerText;
                pEncyrpt = new CTransEncryption();
                byte[] pInputByte = System.Convert.FromBase64String(pInnerString);

                byte[] pOutByte = pEncyrpt.DecryptByte(pInputByte);
                return pOutByte;
            }
            catch (Exception e)
            {
                throw e;
            }
            finally
            {
                pEncyrpt = null;
                pFileNode = null;
                pNode = null;
            }
        }

        /// <summary>
        /// Writes the decrypted payload of the package at pSourceFileNameWithPath to
        /// pTargetFileNameWithPath. A separate packer does the work, so this instance's _XmlDoc and
        /// fields are not touched.
        /// </summary>
        public void DecryptNodeIntoFile(String pSourceFileNameWithPath, String pTargetFileNameWithPath)
        {
            CTransXMLPacker pXmlPacker = null;
            System.IO.FileStream pFileStram = null;
            try
            {
                pXmlPacker = new CTransXMLPacker();

                byte[] pBytes = pXmlPacker.DecryptInsertedFile(pSourceFileNameWithPath);

                // FileMode.Create makes a new file or truncates an existing one;
                // FileShare.ReadWrite lets other handles read and write it while it is open.
                pFileStram = new System.IO.FileStream(pTargetFileNameWithPath, System.IO.FileMode.Create,
                                                                System.IO.FileAccess.ReadWrite, System.IO.FileShare.ReadWrite);

                pFileStram.Write(pBytes, 0, Convert.ToInt32(pBytes.Length));
                pFileStram.Close();
            }
            catch (Exception e)
            {
                throw e;
            }
            finally
            {
                pXmlPacker = null;
                pFileStram = null;
            }
        }
        /// <summary>
        /// Target-only overload: it decrypts from this instance's own _XmlDoc.
        /// </summary>
        public void DecryptNodeIntoFile(String pTargetFileNameWithPath)
        {
            CTransXMLPacker pXmlPacker = null;
            System.IO.FileStream pFileStram = null;
            try
            {
                pXmlPacker = this;

                byte[] pBytes = pXmlPacker.DecryptInsertedFile();

                pFileStram = new System.IO.FileStream(pTargetFileNameWithPath, System.IO.FileMode.Create,
                                                                System.IO.FileAccess.ReadWrite, System.IO.FileShare.ReadWrite);

                pFileStram.Write(pBytes, 0, Convert.ToInt32(pBytes.Length));
                pFileStram.Close();
            }
            catch (Exception e)
            {
                throw e;
            }
            finally
            {
                pXmlPacker = null;
                pFileStram = null;
            }
        }
        /// <summary>
        /// Stream overload. DecryptInsertedFile(Stream) rewinds the source, and a separate packer
        /// keeps this instance's _XmlDoc unchanged.
        /// </summary>
        public void DecryptNodeIntoFile(Stream pSourceFileStream, String pTargetFileNameWithPath)
        {
            CTransXMLPacker pXmlPacker = null;
            System.IO.FileStream pFileStram = null;
            try
            {
                pXmlPacker = new CTransXMLPacker();
                byte[] pBytes = pXmlPacker.DecryptInsertedFile(pSourceFileStream);
                pFileStram = new System.IO.FileStream(pTargetFileNameWithPath, System.IO.FileMode.Create,
                                                                System.IO.FileAccess.ReadWrite, System.IO.FileShare.ReadWrite);


                pFileStram.Write(pBytes, 0, Convert.ToInt32(pBytes.Length));
                pFileStram.Close();
            }
            catch (Exception e)
            {
                throw e;
            }
            finally
            {
                pXmlPacker = null;
                pFileStram = null;
            }
        }

        /// <summary>
        /// Rewinds the stream and loads it, then decodes and decrypts the File payload as the other
        /// overloads do. The stream must be seekable, and it is not closed here.
        /// </summary>
        public byte[] DecryptInsertedFile(Stream XmlSourceStream)
        {
            System.Xml.XmlDocument pXmlDoc = null;
            System.Xml.XmlNode pNode = null;
            System.Xml.XmlNode pFileNode = null;
            CTransEncryption pEncyrpt = null;
            try
            {
                XmlSourceStream.Position = 0;
                pXmlDoc = new System.Xml.XmlDocument { XmlResolver = null };
                pXmlDoc.Load(XmlSourceStream);

                pNode = pXmlDoc.SelectSingleNode("TalnoliaRequest");
                pFileNode = pNode.SelectSingleNode("File");
                String pInnerString = pFileNode.InnerText;
                pEncyrpt = new CTransEncryption();
                byte[] pInputByte = System.Convert.FromBase64String(pInnerString);

                byte[] pOutByte = pEncyrpt.DecryptByte(pInputByte);
                return pOutByte;
            }
            catch (Exception e)
            {
                throw e;
            }
            finally
            {
                pFileNode = null;
                pNode = null;
                pEncyrpt = null;
                pXmlDoc = null;
            }
        }

        /// <summary>
        /// Returns the Base64 text of the file's bytes after CTransEncryption.EncryptByte. Callers
        /// assign that text to a File element's InnerText themselves.
        /// </summary>
        public String EncryptFileAndInsertIntoNode(String pFileName)
        {
            System.IO.FileStream pFileStream = null;
            System.IO.BinaryReader pBReader = null;
            CTransEncryption pEncyrpt = null;
            try
            {
                //Read the file in byte
                pFileStream = new System.IO.FileStream(pFileName, System.IO.FileMode.Open, System.IO.FileAccess.Read, System.IO.FileShare.ReadWrite);
                // The stream opened above uses FileShare.ReadWrite, so a file that another process
                // still holds open for writing can be read.
                pBReader = new System.IO.BinaryReader(pFileStream);
                // The whole file is read in one call. Its long length is cast to int, so the file
                // must fit in a single byte array.
                byte[] pInnerArray = pBReader.ReadBytes((int)pFileStream.Length);
                pEncyrpt = new CTransEncryption();

                String pOutString = System.Convert.ToBase64String(pEncyrpt.EncryptByte(pInnerArray));
                // Closing the reader also closes pFileStream. The closes in finally repeat this on
                // the error path, and closing an already closed stream has no further effect.
                pBReader.Close();

                pFileStream.Close();

                return pOutString;
            }
            catch (Exception e)
            {
                throw e;
            }
            finally
            {
                pEncyrpt = null;

                try
                {
                    if (pFileStream != null)
                    {
                        pFileStream.Close();
                    }
                }
                catch (Exception e1)
                {
                    String pExep = e1.Message;
                }
                finally
                {
                    pFileStream = null;
                }

                try
                {
                    if (pBReader != null)
                    {
                        pBReader.Close();
                    }
                }
                catch (Exception e2)
                {
                    String pExep = e2.Message;
                }
                finally
                {
                    pBReader = null;
                }

            }
        }
        /// <summary>
        /// Stream overload: it rewinds and reads the entire stream, then encrypts and
        /// Base64-encodes as above. Closing the BinaryReader also closes the caller's stream, so
        /// the stream cannot be used after this call; this carries over to the
        /// ModifyFileNodeContents overloads that take a Stream.
        /// </summary>
        public String EncryptFileAndInsertIntoNode(Stream pFileStream)
        {
            System.IO.BinaryReader pBReader = null;
            CTransEncryption pEncyrpt = null;
            try
            {
                pFileStream.Position = 0;
                //Read the file in byte

                pBReader = new System.IO.BinaryReader(pFileStream);
                // Reads Length bytes from position 0, so the stream must be seekable. A shorter
                // read returns fewer bytes rather than failing.
                byte[] pInnerArray = pBReader.ReadBytes((int)pFileStream.Length);
                pEncyrpt = new CTransEncryption();
                String pOutString = System.Convert.ToBase64String(pEncyrpt.EncryptByte(pInnerArray));
                pBReader.Close();


                return pOutString;
            }
            catch (Exception e)
            {
                throw e;
            }
            finally
            {
                pEncyrpt = null;


                try
                {
                    if (pBReader != null)
                    {
                        pBReader.Close();
                    }
                }
                catch (Exception e2)
                {
                    String pExep = e2.Message;
                }
                finally
                {
                    pBReader = null;
                }

            }
        }

        /// <summary>
        /// Scans the root's direct children for the first one named Error. If found, it returns
        /// true with that element's ErrorId and ErrorMessage plus File and Directory from the
        /// Header; without an Error child, as in a normal package, it returns false. A file without
        /// the root, or one with an Error but no Header, throws NullReferenceException.
        /// </summary>
        public bool IsError(String pXmlFileNameWithPath, ref String pRefErrorId, ref String pRefErrorMessage,
                            ref String pRefFileName, ref String pRefDirectory)
        {
            System.Xml.XmlDocument pXmlDoc = null;
            System.Xml.XmlNodeList pXmlNodeList = null;
            System.Xml.XmlNode pXmlNode = null;

            try
            {
                pXmlDoc = new System.Xml.XmlDocument { XmlResolver = null };
                pXmlDoc.Load(pXmlFileNameWithPath);
                pXmlNodeList = pXmlDoc.SelectSingleNode("/TalnoliaRequest").ChildNodes;
                for (int i = 0; i < pXmlNodeList.Count; i++)
                {
                    pXmlNode = pXmlNodeList.Item(i);
                    // Only direct children of the root are checked, so an Error element nested
                    // deeper is not found.
                    if (pXmlNode.Name.Trim().Equals("Error"))
                    {
                        pRefErrorId = pXmlNode.CreateNavigator().GetAttribute("ErrorId", "");
                        pRefErrorMessage = pXmlNode.CreateNavigator().GetAttribute("ErrorMessage", "");
                        // The XPath starts with a slash, so it is evaluated from the document
                        // root, not from the Error node. It reaches the sibling Header that
                        // ReplaceFileNodeWithErrorNode leaves in place.
                        pRefFileName = pXmlNode.SelectSingleNode("/TalnoliaRequest/Header").CreateNavigator().GetAttribute("File", "");
                        pRefDirectory = pXmlNode.SelectSingleNode("/TalnoliaRequest/Header").CreateNavigator().GetAttribute("Directory", "");
                        return true;
                    }
                }
                return false;
            }
            catch (Exception e)
            {
                throw e;
            }
            finally
            {
                pXmlDoc = null;
                pXmlNode = null;
                pXmlNodeList = null;
            }
        }

        /// <summary>
        /// Integer-ID overload for activation-style replies. It rewinds the stream and returns
        /// false instead of throwing when the root element is missing. ErrorId goes through
        /// Convert.ToInt32, so an Error child without ErrorId throws FormatException.
        /// </summary>
        public bool IsError(Stream pStream, ref int pRefErrorId, ref String pRefErrorMessage)
        {
            System.Xml.XmlDocument pXmlDoc = null;
            System.Xml.XmlNodeList pXmlNodeList = null;
            System.Xml.XmlNode pXmlNode = null;

            try
            {
                pXmlDoc = new System.Xml.XmlDocument { XmlResolver = null };
                pStream.Position = 0;
                pXmlDoc.Load(pStream);
                try
                {
                    // The inner catch turns a missing root (null from SelectSingleNode) into a
                    // plain false; malformed XML still throws from Load above.
                    pXmlNodeList = pXmlDoc.SelectSingleNode("/TalnoliaRequest").ChildNodes;
                }
                catch (Exception)
                {
                    return false;
                }
                for (int i = 0; i < pXmlNodeList.Count; i++)
                {
                    pXmlNode = pXmlNodeList.Item(i);
                    if (pXmlNode.Name.Trim().Equals("Error"))
                    {
                        pRefErrorId = Convert.ToInt32(pXmlNode.CreateNavigator().GetAttribute("ErrorId", ""));
                        pRefErrorMessage = pXmlNode.CreateNavigator().GetAttribute("ErrorMessage", "");
                        return true;
                    }
                }
                return false;
            }
            catch (Exception e)
            {
                throw e;
            }
            finally
            {
                pXmlDoc = null;
                pXmlNode = null;
                pXmlNodeList = null;
            }
        }
        /// <summary>
        /// String-ID stream overload: it does the same lookup as the file overload after rewinding
        /// the stream.
        /// </summary>
        public bool IsError(Stream pStream, ref String pRefErrorId, ref String pRefErrorMessage,
                            ref String pRefFileName, ref String pRefDirectory)
        {
            System.Xml.XmlDocument pXmlDoc = null;
            System.Xml.XmlNodeList pXmlNodeList = null;
            System.Xml.XmlNode pXmlNode = null;

            try
            {
                pXmlDoc = new System.Xml.XmlDocument { XmlResolver = null };
                pStream.Position = 0;
                pXmlDoc.Load(pStream);
                pXmlNodeList = pXmlDoc.SelectSingleNode("/TalnoliaRequest").ChildNodes;
                for (int i = 0; i < pXmlNodeList.Count; i++)
                {
                    pXmlNode = pXmlNodeList.Item(i);
                    if (pXmlNode.Name.Trim().Equals("Error"))
                    {
                        pRefErrorId = pXmlNode.CreateNavigator().GetAttribute("ErrorId", "");
                        pRefErrorMessage = pXmlNode.CreateNavigator().GetAttribute("ErrorMessage", "");
                        pRefFileName = pXmlNode.SelectSingleNode("/TalnoliaRequest/Header").CreateNavigator().GetAttribute("File", "");
                        pRefDirectory = pXmlNode.SelectSingleNode("/TalnoliaRequest/Header").CreateNavigator().GetAttribute("Directory", "");
                        return true;
                    }
                }
                return false;
            }
            catch (Exception e)
            {
                throw e;
            }
            finally
            {
                pXmlDoc = null;
                pXmlNode = null;
                pXmlNodeList = null;
            }
        }
        /// <summary>
        /// Checks the shared _XmlDoc. Unlike the other overloads, any failure, including a missing
        /// root or Header, is logged through CTransEvents.Log and returned as false, so false
        /// covers both "no error element" and "could not read".
        /// </summary>
        public bool IsError(ref String pRefErrorId, ref String pRefErrorMessage,
                            ref String pRefFileName, ref String pRefDirectory)
        {

            System.Xml.XmlNodeList pXmlNodeList = null;
            System.Xml.XmlNode pXmlNode = null;

            try
            {

                pXmlNodeList = _XmlDoc.SelectSingleNode("/TalnoliaRequest").ChildNodes;
                for (int i = 0; i < pXmlNodeList.Count; i++)
                {
                    pXmlNode = pXmlNodeList.Item(i);
                    if (pXmlNode.Name.Trim().Equals("Error"))
                    {
                        pRefErrorId = pXmlNode.CreateNavigator().GetAttribute("ErrorId", "");
                        pRefErrorMessage = pXmlNode.CreateNavigator().GetAttribute("ErrorMessage", "");
                        pRefFileName = pXmlNode.SelectSingleNode("/TalnoliaRequest/Header").CreateNavigator().GetAttribute("File", "");
                        pRefDirectory = pXmlNode.SelectSingleNode("/TalnoliaRequest/Header").CreateNavigator().GetAttribute("Directory", "");
                        return true;
                    }
                }
                return false;
            }

            catch (Exception e)
            {
                CTransEvents.Log(this, EventLogEntryType.Error, e);
                return false;

            }
            finally
            {
                pXmlNode = null;
                pXmlNodeList = null;
            }
        }
        /// <summary>
        /// Parses the stream from its start and writes the document to the path, replacing any file
        /// there. Malformed XML throws before the file is written, and the output is XmlDocument's
        /// own serialization rather than a byte copy.
        /// </summary>
        public void SaveStreamToXmlFile(Stream pStream, String pXmlFileNameWithPath)
        {
            System.Xml.XmlDocument pXmlDoc = null;
            try
            {
                pXmlDoc = new System.Xml.XmlDocument { XmlResolver = null };
                pStream.Position = 0;
                pXmlDoc.Load(pStream);
                pXmlDoc.Save(pXmlFileNameWithPath);
            }
            catch (Exception e)
            {
                throw e;
            }
            finally
            {
                pXmlDoc = null;
            }
        }

        /// <summary>
        /// Turns a stored package into an error reply. It removes the first File child of the root,
        /// appends an Error with the given ErrorId and ErrorMessage, and returns the document in a
        /// new MemoryStream positioned at its end. The Header stays for IsError to read, and the
        /// file on disk is not changed.
        /// </summary>
        public Stream ReplaceFileNodeWithErrorNode(String pXmlFileName, String pErrorId, string pErrorMessage)
        {
            System.Xml.XmlNode pRootNode = null;
            System.Xml.XmlDocument pXmlDoc = null;
            System.Xml.XmlNode pNode = null;
            System.Xml.XmlNodeList pXmlNodeList = null;

            System.Xml.XmlElement pXMLReqElem = null;
            try
            {
                pXmlDoc = new System.Xml.XmlDocument { XmlResolver = null };
                pXmlDoc.Load(pXmlFileName);
                pNode = pXmlDoc.SelectSingleNode("/TalnoliaRequest");
                pXmlNodeList = pNode.ChildNodes;
                for (int i = 0; i < pXmlNodeList.Count; i++)
                {
                    pRootNode = pXmlNodeList.Item(i);
                    if (pRootNode.Name.Trim().Equals("File"))
                    {
                        // The break is needed: ChildNodes is live, so a removal shifts later
                        // children down, and continuing the index loop would skip one.
                        pNode.RemoveChild(pRootNode);
                        break;
                    }
                }
                Stream pStream = new MemoryStream();
                // Appended as the root's last child, after the Header.
                pXMLReqElem = this.InsertChildNode(pXmlDoc, pNode, "Error");
                pXMLReqElem.SetAttribute("ErrorId", pErrorId);
                pXMLReqElem.SetAttribute("ErrorMessage", pErrorMessage);
                pXmlDoc.Save(pStream);
                return pStream;
            }
            catch (Exception e)
            {
                throw e;
            }
            finally
            {
                pRootNode = null;
                pXmlNodeList = null;
                pNode = null;
                pXMLReqElem = null;
                pXmlDoc = null;
            }
        }
        /// <summary>
        /// Stream overload: it loads from the stream's current position without rewinding, so pass
        /// the stream rewound; otherwise it matches the file overload.
        /// </summary>
        public Stream ReplaceFileNodeWithErrorNode(Stream pFileStream, String pErrorId, string pErrorMessage)
        {
            System.Xml.XmlNode pRootNode = null;
            System.Xml.XmlDocument pXmlDoc = null;
            System.Xml.XmlNode pNode = null;
            System.Xml.XmlNodeList pXmlNodeList = null;

            System.Xml.XmlElement pXMLReqElem = null;
            try
            {
                pXmlDoc = new System.Xml.XmlDocument { XmlResolver = null };
                pXmlDoc.Load(pFileStream);
                pNode = pXmlDoc.SelectSingleNode("/TalnoliaRequest");
                pXmlNodeList = pNode.ChildNodes;
                for (int i = 0; i < pXmlNodeList.Count; i++)
                {
                    pRootNode = pXmlNodeList.Item(i);
                    if (pRootNode.Name.Trim().Equals("File"))
                    {
                        pNode.RemoveChild(pRootNode);
                        break;
                    }
                }
                Stream pStream = new MemoryStream();
                pXMLReqElem = this.InsertChildNode(pXmlDoc, pNode, "Error");
                pXMLReqElem.SetAttribute("ErrorId", pErrorId);
                pXMLReqElem.SetAttribute("ErrorMessage", pErrorMessage);
                pXmlDoc.Save(pStream);
                return pStream;
            }
            catch (Exception e)
            {
                throw e;
            }
            finally
            {
                pRootNode = null;
                pXmlNodeList = null;
                pNode = null;
                pXMLReqElem = null;
                pXmlDoc = null;
            }
        }

        /// <summary>
        /// Instance overload: it changes the shared _XmlDoc in place. After this call the instance
        /// holds the error form, and DecryptInsertedFile() fails because no File element is left.
        /// </summary>
        public Stream ReplaceFileNodeWithErrorNode(String pErrorId, string pErrorMessage)
        {
            System.Xml.XmlNode pRootNode = null;
            System.Xml.XmlNode pNode = null;
            System.Xml.XmlNodeList pXmlNodeList = null;

            System.Xml.XmlElement pXMLReqElem = null;
            try
            {

                pNode = _XmlDoc.SelectSingleNode("/TalnoliaRequest");
                pXmlNodeList = pNode.ChildNodes;
                for (int i = 0; i < pXmlNodeList.Count; i++)
                {
                    pRootNode = pXmlNodeList.Item(i);
                    if (pRootNode.Name.Trim().Equals("File"))
                    {
                        pNode.RemoveChild(pRootNode);
                        break;
                    }
                }
                Stream pStream = new MemoryStream();
                pXMLReqElem = this.InsertChildNode(_XmlDoc, pNode, "Error");
                pXMLReqElem.SetAttribute("ErrorId", pErrorId);
                pXMLReqElem.SetAttribute("ErrorMessage", pErrorMessage);
                _XmlDoc.Save(pStream);
                return pStream;
            }
            catch (Exception e)
            {
                throw e;
            }
            finally
            {
                pRootNode = null;
                pXmlNodeList = null;
                pNode = null;
                pXMLReqElem = null;
            }
        }
        /// <summary>
        /// Replaces the payload of the package file at pXmlFileNameWithPath with the encrypted
        /// Base64 bytes of the given stream, then saves the file back with the Header unchanged.
        /// EncryptFileAndInsertIntoNode rewinds, reads and closes that stream. A missing root or
        /// File element throws NullReferenceException.
        /// </summary>
        public void ModifyFileNodeContents(String pXmlFileNameWithPath, Stream pFileToEncryptAndInsert)
        {
            System.Xml.XmlDocument pXmlDoc = null;
            System.IO.Stream pInputStream = null;
            System.Xml.XmlNode pNode = null;
            System.Xml.XmlNode pFileNode = null;
            try
            {
                pXmlDoc = new System.Xml.XmlDocument { XmlResolver = null };
                pXmlDoc.Load(pXmlFileNameWithPath);
                pInputStream = new MemoryStream();
                pXmlDoc.Save(pInputStream);
                pInputStream.Position = 0;
                pXmlDoc.Load(pInputStream);
                pNode = pXmlDoc.SelectSingleNode("TalnoliaRequest");
                pFileNode = pNode.SelectSingleNode("File");
                pFileNode.InnerText = this.EncryptFileAndInsertIntoNode(pFileToEncryptAndInsert);
                pXmlDoc.Save(pXmlFileNameWithPath);
            }
            catch (Exception e)
            {
                throw e;
            }
            finally
            {
                pFileNode = null;
                pNode = null;
                pXmlDoc = null;

                try
                {
                    if (pInputStream != null)
                    {
                        pInputStream.Close();
                    }
                }
                catch (Exception e1)
                {
                    String pExep = e1.Message;
                }
                finally
                {
                    pInputStream = null;
                }

            }
        }
        /// <summary>
        /// Same as above, except the new payload is read from the file at path
        /// pFileToEncryptAndInsert, which is left open for other readers and writers while read.
        /// </summary>
        public void ModifyFileNodeContents(String pXmlFileNameWithPath, String pFileToEncryptAndInsert)
        {
            System.Xml.XmlDocument pXmlDoc = null;
            System.IO.Stream pInputStream = null;
            System.Xml.XmlNode pNode = null;
            System.Xml.XmlNode pFileNode = null;
            try
            {
                pXmlDoc = new System.Xml.XmlDocument { XmlResolver = null };
                pXmlDoc.Load(pXmlFileNameWithPath);
                pInputStream = new MemoryStream();
                pXmlDoc.Save(pInputStream);
                pInputStream.Position = 0;
                pXmlDoc.Load(pInputStream);
                pNode = pXmlDoc.SelectSingleNode("TalnoliaRequest");
                pFileNode = pNode.SelectSingleNode("File");
                pFileNode.InnerText = this.EncryptFileAndInsertIntoNode(pFileToEncryptAndInsert);
                pXmlDoc.Save(pXmlFileNameWithPath);
            }
            catch (Exception e)
            {
                throw e;
            }
            finally
            {
                pFileNode = null;
                pNode = null;
                pXmlDoc = null;

                try
                {
                    if (pInputStream != null)
                    {
                        pInputStream.Close();
                    }
                }
                catch (Exception e1)
                {
                    String pExep = e1.Message;
                }
                finally
                {
                    pInputStream = null;
                }

            }
        }
        /// <summary>
        /// Shared-document overload: it replaces the File text in _XmlDoc and returns a new
        /// MemoryStream holding the result, positioned at its end. The input stream is closed as a
        /// side effect.
        /// </summary>
        public Stream ModifyFileNodeContents(Stream pFileToEncryptAndInsert)
        {
            System.Xml.XmlNode pNode = null;
            System.Xml.XmlNode pFileNode = null;
            try
            {
                pNode = _XmlDoc.SelectSingleNode("TalnoliaRequest");
                pFileNode = pNode.SelectSingleNode("File");
                pFileNode.InnerText = this.EncryptFileAndInsertIntoNode(pFileToEncryptAndInsert);
                Stream pStream = new MemoryStream();
                _XmlDoc.Save(pStream);
                return pStream;
            }
            catch (Exception e)
            {
                throw e;
            }
            finally
            {
                pFileNode = null;
                pNode = null;

            }
        }

        /// <summary>
        /// Creates pChildName in pXmlDoc, appends it as pNode's last child and returns it so the
        /// caller can set attributes. pNode must belong to pXmlDoc, or AppendChild throws.
        /// </summary>
        public System.Xml.XmlElement InsertChildNode(System.Xml.XmlDocument pXmlDoc, System.Xml.XmlNode pNode, string pChildName)
        {
            System.Xml.XmlNode pXmlNode = null;
            try
            {
                // Insert node with its required name
                pXmlNode = pXmlDoc.CreateElement(pChildName);
                // The empty text child makes the element save with a full end tag instead of
                // self-closing; setting InnerText later replaces it.
                pXmlNode.AppendChild(pXmlDoc.CreateTextNode(""));
                pNode.AppendChild(pXmlNode);
                return (System.Xml.XmlElement)pXmlNode;
            }
            catch (Exception e)
            {
                throw e;
            }
            finally
            {
                pXmlNode = null;
            }
        }

        /// <summary>
        /// Returns the File element's text as UTF-8 bytes, which is the Base64 payload text itself,
        /// neither decoded nor decrypted. Since Base64 is ASCII, "QQ==" gives 81, 81, 61, 61. The
        /// document is reparsed from a MemoryStream copy before it is read, as in
        /// DecryptInsertedFile.
        /// </summary>
        public byte[] GetFileContent(String pXmlFileNameWithPath)
        {
            System.Xml.XmlDocument pXmlDoc = null;
            System.IO.Stream pInputStream = null;
            System.Xml.XmlNode pNode = null;
            System.Xml.XmlNode pFileNode = null;
            try
            {
                pXmlDoc = new System.Xml.XmlDocument { XmlResolver = null };
                pXmlDoc.Load(pXmlFileNameWithPath);
                pInputStream = new MemoryStream();
                pXmlDoc.Save(pInputStream);
                pInputStream.Position = 0;
                pXmlDoc.Load(pInputStream);
                pNode = pXmlDoc.SelectSingleNode("TalnoliaRequest");
                pFileNode = pNode.SelectSingleNode("File");
                System.Text.UTF8Encoding pUTF8 = new System.Text.UTF8Encoding();
                byte[] pBytes = pUTF8.GetBytes(pFileNode.InnerText);
                return pBytes;

            }
            catch (Exception e)
            {
                throw e;
            }
            finally
            {
                pFileNode = null;
                pNode = null;
                pXmlDoc = null;


                try
                {
                    if (pInputStream != null)
                    {
                        pInputStream.Close();
                    }
                }
                catch (Exception e1)
                {
                    String pExep = e1.Message;
                }
                finally
                {
                    pInputStream = null;
                }

            }
        }

        /// <summary>
        /// Maps FileType text after trimming: "1" WordDocument, "2" PlainText, "3" RtfDocument, "4"
        /// HtmlDocument, so " 4 " gives HtmlDocument. Any other number is cast if it names a
        /// defined member, and text that is not a number is checked as ToEnumValue's 0. Everything
        /// else becomes unknown, and null input throws from Trim.
        /// </summary>
        public static EFileType GetFileType(string pFileTypeString)
        {
            try
            {
                if (pFileTypeString.Trim().ToLower().Equals("1"))
                {
                    return EFileType.WordDocument;
                }
                else if (pFileTypeString.Trim().ToLower().Equals("2"))
                {
                    return EFileType.PlainText;
                }
                else if (pFileTypeString.Trim().ToLower().Equals("3"))
                {
                    return EFileType.RtfDocument;
                }
                else if (pFileTypeString.Trim().ToLower().Equals("4"))
                {
                    return EFileType.HtmlDocument;
                }
                else if (Enum.IsDefined(typeof(EFileType), ToEnumValue(pFileTypeString)))
                {
                    return (EFileType)ToEnumValue(pFileTypeString);
                }
                else
                {
                    return EFileType.unknown;
                }
            }
            catch (Exception e)
            {
                throw e;
            }

        }
        /// <summary>
        /// Maps request numbers "1" to "15" after trimming. For example "9" gives ProductActivation
        /// and "11" gives Web, the integers CreateActivatePackage and CreateWebPackage write, while
        /// "12" explicitly gives Unknown. Any other number is cast if defined, otherwise Unknown;
        /// null input throws from Trim.
        /// </summary>
        public static ERequestType GetRequestType(string pRequestString)
        {
            if (pRequestString.Trim().ToLower().Equals("1"))
            {
                return ERequestType.StandardMail;
            }
            else if (pRequestString.Trim().ToLower().Equals("2"))
            {
                return ERequestType.SubmitMail;
            }
            else if (pRequestString.Trim().ToLower().Equals("3"))
            {
                return ERequestType.CheckerMail;
            }
            else if (pRequestString.Trim().ToLower().Equals("4"))
            {
                return ERequestType.WordText;
            }
            else if (pRequestString.Trim().ToLower().Equals("5"))
            {
                return ERequestType.WordDoc;
            }
            else if (pRequestString.Trim().ToLower().Equals("6"))
            {
                return ERequestType.WordCheck;
            }
            else if (pRequestString.Trim().ToLower().Equals("7"))
            {
                return ERequestType.BatchDoc;
            }
            else if (pRequestString.Trim().ToLower().Equals("8"))
            {
                return ERequestType.USDUpdate;
            }
            else if (pRequestString.Trim().ToLower().Equals("9"))
            {
                return ERequestType.ProductActivation;
            }
            else if (pRequestString.Trim().ToLower().Equals("10"))
            {
                return ERequestType.VersionCheckUpdate;
            }
            else if (pRequestString.Trim().ToLower().Equals("11"))
            {
                return ERequestType.Web;
            }
            else if (pRequestString.Trim().ToLower().Equals("12"))
            {
                return ERequestType.Unknown;
            }
            else if (pRequestString.Trim().ToLower().Equals("13"))
            {
                return ERequestType.DSDUpdate;
            }
            else if (pRequestString.Trim().ToLower().Equals("14"))
            {
                return ERequestType.CSDUpdate;
            }
            else if (pRequestString.Trim().ToLower().Equals("15"))
            {
                return ERequestType.SecureEmail;
            }
            else if (Enum.IsDefined(typeof(ERequestType), ToEnumValue(pRequestString)))
            {
                return (ERequestType)ToEnumValue(pRequestString);
            }
            else
            {
                return ERequestType.Unknown;
            }

        }

        /// <summary>
        /// Copies every Header attribute into the shared fields, including UserDateTime and
        /// FileType, and the last Header wins if there are several. The stream is loaded from its
        /// current position without rewinding.
        /// </summary>
        public void GetAttributeValue(Stream pXmlFileStream)
        {
            System.Xml.XmlDocument pXmlDoc = null;
            System.Xml.XPath.XPathNavigator pNav = null;
            System.Xml.XPath.XPathNodeIterator iter = null;

            try
            {
                pXmlDoc = new System.Xml.XmlDocument { XmlResolver = null };
                pXmlDoc.Load(pXmlFileStream);
                pNav = pXmlDoc.CreateNavigator();
                iter = pNav.Select(pNav.Compile("//TalnoliaRequest/Header"));

                while (iter.MoveNext())
                {
                    _EmailAddress = iter.Current.GetAttribute("EMailAddress", "");
                    _ActivationCode = iter.Current.GetAttribute("ActivationCode", "");
                    _FileName = iter.Current.GetAttribute("File", "");
                    _ProductType = GetProductType(iter.Current.GetAttribute("ProductType", ""));
                    _MachineId = iter.Current.GetAttribute("MachineID", "");
                    _ClientSubmitedDateTime = iter.Current.GetAttribute("UserDateTime", "");
                    _Directory = iter.Current.GetAttribute("Directory", "");
                    _RequestType = GetRequestType(iter.Current.GetAttribute("RequestType", ""));
                    _LocalisationId = iter.Current.GetAttribute("localizationID", "");
                    _SourceLanguage = iter.Current.GetAttribute("SourceLanguage", "");
                    _TargetLanguage = iter.Current.GetAttribute("TargetLanguage", "");
                    _FileType = GetFileType(iter.Current.GetAttribute("FileType", ""));
                    // The flags are true only for "y" or "Y", the form _CreatePackage writes.
                    _Formality = (iter.Current.GetAttribute("FormalityForWord", "").ToLower().Equals("y"));
                    _MultiModeTranslation = (iter.Current.GetAttribute("MultimodeTranslationForWord", "").ToLower().Equals("y"));
                    _DictionaryProfile = iter.Current.GetAttribute("DictionaryProfile", "");
                }
            }
            catch (Exception e)
            {
                throw e;
            }
            finally
            {
                pXmlDoc = null;
                pNav = null;
                iter = null;
            }
        }
        /// <summary>
        /// File overload: it fills the same fields as the Stream one except the file type, which it
        /// leaves unchanged.
        /// </summary>
        public void GetAttributeValue(String pXmlFileNameWithPath)
        {
            System.Xml.XmlDocument pXmlDoc = null;
            System.Xml.XPath.XPathNavigator pNav = null;
            System.Xml.XPath.XPathNodeIterator iter = null;

            try
            {
                pXmlDoc = new System.Xml.XmlDocument { XmlResolver = null };
                pXmlDoc.Load(pXmlFileNameWithPath);
                pNav = pXmlDoc.CreateNavigator();
                iter = pNav.Select(pNav.Compile("//TalnoliaRequest/Header"));

                while (iter.MoveNext())
                {
                    _EmailAddress = iter.Current.GetAttribute("EMailAddress", "");
                    _ActivationCode = iter.Current.GetAttribute("ActivationCode", "");
                    _FileName = iter.Current.GetAttribute("File", "");
                    _ProductType = GetProductType(iter.Current.GetAttribute("ProductType", ""));
                    _MachineId = iter.Current.GetAttribute("MachineID", "");
                    _ClientSubmitedDateTime = iter.Current.GetAttribute("UserDateTime", "");
                    _Directory = iter.Current.GetAttribute("Directory", "");
                    _RequestType = GetRequestType(iter.Current.GetAttribute("RequestType", ""));
                    _LocalisationId = iter.Current.GetAttribute("localizationID", "");
                    _SourceLanguage = iter.Current.GetAttribute("SourceLanguage", "");
                    _TargetLanguage = iter.Current.GetAttribute("TargetLanguage", "");
                    _Formality = (iter.Current.GetAttribute("FormalityForWord", "").ToLower().Equals("y"));
                    _MultiModeTranslation = (iter.Current.GetAttribute("MultimodeTranslationForWord", "").ToLower().Equals("y"));
                    _DictionaryProfile = iter.Current.GetAttribute("DictionaryProfile", "");

                }
            }
            catch (Exception e)
            {
                throw e;
            }
            finally
            {
                pXmlDoc = null;
                pNav = null;
                iter = null;
            }
        }
        /// <summary>
        /// The number an enum member is written as in a package, or 0 (no member) when the text is not one.
        /// </summary>
        private static int ToEnumValue(string pValue)
        {
            int value;
            // Trims first, so " 7 " parses as 7. Text such as "abc", an empty string or a number
            // outside int range fails TryParse and gives 0.
            return int.TryParse(pValue.Trim(), out value) ? value : 0;
        }

        /// <summary>
        /// Decodes ProductType text after trimming: "1" is LIGHT, " 2 " is PRO and "3" is CORP. Any
        /// other number becomes that member when it is defined. Everything else, including a
        /// missing attribute after ToEnumValue yields 0 and 0 is not a member, falls back to LIGHT
        /// rather than failing; null input throws from Trim.
        /// </summary>
        public static EProductType GetProductType(String pValue)
        {
            if (pValue.Trim().ToLower().Equals("1"))
            {
                return EProductType.LIGHT;
            }
            else if (pValue.Trim().ToLower().Equals("3"))
            {
                return EProductType.CORP;
            }
            else if (pValue.Trim().ToLower().Equals("2"))
            {
                return EProductType.PRO;
            }
            else if (Enum.IsDefined(typeof(EProductType), ToEnumValue(pValue)))
            {
                return (EProductType)ToEnumValue(pValue);
            }
            else
            {
                return EProductType.LIGHT;
            }

        }

        /// <summary>
        /// Shared-document overload: it reads the Header of _XmlDoc into the fields but leaves
        /// ClientSubmitedDateTime and the file type unchanged. If _XmlDoc holds no Header, the
        /// XPath finds nothing and no field changes.
        /// </summary>
        public void GetAttributeValue()
        {
            System.Xml.XPath.XPathNavigator pNav = null;
            System.Xml.XPath.XPathNodeIterator iter = null;

            try
            {
                pNav = _XmlDoc.CreateNavigator();
                iter = pNav.Select(pNav.Compile("//TalnoliaRequest/Header"));

                while (iter.MoveNext())
                {
                    _EmailAddress = iter.Current.GetAttribute("EMailAddress", "");
                    _ActivationCode = iter.Current.GetAttribute("ActivationCode", "");
                    _FileName = iter.Current.GetAttribute("File", "");
                    _ProductType = GetProductType(iter.Current.GetAttribute("ProductType", ""));
                    _MachineId = iter.Current.GetAttribute("MachineID", "");
                    _Directory = iter.Current.GetAttribute("Directory", "");

                    _RequestType = GetRequestType(iter.Current.GetAttribute("RequestType", ""));
                    _LocalisationId = iter.Current.GetAttribute("localizationID", "");
                    _SourceLanguage = iter.Current.GetAttribute("SourceLanguage", "");
                    _TargetLanguage = iter.Current.GetAttribute("TargetLanguage", "");
                    _Formality = (iter.Current.GetAttribute("FormalityForWord", "").ToLower().Equals("y"));
                    _MultiModeTranslation = (iter.Current.GetAttribute("MultimodeTranslationForWord", "").ToLower().Equals("y"));
                    _DictionaryProfile = iter.Current.GetAttribute("DictionaryProfile", "");
                }
            }
            catch (Exception e)
            {
                throw e;
            }
            finally
            {
                pNav = null;
                iter = null;
            }
        }

        /// <summary>
        /// Turns each char into one byte by keeping its low 8 bits, with no text encoding. 'A' (65)
        /// gives 65, and a char of value 321 (0x141) also gives 65, because the cast in the default
        /// unchecked context drops the high byte. An empty string gives an empty array.
        /// </summary>
        public byte[] ToByteArray(String pSource)
        {
            try
            {
                char[] CharArray = pSource.ToCharArray();
                byte[] pByteArray = new byte[CharArray.Length];
                for (int i = 0; i < CharArray.Length; i++)
                {
                    pByteArray[i] = (byte)CharArray[i];
                }
                return pByteArray;
            }
            catch (Exception e)
            {
                throw e;
            }
        }
    }

}
