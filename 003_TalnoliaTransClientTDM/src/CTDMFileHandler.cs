/*
 * Keeps three per-user XML stores (dictionaries, language mappings and logs), each saved as Base64
 * text from CTransEncryption, written as UTF-8 bytes under a folder read from CTransRegistry.
 * Writes share one path: build or load the XML, encrypt its text to Base64, UTF-8 encode it, then
 * create the file or overwrite it with FileMode.Truncate. CreateUSD seeds a user in all three
 * files, DownloadDictionary replaces a user's dictionary, profiles and mappings with a server
 * response, and CreateLanguageNodes adds language nodes the user lacks.
 * UpgradeDictionaryEncryption re-encrypts the files once per user, tracked by a registry flag, and
 * rebuilds them through CreateUSD if conversion fails. Users are matched on the EmailAddress
 * attribute of RegUser nodes.
 */
using System;
using System.Xml;
using System.Data;
using System.Text;
using System.IO;

using Talnolia.TransClient.Common;
using Talnolia.Common;
using System.Diagnostics;
using Microsoft.Win32;

namespace Talnolia.TransClient.TDM
{
    public class CTDMFileHandler
	{
		
		/// <summary>
		/// All paths are static and computed once when the type initializes, so a later change to
		/// the registered folder is not seen until the process restarts.
		/// </summary>
		private static string _Directory = CTransRegistry.GetFolderPath();
		private static string _DictfilePath = _Directory + @"\Talnolia\TDM.dict"; 
		private static string _DictMapfilePath = _Directory + @"\Talnolia\Mappings.dict"; 
		private static string _LogfilePath = _Directory + @"\Talnolia\TDMLog.dict"; 
		/// <summary>
		/// Registry value name under HKCU\Software\Talnolia\&lt;email&gt;; "1" marks the upgrade as
		/// done, "0" is written when the value is first found missing.
		/// </summary>
		private static string _UpgradeDictionaryFlag = "DictEncryptUpgraded";
		/// <summary>
		/// Within this class the backup paths are only ever deleted, by UpgradeDictionaryEncryption
		/// before it converts the files.
		/// </summary>
		private static string _DictfileBkupPath = _Directory + @"\Talnolia\TDMBkup.dict";
		private static string _DictMapfileBkupPath = _Directory + @"\Talnolia\MappingBkup.dict"; 


		


		/// <summary>
		/// Every member is static, so an instance carries no state.
		/// </summary>
		public CTDMFileHandler()
		{
		}

		/// <summary>
		/// Builds an XPath string literal for any text. XPath has no escape character, so a value
		/// holding both quote kinds is split with concat: a'b"c becomes concat('a',"'",'b"c');
		/// O'Brien becomes "O'Brien"; null becomes ''.
		/// </summary>
		internal static string XPathLiteral(string pValue)
		{
			if (pValue == null) return "''";
			if (pValue.IndexOf('\'') < 0) return "'" + pValue + "'";
			if (pValue.IndexOf('"') < 0) return "\"" + pValue + "\"";
			return "concat('" + pValue.Replace("'", "',\"'\",'") + "')";
		}

		/// <summary>
		/// Escapes &amp;, &lt;, &gt;, " and ' so an email or LCID can sit inside a quoted attribute
		/// in XML built by string concatenation.
		/// </summary>
		private static string XmlAttributeText(string pValue)
		{
			return System.Security.SecurityElement.Escape(pValue);
		}

		
        
