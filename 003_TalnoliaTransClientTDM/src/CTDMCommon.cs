/*
 * Shared static helpers for the per-user dictionary store. They cover fixed file paths, language
 * and enum constants, loading and saving the user-specific dictionary (USD), mapping and log
 * files, and an XML template for new nodes. GetUSD, GetDictMap and GetLogs decrypt a file into a
 * new XmlDocument on each call through CTDMFileHandler; writers edit or append nodes, stamp
 * ModifiedDate and save through CTDMFileHandler.SaveFile. The id counter is shared through the
 * static _LatestId. GetLastUsedId loads it from the LastUsedId attribute and UpdateLastUsedId
 * writes it back plus one, so the read must come first.
 */
using System ;
using System.Xml;
using System.Xml.XPath;
using System.Xml.Xsl;
using System.Text;
using System.IO;
using Talnolia.TransClient.Common;
using Talnolia.Common;


namespace Talnolia.TransClient.TDM
{
	/// <summary>	
	/// Class Scope
	/// 1) To have common methods
    /// 2) To reduce redundant code
	/// </summary>
	public class  CTDMCommon
	{
		/// <summary>
		/// All paths sit in the Talnolia subfolder of the folder CTransRegistry reports, and are
		/// fixed once when the class is first used.
		/// </summary>
		private static string _Directory = CTransRegistry.GetFolderPath();
		private static string _filePath = _Directory + @"\Talnolia\TDM.dict";
		private static string _DictMapfilePath = _Directory + @"\Talnolia\Mappings.dict";
		private static string _LogfilePath = _Directory + @"\Talnolia\TDMLog.dict";
		private static string _TDMBkupPath = _Directory + @"\Talnolia\TDMBkup.dict";
		private static string _MappingBkupPath = _Directory + @"\Talnolia\MappingBkup.dict";
		
		private const string CONST_LAST_USED_ID = "LastUsedId";
        /// <summary>
        /// Language codes are kept as hex text and compared as exact strings, so case and zero
        /// padding must match.
        /// </summary>
        public const string CONST_LANG_EN = "0x0809";
        public const string CONST_LANG_FR = "0x040C";
        public const string CONST_LANG_DE = "0x0407";
        public const string CONST_LANG_IT = "0x0410";
        public const string CONST_LANG_ES = "0x0C0A";
        public const string CONST_LANG_AR = "0x0001";       
        public const string CONST_LANG_CHS = "0x0004";
        public const string CONST_LANG_CHT = "0x7C04";        
        public const string CONST_LANG_DUTCH = "0x0413";
        public const string CONST_LANG_GREEK = "0x0408";        
        public const string CONST_LANG_JP = "0x0411";
        public const string CONST_LANG_KO = "0x0412";
        public const string CONST_LANG_PO = "0x0816";
        public const string CONST_LANG_POB = "0x0416";
        public const string CONST_LANG_RU = "0x0419";
        public const string CONST_LANG_SW = "0x041D";

		/// <summary>	
		/// Enumeration for Source Application
		/// </summary>
		public enum SourceApp 
		{
			/// <summary>
			/// The alias members share the values 1 and 2, so parsing any of these names gives the
			/// same value. Turning such a value back into a name yields one of its aliases, and
			/// which one is not defined.
			/// </summary>
			MSWord = 1,
			MSOutlook = 2,
			// Names the add-ins use for the same two applications.
			WORD = MSWord,
			MSWORD = MSWord,
			Word = MSWord,
			WORDADDIN = MSWord,
			Windows_Outlook = MSOutlook
		};

		/// <summary>	
		/// Enumeration for P.O.S
		/// </summary>
		public enum POS
		{	
			/// <summary>
			/// Values start at 1, so the default value 0 of a POS variable matches no named member.
			/// </summary>
			ACRONYM = 1,
			ADJECTIVE = 2,
			ADVERB = 3,
			COMPOUND_NOUN = 4,
			FIXED_EXPRESSION =5,
			NOUN = 6,
			PRORPER_NOUN = 7,
			VERB = 8
		};

