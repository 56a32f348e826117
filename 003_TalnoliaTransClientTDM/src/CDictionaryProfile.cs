/*
 * Manages a registered user's translation profiles in the user-specific dictionary XML, which it
 * reaches through CTDMCommon. Each profile is a Profile element under the user's Profiles node.
 * Edits and deletes find it by P_Id, dictionary lookup finds it by P_GUID, and names are checked
 * for duplicates without regard to case. Every write reloads the whole document from disk, changes
 * one node, stamps the header's ModifiedDate and saves the document again, so nothing is cached
 * between calls. Caught exceptions are logged through CTransEvents and rethrown, except in
 * GetProfileDictionaries.
 */
using System;
using System.Data;
using System.Xml;
using System.Xml.XPath;
using System.Xml.Xsl;
using System.Text;
using Talnolia.TransClient.Common;
using Talnolia.Common;

namespace Talnolia.TransClient.TDM
{
    /// <summary>
    /// This class contains the methods and properties required for Profiles
    /// </summary>
    public class CDictionaryProfile
    {
        /// <summary>
        /// Holds the DataSet built by the latest GetProfiles call. It is replaced, not merged, on
        /// each call, and stays null until the first call.
        /// </summary>
        DataSet dsProfile;
        /// <summary>
        /// Resolved once, when the class is first used, from the folder CTransRegistry reports.
        /// </summary>
        private static string _Directory = CTransRegistry.GetFolderPath();
        private static string _filePathUSDTMP = _Directory + @"\Talnolia\USDTMP.xml";
        /// <summary>	
        /// Method Structure to add Profiles.
        /// </summary>
        public struct Profile
        {
            /// <summary>
            /// Name is the value checked for duplicates. DictIds uses the ';'-terminated list that
            /// GetProfileDictionaries parses, and a null DictIds makes AddProfile store '1;'.
            /// </summary>
            public string Name;
            public string Id;
            public string Description;
            public string DictIds;
        }
        /// <summary>
        /// Hold the template document and its Profile node from the latest AddProfile call, and are
        /// overwritten on each call.
        /// </summary>
        private XmlDocument _USDTMP;
        private XmlNode _ProfileNode;

        public CDictionaryProfile()
        {
        }

        /// <summary>	
        /// Method to GetProfiles.
        /// </summary>
        public DataSet GetProfiles(string pEmailAddress)
        {
            // The address is placed inside a single-quoted XPath predicate, so only a RegUser
            // whose EmailAddress equals it exactly is matched.
            string nsRoot = "/Dictionaries/RegUser[@EmailAddress='" + pEmailAddress + "']/Profiles";
            try
            {
                // Reads through the reader from CTDMCommon.GetUSDReader rather than GetUSD. The
                // reader is closed as soon as the whole document is loaded.
                XmlTextReader XMLReader = CTDMCommon.GetUSDReader();
                XmlDataDocument xmldoc = new XmlDataDocument();
                xmldoc.Load(XMLReader);

                XMLReader.Close();
                // Only the user's Profiles subtree is given to ReadXml, so the inferred tables and
                // columns come from the Profile elements and their attributes alone.
                XmlNode headnode = xmldoc.SelectSingleNode(nsRoot);
                XmlNodeReader headReader = new XmlNodeReader(headnode);

                XmlDataDocument xmlDatadoc = new XmlDataDocument();
                dsProfile = xmlDatadoc.DataSet;
                dsProfile.ReadXml(headReader);

            }
            catch (Exception ex)
            {
                CTransEvents.Log(this, System.Diagnostics.EventLogEntryType.Error, ex);
                throw ex;
            }
            return dsProfile;
        }