		/// <summary>
		/// The user's RegUser node must already exist in both files (for example from CreateUSD),
		/// because the parent lookups that new nodes are appended to are used without a null check.
		/// </summary>
		public static void CreateLanguageNodes(string pEmailAddress)
		{
			CTransLanguagePair lTransLP = new CTransLanguagePair("0x0809");
			string[] lSourceLang = lTransLP.GetSourceLanguageArray();

			// GetDecryptedXML returns an empty string for a missing file, which LoadXml rejects,
			// so the dictionary file must exist.
			string ldecFile = GetDecryptedXML(_DictfilePath);
			XmlDocument lDoc = new XmlDocument();
			lDoc.LoadXml(ldecFile);

			XmlNode  lNode = null;
			XmlDocumentFragment xfrag = null;
			string lstrXML;
			bool Changed = false;
			

			for (int i = 0; i < lSourceLang.Length; i++)
			{
				string languageNode = lTransLP.GetCultureInfoId(lSourceLang[i].ToString());
				// The skipped ID is the same one AddUser and AddMappingUser skip, so a user
				// created by CreateUSD already has every node and no save happens.
				if (languageNode != "0x7C04")
				{
					lNode = lDoc.SelectSingleNode("//Dictionaries/RegUser[@EmailAddress=" + XPathLiteral(pEmailAddress) + "]/Dictionary/Entries[@LCID='" + languageNode + "']");
					if (lNode == null)
					{
						lstrXML = "<Entries Lang=\"" + lSourceLang[i].ToString() + "\" ";                    
						lstrXML = lstrXML + "LCID=\"" + lTransLP.GetCultureInfoId(lSourceLang[i].ToString()) + "\" >";
						lstrXML = lstrXML + "</Entries>";

						// A fragment parses the markup into nodes owned by lDoc, which AppendChild
						// needs.
						xfrag = lDoc.CreateDocumentFragment();
						xfrag.InnerXml = lstrXML;
						lDoc.SelectSingleNode("//Dictionaries/RegUser[@EmailAddress=" + XPathLiteral(pEmailAddress) + "]/Dictionary").AppendChild(xfrag);

						Changed = true;
					}
				}
			}

			// Rewriting only on change avoids re-encrypting and truncating the file when nothing
			// was added.
			if (Changed)
			{
				SaveFile(lDoc, 0);
			}

			
			// Reset so the mapping file is saved only for its own additions, not for dictionary
			// ones.
			Changed = false;

			string ldecMapFile = GetDecryptedXML(_DictMapfilePath);
			XmlDocument lDocMap = new XmlDocument();
			lDocMap.LoadXml(ldecMapFile);

			for (int i = 0; i < lSourceLang.Length; i++)
			{
				string languageNode = lTransLP.GetCultureInfoId(lSourceLang[i].ToString());
				if (languageNode != "0x7C04")
				{
					lNode = lDocMap.SelectSingleNode("//DictMappings/RegUser[@EmailAddress=" + XPathLiteral(pEmailAddress) + "]/Mappings/Mapping[@SourceLCID='" + languageNode + "']");
					if (lNode == null)
					{
						lstrXML = "<Mapping ";                    
						lstrXML = lstrXML + "SourceLCID=\"" + lTransLP.GetCultureInfoId(lSourceLang[i].ToString()) + "\" >";
						lstrXML = lstrXML + "</Mapping>";

						xfrag = lDocMap.CreateDocumentFragment();
						xfrag.InnerXml = lstrXML;
						lDocMap.SelectSingleNode("//DictMappings/RegUser[@EmailAddress=" + XPathLiteral(pEmailAddress) + "]/Mappings").AppendChild(xfrag);

						Changed = true;
					}
				}
			}

			if (Changed)
			{
				SaveFile(lDocMap, 1);
			}

		}