		/// <summary>	
		/// Enumeration for Gender
		/// </summary>
		public enum Gender
		{
			/// <summary>
			/// As with POS, numbering starts at 1, so 0 matches no member.
			/// </summary>
			MASCULINE = 1,
			FEMININE = 2,
			NEUTER = 3,
			UNDEFINED = 4
		};

		public CTDMCommon()
		{
		}		
		/// <summary>	
		/// Method to get USD File Path.
		/// </summary>
		public static string USDFilePath
		{
			// TDM.dict is the file GetUSD decrypts and GetUSDReader streams.
			get {return _filePath ;}
		}

		/// <summary>	
		/// Method to get Mapping Dictionary File Path.
		/// </summary>
		public static string DictMapFilePath
		{
			get {return _DictMapfilePath ;}
		}

		/// <summary>	
		/// Method to handle Special chars For Get.
		/// </summary>
		public static string HandleSpecialCharsGet(string strVal)
		{
			// '&' is replaced first so the '&' of entities added later is not escaped again. For
			// example, 'a<b&c' becomes 'a<b&amp;c' and then 'a&lt;b&amp;c'. A null input throws
			// NullReferenceException.
			string strNew = strVal.Replace("&", "&amp;");
			strNew = strNew.Replace("\"", "&quot;");
			strNew = strNew.Replace("'", "&apos;");
			strNew = strNew.Replace(">", "&gt;");
			strNew = strNew.Replace("<", "&lt;");
			return strNew;
		}

		/// <summary>	
		/// Method to upper the input string.
		/// </summary>
		public static string DeConvertPOS(string strPOS)
		{
			string tempStr;
			// Upper-cases using the current culture, so 'noun' gives 'NOUN'. A null input throws.
			tempStr = strPOS.ToUpper();	
			return tempStr;
		}

		/// <summary>	
        /// Method to check whether the selected Language is "Chinese Traditional"
		/// </summary>
        public static string CheckForChineseLanguage(string pLCID)
        {
            string tempLanguageLCID = pLCID;
            // Only the exact CONST_LANG_CHT string is replaced by CONST_LANG_CHS. Any other input,
            // including null, is returned unchanged.
            if (pLCID == CONST_LANG_CHT)
            {
                tempLanguageLCID = CONST_LANG_CHS;
            }
            return tempLanguageLCID;
        }

		/// <summary>	
		/// Last used Id.
		/// </summary>
		private static int _LatestId;
		
		/// <summary>	
		/// Method to get LatestId .
		/// </summary>
		public static int GetLastUsedId(string pEmailAddress , ref XmlDocument pUSD)
		{
			try
			{
				// Stores the user's LastUsedId in the static _LatestId, which is shared by all
				// users and calls. If the user's Dictionary element is missing, the previous value
				// is returned (0 before any read). A non-numeric attribute value makes
				// Convert.ToInt32 throw FormatException.
				XmlNode nodeRoot = pUSD.SelectSingleNode("//Dictionaries/RegUser[@EmailAddress='" + pEmailAddress + "']/Dictionary") ;
				if(nodeRoot!=null)
				{
					_LatestId = Convert.ToInt32(nodeRoot.Attributes[CONST_LAST_USED_ID].Value);
				}
			}
			catch(Exception ex)
			{
				throw ex;
			}
			return _LatestId;
		}

		/// <summary>	
		/// Method to get LatestId from the saved USD.
		/// </summary>
		public static int GetLastUsedId(string pEmailAddress)
		{
			try
			{
				// Same as the overload above, but reads a freshly decrypted copy of the saved file
				// instead of a document the caller holds.
				XmlDocument tempXMLDoc = CTDMCommon.GetUSD();
				XmlNode nodeRoot = tempXMLDoc.SelectSingleNode("//Dictionaries/RegUser[@EmailAddress='" + pEmailAddress + "']/Dictionary");
				if(nodeRoot!=null)
				{
					return _LatestId = Convert.ToInt32(nodeRoot.Attributes[CONST_LAST_USED_ID].Value);	
				}
				else
				{
					return _LatestId;
				}
			}
			catch(Exception ex)
			{
				throw ex;
			}
		}