        /// <summary>
        /// To be Used when the Dictionary Ids are needed.
        /// </summary>
        /// <param name="pEmailAddress">User's Email Id</param>
        /// <param name="pProfileGUID">Profile GUID</param>
        /// <returns>String containing DictionaryIDs</returns>
        public string GetProfileDictionaries(string pEmailAddress, string pProfileGUID)
        {
            // Builds the result as 'GUID|||codes' from the profile whose P_GUID matches. It
            // returns an empty string when the user has no such profile.
            string strDictIds = "";
            string strSeperator = ";";
            char[] arraySep = strSeperator.ToCharArray();
            StringBuilder strDictionariesList = new StringBuilder();
            strDictionariesList.Length = 0;

            try
            {
                XmlDocument xmldoc = CTDMCommon.GetUSD();

                // GUID attribute of the user's first Dictionary Header. It prefixes the result
                // whatever the profile holds.
                XmlNode GUIDNode = xmldoc.SelectSingleNode("//Dictionaries/RegUser[@EmailAddress='" + pEmailAddress + "']/Dictionary/Header/@GUID");


                if (xmldoc.SelectNodes("//Dictionaries/RegUser[@EmailAddress='" + pEmailAddress + "']/Profiles/Profile[@P_GUID='" + pProfileGUID + "']").Count > 0)
                {
                    XmlNode nodeLocalProfile = xmldoc.SelectSingleNode("//Dictionaries/RegUser[@EmailAddress='" + pEmailAddress + "']/Profiles/Profile[@P_GUID='" + pProfileGUID + "']");

                    if (nodeLocalProfile != null)
                    {
                        strDictIds = nodeLocalProfile.Attributes["P_DictIds"].Value;
                        //Since the DictIDsString contains "Dictionary_ID|LCID|SRF"; and the last delimiter ";", spliting
                        //the string gives one extra empty string element. So for loop is used to ignore that.

                        string[] dicts = strDictIds.Split(arraySep);
                        // Example: P_DictIds '1|A|;5|X|;7|Y|;' splits into '1|A|', '5|X|', '7|Y|'
                        // and a trailing empty element, which the loop bound skips. The id-1 entry
                        // is dropped below, and the other two append ',X' and ',Y'.
                        for (int i = 0; i < dicts.Length - 1; i++)
                        {
                            string strDictIdLangId = dicts.GetValue(i).ToString();
                            string[] arrDict = strDictIdLangId.Split('|');
                            string strDictId = arrDict[0].ToString();
                            //To exclude 'CTX1' Dictionary
                            if (strDictId != "1")
                            {
                                // Takes everything after the first '|', drops its last character
                                // and turns any remaining '|' into ','. For example, '5|X|' gives
                                // 'X|', then 'X'.
                                string strLangs = strDictIdLangId.Substring(strDictIdLangId.IndexOf("|", 0) + 1);
                                strLangs = strLangs.Substring(0, strLangs.Length - 1);
                                strLangs = strLangs.Replace("|", ",");
                                strDictionariesList.Append("," + strLangs);
                            }
                        }
                        if (strDictionariesList.Length > 0)
                        {
                            // Removes the leading comma and prefixes the GUID, so ',X,Y' becomes
                            // '{guid}|||X,Y'. With no entries kept, the result is just
                            // '{guid}|||'.
                            strDictionariesList.Remove(0, 1);
                            strDictionariesList.Insert(0, GUIDNode.Value + "|||");
                        }
                        else
                            strDictionariesList.Append(GUIDNode.Value + "|||");
                    }
                }
            }
            catch (Exception ex)
            {
                // The error is only logged, so the caller gets whatever the builder holds at that
                // point, possibly an empty string.
                CTransEvents.Log(this, System.Diagnostics.EventLogEntryType.Error, ex);
            }
            return strDictionariesList.ToString();
        }
        