		/// <summary>
		/// Runs only while the user's registry flag is not "1". Any exception is logged and
		/// swallowed, so callers never see a failure and the flag stays unset.
		/// </summary>
		public static void UpgradeDictionaryEncryption(string EmailAddress)
		{
			try{
				if(!IsDictEncryptUpgraded(EmailAddress))
				{
					if(File.Exists(_DictfileBkupPath)){
						File.Delete(_DictfileBkupPath);
					}
					if(File.Exists(_DictMapfileBkupPath)){
						File.Delete(_DictMapfileBkupPath);
					}
					// ConvertDictionary returns false only when it caught an exception; then all
					// three files are deleted and CreateUSD rebuilds fresh skeletons for this
					// user, so existing entries, mappings and logs are lost.
					if(ConvertDictionary()){
						DictEncryptUpgraded(EmailAddress);
					}
					else{
						if(File.Exists(_DictfilePath)){
							File.Delete(_DictfilePath);
						}
						if(File.Exists(_DictMapfilePath)){
							File.Delete(_DictMapfilePath);
						}
						if(File.Exists(_LogfilePath)){
							File.Delete(_LogfilePath);
						}
						// CreateUSD may still replace this ID through
						// CTDMCommon.CheckForChineseLanguage.
						CreateUSD(EmailAddress,CTransRegistry.GetLocalizationID());
					}
				}
			}catch(Exception e){
				CTransEvents.Log(EventLogEntryType.Error, e);
			}

		}
		/// <summary>
		/// FileMode.Truncate needs an existing file and throws FileNotFoundException otherwise;
		/// BinaryWriter.Write(byte[]) adds no length prefix, so the file holds exactly the Base64
		/// text.
		/// </summary>
		private static void WriteNewEncyptData(string strFileName, byte[] arrEnc){
			FileStream fsTDMOut = new FileStream(strFileName, FileMode.Truncate, FileAccess.Write);
			BinaryWriter bw = new BinaryWriter(fsTDMOut); 
			bw.Write(arrEnc);          
			bw.Close();
			fsTDMOut.Close();
		}
		/// <summary>
		/// Handles dictionary, mapping and log files in that order, skipping missing ones. A file
		/// is rewritten only when the Version read after its DecryptBase64 call is Version069_3010.
		/// An exception stops the remaining files and returns false, leaving earlier files already
		/// converted.
		/// </summary>
		private static bool ConvertDictionary(){
			bool Ret = true;
			try{
				Encoding enc = System.Text.Encoding.UTF8; 
				byte[] arrEnc;
				StreamReader objReader;
				string sLine;
				string strFilePath;
				CTransEncryption oCryptoCommon = new CTransEncryption();
				string sData;

				strFilePath = _DictfilePath;
				if(File.Exists(strFilePath)){
					objReader = File.OpenText(strFilePath);
					sLine = objReader.ReadToEnd();
					objReader.Close();

					sData = oCryptoCommon.DecryptBase64(sLine);
					// The same CTransEncryption instance is reused, so Version reflects the most
					// recent DecryptBase64 call, here this file's.
					if(oCryptoCommon.Version == CTransEncryption.EEncryptionVersion.Version069_3010){
						string strConverted = oCryptoCommon.EncryptBase64(sData);
						arrEnc = enc.GetBytes(strConverted);
						WriteNewEncyptData(strFilePath, arrEnc);
					}
				}

				strFilePath = _DictMapfilePath;
				if(File.Exists(strFilePath)){
					objReader = File.OpenText(strFilePath);
					sLine = objReader.ReadToEnd();
					objReader.Close();

					sData = oCryptoCommon.DecryptBase64(sLine);
					if(oCryptoCommon.Version == CTransEncryption.EEncryptionVersion.Version069_3010){
						string strConverted = oCryptoCommon.EncryptBase64(sData);
						arrEnc = enc.GetBytes(strConverted);
						WriteNewEncyptData(strFilePath, arrEnc);
					}
				}

				strFilePath = _LogfilePath;
				if(File.Exists(strFilePath)){
					objReader = File.OpenText(strFilePath);
					sLine = objReader.ReadToEnd();
					objReader.Close();

					sData = oCryptoCommon.DecryptBase64(sLine);
					if(oCryptoCommon.Version == CTransEncryption.EEncryptionVersion.Version069_3010){
						string strConverted = oCryptoCommon.EncryptBase64(sData);
						arrEnc = enc.GetBytes(strConverted);
						WriteNewEncyptData(strFilePath, arrEnc);
					}
				}

			}catch(Exception e){
				CTransEvents.Log(EventLogEntryType.Error, e);
				Ret = false;
			}
			return Ret;
		}
		/// <summary>
		/// Sets the flag only if the per-user key already exists; if it does not, nothing is stored
		/// and the upgrade runs again on the next call.
		/// </summary>
		private static void DictEncryptUpgraded(string strEmailAddress){
			try{
				RegistryKey LMrk = Registry.CurrentUser.OpenSubKey("Software",true);
				// CreateSubKey makes sure the Talnolia key exists before it is opened for writing.
				LMrk.CreateSubKey("Talnolia");
				RegistryKey nrk = LMrk.OpenSubKey("Talnolia",true);
				RegistryKey nrkV = nrk.OpenSubKey(strEmailAddress,true);
				if(!(nrkV==null)){
					nrkV.SetValue(_UpgradeDictionaryFlag,"1");
				}
			}catch(Exception e){
				CTransEvents.Log(EventLogEntryType.Error, e);
			}

		}
		/// <summary>
		/// Returns true only for the string "1". A missing user key, a non-string value (the cast
		/// throws) or any other exception all give false, so the upgrade is attempted.
		/// </summary>
		private static bool IsDictEncryptUpgraded(string strEmailAddress){
			bool Ret = false;
			try{
				RegistryKey LMrk = Registry.CurrentUser.OpenSubKey("Software",true);
				LMrk.CreateSubKey("Talnolia");
				RegistryKey nrk = LMrk.OpenSubKey("Talnolia",true);
				RegistryKey nrkV = nrk.OpenSubKey(strEmailAddress,true);
				string s = null;
				if(!(nrkV == null)){
					if(nrkV.GetValue(_UpgradeDictionaryFlag) != null){
						s = (string)nrkV.GetValue(_UpgradeDictionaryFlag);
					}else{
						nrkV.SetValue(_UpgradeDictionaryFlag,"0");
						s = "0";
					}
				}
				if(s != null){
					if(s == "1"){
						Ret = true;
					}
				}
			}catch(Exception e){
				CTransEvents.Log(EventLogEntryType.Error, e);
			}
			return Ret;
		}