		/// <summary>	
		/// Method to updateLastUsedId.
		/// </summary>
		public static void UpdateLastUsedId(string pEmailAddress, ref XmlDocument pUSD)
		{
			try
			{
				XmlNode nodeRoot = pUSD.SelectSingleNode("//Dictionaries/RegUser[@EmailAddress='" + pEmailAddress + "']/Dictionary") ;
				if(nodeRoot!=null)
				{
					// Writes _LatestId plus one without rereading the attribute, so the result is
					// right only after GetLastUsedId has run for the same user. For example, a
					// read of '7' leaves 7 here and writes '8'.
					nodeRoot.Attributes[CONST_LAST_USED_ID].Value =  Convert.ToString(_LatestId+1);
				}
			}
			catch(Exception ex)
			{
				throw ex;
			}
		}
		
		/// <summary>	
		/// Update the  time when any changes  are done to XML modified file.
		/// </summary>
		public static void UpdateModifiedDate(string pEmailAddress, ref XmlDocument pUSD)
		{
			try
			{
				// The address is turned into an XPath literal by CTDMFileHandler.XPathLiteral. A
				// user with no Header element is left untouched.
				XmlNode nodeRoot = pUSD.SelectSingleNode("//Dictionaries/RegUser[@EmailAddress=" + CTDMFileHandler.XPathLiteral(pEmailAddress) + "]/Dictionary/Header") ;
				if(nodeRoot!=null)
				{
					// DateTime.Now.ToString() follows the current culture, so the format of the
					// stored text depends on machine settings.
					nodeRoot.Attributes["ModifiedDate"].Value =  DateTime.Now.ToString();
				}
			}
			catch(Exception ex)
			{
				throw ex;
			}
		}

        /// <summary>
        /// Gets the saved User Specific Dictionary file
        /// </summary>
        /// <returns>XMLDocument containing teh contents of User Specific Dictionary</returns>
        private static XmlDocument _UserSpecificDictionary;
		/// <summary>
		/// Each call decrypts and parses the file again and replaces the static field, so separate
		/// callers get separate documents. Edits persist only once passed to
		/// CTDMFileHandler.SaveFile.
		/// </summary>
		public static XmlDocument GetUSD()
		{
			try
			{
                _UserSpecificDictionary = new XmlDocument();
                _UserSpecificDictionary.LoadXml(CTDMFileHandler.GetDecryptedXML(_filePath));
			}
			catch(Exception ex)
			{
				throw ex;
			}
			return _UserSpecificDictionary;
		}

        /// <summary>
        /// Gets the Reader object, to parse the XML in look up
        /// </summary>
        /// <returns>This function gets the XML reader object</returns>
        public static XmlTextReader GetUSDReader()
        {
            XmlTextReader _reader = null;
            try
            {
                // Streams the file from CTDMFileHandler.GetFileStream without decrypting it. The
                // caller owns the reader and must close it, as GetProfiles does. Whitespace-only
                // nodes are skipped.
                _reader = new XmlTextReader(CTDMFileHandler.GetFileStream(_filePath));
                _reader.WhitespaceHandling = WhitespaceHandling.None;
            }
            catch (Exception ex)
            {
                throw ex;
            }
            return _reader;
        }

        /// <summary>
        /// Same as GetUSDReader, for Mappings.dict.
        /// </summary>
        public static XmlTextReader GetMappingsReader()
        {
            XmlTextReader _reader = null;
            try
            {
                _reader = new XmlTextReader(CTDMFileHandler.GetFileStream(_DictMapfilePath));
                _reader.WhitespaceHandling = WhitespaceHandling.None;
            }
            catch (Exception ex)
            {
                throw ex;
            }
            return _reader;
        }