        /// <summary>	
        /// Method to AddProfile.
        /// </summary>
        public void AddProfile(string pEmailAddress, Profile pProfile)
        {
            try
            {
                // The duplicate check ignores case and runs against its own fresh load of the
                // saved file.
                if (!IsProfileExist(pEmailAddress, pProfile.Name))
                {
                    _USDTMP = new XmlDocument();
                    string strUSDTMP = CTDMCommon.GetUSDTemplate();
                    _USDTMP.LoadXml(strUSDTMP);
                    _ProfileNode = _USDTMP.SelectSingleNode("Dictionaries/RegUser/Profiles/Profile");
                    if (_ProfileNode != null)
                    {
                        // The new P_Id is the user's LastUsedId plus one, so '7' gives P_Id '8'.
                        // GetLastUsedId also stores 7 in CTDMCommon's static _LatestId, which
                        // AddNodeToUSD later writes back as '8'. This call must therefore run
                        // before AddNodeToUSD.
                        _ProfileNode.Attributes["P_Id"].Value = Convert.ToString(CTDMCommon.GetLastUsedId(pEmailAddress) + 1);
                        // Null fields leave the template's empty attribute values in place.
                        if (pProfile.Name != null)
                            _ProfileNode.Attributes["P_Name"].Value = pProfile.Name;
                        if (pProfile.Description != null)
                            _ProfileNode.Attributes["P_Description"].Value = pProfile.Description;
                        if (pProfile.DictIds != null)
                            _ProfileNode.Attributes["P_DictIds"].Value = pProfile.DictIds;
                        else
                            _ProfileNode.Attributes["P_DictIds"].Value = "1;";//add ContextDictionary
                        // P_GUID is a new GUID wrapped in braces, the form GetProfileDictionaries
                        // matches against.
                        _ProfileNode.Attributes["P_GUID"].Value = "{" + System.Guid.NewGuid().ToString() + "}";
                        // AddNodeToUSD appends the profile under the user's Profiles node,
                        // advances LastUsedId, stamps ModifiedDate and saves, all in one write.
                        CTDMCommon.AddNodeToUSD(pEmailAddress, "/Dictionaries/RegUser[@EmailAddress='" + pEmailAddress + "']/Profiles", _ProfileNode.OuterXml);
                    }
                }
                else
                {
                    // Raised when this user already has a profile with the same name, ignoring
                    // case.
                    throw new CTransClientTDMEx(4001, pEmailAddress);
                }

            }
            catch (SystemException ex)
            {
                // Only SystemException-derived errors are logged and rethrown here. Other
                // exceptions pass through unlogged.
                CTransEvents.Log(this, System.Diagnostics.EventLogEntryType.Error, ex);
                throw ex;
            }
        }

        /// <summary>	
        /// Method to SaveProfile.
        /// </summary>
        public void SaveProfile(string pEmailAddress, string pProfileId, string pDictionaryIds)
        {
            XmlNode nodeProfile = null;
            try
            {
                XmlDocument xmldoc = CTDMCommon.GetUSD();

                // Looks the profile up by P_Id. If none matches, nothing is written.
                nodeProfile = xmldoc.SelectSingleNode("//Dictionaries/RegUser[@EmailAddress='" + pEmailAddress + "']/Profiles/Profile[@P_Id='" + pProfileId + "']");

                if (nodeProfile != null)
                {
                    // The list is stored exactly as given, and GetProfileDictionaries later parses
                    // it as the ';'-terminated list.
                    nodeProfile.Attributes["P_DictIds"].Value = pDictionaryIds;
                    CTDMCommon.UpdateModifiedDate(pEmailAddress, ref xmldoc);

                    // The modified date is stamped before saving so the saved header records this
                    // change.
                    CTDMFileHandler.SaveFile(xmldoc, 0);
                }
            }
            catch (Exception ex)
            {
                CTransEvents.Log(this, System.Diagnostics.EventLogEntryType.Error, ex);
                throw ex;
            }
        }
        /// <summary>	
        /// Overloading of Method SaveProfile.
        /// </summary>
        public void SaveProfile(string pEmailAddress, string pProfileId, string pProfileName, string pDescription)
        {
            try
            {
                string oldProfName = "";
                XmlDocument xmldoc = CTDMCommon.GetUSD();
                XmlNode nodeProfile = xmldoc.SelectSingleNode("//Dictionaries/RegUser[@EmailAddress='" + pEmailAddress + "']/Profiles/Profile[@P_Id='" + pProfileId + "']");

                if (nodeProfile != null)
                {
                    oldProfName = nodeProfile.Attributes["P_Name"].Value;
                    // Example: keeping the name 'Legal' skips the check. Any other new name is
                    // compared, ignoring case, against every profile of the user including this
                    // one, and a match throws.
                    if (oldProfName != pProfileName) // Profile Name modified
                    {
                        if (IsProfileExist(pEmailAddress, pProfileName)) // New profile name already exists
                        {
                            throw new CTransClientTDMEx(4001, pEmailAddress);
                        }
                    }
                    // Both attributes are overwritten together. P_DictIds and P_GUID are left
                    // unchanged.
                    nodeProfile.Attributes["P_Name"].Value = pProfileName;
                    nodeProfile.Attributes["P_Description"].Value = pDescription;
                    CTDMCommon.UpdateModifiedDate(pEmailAddress, ref xmldoc);
                    CTDMFileHandler.SaveFile(xmldoc, 0);
                }

            }
            catch (Exception ex)
            {
                CTransEvents.Log(this, System.Diagnostics.EventLogEntryType.Error, ex);
                throw ex;
            }
        }