		/// <summary>
		/// Takes a server response whose File element holds an encrypted dictionary. Its Mappings
		/// element goes to the mapping file and the rest to the dictionary file, replacing this
		/// user's data. A log node is added if the user has none.
		/// </summary>
		public static void DownloadDictionary(string pEMailAddress, System.Xml.XmlDocument pUSDDoc)
		{
			string lFile = pUSDDoc.SelectSingleNode("//TalnoliaResponse/File").InnerXml;
			string lProfiles = pUSDDoc.SelectSingleNode("//TalnoliaResponse/Header/Profiles").InnerXml;
			string lsourceLang = pUSDDoc.SelectSingleNode("//TalnoliaResponse/Header").Attributes["SourceLanguage"].Value;
			
			CTransEncryption lcrypt = new CTransEncryption();
			string decfile = lcrypt.DecryptBase64(lFile);

			XmlDocument lD = new XmlDocument();
			lD.LoadXml(decfile);
			// Mappings are kept in their own file, so they are split off before the dictionary
			// text is taken.
			XmlNode node = lD.SelectSingleNode("//Dictionary/Mappings");
			string MappingString = "";

			
			if (node != null)
			{
				MappingString = lD.SelectSingleNode("//Dictionary/Mappings").OuterXml;
				// RemoveChild on the root works only when Dictionary is the document element;
				// otherwise it throws ArgumentException.
				lD.DocumentElement.RemoveChild(node);	
			}

			string dictString = lD.SelectSingleNode("//Dictionary").OuterXml;


			#region Dictionary Changes

			if (File.Exists(_DictfilePath))
			{
				XmlDocument ldoc = CTDMCommon.GetUSD();
				XmlNode userNode = ldoc.SelectSingleNode("//Dictionaries/RegUser[@EmailAddress=" + XPathLiteral(pEMailAddress) + "]");

				if (userNode != null)
				{
					// The existing user node must hold Dictionary and Profiles children; the old
					// Dictionary is removed and the new one prepended so it stays the first child.
					XmlNode oldDictionary = userNode.SelectSingleNode("Dictionary");
					userNode.RemoveChild(oldDictionary);
					userNode.InnerXml = dictString + userNode.InnerXml;
                  
					XmlNode oldProfiles = userNode.SelectSingleNode("Profiles");
					// Profiles are replaced wholesale by the server's; Drafts and DLinks are kept
					// as they were.
					oldProfiles.InnerXml = lProfiles;

					SaveFile(ldoc, 0);
				}
				else
				{
					//Create User Node
					StringBuilder psb = new StringBuilder();
					psb.Append("");
					// Writes only the opening RegUser tag; the matching close is appended after
					// Drafts, Profiles and DLinks.
					CreateUserForDownload(pEMailAddress, lsourceLang, ref psb);

					psb.Append(dictString);
					psb.Append("<Drafts>");
					psb.Append("<DictionaryEntries>");
					psb.Append("</DictionaryEntries>");
					psb.Append("</Drafts>");
					psb.Append("<Profiles>");
					psb.Append(lProfiles);
					psb.Append("</Profiles>");
					psb.Append("<DLinks>");
					psb.Append("</DLinks>");
					psb.Append("</RegUser>");

					// Appending through InnerXml reparses the whole root content, so the combined
					// markup must be well-formed or an XmlException is thrown.
					ldoc.DocumentElement.InnerXml = (ldoc.DocumentElement.InnerXml) + psb.ToString();

					SaveFile(ldoc, 0);
				}
			}
			else
			{
				// A new dictionary file holds only this user and, unlike GetUSDFrameworkXML
				// output, has no XML declaration; LoadXml accepts both forms.
				FileStream fs = File.Create(_DictfilePath);  
				BinaryWriter w = new BinaryWriter(fs); 
				StringBuilder psb = new StringBuilder();

				psb.Append("<Dictionaries>");
				CreateUserForDownload(pEMailAddress, lsourceLang, ref psb);
				psb.Append(dictString);
				psb.Append("<Drafts>");
				psb.Append("<DictionaryEntries>");
				psb.Append("</DictionaryEntries>");
				psb.Append("</Drafts>");
				psb.Append("<Profiles>");
				psb.Append(lProfiles);
				psb.Append("</Profiles>");
				psb.Append("<DLinks>");
				psb.Append("</DLinks>");
				psb.Append("</RegUser>");
				psb.Append("</Dictionaries>");

				string strData= lcrypt.EncryptBase64(psb.ToString());
				System.Text.Encoding enc = System.Text.Encoding.UTF8; 
				byte[]  arrEnc = enc.GetBytes(strData);
				
				w.Write(arrEnc);          
				w.Close();
				fs.Close();
			}
			#endregion
		    
			#region Mapping Changes
			if (File.Exists(_DictMapfilePath))
			{
				XmlDocument lDoc2 = CTDMCommon.GetDictMap();
				XmlNode userNode = lDoc2.SelectSingleNode("//DictMappings/RegUser[@EmailAddress=" + XPathLiteral(pEMailAddress) + "]");

				if (userNode != null)
				{                    
					// Replaces the user's whole mapping content; if the response had no Mappings,
					// MappingString is empty and the user's mappings are cleared.
					userNode.InnerXml = MappingString;

					SaveFile(lDoc2, 1);
				}
				else
				{
					//Create User Node
					StringBuilder psb = new StringBuilder();
					psb.Append("");
		
					psb.Append("<RegUser EmailAddress=\"");
					psb.Append(XmlAttributeText(pEMailAddress));
					psb.Append("\" >");

					psb.Append(MappingString);
					psb.Append("</RegUser>");

					lDoc2.DocumentElement.InnerXml = (lDoc2.DocumentElement.InnerXml) + psb.ToString();

					SaveFile(lDoc2, 1);
				}
			}
			else
			{
				FileStream fs = File.Create(_DictMapfilePath);  
				BinaryWriter w = new BinaryWriter(fs); 
				StringBuilder psb = new StringBuilder();

				psb.Append("<DictMappings>");
				psb.Append("<RegUser EmailAddress=\"");
				psb.Append(XmlAttributeText(pEMailAddress));
				psb.Append("\" >");
				psb.Append(MappingString);
				psb.Append("</RegUser>");
				psb.Append("</DictMappings>");

				string strData= lcrypt.EncryptBase64(psb.ToString());
				System.Text.Encoding enc = System.Text.Encoding.UTF8; 
				byte[] arrEnc = enc.GetBytes(strData);
				w.Write(arrEnc);          
				w.Close();
				fs.Close();
			}
			#endregion

			#region Log Config
			
			// An existing log file is changed only when this user has no RegUser node, so existing
			// log entries are kept.
			if (!File.Exists(_LogfilePath))
			{
				FileStream fsLog = File.Create(_LogfilePath);  
				BinaryWriter LogBinWriter = new BinaryWriter(fsLog);
				LogBinWriter.Write(GetLogFramework(pEMailAddress, lsourceLang));
				LogBinWriter.Close();
				fsLog.Close();
			}
			else 
			{

				StreamReader lLog = File.OpenText(_LogfilePath);
				string lLogFile = lLog.ReadToEnd();
				lLog.Close();

				CTransEncryption lLogcrypt = new CTransEncryption();
				string LogDecFile = lLogcrypt.DecryptBase64(lLogFile);

				XmlDocument LLogDoc = new XmlDocument();
				LLogDoc.LoadXml(LogDecFile);

				System.Xml.XmlNode LRegUserNode = LLogDoc.SelectSingleNode("//Logs/RegUser[@EmailAddress=" + XPathLiteral(pEMailAddress) + "]");
				if (LRegUserNode == null)
				{
					StringBuilder psb = new StringBuilder();
					AddLogUser(pEMailAddress, lsourceLang, ref psb);

					LLogDoc.DocumentElement.InnerXml = (LLogDoc.DocumentElement.InnerXml) + psb.ToString();

					string strDocXML = LLogDoc.OuterXml;
					string strDataLog= lcrypt.EncryptBase64(strDocXML);
					System.Text.Encoding enc = System.Text.Encoding.UTF8; 
					byte[] arrEnc = enc.GetBytes(strDataLog);
					
					FileStream fsOutLog = new FileStream(_LogfilePath, FileMode.Truncate, FileAccess.Write);
					BinaryWriter LogWriter = new BinaryWriter(fsOutLog); 
					LogWriter.Write(arrEnc);          
					LogWriter.Close();
					fsOutLog.Close();
				}

			}
			#endregion
			
		}