		/// <summary>	
		/// Method to add nodes to USD.
		/// </summary>
		public static void AddNodeToUSD(string pEmailAddress, string pXPathtoParentNode, string pChildNode)
		{
			try
			{
				XmlDocument tempXMLDoc = CTDMCommon.GetUSD();
				// The child XML is parsed as a fragment of the target document. Malformed XML
				// throws XmlException here, and a parent XPath that matches nothing makes
				// AppendChild throw NullReferenceException; both are logged and rethrown.
				XmlDocumentFragment	pDocumentFragment = tempXMLDoc.CreateDocumentFragment();
				pDocumentFragment.InnerXml = pChildNode;
				tempXMLDoc.SelectSingleNode(pXPathtoParentNode).AppendChild(pDocumentFragment);
                // Relies on _LatestId having been set by an earlier GetLastUsedId call for this
                // user, as AddProfile does. The append, counter, date and save all land in one
                // write.
                UpdateLastUsedId(pEmailAddress, ref tempXMLDoc);
				UpdateModifiedDate(pEmailAddress, ref tempXMLDoc);
				CTDMFileHandler.SaveFile(tempXMLDoc,0);
			}
			catch(SystemException ex)
			{
                CTransEvents.Log(System.Diagnostics.EventLogEntryType.Error, ex);
				throw ex;
			}
		}

		/// <summary>	
		/// Method to TransformDicEntryXML.
		/// </summary>
		public static XmlNode TransformDicEntryXML(XmlNode pNode, string pEntryType, int pPageNo, int pPageSize)
        {
			string strEntryType = pEntryType;
			XmlNode tempXMLNode = null;

			XslCompiledTransform trans = new XslCompiledTransform();
			XmlNode dictNode = null;

			try
			{
				// Only 'Draft' and 'Entry' choose an input node and a result node below. 'NFW'
				// loads a stylesheet but selects neither, and any other type loads no stylesheet.
				switch	(strEntryType)
				{
					case "Draft" : 	trans.Load ("XSLDraft.xslt") ;
						break;
					case "NFW" : 	trans.Load ("XSLNFW.xslt") ;
						break;
					case "Entry" : 	trans.Load ("XSLDNT.xslt") ;						
						break;
				}
				//Load the XMLDoc
				XmlDocument aux = new XmlDocument();
				// The node is copied into its own document, so the root-relative lookups below
				// match only a DictionaryEntries root for 'Draft' or a DNTEntries root for
				// 'Entry'.
				aux.LoadXml (pNode.OuterXml);	
		
				//	transform the XML to specific XML
				StringBuilder	Op = new StringBuilder();
				StringWriter strWriter = new StringWriter(Op);
				XsltArgumentList xar = new XsltArgumentList();

				if(strEntryType == "Draft")
				{
					// pageNumber is passed zero-based, so pPageNo 3 with pPageSize 20 gives
					// pageNumber 2 and recordsPerPage 20.
					xar.AddParam("recordsPerPage", "", pPageSize);
					xar.AddParam("pageNumber", "", pPageNo - 1);
				}

				if(pEntryType == "Draft")
				{
					dictNode = aux.SelectSingleNode("DictionaryEntries"); 
				}
				if(pEntryType == "Entry")
				{
					dictNode = aux.SelectSingleNode("DNTEntries"); 
				}
                trans.Transform(dictNode, xar, strWriter);

				XmlDocument recordsDoc = new XmlDocument();
				// The output is parsed again as XML and the result node is taken from below its
				// root. It is null if the output lacks that path.
				recordsDoc.LoadXml (strWriter.GetStringBuilder().ToString());
				if(pEntryType == "Draft")
				{
					tempXMLNode = recordsDoc.SelectSingleNode("Drafts/DictionaryEntries"); 
				}
				if(pEntryType == "Entry")
				{
					tempXMLNode = recordsDoc.SelectSingleNode("DNTEntries/DictionaryEntries");
				}
			}
			catch(Exception ex)
			{
				throw ex;
			}
			return tempXMLNode;
        }