        /// <summary>	
        /// Method to DeleteProfile.
        /// </summary>
        public void DeleteProfile(string pEmailAddress, string pProfileId)
        {
            try
            {
                XmlDocument xmldoc = CTDMCommon.GetUSD();

                XmlNode nodeProfile = xmldoc.SelectSingleNode("//Dictionaries/RegUser[@EmailAddress='" + pEmailAddress + "']/Profiles/Profile[@P_Id='" + pProfileId + "']");
                if (nodeProfile != null)
                {
                    // The node is removed through its parent. LastUsedId is left as it is, so the
                    // next AddProfile still counts up from it.
                    XmlNode parnode = nodeProfile.ParentNode;
                    parnode.RemoveChild(nodeProfile);
                    CTDMCommon.UpdateModifiedDate(pEmailAddress, ref xmldoc);
                    CTDMFileHandler.SaveFile(xmldoc, 0);
                }
            }
            catch (Exception ex)
            {
                CTransEvents.Log(this, System.Diagnostics.EventLogEntryType.Error, ex);
                throw ex;
            }
        }

        /// <summary>	
        /// Method to IsProfileExist.
        /// </summary>
        public bool IsProfileExist(string pEmailAddress, string pNewProfileName)
        {
            bool blnIsProfileExist = false;
            try
            {
                XmlDocument xmldoc = CTDMCommon.GetUSD();
                // A user with no Profile elements, or an address that matches no RegUser, yields
                // false.
                if (xmldoc.SelectNodes("//Dictionaries/RegUser[@EmailAddress='" + pEmailAddress + "']/Profiles/Profile").Count > 0)
                {
                    XmlNodeList nodelistProfile = xmldoc.SelectNodes("//Dictionaries/RegUser[@EmailAddress='" + pEmailAddress + "']/Profiles/Profile");
                    foreach (XmlNode Node in nodelistProfile)
                    {
                        // Both sides are upper-cased, so 'legal' and 'Legal' count as the same
                        // name, and the loop stops at the first match.
                        if (Node.Attributes["P_Name"].Value.ToUpper() == pNewProfileName.ToUpper())
                        {
                            blnIsProfileExist = true;
                            break;
                        }
                    }
                }
                else
                {
                    blnIsProfileExist = false;
                }
            }
            catch (Exception ex)
            {
                CTransEvents.Log(this, System.Diagnostics.EventLogEntryType.Error, ex);
                throw ex;
            }
            return blnIsProfileExist;
        }
    }
}