		/// <summary>
		/// Same attributes as AddUser, but only the opening tag, because DownloadDictionary
		/// supplies its own Dictionary and Profiles and closes the element itself.
		/// </summary>
		private static void CreateUserForDownload(string pEMailAddress, string pSourceLCID, ref StringBuilder psb)
		{
            string GridColumns = "";	
			psb.Append("<RegUser EmailAddress=\"");
			psb.Append(XmlAttributeText(pEMailAddress));
			psb.Append("\" ");
            psb.Append("PageSize=\"25\" ");
            psb.Append("SourceLCID=\"");
			psb.Append(XmlAttributeText(pSourceLCID) + "\" ");
			psb.Append("GridColumns=\"" + GridColumns + "\" ");
			psb.Append("Password=\"password\" ");
			psb.Append("UnSpecifiedEntry=\"-65536\" ");
			psb.Append(">");
		
		}

		/// <summary>
		/// Produces a complete log user element with InProcess and QID set to 0 and an empty CLogs
		/// list.
		/// </summary>
		private static void AddLogUser(string pEMailAddress, string pSourceLCID, ref StringBuilder psb)
		{
			psb.Append("<RegUser EmailAddress=\"");
			psb.Append(XmlAttributeText(pEMailAddress));
            psb.Append("\" InProcess=\"0\" QID=\"0\" >");
			psb.Append("<CLogs>");
			psb.Append("</CLogs>");
			psb.Append("</RegUser>");
		}