        /// <summary>	
        /// Method to get XMLDoc for Mappings Dictionary.
        /// </summary>
        public static XmlDocument GetDictMap()
        {
            try
            {
                // Same pattern as GetUSD, for Mappings.dict.
                _UserDicionaryMappings = new XmlDocument();
                _UserDicionaryMappings.LoadXml(CTDMFileHandler.GetDecryptedXML(_DictMapfilePath));
            }
            catch (Exception ex)
            {
                throw ex;
            }
            return _UserDicionaryMappings;
        }
        private static XmlDocument _UserDicionaryMappings;

        /// <summary>	
        ///  Method to GetLogs.
        /// </summary>
        public static XmlDocument GetLogs()
        {
            XmlDocument pLog;
            try
            {
                // No static copy is kept, and each call returns a new document built from
                // TDMLog.dict.
                pLog = new XmlDocument();
                pLog.LoadXml(CTDMFileHandler.GetDecryptedXML(_LogfilePath));
            }
            catch (Exception ex)
            {
                throw ex;
            }
            return pLog;
        }

        /// <summary>	
        /// Method to Create backup copies.
        /// </summary>
        public static void CreateUSDandMappingBackup()
        {
            string strText = "";
            StreamReader objFinal;
            try
            {
                // An existing backup is overwritten with File.Copy. Otherwise an empty file is
                // created and the source text is copied into it through a reader and a writer.
                if (File.Exists(_TDMBkupPath) == true)
                {
                    File.Copy(_filePath, _TDMBkupPath, true);
                }
                else
                {
                    FileStream FileStreamTemp = File.Open(_TDMBkupPath, FileMode.Create);
                    FileStreamTemp.Close();
                    StreamWriter objDest = new StreamWriter(_TDMBkupPath);
                    objFinal = File.OpenText(_filePath);
                    strText = objFinal.ReadToEnd();
                    objFinal.Close();
                    objDest.Write(strText);
                    objDest.Close();
                }
                // The mapping file goes through the same two cases, with MappingBkup.dict as the
                // target.
                if (File.Exists(_MappingBkupPath) == true)
                {
                    File.Copy(_DictMapfilePath, _MappingBkupPath, true);
                }
                else
                {
                    FileStream FileStreamTemp = File.Open(_MappingBkupPath, FileMode.Create);
                    FileStreamTemp.Close();
                    StreamWriter objDest = new StreamWriter(_MappingBkupPath);
                    objFinal = File.OpenText(_DictMapfilePath);
                    strText = objFinal.ReadToEnd();
                    objFinal.Close();
                    objDest.Write(strText);
                    objDest.Close();
                    FileStreamTemp.Close();
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
        /// <summary>	
        ///  Method to Restore backups.
        /// </summary>
        public static void RestoreUSDandMapping()
        {
            try
            {
                // Each live file is restored only if it currently exists. A missing backup file
                // makes File.Copy throw FileNotFoundException.
                if (File.Exists(_filePath))
                {
                    File.Copy(_TDMBkupPath, _filePath, true);
                }
                if (File.Exists(_DictMapfilePath))
                {
                    File.Copy(_MappingBkupPath, _DictMapfilePath, true);
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }

        }

        /// <summary>	
        ///  Method to Create USD Template.
        /// </summary>
        private static StringBuilder _USDTMP = new StringBuilder();
        public static string GetUSDTemplate()
        {
            // Builds a fresh skeleton on each call; this local builder shadows the static field of
            // the same name. The skeleton holds one placeholder of each element for a user, with
            // empty attributes for callers to fill in.
            StringBuilder _USDTMP = new StringBuilder();
            _USDTMP.Length = 0;
            try
            {
                _USDTMP.Append(@"<?xml version=""1.0"" encoding=""iso-8859-1""?>");
                _USDTMP.Append(@"<Dictionaries>");
                _USDTMP.Append(@"<RegUser EmailAddress="""" ");
                _USDTMP.Append(@"PageSize="""" ");
                _USDTMP.Append(@"SourceLCID="""" ");
                _USDTMP.Append(@"GridColumns="""" ");
                _USDTMP.Append(@"Password="""" ");
				_USDTMP.Append(@"UnSpecifiedEntry=""""");
				_USDTMP.Append(@">");

				_USDTMP.Append(@"<Dictionary xmlns:xsi=""http://www.w3.org/2001/XMLSchema-instance"" ");
				_USDTMP.Append(@"xsi:noNamespaceSchemaLocation=""Talnolia.xsd"" ");
                // LastUsedId starts at 1, so a document with this value would give AddProfile a
                // P_Id of 2.
                _USDTMP.Append(@"LastUsedId=""1"">");

				_USDTMP.Append(@"<Header Name=""Basic Dictionary"" DictType=""USD"" GUID="""" ");
				_USDTMP.Append(@"Version=""1"" XMLFormatVersion=""1.0"" ");
				_USDTMP.Append(@"CreationDate="""" ");
				_USDTMP.Append(@"ModifiedDate="""" ");
				_USDTMP.Append(@"ModifiedBy=""""/>");

				_USDTMP.Append(@"<Entries Lang="""" ");
                _USDTMP.Append(@"LCID="""">");					

				_USDTMP.Append(@"<Entry POS="""" ");
                _USDTMP.Append(@"LCID="""" ");
				_USDTMP.Append(@"ID="""" ");
				_USDTMP.Append(@"WSDVer="""" ");
				_USDTMP.Append(@"Type="""" ");
				_USDTMP.Append(@"Level=""bas"" ");
				_USDTMP.Append(@"Status="""">");

				_USDTMP.Append(@"<Base Gender="""">");
				_USDTMP.Append(@"</Base>");

				_USDTMP.Append(@"<Meanings Active="""">");
				_USDTMP.Append(@"<Meaning ID="""" ");
				_USDTMP.Append(@"WSD="""">");
				_USDTMP.Append(@"<Def></Def>");
				_USDTMP.Append(@"<ShortDef></ShortDef>");
				_USDTMP.Append(@"</Meaning>");
				_USDTMP.Append(@"</Meanings>");

				_USDTMP.Append(@"</Entry>");
				_USDTMP.Append(@"</Entries>");

				_USDTMP.Append(@"</Dictionary>");

				_USDTMP.Append(@"<Drafts>");
				_USDTMP.Append(@"<DictionaryEntries>");
				_USDTMP.Append(@"<Draft D_Entry="""" ");
				_USDTMP.Append(@"D_Datetime="""" ");
				_USDTMP.Append(@"D_SourceApp="""" ");
				_USDTMP.Append(@"D_SourceDoc="""" ");
				_USDTMP.Append(@"D_Id="""" ");
                _USDTMP.Append(@"D_LCID="""">");				
				_USDTMP.Append(@"</Draft>");				
				_USDTMP.Append(@"</DictionaryEntries>");				
				_USDTMP.Append(@"</Drafts>");

				_USDTMP.Append(@"<Profiles>");
				// AddProfile sets all five attributes through the Attributes indexer, which
				// returns null for a missing attribute. Each one must therefore stay in this
				// placeholder.
				_USDTMP.Append(@"<Profile P_Name="""" P_Id="""" P_Description="""" P_DictIds="""" ");
                _USDTMP.Append(@"P_GUID="""">");
				_USDTMP.Append(@"</Profile>");
				_USDTMP.Append(@"</Profiles>");

				_USDTMP.Append(@"<DLinks>");
				_USDTMP.Append(@"<Group Id="""" ");
				_USDTMP.Append(@"Name="""" >");
				_USDTMP.Append(@"<Link Id="""" Name="""">");
				_USDTMP.Append(@"</Link>");
				_USDTMP.Append(@"</Group>");
				_USDTMP.Append(@"</DLinks>");

				_USDTMP.Append(@"</RegUser>");
				_USDTMP.Append(@"</Dictionaries>");
            }
            catch (Exception ex)
            {
                throw ex;
            }
            return _USDTMP.ToString();
        }
        
    }
}