		/// <summary>
		/// Returns the encrypted, UTF-8 encoded bytes of a whole new log file holding just this
		/// user.
		/// </summary>
		private static Byte[] GetLogFramework(string pEMailAddress, string pSourceLCID)
		{
			StringBuilder psb = new StringBuilder();
			psb.Append("<?xml version=\"1.0\" encoding=\"utf-8\" ?>");
			psb.Append("<Logs>");
			AddLogUser(pEMailAddress, pSourceLCID, ref psb);
			psb.Append("</Logs>");

			CTransEncryption crypt = new CTransEncryption();
			string strData= crypt.EncryptBase64(psb.ToString());
			System.Text.Encoding enc = System.Text.Encoding.UTF8; 
			Byte[] arrEnc = enc.GetBytes(strData);
            
			return arrEnc;
		}

        
		/// <summary>
		/// Adds the user to the dictionary, mapping and log files, creating each file from a
		/// framework when it is missing.
		/// </summary>
		public static void CreateUSD (string pEMailAddress, string pSourceLCID)
		{
			//Reset the locale to English if it's set to Chinese
			pSourceLCID = CTDMCommon.CheckForChineseLanguage(pSourceLCID);
            
			if (!File.Exists(_DictfilePath))
			{
				FileStream fs = File.Create(_DictfilePath);  
				BinaryWriter w = new BinaryWriter(fs); 
				w.Write(GetUSDFrameworkXML(pEMailAddress, pSourceLCID));

				w.Close();
				fs.Close();
			}
			else 
			{

				StreamReader Dict = File.OpenText(_DictfilePath);
				string DictFile = Dict.ReadToEnd();
				Dict.Close();

				CTransEncryption crypt = new CTransEncryption();
				string decfile = crypt.DecryptBase64(DictFile);

				XmlDocument ldoc = new XmlDocument();
				ldoc.LoadXml(decfile);

				//Check if user exists, then do not add a node
				int iCntDict = ldoc.SelectNodes("/Dictionaries/RegUser").Count;
				if (iCntDict > 0)
				{
					XmlNodeList xNodes = ldoc.SelectNodes("/Dictionaries/RegUser");
					foreach(XmlNode n in xNodes)
					{
						// The comparison ignores case, and return leaves the whole method, so when
						// the user already has a dictionary entry the mapping and log files are
						// not touched either.
						if ((n.Attributes["EmailAddress"].Value).ToUpper() == pEMailAddress.ToUpper()) return;	
					}
				}

				//Add NODE
				StringBuilder psb = new StringBuilder();
				AddUser(pEMailAddress, pSourceLCID, ref psb);

				ldoc.DocumentElement.InnerXml = (ldoc.DocumentElement.InnerXml) + psb.ToString();

				string strDoc = ldoc.OuterXml;

				string strData= crypt.EncryptBase64(strDoc);
				System.Text.Encoding enc = System.Text.Encoding.UTF8; 
				byte[]  arrEnc = enc.GetBytes(strData);
				
				FileStream fsOut = new FileStream(_DictfilePath, FileMode.Truncate, FileAccess.Write);
				BinaryWriter writer = new BinaryWriter(fsOut); 
				writer.Write(arrEnc);          
				writer.Close();
				fsOut.Close();       
			}


			// Reached only when the dictionary file was new or did not yet contain this user.
			if (!File.Exists(_DictMapfilePath))
			{
				FileStream fs = File.Create(_DictMapfilePath);  
				BinaryWriter w = new BinaryWriter(fs); 
				w.Write(GetMappingsFramework(pEMailAddress, pSourceLCID));

				w.Close();
				fs.Close();

			}
			else 
			{

				StreamReader lMapReader = File.OpenText(_DictMapfilePath);
				string MapFile = lMapReader.ReadToEnd();
				lMapReader.Close();

				CTransEncryption mCrypt = new CTransEncryption();
				string mapdecfile = mCrypt.DecryptBase64(MapFile);

				XmlDocument lMapDoc = new XmlDocument();
				lMapDoc.LoadXml(mapdecfile);

				StringBuilder psb = new StringBuilder();
				AddMappingUser(pEMailAddress, pSourceLCID, ref psb);

				lMapDoc.DocumentElement.InnerXml = (lMapDoc.DocumentElement.InnerXml) + psb.ToString();

				string strDocMap = lMapDoc.OuterXml;

				string strDataMap= mCrypt.EncryptBase64(strDocMap);
				System.Text.Encoding enc = System.Text.Encoding.UTF8; 
				byte[]  arrEnc = enc.GetBytes(strDataMap);
				
				FileStream fsMapOut = new FileStream(_DictMapfilePath, FileMode.Truncate, FileAccess.Write);
				BinaryWriter MapWriter = new BinaryWriter(fsMapOut); 
				MapWriter.Write(arrEnc);          
				MapWriter.Close();
				fsMapOut.Close();
			}

			#region Log Config
			
			if (!File.Exists(_LogfilePath))
			{
				FileStream fsLog = File.Create(_LogfilePath);  
				BinaryWriter LogBinWriter = new BinaryWriter(fsLog);
				LogBinWriter.Write(GetLogFramework(pEMailAddress, pSourceLCID));
				LogBinWriter.Close();
				fsLog.Close();
			}
			else 
			{

				StreamReader lLog = File.OpenText(_LogfilePath);
				string lLogFile = lLog.ReadToEnd();
				lLog.Close();

				CTransEncryption lLogcrypt = new CTransEncryption();
				string LogDecFile = lLogcrypt.DecryptBase64(lLogFile);

				XmlDocument LLogDoc = new XmlDocument();
				LLogDoc.LoadXml(LogDecFile);

				StringBuilder psb = new StringBuilder();
				AddLogUser(pEMailAddress, pSourceLCID, ref psb);

				LLogDoc.DocumentElement.InnerXml = (LLogDoc.DocumentElement.InnerXml) + psb.ToString();

				string strDocXML = LLogDoc.OuterXml;
				string strDataLog= lLogcrypt.EncryptBase64(strDocXML);
				System.Text.Encoding enc = System.Text.Encoding.UTF8; 
				byte[] arrEnc = enc.GetBytes(strDataLog);
				
				FileStream fsOutLog = new FileStream(_LogfilePath, FileMode.Truncate, FileAccess.Write);
				BinaryWriter LogWriter = new BinaryWriter(fsOutLog); 
				LogWriter.Write(arrEnc);          
				LogWriter.Close();
				fsOutLog.Close();
			}

			#endregion

		}
		/// <summary>
		/// Creates a user's Mappings list with one empty Mapping per source language from
		/// CTransLanguagePair.
		/// </summary>
		private static void AddMappingUser(string pEMailAddress, string pSourceLCID, ref StringBuilder psb)
		{
			psb.Append("<RegUser EmailAddress=\"");
			psb.Append(XmlAttributeText(pEMailAddress));
			psb.Append("\" >");
			psb.Append("<Mappings>");

			CTransLanguagePair lTransLP = new CTransLanguagePair("0x0809");
			string[] lSourceLang = lTransLP.GetSourceLanguageArray();
			for (int i = 0; i < lSourceLang.Length; i++)
			{
				//Do not create an entry for Chinese since it is re-mapped to Simplified Chinese
				if (lTransLP.GetCultureInfoId(lSourceLang[i].ToString()) != "0x7C04")
				{
					psb.Append("<Mapping ");                    
					psb.Append("SourceLCID=\"" + lTransLP.GetCultureInfoId(lSourceLang[i].ToString()) + "\" >");
					psb.Append("</Mapping>");
				}
			}
			
			psb.Append("</Mappings>");
			psb.Append("</RegUser>");
		}


		/// <summary>
		/// pFile selects the target: 0 is the dictionary, 1 the mappings, 2 the log. Any other
		/// value leaves the path empty and the FileStream constructor throws ArgumentException. The
		/// file must already exist because it is opened with Truncate.
		/// </summary>
		public static void SaveFile(XmlDocument pDoc, int pFile)
		{
			CTransEncryption crypt = new CTransEncryption();
			string strData= crypt.EncryptBase64(pDoc.OuterXml);
			System.Text.Encoding enc = System.Text.Encoding.UTF8; 
			byte[]  arrEnc = enc.GetBytes(strData);

			string lfile = "";
			switch (pFile)
			{
				case 0: lfile = _DictfilePath; break;
				case 1: lfile = _DictMapfilePath; break;
				case 2: lfile = _LogfilePath; break;
			}

			FileStream fsOut = new FileStream(lfile, FileMode.Truncate, FileAccess.Write);
			BinaryWriter writer = new BinaryWriter(fsOut); 
			writer.Write(arrEnc);          
			writer.Close();
			fsOut.Close();

			
		}

		
		/// <summary>
		/// Returns the encrypted, UTF-8 encoded bytes of a whole new mapping file holding just this
		/// user.
		/// </summary>
		private static Byte[] GetMappingsFramework(string pEMailAddress, string pSourceLCID)
		{
			StringBuilder psb = new StringBuilder();
			psb.Append("<?xml version=\"1.0\" encoding=\"utf-8\" ?>");
			psb.Append("<DictMappings>");
			AddMappingUser(pEMailAddress, pSourceLCID, ref psb);
			psb.Append("</DictMappings>");

			CTransEncryption crypt = new CTransEncryption();
			string strData= crypt.EncryptBase64(psb.ToString());
			System.Text.Encoding enc = System.Text.Encoding.UTF8; 
			Byte[] arrEnc = enc.GetBytes(strData);
		
			
			return arrEnc;
		}

		/// <summary>
		/// Function will return the decrypted version of 
		/// dictionary/mapping files
		/// </summary>
		public static string GetDecryptedXML(string pFilePath)
		{
			string strData = "";
			string decData = "";
			// A missing file yields an empty string, not an exception, so callers that load the
			// result as XML fail there.
			if (File.Exists(pFilePath))
			{
				StreamReader Reader = File.OpenText(pFilePath);
				strData = Reader.ReadToEnd();

				CTransEncryption crypt = new CTransEncryption();
				decData = crypt.DecryptBase64(strData);

				Reader.Close();
			}

			return decData;

		}

		/// <summary>
		/// Function will return a stream
		/// after decrypting the passed file
		/// </summary>
		public static System.IO.Stream GetFileStream(string pFilePath)
		{
			string strData = "";
			string decData = "";
			System.IO.Stream _retStream;
			// A MemoryStream is always returned, empty when the file is missing, so callers get no
			// null.
			_retStream = new System.IO.MemoryStream();
			if (File.Exists(pFilePath))
			{
				StreamReader Reader = File.OpenText(pFilePath);
				strData = Reader.ReadToEnd();

				Reader.Close();

				CTransEncryption crypt = new CTransEncryption();
				decData = crypt.DecryptBase64(strData);
				System.Text.Encoding enc = System.Text.Encoding.UTF8; 
				// The decrypted text is re-encoded as UTF-8 and the position reset to 0, so
				// readers start at the first XML byte.
				byte[] arrDec = enc.GetBytes(decData);
				_retStream.Write(arrDec,0,arrDec.Length);
				_retStream.Position = 0;

			}

			return _retStream;

		}
		/// <summary>
		/// Returns the encrypted bytes of a whole new dictionary file holding just this user.
		/// </summary>
		private static byte[] GetUSDFrameworkXML(string pEMailAddress, string pSourceLCID)
		{
			StringBuilder psb = new StringBuilder();
			psb.Append("<?xml version=\"1.0\" encoding=\"utf-8\" ?>");
			psb.Append("<Dictionaries>");
			AddUser(pEMailAddress, pSourceLCID, ref psb);
			psb.Append("</Dictionaries>");

			CTransEncryption crypt = new CTransEncryption();
			string strData= crypt.EncryptBase64(psb.ToString());
			System.Text.Encoding enc = System.Text.Encoding.UTF8; 
			byte[] arrEnc = enc.GetBytes(strData);
		
			
			return arrEnc;
		}

		/// <summary>
		/// Appends a complete RegUser: attributes, a Dictionary with a new Header and one empty
		/// Entries node per source language, empty Drafts, a single Standard profile and empty
		/// DLinks.
		/// </summary>
		private static void AddUser(string pEMailAddress, string pSourceLCID, ref StringBuilder psb)
		{

			string GridColumns = "";	
			psb.Append("<RegUser EmailAddress=\"");
			psb.Append(XmlAttributeText(pEMailAddress));
			psb.Append("\" ");
            psb.Append("PageSize=\"25\" ");
            psb.Append("SourceLCID=\"");
			psb.Append(XmlAttributeText(pSourceLCID) + "\" ");
			psb.Append("GridColumns=\"" + GridColumns + "\" ");
			psb.Append("Password=\"password\" ");
			psb.Append("UnSpecifiedEntry=\"-65536\" ");
			psb.Append(">");

			psb.Append("<Dictionary xmlns:xsi=\"http://www.w3.org/2001/XMLSchema-instance\" ");
			psb.Append("xsi:noNamespaceSchemaLocation=\"Talnolia.xsd\" ");
			psb.Append("LastUsedId=\"1\">");


			psb.Append("<Header Name=\"Basic Dictionary\" DictType=\"USD\" GUID=\"");
			// Each call creates a fresh brace-wrapped GUID, so two users never share a dictionary
			// GUID.
			psb.Append("{" + Guid.NewGuid().ToString() + "}"+ "\" ");
			psb.Append("Version=\"1\" XMLFormatVersion=\"1.0\" ");
			psb.Append("CreationDate=\"");
			// DateTime.Now is turned into text with the current culture's format, so the stored
			// dates vary with machine settings.
			psb.Append(DateTime.Now + "\" ");
			psb.Append("ModifiedDate=\"");
			psb.Append(DateTime.Now + "\" />");
			
			CTransLanguagePair lTransLP = new CTransLanguagePair("0x0809");
			string[] lSourceLang = lTransLP.GetSourceLanguageArray();
			for (int i = 0; i < lSourceLang.Length; i++)
			{
				//Do not create an entry for Chinese since it is re-mapped to Simplified Chinese
				if (lTransLP.GetCultureInfoId(lSourceLang[i].ToString()) != "0x7C04")
				{
					psb.Append("<Entries Lang=\"" + lSourceLang[i].ToString() + "\" ");                    
					psb.Append("LCID=\"" + lTransLP.GetCultureInfoId(lSourceLang[i].ToString()) + "\" >");
					psb.Append("</Entries>");
				}
			}
			
			psb.Append("</Dictionary>");

			psb.Append("<Drafts>");
			psb.Append("<DictionaryEntries>");
			psb.Append("</DictionaryEntries>");
			psb.Append("</Drafts>");
			string PDescription = "This is a Standard Profile";
			psb.Append("<Profiles>");
			// P_DictIds lists IDs separated by semicolons; "1;" holds just the value 1.
			psb.Append("<Profile P_Name=\"Standard\" P_Id=\"1\" P_Description=\"" + PDescription + "\" P_DictIds=\"1;\" ");
			psb.Append("P_GUID=\"");
			// The profile gets its own GUID, separate from the dictionary header's.
			psb.Append("{" + Guid.NewGuid().ToString() + "}"+ "\" />");
			psb.Append("</Profiles>");
			psb.Append("<DLinks>");
			psb.Append("</DLinks>");
			psb.Append("</RegUser>");

		}

	}
}
