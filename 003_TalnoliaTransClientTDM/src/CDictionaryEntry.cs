/*
 * Keeps a per-user bilingual dictionary in two XML documents. The USD document holds Entry
 * elements with a base form, POS, gender and meanings. The mappings document holds, per user and
 * source LCID, Map elements that name a source 'entry.meaning' ID and list TargetMap children
 * pointing at target entries. Public methods fetch both documents through CTDMCommon, edit nodes
 * with XPath built through CTDMFileHandler.XPathLiteral, and save through
 * CTDMFileHandler.SaveFile, using code 0 for the USD and 1 for mappings. Instance fields carry IDs
 * and markup from one helper call to the next, so the shown call order matters and values persist
 * between calls. Read paths run the mappings through an XSLT stylesheet, resolve entries with an
 * indexed navigator over the USD, and return XML text or a DataSet.
 */
using System;
using System.Xml;
using System.Xml.XPath;
using Mvp.Xml.Common.XPath;

using System.Data;
using System.Diagnostics;
using System.Text;
using System.Text.RegularExpressions;
using System.Xml.Xsl;
using System.IO;
// Project Specific References
using Talnolia.Common;
using Talnolia.TransClient.Common;

namespace Talnolia.TransClient.TDM
{
    /// <summary>
    /// Summary description for CDictionaryEntry.
    /// </summary>
    public class CDictionaryEntry
    {
        /// <summary>
        /// Static, so the folder comes from CTransRegistry.GetFolderPath once per application
        /// domain and is shared by every instance of the class.
        /// </summary>
        private static string _Directory = CTransRegistry.GetFolderPath();
		/// <summary>
		/// Static initializers run in textual order, so _Directory is already set when this path is
		/// concatenated from it.
		/// </summary>
		private static string _filePathUSDTMP = _Directory+"\\Talnolia\\USDTMP.xml";
        /// <summary>
        /// Holds the parsed entry template only while MoveDraftToDictionaryEntry runs; each call of
        /// that method replaces it with a freshly loaded copy.
        /// </summary>
        private XmlDocument _USDTMP;
        /// <summary>
        /// Every method that edits mappings through this field first reassigns it from
        /// CTDMCommon.GetDictMap, so the empty document created here is never the one saved.
        /// </summary>
        private XmlDocument _DictMapDoc = new XmlDocument();
        /// <summary>
        /// Receives the detached clone returned by AddEntry; only its OuterXml is handed on to
        /// CTDMCommon.AddNodeToUSD, and the clone itself is never attached to any document.
        /// </summary>
        private XmlNode _SrcTgtEntry = null;
        /// <summary>
        /// Last ID handed out by AddEntry or CreateTranslationTerm, always one past the value
        /// CTDMCommon.GetLastUsedId returned at that moment.
        /// </summary>
        private string _LatestId = null;
        /// <summary>
        /// The 'entry.meaning' ID of the source Map currently being worked on. AddEntry,
        /// SaveSourceTargetEntry and the two Move methods set it; Map markup and the
        /// parent-retarget branch of UpdateSourceAndTargetEntries read it.
        /// </summary>
        private string _SourceMap = null;
        private string _SourceLCID = null;
        /// <summary>
        /// Key that AddMap uses in CreateTranslationTerm mode to find the Map under which a
        /// TargetMap is appended; it must be set before any such AddMap call.
        /// </summary>
        private string _SourceMapForNew = null;
        /// <summary>
        /// Becomes the SortColumnVal attribute of a new Map. AddEntry sets it from the source
        /// entry's base text, and callers pass it through HandleSpecialCharsGet before writing it.
        /// </summary>
        private string _SortColumnVal = null;
        /// <summary>
        /// Becomes the FilterColumnVal attribute of a new Map. AddEntry stores the uppercased POS
        /// here, which is the value the GetDictionary methods compare against the uppercased
        /// filter.
        /// </summary>
        private string _FilterColumnVal = null;
        /// <summary>
        /// Target map ID written into the next TargetMap element; AddEntry sets it to 'n.n' for a
        /// new target, and the remap and update branches take it from the submitted MapID.
        /// </summary>
        private string _TargetMap = null;
        private string _TargetLCID = null;
        /// <summary>
        /// Output buffer of LoadEntries and LoadEntriesV2; both clear it before writing, and
        /// GetDictionaryEntry and GetDictionaryEntriesV2 read its text after those calls.
        /// </summary>
        private StringBuilder _lsbEntry = new StringBuilder();
        /// <summary>
        /// Accumulates Map or TargetMap markup that AddMap or AddMappings later parses as a
        /// document fragment; each building method decides whether to clear it first.
        /// </summary>
        private StringBuilder _MapString = new StringBuilder();
        /// <summary>
        /// Scratch XPath naming the mapping node to remove; every method that uses it rebuilds it
        /// from scratch before the call to DeleteMapping.
        /// </summary>
        private string _TgtAsSrcFilter = "";
        public CDictionaryEntry() { }

        /// <summary>
        /// To delete source term.
        /// </summary>
        /// <param name="pEmailAddress"></param>
        /// <param name="strTermID"></param>
        /// <returns></returns>
        public bool DeleteSourceTerm(string pEmailAddress, string strTermID)
        {
            bool bReturn = true;
            try
            {
                // strTermID is a Map Source value such as '7.7'. The filter finds that Map under
                // any Mapping of the user, whatever its source LCID, and SelectSingleNode takes
                // the first match.
                string sFilter = "/DictMappings/RegUser[@EmailAddress=" + CTDMFileHandler.XPathLiteral(pEmailAddress) + "]/Mappings/Mapping";
                sFilter += "/Map[@Source=" + CTDMFileHandler.XPathLiteral(strTermID) + "]";

                _DictMapDoc = CTDMCommon.GetDictMap();
                XmlNode objSrcDoc = _DictMapDoc.SelectSingleNode(sFilter);
                string strTgtEntry = null;
                XmlNode objParent = null;

                if (objSrcDoc != null)
                {
                    // Each child is read as a TargetMap. The USD entry named by the part of its
                    // Target before the dot is removed, so Target '9.9' deletes entry '9'. A child
                    // without a Target attribute throws a NullReferenceException.
                    foreach (XmlNode tmp in objSrcDoc.ChildNodes)
                    {
                        strTgtEntry = tmp.Attributes["Target"].Value.ToString();
                        DeleteEntry(pEmailAddress, strTgtEntry.Split('.')[0].ToString());
                    }

                    // The source entry is removed after its targets, and then its Map. DeleteEntry
                    // has already saved the USD after each removal; the mappings document is saved
                    // once here. An unknown strTermID changes nothing.
                    DeleteEntry(pEmailAddress, strTermID.Split('.')[0].ToString());
                    objParent = objSrcDoc.ParentNode;
                    objParent.RemoveChild(objSrcDoc);
                    CTDMFileHandler.SaveFile(_DictMapDoc, 1);
                }
            }
            catch (Exception exc)
            {
                bReturn = false;
                throw exc;
            }
            return bReturn;
        }

        /// <summary>
        /// To update Source term along with definitions.
        /// </summary>
        /// <param name="pEmailAddress"></param>
        /// <param name="strTermID"></param>
        /// <param name="strTermBF"></param>
        /// <param name="strTermGender"></param>
        /// <returns></returns>
        public bool UpdateSourceTerm(string pEmailAddress, string strTermID, string strTermBF, string strTermGender)
        {
            bool bReturn = true;
            try
            {
                // Here strTermID is a bare entry ID. The Map lookup below turns it into 'ID.ID',
                // so '42' is searched as Source '42.42'.
                string strFilter1 = "//Dictionaries/RegUser[@EmailAddress=" + CTDMFileHandler.XPathLiteral(pEmailAddress) + "]";
                strFilter1 += "/Dictionary/Entries/Entry[@ID=" + CTDMFileHandler.XPathLiteral(strTermID) + "]";

                XmlDocument objUSDDoc = CTDMCommon.GetUSD();
                XmlNode objSrcDoc1 = objUSDDoc.SelectSingleNode(strFilter1);

                if (objSrcDoc1 != null)
                {
                    // The entry must have a Base child carrying a Gender attribute. Otherwise a
                    // NullReferenceException is thrown before anything is saved.
                    XmlNode objBaseNode = objSrcDoc1.SelectSingleNode("Base");
                    objBaseNode.InnerText = strTermBF;
                    objBaseNode.Attributes["Gender"].Value = strTermGender;
                    // The USD is saved before the Map is looked up, so the new base form is kept
                    // even when no matching Map exists.
                    CTDMFileHandler.SaveFile(objUSDDoc, 0);

                    string strFilter = "//DictMappings/RegUser[@EmailAddress=" + CTDMFileHandler.XPathLiteral(pEmailAddress) + "]";
                    strFilter += "/Mappings/Mapping/Map[@Source=" + CTDMFileHandler.XPathLiteral(strTermID + "." + strTermID) + "]";

                    _DictMapDoc = CTDMCommon.GetDictMap();
                    XmlNode objSrcDoc = _DictMapDoc.SelectSingleNode(strFilter);

                    if (objSrcDoc != null)
                    {
                        // Keeps the Map's SortColumnVal equal to the new base form, so sorting by
                        // that attribute uses the edited text. The FilterColumnVal is left as it
                        // was.
                        objSrcDoc.Attributes["SortColumnVal"].Value = strTermBF;
                        CTDMFileHandler.SaveFile(_DictMapDoc, 1);
                    }
                }
            }
            catch (Exception exc)
            {
                bReturn = false;
                throw exc;
            }
            return bReturn;
        }

        /// <summary>
        /// To delete translation term for paritcular dictionary entry.
        /// </summary>
        /// <param name="pEmailAddress"></param>
        /// <param name="strSourceId"></param>
        /// <param name="strTargetId"></param>
        /// <param name="iDelMode"></param>
        /// <returns></returns>
        public bool DeleteTranslationTerm(string pEmailAddress, string strSourceId, string strTargetId, int iDelMode)
        {
            bool bReturn = true;
            try
            {
                // Only in DelMode.DeleteTargetEntry is the target's USD entry removed; for
                // example, strTargetId '9.2' deletes entry '9'. In every mode the TargetMap itself
                // is removed below.
                if (iDelMode == (int)DelMode.DeleteTargetEntry)
                {
                    DeleteEntry(pEmailAddress, strTargetId.Split('.')[0].ToString());
                }

                _TgtAsSrcFilter = "/DictMappings/RegUser[@EmailAddress=" + CTDMFileHandler.XPathLiteral(pEmailAddress) + "]/Mappings/Mapping";
                // Matches exactly one TargetMap under the given source Map. If it is absent,
                // DeleteMapping throws and the mappings document is not saved, but any USD
                // deletion made above has already been saved.
                _TgtAsSrcFilter += "/Map[@Source=" + CTDMFileHandler.XPathLiteral(strSourceId) + "]/TargetMap[@Target=" + CTDMFileHandler.XPathLiteral(strTargetId) + "]";

                _DictMapDoc = CTDMCommon.GetDictMap();
                DeleteMapping(ref _DictMapDoc, _TgtAsSrcFilter);
                CTDMFileHandler.SaveFile(_DictMapDoc, 1);
            }
            catch (Exception exc)
            {
                bReturn = false;
                throw exc;
            }
            return bReturn;
        }

        /// <summary>
        /// Update definitions of particular translation term.
        /// </summary>
        /// <param name="pEmailAddress"></param>
        /// <param name="strTermID"></param>
        /// <param name="strSDef"></param>
        /// <param name="strLDef"></param>
        /// <returns></returns>
        public bool UpdateTermDefinitions(string pEmailAddress, string strTermID, string strSDef, string strLDef)
        {
            bool bReturn = true;
            try
            {
                // strTermID must contain a dot. '12.3' selects entry '12' and its Meaning '3';
                // without a dot, index 1 throws IndexOutOfRangeException before any lookup.
                string strMapId0 = strTermID.Split('.')[0].ToString(); //Id
                string strMapId1 = strTermID.Split('.')[1].ToString(); //Meaning Id

                string strFilter = "//Dictionaries/RegUser[@EmailAddress=" + CTDMFileHandler.XPathLiteral(pEmailAddress) + "]";
                strFilter += "/Dictionary/Entries/Entry[@ID=" + CTDMFileHandler.XPathLiteral(strMapId0) + "]";

                XmlDocument objUSD = CTDMCommon.GetUSD();
                XmlNode objMeanings = objUSD.SelectSingleNode(strFilter);

                // An unknown entry ID changes nothing, and the method still returns true.
                if (objMeanings != null)
                {
                    // The Meaning must exist and contain ShortDef and Def children. If any of them
                    // is missing, a NullReferenceException is thrown before the save.
                    XmlNode objMeaning = objMeanings.SelectSingleNode("Meanings/Meaning[@ID=" + CTDMFileHandler.XPathLiteral(strMapId1) + "]");
                    objMeaning.SelectSingleNode("ShortDef").InnerText = strSDef;
                    objMeaning.SelectSingleNode("Def").InnerText = strLDef;
                    CTDMFileHandler.SaveFile(objUSD, 0);
                }
            }
            catch (Exception exc)
            {
                bReturn = false;
                throw exc;
            }
            return bReturn;
        }

        /// <summary>
        /// To map new translation term to existing translation term.
        /// </summary>
        /// <param name="pEmailAddress"></param>
        /// <param name="strSourceTermID"></param>
        /// <param name="strSourceLCID"></param>
        /// <param name="strTargetLCID"></param>
        /// <param name="strTargetEntryID"></param>
        /// <returns></returns>
        public bool AddExisitingTranslationTerm(string pEmailAddress, string strSourceTermID, string strSourceLCID,
            string strTargetLCID, string strTargetEntryID)
        {
            bool bReturn = true;
            try
            {
                StringBuilder lsbMap = new StringBuilder();
                lsbMap.Length = 0;
                // The TargetMap points at a target entry that already exists, so unlike
                // CreateTranslationTerm nothing is written to the USD. Status '1' is the value
                // every TargetMap built in this class carries.
                lsbMap.Append("<TargetMap TargetLCID='" + strTargetLCID + "' Target='");
                lsbMap.Append(strTargetEntryID + "' Status='1'/>");

                string strFilter = "//DictMappings/RegUser[@EmailAddress=" + CTDMFileHandler.XPathLiteral(pEmailAddress) + "]";
                strFilter += "/Mappings/Mapping[@SourceLCID=" + CTDMFileHandler.XPathLiteral(strSourceLCID) + "]";
                strFilter += "/Map[@Source=" + CTDMFileHandler.XPathLiteral(strSourceTermID) + "]";

                XmlDocument objDict = CTDMCommon.GetDictMap();
                XmlDocumentFragment objDocUSDTermMap = objDict.CreateDocumentFragment();
                objDocUSDTermMap.InnerXml = lsbMap.ToString();

                // The Map must exist under the Mapping for strSourceLCID. If it does not,
                // SelectSingleNode yields null and the append throws without saving.
                objDict.SelectSingleNode(strFilter).AppendChild(objDocUSDTermMap);
                CTDMFileHandler.SaveFile(objDict, 1);
            }
            catch (Exception exc)
            {
                throw exc;
            }
            return bReturn;
        }

        /// <summary>
        /// To create new translation term.
        /// </summary>
        /// <param name="pEmailAddress"></param>
        /// <param name="strSourceTermID"></param>
        /// <param name="strSourceLCID"></param>
        /// <param name="strTargetLCID"></param>
        /// <param name="objTargetEntry"></param>
        /// <returns></returns>
        public bool CreateTranslationTerm(string pEmailAddress, string strSourceTermID, string strSourceLCID,
            string strTargetLCID, XmlNode objTargetEntry)
        {
            bool bReturn = true;
            try
            {
                // The new ID is one past CTDMCommon.GetLastUsedId; for example, 57 gives '58', and
                // the target map ID becomes '58.58'.
                _LatestId = Convert.ToString(CTDMCommon.GetLastUsedId(pEmailAddress) + 1);
                _TargetMap = _LatestId + "." + _LatestId;
                // AddMap in CreateTranslationTerm mode finds the Map by _SourceMapForNew, so it is
                // set here before that call.
                _SourceMapForNew = strSourceTermID;

                // objTargetEntry must have an ID attribute, a last child with Active, and that
                // child's first child with ID. All three receive the new ID, so the entry, its
                // active meaning and the meaning agree.
                objTargetEntry.Attributes["ID"].Value = _LatestId;
                objTargetEntry.LastChild.Attributes["Active"].Value = _LatestId;
                objTargetEntry.LastChild.FirstChild.Attributes["ID"].Value = _LatestId;

                String strTargetEntryFilter = "/Dictionaries/RegUser[@EmailAddress=" + CTDMFileHandler.XPathLiteral(pEmailAddress) + "]";
                strTargetEntryFilter += "/Dictionary/Entries[@LCID=" + CTDMFileHandler.XPathLiteral(strTargetLCID) + "]";

                // The entry is added under the Entries element for strTargetLCID before the
                // TargetMap that points at it is written.
                CTDMCommon.AddNodeToUSD(pEmailAddress, strTargetEntryFilter, objTargetEntry.OuterXml);

                _MapString.Length = 0;
                _MapString.Append("<TargetMap TargetLCID='" + strTargetLCID + "' Target='");
                _MapString.Append(_TargetMap + "' Status='1'/>");
                AddMap(pEmailAddress, strSourceLCID, _MapString, (int)SourceTargetMap.CreateTranslationTerm);
            }
            catch (Exception exc)
            {
                bReturn = false;
                throw exc;
            }
            return bReturn;
        }

        /// <summary>
        /// To update source and target entries.
        /// Mode : (1) RemapTargetEntry 	(2) UpdateExistingTargetEntry	(3) DeleteTargetEntry
        ///		   (4) CreateTargetEntry	(5) CreateNewTranslationTerm	(0) No Change
        /// </summary>
        /// <param name="pEmailAddress"></param>
        /// <param name="pLCID"></param>
        /// <param name="pEntries"></param>
        public void UpdateSourceAndTargetEntries(string pEmailAddress, string pLCID, string pEntries)
        {
            // pEntries must hold NewEntries with Source and Target children whose Entry elements
            // carry the data. The parent elements carry MapID and, for targets, Mode and in some
            // modes PMapId and LCID.
            XmlDocument objSourceTargetEntries = new XmlDocument();
            // With a null resolver, no external DTD or entity is fetched while the input is
            // parsed.
            objSourceTargetEntries.XmlResolver = null;
            // LoadXml runs outside the try, so malformed input throws without being logged.
            objSourceTargetEntries.LoadXml(pEntries);
            string strFilterSource = "/NewEntries/Source/Entry";
            string strFilterTarget = "/NewEntries/Target/Entry";
            StringBuilder lsbMap = new StringBuilder();
            try
            {
                // Overwrites the stored source entry's children with the submitted ones and sets
                // _SourceMap and _SourceLCID, which later branches read.
                SaveSourceTargetEntry(pEmailAddress, objSourceTargetEntries, strFilterSource);

                XmlNode objSrcNode = objSourceTargetEntries.SelectSingleNode(strFilterSource);
                // New TargetMaps from the remap and Mode '0' branches are appended under the Map
                // whose Source equals the submitted source MapID.
                _SourceMapForNew = objSrcNode.ParentNode.Attributes["MapID"].Value;
                XmlNodeList objEntriesList = objSourceTargetEntries.SelectNodes(strFilterTarget);

                if (objEntriesList.Count != 0)
                {
                    foreach (XmlNode tmp in objEntriesList)
                    {
                        // Cleared for every target so each iteration starts its own TargetMap
                        // markup.
                        _MapString.Length = 0;
                        if (tmp.ParentNode.Attributes["Mode"].Value != "0")
                        {
                            // Remap: the target entry already exists, so only a TargetMap to its
                            // MapID is appended under the source Map.
                            if (tmp.ParentNode.Attributes["Mode"].Value == ((int)Mode.RemapTargetEntry).ToString())
                            {
                                _TargetLCID = tmp.Attributes["LCID"].Value;
                                _TargetMap = tmp.ParentNode.Attributes["MapID"].Value;
                                _MapString.Append("<TargetMap TargetLCID='" + _TargetLCID + "' Target='");
                                _MapString.Append(_TargetMap + "' Status='1'/>");

                                AddMap(pEmailAddress, pLCID, _MapString, (int)SourceTargetMap.CreateTranslationTerm);
                            }
                            else if (tmp.ParentNode.Attributes["Mode"].Value == ((int)Mode.UpdateExistingTargetEntry).ToString())
                            {
                                // Update-existing mode: MapID '15.15' gives entry ID '15', which
                                // must be a 'multi' entry in the target's LCID. An entry that is
                                // not found changes nothing.
                                string[] strMapIdsTgt = tmp.ParentNode.Attributes["MapID"].Value.Split('.');
                                string strCheckTgtEntryFilter = "//Dictionaries/RegUser[@EmailAddress=" + CTDMFileHandler.XPathLiteral(pEmailAddress) + "]";
                                strCheckTgtEntryFilter += "/Dictionary/Entries[@LCID=" + CTDMFileHandler.XPathLiteral(tmp.Attributes["LCID"].Value) + "]/Entry[@Type='multi' and @ID=" + CTDMFileHandler.XPathLiteral(strMapIdsTgt[0]) + "]";

                                XmlDocument docUSD = CTDMCommon.GetUSD();
                                XmlNode objCheckTgtEntry = docUSD.SelectSingleNode(strCheckTgtEntryFilter);

                                if (objCheckTgtEntry != null)
                                {
                                    // Copies the text of the last child of the first child of the
                                    // entry's last child, which is where
                                    // MoveDraftToDictionaryEntry stores the short definition, from
                                    // the submitted target onto the stored entry. Other stored
                                    // fields stay as they are.
                                    objCheckTgtEntry.LastChild.FirstChild.LastChild.InnerText = tmp.LastChild.FirstChild.LastChild.InnerText;
                                    CTDMFileHandler.SaveFile(docUSD, 0);

                                    _TargetLCID = tmp.Attributes["LCID"].Value;
                                    _TargetMap = tmp.ParentNode.Attributes["MapID"].Value;
                                    _MapString.Append("<TargetMap TargetLCID='" + _TargetLCID + "' Target='");
                                    _MapString.Append(_TargetMap + "' Status='1'/>");
                                }

                            }
                            else if (tmp.ParentNode.Attributes["Mode"].Value == ((int)Mode.DeleteTargetEntry).ToString())
                            {
                                // Delete mode: the entry is removed by its own ID attribute. Then
                                // the first TargetMap anywhere in the user's mappings that points
                                // at the parent MapID is removed.
                                DeleteEntry(pEmailAddress, tmp.Attributes["ID"].Value);

                                _TgtAsSrcFilter = "/DictMappings/RegUser[@EmailAddress=" + CTDMFileHandler.XPathLiteral(pEmailAddress) + "]/Mappings/Mapping";
                                _TgtAsSrcFilter += "/Map/TargetMap[@Target=" + CTDMFileHandler.XPathLiteral(tmp.ParentNode.Attributes["MapID"].Value) + "]";

                                _DictMapDoc = CTDMCommon.GetDictMap();
                                DeleteMapping(ref _DictMapDoc, _TgtAsSrcFilter);
                                CTDMFileHandler.SaveFile(_DictMapDoc, 1);
                            }
                            else if (tmp.ParentNode.Attributes["Mode"].Value == ((int)Mode.CreateTargetEntry).ToString())
                            {
                                // CreateTargetEntry: selects this target by its ID and rewrites
                                // the stored entry with it. SaveSourceTargetEntry also replaces
                                // _SourceMap and _SourceLCID with this target's parent values.
                                string strTargetEntryFilter = "/NewEntries/Target/Entry[@ID=" + CTDMFileHandler.XPathLiteral(tmp.Attributes["ID"].Value) + "]";
                                SaveSourceTargetEntry(pEmailAddress, objSourceTargetEntries, strTargetEntryFilter);
                            }
                            else  // create
                            {
                                // Any other non-zero Mode means this target replaces an earlier
                                // one. PMapId is the old target's map ID, and MapID is the new
                                // one.
                                string tgtMapId = tmp.ParentNode.Attributes["MapID"].Value;
                                string tgtPMapId = tmp.ParentNode.Attributes["PMapId"].Value;

                                string strPMapFilter = "/DictMappings/RegUser[@EmailAddress=" + CTDMFileHandler.XPathLiteral(pEmailAddress) + "]/Mappings/Mapping/Map[@Source=";
                                // Uses _SourceMap, so the source MapID stored at the top, or by a
                                // CreateTargetEntry iteration that ran earlier, decides which Map
                                // is retargeted.
                                strPMapFilter += CTDMFileHandler.XPathLiteral(_SourceMap) + "]/TargetMap[@Target=" + CTDMFileHandler.XPathLiteral(tgtPMapId) + "]";

                                XmlDocument objDictMap = CTDMCommon.GetDictMap();
                                XmlNode objPMapNode = objDictMap.SelectSingleNode(strPMapFilter);

                                if (objPMapNode != null)
                                {
                                    // Retargeting happens before the counts below, so this
                                    // TargetMap no longer counts as a reference to the old target.
                                    objPMapNode.Attributes["Target"].Value = tgtMapId;
                                }

                                string strCheckPMapFilter = "/DictMappings/RegUser[@EmailAddress=" + CTDMFileHandler.XPathLiteral(pEmailAddress) + "]/Mappings/Mapping";
                                strCheckPMapFilter += "/Map/TargetMap[@Target=" + CTDMFileHandler.XPathLiteral(tgtPMapId) + "]";

                                string strCheckPMapFilter1 = "/DictMappings/RegUser[@EmailAddress=" + CTDMFileHandler.XPathLiteral(pEmailAddress) + "]/Mappings/Mapping";
                                strCheckPMapFilter1 += "/Map[@Source=" + CTDMFileHandler.XPathLiteral(tgtPMapId) + "]/TargetMap";

                                int iCheckOne = objDictMap.SelectNodes(strCheckPMapFilter).Count;
                                int iCheckTwo = objDictMap.SelectNodes(strCheckPMapFilter1).Count;

                                // The old target is dropped only when both counts are zero: no
                                // TargetMap points at it and it has no TargetMaps of its own. Any
                                // single reference keeps it.
                                if (iCheckOne == 0 && iCheckTwo == 0)
                                {
                                    DeleteEntry(pEmailAddress, tgtPMapId.Split('.')[0]);

                                    string strDelMapFilter = "/DictMappings/RegUser[@EmailAddress=" + CTDMFileHandler.XPathLiteral(pEmailAddress) + "]/Mappings/Mapping";
                                    strDelMapFilter += "/Map[@Source=" + CTDMFileHandler.XPathLiteral(tgtPMapId) + "]";

                                    // A Map whose Source equals PMapId must exist here; otherwise
                                    // ParentNode is read from null and the method throws before
                                    // saving.
                                    XmlNode objDeleteMapSource = objDictMap.SelectSingleNode(strDelMapFilter);
                                    XmlNode objDeleteMapSourceParent = objDeleteMapSource.ParentNode;
                                    objDeleteMapSourceParent.RemoveChild(objDeleteMapSource);
                                }

                                CTDMFileHandler.SaveFile(objDictMap, 1);
                            }
                        }
                        else
                        {
                            // Mode '0' is a brand-new target. The filter variable is reused only
                            // for AddEntry; the loop already holds its node list, so the iteration
                            // is unchanged.
                            strFilterTarget = "/NewEntries/Target/Entry[@LCID=" + CTDMFileHandler.XPathLiteral(tmp.Attributes["LCID"].Value) + "]";
                            // Any value other than CheckDictEntry.Source makes AddEntry treat the
                            // entry as a target. It sets _TargetMap and _TargetLCID from a new ID
                            // and this LCID, gives every submitted target with this LCID that ID,
                            // and returns a clone of the last one.
                            _SrcTgtEntry = AddEntry(pEmailAddress, objSourceTargetEntries, strFilterTarget, 2);

                            string strTargetEntryFilter = "/Dictionaries/RegUser[@EmailAddress=" + CTDMFileHandler.XPathLiteral(pEmailAddress) + "]";
                            strTargetEntryFilter += "/Dictionary/Entries[@LCID=" + CTDMFileHandler.XPathLiteral(tmp.Attributes["LCID"].Value) + "]";

                            CTDMCommon.AddNodeToUSD(pEmailAddress, strTargetEntryFilter, _SrcTgtEntry.OuterXml);

                            _MapString.Length = 0;
                            _MapString.Append("<TargetMap TargetLCID='" + _TargetLCID + "' Target='");
                            _MapString.Append(_TargetMap + "' Status='1'/>");
                            // Appended inside the source Map, which AddMap finds through
                            // _SourceMapForNew.
                            AddMap(pEmailAddress, pLCID, _MapString, (int)SourceTargetMap.CreateTranslationTerm);

                            // Add to upload list.
                            lsbMap.Length = 0;
                            // The new target also becomes a source Map under its own LCID, with
                            // its base text as sort value and its POS as filter value. The
                            // GetDictionary methods therefore list it when that LCID is queried.
                            lsbMap.Append("<Map Source='" + _TargetMap + "' SortColumnVal='");
                            lsbMap.Append(CTDMCommon.HandleSpecialCharsGet(tmp.FirstChild.InnerText) + "' FilterColumnVal='");
                            lsbMap.Append(tmp.Attributes["POS"].Value + "'/>");

                            // Add maps for parent LCID.
                            AddMappings(pEmailAddress, _TargetLCID, lsbMap);
                        }//else
                    }//foreach
                }//if
            }//try
            catch (Exception exc)
            {
                // Logged and rethrown. Saves already made by earlier iterations are kept.
                CTransEvents.Log(this, EventLogEntryType.Error, exc);
                throw exc;
            }

        }

        /// <summary>
        /// To get dictionary entries based on filter criteria.
        /// </summary>
        /// <param name="pEMailAddress"></param>
        /// <param name="pSourceLCID"></param>
        /// <param name="pFilter"></param>
        /// <param name="pTermFilter"></param>
        /// <param name="pTotalRec"></param>
        /// <returns></returns>
        public string GetDictionaryEntriesV2(string pEMailAddress, string pSourceLCID, string pFilter, string pTermFilter, out int pTotalRec)
        {
			// 1 means the whole Mapping for the LCID is listed; 2 means only Maps whose
			// FilterColumnVal matches are listed.
			int iFilterType = 1;
			StringBuilder lsbFilter = new StringBuilder();
			pTotalRec = 0;

			// 'ALL' in any letter case lists everything. Any other pFilter is cut at its first '|'
			// and uppercased, so 'noun|x' matches FilterColumnVal 'NOUN'.
			if(pFilter.ToUpper() == "ALL")
			{
				lsbFilter.Append("//DictMappings/RegUser[@EmailAddress=");
				lsbFilter.Append(CTDMFileHandler.XPathLiteral(pEMailAddress)+"]");
				lsbFilter.Append("/Mappings/Mapping[@SourceLCID=");
				lsbFilter.Append(CTDMFileHandler.XPathLiteral(pSourceLCID)+"]");

			}
			else
			{
				lsbFilter.Append("/DictMappings/RegUser[@EmailAddress=");
				lsbFilter.Append(CTDMFileHandler.XPathLiteral(pEMailAddress)+"]");
				lsbFilter.Append("/Mappings/Mapping[@SourceLCID="+CTDMFileHandler.XPathLiteral(pSourceLCID)+"]");

				lsbFilter.Append("/Map[@FilterColumnVal="+CTDMFileHandler.XPathLiteral(pFilter.Split('|')[0].ToUpper())+"]");
				iFilterType = 2;
			}

			XmlNode objMap = null;
			XmlDocument objMapDoc = null;
            

			try
			{
				XmlTextReader objReader = CTDMCommon.GetMappingsReader();
				// Whitespace is skipped while reading, so the ChildNodes count below does not
				// include whitespace nodes.
				objReader.WhitespaceHandling = WhitespaceHandling.None;
				XmlDataDocument objDoc = new XmlDataDocument();
				objDoc.Load(objReader);
				objReader.Close();

				// This first evaluation only tests for any match; the same filter is evaluated
				// again inside the branch.
				int iCount = objDoc.SelectNodes(lsbFilter.ToString()).Count;
				
				if(iCount > 0)
				{
					if(iFilterType == 2)
					{

						XmlNodeList objMapList = objDoc.SelectNodes(lsbFilter.ToString());
						// pTotalRec counts the matching Maps here; in the ALL branch it counts
						// every child of the Mapping, including Maps without targets.
						pTotalRec = objMapList.Count;
						StringBuilder sbTemp = new StringBuilder();
						// Matching Maps are wrapped in a new Mapping root carrying SourceLCID, so
						// TransformMappingsV2 receives the same shape as in the ALL case.
						sbTemp.Append("<Mapping SourceLCID='"+pSourceLCID+"'>");
						foreach(XmlNode objMapTmp in objMapList)
						{
							sbTemp.Append(objMapTmp.OuterXml);
						}
						sbTemp.Append("</Mapping>");
						XmlDocument docTmp = new XmlDocument();
						docTmp.LoadXml(sbTemp.ToString());
						XmlNode objTmp = docTmp.SelectSingleNode("/Mapping");
						objMapDoc = TransformMappingsV2(objTmp);
					}
					else
					{
						objMap = objDoc.SelectSingleNode(lsbFilter.ToString());
						pTotalRec = objMap.ChildNodes.Count;
						objMapDoc = TransformMappingsV2(objMap);
					}

					// LoadEntriesV2 clears and refills _lsbEntry, keeping only sources whose base
					// form passes pTermFilter; the buffer's text is the result.
					LoadEntriesV2(pEMailAddress,objMapDoc,pTermFilter);
					return _lsbEntry.ToString();
				}
				else
					_lsbEntry.Append("<Entries></Entries>");
					return _lsbEntry.ToString();
			}
			catch(Exception exc)
			{
				CTransEvents.Log(this,EventLogEntryType.Error,exc);
				throw exc;
			}
        }

        /// <summary>
        /// To get dictionary entries based on page numbers of page size and filter criteria.
        /// </summary>
        /// <param name="pEMailAddress"></param>
        /// <param name="pSourceLCID"></param>
        /// <param name="pPageNo"></param>
        /// <param name="pPageSize"></param>
        /// <param name="pFilter"></param>
        /// <param name="pTotalRec"></param>
        /// <returns></returns>
        public DataSet GetDictionaryEntry(string pEMailAddress, string pSourceLCID, int pPageNo, int pPageSize, string pFilter, out int pTotalRec)
        {
            int iFilterType = 1;
            StringBuilder lsbFilter = new StringBuilder();
            pTotalRec = 0;

            if (pFilter.ToUpper() == "ALL")
            {
                lsbFilter.Append("//DictMappings/RegUser[@EmailAddress=");
                lsbFilter.Append(CTDMFileHandler.XPathLiteral(pEMailAddress) + "]");
                lsbFilter.Append("/Mappings/Mapping[@SourceLCID=");
                lsbFilter.Append(CTDMFileHandler.XPathLiteral(pSourceLCID) + "]");

            }
            else
            {
                lsbFilter.Append("/DictMappings/RegUser[@EmailAddress=");
                lsbFilter.Append(CTDMFileHandler.XPathLiteral(pEMailAddress) + "]");
                lsbFilter.Append("/Mappings/Mapping[@SourceLCID=" + CTDMFileHandler.XPathLiteral(pSourceLCID) + "]");

                lsbFilter.Append("/Map[@FilterColumnVal=" + CTDMFileHandler.XPathLiteral(pFilter.Split('|')[0].ToUpper()) + "]");
                iFilterType = 2;

            }
            XmlNode objMap = null;
            XmlDocument objMapDoc = null;

            try
            {
                XmlTextReader objReader = CTDMCommon.GetMappingsReader();
                objReader.WhitespaceHandling = WhitespaceHandling.None;
                XmlDataDocument objDoc = new XmlDataDocument();
                objDoc.Load(objReader);
                objReader.Close();

                int iCount = objDoc.SelectNodes(lsbFilter.ToString()).Count;
                DataSet ds;

                if (iCount > 0)
                {
                    if (iFilterType == 2)
                    {
                        XmlNodeList objMapList = objDoc.SelectNodes(lsbFilter.ToString());
                        pTotalRec = objMapList.Count;
						StringBuilder sbTemp = new StringBuilder();
						sbTemp.Append("<Mapping SourceLCID='"+pSourceLCID+"'>");
						foreach(XmlNode objMapTmp in objMapList)
						{
							sbTemp.Append(objMapTmp.OuterXml);
						}
						sbTemp.Append("</Mapping>");
						XmlDocument docTmp = new XmlDocument();
						docTmp.LoadXml(sbTemp.ToString());
						XmlNode objTmp = docTmp.SelectSingleNode("/Mapping");
						objMapDoc = TransformMappings(objTmp,pPageNo,pPageSize);
                    }
                    else
                    {
                        objMap = objDoc.SelectSingleNode(lsbFilter.ToString());
                        pTotalRec = objMap.ChildNodes.Count;
                        // pTotalRec is taken before paging, so it reflects all matching Maps
                        // rather than just the returned page.
                        objMapDoc = TransformMappings(objMap, pPageNo, pPageSize);
                    }

                    // LoadEntries writes one Entry per paged Map into _lsbEntry, with one
                    // attribute pair per supported target language.
                    LoadEntries(pEMailAddress, objMapDoc);
					
                    XmlDocument objXTEntries = new XmlDocument();
					objXTEntries.LoadXml(_lsbEntry.ToString());

					// ReadXml infers a table from the Entry elements under this node, and their
					// attributes become the columns.
					XmlNodeReader nodeReader = new XmlNodeReader(objXTEntries.SelectSingleNode("Entries"));
					XmlDataDocument objEntry = new XmlDataDocument();
					
					ds = objEntry.DataSet;
					ds.ReadXml(nodeReader);
                }
                else
                {
                    // With no matches, the result is a DataSet with no tables.
                    XmlDataDocument objEntry = new XmlDataDocument();
                    ds = objEntry.DataSet;
                }
                return ds;
            }
            catch (Exception exc)
            {
                CTransEvents.Log(this, EventLogEntryType.Error, exc);
                throw exc;
            }
        }

        /// <summary>
        /// To create new dictionary entry.
        /// </summary>
        /// <param name="pEmailAddress"></param>
        /// <param name="pEntries"></param>
        public void CreateNewDictionaryEntry(string pEmailAddress, string pLCID, string pEntries)
        {
            // pEntries has the same NewEntries shape that UpdateSourceAndTargetEntries reads.
            XmlDocument objNewEntries = new XmlDocument();
            objNewEntries.XmlResolver = null;
            objNewEntries.LoadXml(pEntries);
            string strFilterSource = "/NewEntries/Source/Entry";
            string strFilterTarget = "/NewEntries/Target/Entry";

            try
            {
                // Gives the source a new 'n.n' ID and sets _SourceMap, _SortColumnVal and
                // _FilterColumnVal (the uppercased POS) from it.
                _SrcTgtEntry = AddEntry(pEmailAddress, objNewEntries, strFilterSource, (int)CheckDictEntry.Source);

                String strSourceEntryFilter = "/Dictionaries/RegUser[@EmailAddress=" + CTDMFileHandler.XPathLiteral(pEmailAddress) + "]";
                strSourceEntryFilter += "/Dictionary/Entries[@LCID=" + CTDMFileHandler.XPathLiteral(pLCID) + "]";

                // The source is stored under the Entries for pLCID before any target is processed,
                // so it is already in the USD if a target step throws.
                CTDMCommon.AddNodeToUSD(pEmailAddress, strSourceEntryFilter, _SrcTgtEntry.OuterXml);

                _SortColumnVal = CTDMCommon.HandleSpecialCharsGet(_SortColumnVal);

                // Opens the Map element without closing it. TargetMaps from the loop are written
                // inside it, and it is closed after the loop, so the markup is well-formed only
                // once the loop ends.
                _MapString.Append("<Map Source='" + _SourceMap + "' SortColumnVal='");
                _MapString.Append(_SortColumnVal + "' FilterColumnVal='");
                _MapString.Append(_FilterColumnVal + "'>");

                XmlNodeList objEntriesList = objNewEntries.SelectNodes(strFilterTarget);

                if (objEntriesList.Count != 0)
                {
                    foreach (XmlNode tmp in objEntriesList)
                    {
                        if (tmp.ParentNode.Attributes["Mode"].Value != "0")
                        {
                            if (tmp.ParentNode.Attributes["Mode"].Value == ((int)Mode.RemapTargetEntry).ToString())
                            {
                                _TargetLCID = tmp.Attributes["LCID"].Value;
                                _TargetMap = tmp.ParentNode.Attributes["MapID"].Value;
                                _MapString.Append("<TargetMap TargetLCID='" + _TargetLCID + "' Target='");
                                _MapString.Append(_TargetMap + "' Status='1'/>");
                            }
                            else
                            {
                                // Every non-zero Mode other than remap takes the update-existing
                                // path here. If the 'multi' entry is not found, no TargetMap is
                                // added for this target.
                                string[] strMapIdsTgt = tmp.ParentNode.Attributes["MapID"].Value.Split('.');
                                string strCheckTgtEntryFilter = "//Dictionaries/RegUser[@EmailAddress=" + CTDMFileHandler.XPathLiteral(pEmailAddress) + "]";
                                strCheckTgtEntryFilter += "/Dictionary/Entries[@LCID=" + CTDMFileHandler.XPathLiteral(tmp.Attributes["LCID"].Value) + "]/Entry[@Type='multi' and @ID=" + CTDMFileHandler.XPathLiteral(strMapIdsTgt[0]) + "]";

                                XmlDocument docUSD = CTDMCommon.GetUSD();
                                XmlNode objCheckTgtEntry = docUSD.SelectSingleNode(strCheckTgtEntryFilter);

                                if (objCheckTgtEntry != null)
                                {
                                    objCheckTgtEntry.LastChild.FirstChild.LastChild.InnerText = tmp.LastChild.FirstChild.LastChild.InnerText;
                                    CTDMFileHandler.SaveFile(docUSD, 0);

                                    _TargetLCID = tmp.Attributes["LCID"].Value;
                                    _TargetMap = tmp.ParentNode.Attributes["MapID"].Value;
                                    _MapString.Append("<TargetMap TargetLCID='" + _TargetLCID + "' Target='");
                                    _MapString.Append(_TargetMap + "' Status='1'/>");
                                }
                            }
                        }
                        else
                        {
                            strFilterTarget = "/NewEntries/Target/Entry[@LCID=" + CTDMFileHandler.XPathLiteral(tmp.Attributes["LCID"].Value) + "]";
                            // Each new target calls GetLastUsedId again through AddEntry, after
                            // the earlier entries were added, and _TargetMap and _TargetLCID are
                            // set before the TargetMap text below uses them.
                            _SrcTgtEntry = AddEntry(pEmailAddress, objNewEntries, strFilterTarget, (int)CheckDictEntry.Target);

                            String strTargetEntryFilter = "/Dictionaries/RegUser[@EmailAddress=" + CTDMFileHandler.XPathLiteral(pEmailAddress) + "]";
                            strTargetEntryFilter += "/Dictionary/Entries[@LCID=" + CTDMFileHandler.XPathLiteral(tmp.Attributes["LCID"].Value) + "]";

                            CTDMCommon.AddNodeToUSD(pEmailAddress, strTargetEntryFilter, _SrcTgtEntry.OuterXml);

                            _MapString.Append("<TargetMap TargetLCID='" + _TargetLCID + "' Target='");
                            _MapString.Append(_TargetMap + "' Status='1'/>");
                        }
                    }//foreach
                }//if
                _MapString.Append("</Map>");


                // The whole Map, with all of its TargetMaps, is appended once under the Mapping
                // for pLCID.
                AddMappings(pEmailAddress, pLCID, _MapString);
            }
            catch (Exception exc)
            {
                CTransEvents.Log(this, EventLogEntryType.Error, exc);
                throw exc;
            }
        }

        /// <summary>
        /// To Check whether new entry exist with same shortdef in user setting 
        /// file for a particular user.If exist then returns true else returns false.
        /// </summary>
        /// <param name="pEmailAddress"></param>
        /// <param name="pNewEntry"></param>
        /// <param name="pLCID"></param>
        /// <param name="pPOS"></param>
        /// <param name="pGender"></param>
        /// <returns></returns>
        public bool IsSourceDictionaryEntryExist(string pEmailAddress, string pNewEntry, string pLCID, string pPOS, string pGender)
        {
            bool bSource = false;
            string strFilter = "//Dictionaries/RegUser[@EmailAddress=" + CTDMFileHandler.XPathLiteral(pEmailAddress) + "]";

            // POS is uppercased for the match and gender is compared as given. The path ends at
            // Base, so each hit's parent is the Entry.
            strFilter += "/Dictionary/Entries[@LCID=" + CTDMFileHandler.XPathLiteral(pLCID) + "]/Entry[@Type='multi' and @POS=" + CTDMFileHandler.XPathLiteral(pPOS.ToUpper()) + "]";
            strFilter = strFilter + "/Base[@Gender=" + CTDMFileHandler.XPathLiteral(pGender) + "]";

            try
            {
                XmlDocument docUSD = CTDMCommon.GetUSD();
                // Quick count of any 'multi' entries in the LCID; zero skips loading the mappings
                // document and returns false.
                int iCount = docUSD.SelectNodes("//Dictionaries/RegUser[@EmailAddress=" + CTDMFileHandler.XPathLiteral(pEmailAddress) + "]/Dictionary/Entries[@LCID=" + CTDMFileHandler.XPathLiteral(pLCID) + "]/Entry[@Type='multi']").Count;

                if (iCount != 0)
                {
                    XmlDocument docDictMap = CTDMCommon.GetDictMap();
                    string sbFilter = null;
                    string sSourceMapID = null;
                    // Ends with '/', so 'Map[...]' can be appended directly below.
                    sbFilter = "//DictMappings/RegUser[@EmailAddress=" + CTDMFileHandler.XPathLiteral(pEmailAddress) + "]/Mappings/Mapping[@SourceLCID=" + CTDMFileHandler.XPathLiteral(pLCID) + "]/";

                    XmlNodeList objNodes = docUSD.SelectNodes(strFilter);
                    foreach (XmlNode tmp in objNodes)
                    {
                        // The base-text comparison is exact and case-sensitive.
                        if (tmp.InnerText == pNewEntry)
                        {
                            sSourceMapID = tmp.ParentNode.Attributes["ID"].Value.ToString();
                            // An entry with ID '15' counts only if a Map with Source '15.15'
                            // exists under this LCID's Mapping. An entry without that Map leaves
                            // the result false.
                            string sMapFilter = sbFilter + "Map[@Source=" + CTDMFileHandler.XPathLiteral(sSourceMapID + "." + sSourceMapID) + "]";

                            if (docDictMap.SelectNodes(sMapFilter).Count > 0)
                            {
                                bSource = true;
                                break;
                            }
                        }
                    }
                }
            }
            catch (Exception exc)
            {
                CTransEvents.Log(this, EventLogEntryType.Error, exc);
                throw exc;
            }
            return bSource;
        }

        /// <summary>
        /// To Check whether new entry exist with same shortdef in user setting 
        /// file for a particular user.If exist then returns true else returns false.
        /// </summary>
        /// <param name="pEmailAddress"></param>
        /// <param name="pNewEntry"></param>
        /// <param name="pLCID"></param>
        /// <returns></returns>
        public bool IsSourceDictionaryEntryExist(string pEmailAddress, string pNewEntry, string pLCID)
        {
            bool bSource = false;
            string strFilter = "//Dictionaries/RegUser[@EmailAddress=" + CTDMFileHandler.XPathLiteral(pEmailAddress) + "]";

            // Same as the five-argument overload, but entries of any POS and gender qualify; only
            // the base text and the Map's presence decide.
            strFilter += "/Dictionary/Entries[@LCID=" + CTDMFileHandler.XPathLiteral(pLCID) + "]/Entry[@Type='multi']";
            strFilter += "/Base";

            try
            {
                XmlDocument docUSD = CTDMCommon.GetUSD();
                int iCount = docUSD.SelectNodes("//Dictionaries/RegUser[@EmailAddress=" + CTDMFileHandler.XPathLiteral(pEmailAddress) + "]/Dictionary/Entries[@LCID=" + CTDMFileHandler.XPathLiteral(pLCID) + "]/Entry[@Type='multi']").Count;

                if (iCount != 0)
                {
                    XmlDocument docDictMap = CTDMCommon.GetDictMap();
                    string sbFilter = null;
                    string sSourceMapID = null;
                    sbFilter = "//DictMappings/RegUser[@EmailAddress=" + CTDMFileHandler.XPathLiteral(pEmailAddress) + "]/Mappings/Mapping[@SourceLCID=" + CTDMFileHandler.XPathLiteral(pLCID) + "]/";
                    XmlNodeList objNodes = docUSD.SelectNodes(strFilter);
                    foreach (XmlNode tmp in objNodes)
                    {
                        if (tmp.InnerText == pNewEntry)
                        {
                            sSourceMapID = tmp.ParentNode.Attributes["ID"].Value.ToString();
                            string sMapFilter = sbFilter + "Map[@Source=" + CTDMFileHandler.XPathLiteral(sSourceMapID + "." + sSourceMapID) + "]";

                            if (docDictMap.SelectNodes(sMapFilter).Count > 0)
                            {
                                bSource = true;
                                break;
                            }
                        }
                    }
                }
            }
            catch (Exception exc)
            {
                CTransEvents.Log(this, EventLogEntryType.Error, exc);
                throw exc;
            }
            return bSource;
        }

        /// <summary>
        /// To Check whether paritcular target short def is exist in user setting file.
        /// mode value 0 : No action to perform, 1 : Map to new source entry, 2 : create new target entry.
        /// </summary>
        /// <param name="pEmailAddress"></param>
        /// <param name="pNewEntry"></param>
        /// <param name="pLCID"></param>
        /// <returns></returns>
        public void IsTargetDictionaryEntryExist(string pEmailAddress, string pNewEntry, string pLCID, string pPOS, string pGender, string pShortDef, out int pMode, out string pMapId, out string pPreShortDef)
        {
            string strFilter = "//Dictionaries/RegUser[@EmailAddress=" + CTDMFileHandler.XPathLiteral(pEmailAddress) + "]";
            // Unlike the source check, pPOS is matched exactly as given, without uppercasing.
            strFilter += "/Dictionary/Entries[@LCID=" + CTDMFileHandler.XPathLiteral(pLCID) + "]/Entry[@Type='multi' and @POS=" + CTDMFileHandler.XPathLiteral(pPOS) + "]";
            strFilter = strFilter + "/Base[@Gender=" + CTDMFileHandler.XPathLiteral(pGender) + "]";
            // These defaults stand when no entry with that base form, POS and gender exists: mode
            // 0 and null outputs.
            pMode = 0;
            pMapId = null;
            pPreShortDef = null;

            try
            {
                XmlDocument docUSD = CTDMCommon.GetUSD();
                int iCount = docUSD.SelectNodes(strFilter).Count;
                if (iCount != 0)
                {
                    XmlNodeList objNodes = docUSD.SelectNodes(strFilter);
                    if (objNodes.Count != 0)
                    {
                        foreach (XmlNode tmp in objNodes)
                        {
                            // The base text is compared ignoring case. Every Base is checked with
                            // no early exit, so the last matching one sets the outputs.
                            if (tmp.InnerText.ToUpper() == pNewEntry.ToUpper())
                            {
                                // The sibling after Base is read as the meanings list. The last
                                // child of its first meaning is compared with pShortDef after
                                // trimming, ignoring case.
                                if (tmp.NextSibling.FirstChild.LastChild.InnerText.ToUpper().Trim() == pShortDef.ToUpper().Trim())
                                {
                                    // pMapId is 'entry.meaning'; for example, entry 15 with first
                                    // meaning 15 gives '15.15'. Mode 1 means the short definitions
                                    // agree.
                                    pMapId = tmp.ParentNode.Attributes["ID"].Value;
                                    pMapId = pMapId + "." + tmp.NextSibling.FirstChild.Attributes["ID"].Value;
                                    pMode = 1;
                                }
                                else
                                {
                                    // Mode 2 means the same word with a different short
                                    // definition; the stored definition is returned in
                                    // pPreShortDef.
                                    pPreShortDef = tmp.NextSibling.FirstChild.LastChild.InnerText;
                                    pMapId = tmp.ParentNode.Attributes["ID"].Value;
                                    pMapId = pMapId + "." + tmp.NextSibling.FirstChild.Attributes["ID"].Value;
                                    pMode = 2;
                                }
                            }
                        }
                    }
                    else
                    {
                        pMode = 0;
                    }
                }
                else
                {
                    pMode = 0;
                }
            }
            catch (Exception exc)
            {
                CTransEvents.Log(this, EventLogEntryType.Error, exc);
                throw exc;
            }
        }

        /// <summary>
        /// To return total count of dictionary entries.
        /// </summary>
        /// <returns></returns>
        public int GetEntryCount(string pEMailAddress)
        {
            try
            {
                // Read through XPathDocument, which cannot be edited, so nothing is saved.
                XPathDocument xpDocUSD = new XPathDocument(CTDMCommon.GetUSDReader());
                XPathNavigator nav = xpDocUSD.CreateNavigator();
                // Counts the user's 'dnt' entries in the USD.
                int iEntryCountUSD = Convert.ToInt32(nav.Evaluate("count(//Dictionaries/RegUser[@EmailAddress=" + CTDMFileHandler.XPathLiteral(pEMailAddress) + "]/Dictionary/Entries/Entry[@Type='dnt'])"));

                 xpDocUSD = new XPathDocument(CTDMCommon.GetMappingsReader());
                 nav = xpDocUSD.CreateNavigator();
                 // Adds the Maps that have at least one TargetMap; for example, 4 'dnt' entries
                 // and 10 such Maps give 14. Maps without targets are not counted.
                 int iEntryCountMaps = Convert.ToInt32(nav.Evaluate("count(//DictMappings/RegUser[@EmailAddress=" + CTDMFileHandler.XPathLiteral(pEMailAddress) + "]/Mappings/Mapping/Map[TargetMap])"));
                    
                return iEntryCountUSD + iEntryCountMaps;
            }
            catch (Exception exc)
            {
                CTransEvents.Log(this, EventLogEntryType.Error, exc);
                throw exc;
            }
        }

        /// <summary>
        /// To get edit entries for 1:n and n:n entries.
        /// </summary>
        /// <param name="pEMailAddress"></param>
        /// <param name="pLCID"></param>
        /// <param name="pSourceId"></param>
        /// <param name="pTargetIds"></param>
        /// <returns></returns>
        public string GetEditEntry(string pEMailAddress, string pLCID, string pSourceId, string pTargetIds)
        {
            string strSeperatorID = "|";
            string strSeperatorMap = ".";

            char[] strSepID = strSeperatorID.ToCharArray();
            char[] strSepMap = strSeperatorMap.ToCharArray();

            // pSourceId must be 'entry.meaning': '12.3' gives entry '12' and meaning '3'. Without
            // a dot, GetValue(1) throws.
            string strSrcEntryId = pSourceId.Split(strSepMap).GetValue(0).ToString();
            string strSrcEntryMapMeaningId = pSourceId.Split(strSepMap).GetValue(1).ToString();
            string strLCID = null;
            string strShortDef = "";
            string strBF = "";
            string strPOS = "";
            string strGender = "";
            string strLongDef = "";

            StringBuilder strbuild = new StringBuilder();
            strbuild.Length = 0;
            strbuild.Append("<Entry>");

            try
            {
                XPathDocument docUSD = new XPathDocument(CTDMCommon.GetUSDReader());
                XPathNavigator navUSD = docUSD.CreateNavigator();
                // Indexes this user's entries by @ID so each key('EntryId', id) lookup finds an
                // entry without scanning.
                IndexingXPathNavigator iNavUSD = BuildIndex(pEMailAddress, navUSD);

                string strEntFilterUSD = "key('EntryId'," + CTDMFileHandler.XPathLiteral(strSrcEntryId) + ")";
                // Get Source Entry
                XPathNodeIterator objEntry = iNavUSD.Select(strEntFilterUSD);

                // If the source entry is missing, no Source element is written, but targets are
                // still added.
                if (objEntry.MoveNext())
                {
                    strPOS = objEntry.Current.GetAttribute("POS", "");
                    strPOS = CTDMCommon.DeConvertPOS(strPOS);

                    // The entry's first child is read as the Base element: its value is the base
                    // form, and its Gender attribute is read while positioned on it.
                    objEntry.Current.MoveToFirstChild();
                    strBF = objEntry.Current.Value;
                    strBF = CTDMCommon.HandleSpecialCharsGet(strBF);

                    strGender = objEntry.Current.GetAttribute("Gender", "");

                    objEntry.Current.MoveToParent();
                    XPathNodeIterator objMeanings = objEntry.Current.Select("./Meanings/Meaning[@ID=" + CTDMFileHandler.XPathLiteral(strSrcEntryMapMeaningId) + "]/ShortDef");

                    objMeanings.MoveNext();
                    strShortDef = objMeanings.Current.Value;
                    strShortDef = CTDMCommon.HandleSpecialCharsGet(strShortDef);

                    // Moving from ShortDef to the parent Meaning and then to its first child reads
                    // that child as the long definition.
                    objMeanings.Current.MoveToParent();
                    objMeanings.Current.MoveToFirstChild();
                    strLongDef = objMeanings.Current.Value;
                    strLongDef = CTDMCommon.HandleSpecialCharsGet(strLongDef);

                    strbuild.Append("<Source Id='" + pSourceId + "' LCID='" + pLCID + "'>");
                    strbuild.Append("<BF>" + strBF + "</BF>");
                    strbuild.Append("<POS>" + strPOS + "</POS>");
                    strbuild.Append("<Gender>" + strGender + "</Gender>");
                    strbuild.Append("<SDef>" + strShortDef + "</SDef>");
                    strbuild.Append("<LDef>" + strLongDef + "</LDef>");
                    strbuild.Append("</Source>");
                }

                // An empty pTargetIds closes the Entry immediately, so the result has no Targets
                // element.
                if (pTargetIds == "")
                {
                    strbuild.Append("</Entry>");
                    return strbuild.ToString();
                }

                // pTargetIds holds '|'-separated map IDs, such as '9.9|11.2'. Every piece is
                // processed, and each must contain a dot.
                string[] strTargetMapIds = pTargetIds.Split(strSepID);

                // Get Target Entries
                strbuild.Append("<Targets>");
                for (int i = 0; i < strTargetMapIds.Length; i++)
                {
                    string strMapId = strTargetMapIds.GetValue(i).ToString();
                    string strTgtEntryId = strMapId.Split(strSepMap).GetValue(0).ToString();
                    string strTgtEntryMapMeaningId = strMapId.Split(strSepMap).GetValue(1).ToString();
                    strEntFilterUSD = "key('EntryId'," + CTDMFileHandler.XPathLiteral(strTgtEntryId) + ")";

                    objEntry = iNavUSD.Select(strEntFilterUSD);

                    if (objEntry.MoveNext())
                    {
                        strPOS = objEntry.Current.GetAttribute("POS", "");
                        strPOS = CTDMCommon.DeConvertPOS(strPOS);
                        // The target's LCID comes from its own Entry attribute, not from pLCID.
                        strLCID = objEntry.Current.GetAttribute("LCID", "");

                        objEntry.Current.MoveToFirstChild();
                        strBF = objEntry.Current.Value;
                        strBF = CTDMCommon.HandleSpecialCharsGet(strBF);

                        strGender = objEntry.Current.GetAttribute("Gender", "");

                        objEntry.Current.MoveToParent();
                        XPathNodeIterator objMeanings = objEntry.Current.Select("./Meanings/Meaning[@ID=" + CTDMFileHandler.XPathLiteral(strTgtEntryMapMeaningId) + "]/ShortDef");

                        objMeanings.MoveNext();
                        strShortDef = objMeanings.Current.Value;
                        strShortDef = CTDMCommon.HandleSpecialCharsGet(strShortDef);

                        objMeanings.Current.MoveToParent();
                        objMeanings.Current.MoveToFirstChild();
                        strLongDef = objMeanings.Current.Value;
                        strLongDef = CTDMCommon.HandleSpecialCharsGet(strLongDef);

                        strbuild.Append("<Target Id='" + strMapId + "' LCID='" + strLCID + "'>");
                        strbuild.Append("<BF>" + strBF + "</BF>");
                        strbuild.Append("<POS>" + strPOS + "</POS>");
                        strbuild.Append("<Gender>" + strGender + "</Gender>");
                        strbuild.Append("<SDef>" + strShortDef + "</SDef>");
                        strbuild.Append("<LDef>" + strLongDef + "</LDef>");
                        strbuild.Append("</Target>");
                    }
                }
                strbuild.Append("</Targets>");

                strbuild.Append("</Entry>");
            }
            catch (Exception exc)
            {
                CTransEvents.Log(this, EventLogEntryType.Error, exc);
                throw exc;
            }
            return strbuild.ToString();
        }

        /// <summary>
        /// To check target mapping counts for paricular entry.
        /// </summary>
        /// <param name="pEmailAddress"></param>
        /// <param name="pLCID"></param>
        /// <param name="pSrcTgtId"></param>
        /// <returns></returns>
        public int CheckTargetEntryForDeletion(string pEmailAddress, string pLCID, string pSrcTgtId)
        {
            string strSeperatorID = "|";
            // pSrcTgtId is 'sourceMapId|targetMapId'. A missing second part makes index 1 throw.
            string[] strSrcTgtId = pSrcTgtId.Split(strSeperatorID.ToCharArray());
            string strGenMapForTarget = "/DictMappings/RegUser[@EmailAddress=" + CTDMFileHandler.XPathLiteral(pEmailAddress) + "]/Mappings/Mapping";
            // The first count covers TargetMaps in pLCID that point at the target from any Map
            // other than this source.
            strGenMapForTarget = strGenMapForTarget + "/Map[@Source !=" + CTDMFileHandler.XPathLiteral(strSrcTgtId[0]) + "]/TargetMap[@TargetLCID=" + CTDMFileHandler.XPathLiteral(pLCID) + " and @Target=" + CTDMFileHandler.XPathLiteral(strSrcTgtId[1]) + "]";
            string strGenMapForSource = "/DictMappings/RegUser[@EmailAddress=" + CTDMFileHandler.XPathLiteral(pEmailAddress) + "]/Mappings/Mapping";
            // The second count covers TargetMaps the target holds as a source Map of its own.
            strGenMapForSource = strGenMapForSource + "/Map[@Source=" + CTDMFileHandler.XPathLiteral(strSrcTgtId[1]) + "]/TargetMap";
            int iDelMode = 0;

            try
            {
                XmlDocument docDictMap = CTDMCommon.GetDictMap();

                int iMapCount1 = docDictMap.SelectNodes(strGenMapForTarget).Count;
                int iMapCount2 = docDictMap.SelectNodes(strGenMapForSource).Count;

                // When other sources use the target, one TargetMap of its own gives
                // UpdateTargetEntry and none gives DeleteTargetEntryAndUpdateSource.
                if (iMapCount1 > 0)
                {
                    if (iMapCount2 == 1)
                    {
                        iDelMode = (int)DelMode.UpdateTargetEntry;
                    }
                    if (iMapCount2 == 0)
                    {
                        iDelMode = (int)DelMode.DeleteTargetEntryAndUpdateSource;
                    }
                }

                // When no other source uses it, one TargetMap of its own gives DeleteMapping and
                // none gives DeleteMapAndTargetEntry. Two or more leave 0 in both cases; for
                // example, counts 3 and 2 return 0.
                if (iMapCount1 == 0)
                {
                    if (iMapCount2 == 1)
                    {
                        iDelMode = (int)DelMode.DeleteMapping;
                    }
                    if (iMapCount2 == 0)
                    {
                        iDelMode = (int)DelMode.DeleteMapAndTargetEntry;
                    }
                }
            }
            catch (Exception exc)
            {
                CTransEvents.Log(this, EventLogEntryType.Error, exc);
                throw exc;
            }
            return iDelMode;
        }

        /// <summary>
        /// To delete dictionary Entry along with translation terms.
        /// </summary>
        /// <param name="pEmailAddress"></param>
        /// <param name="pLCID"></param>
        /// <param name="pSrcTgtIds"></param>
        /// <returns></returns>
        public void DeleteDictionaryEntry(string pEmailAddress, string pLCID, string pSrcTgtIds)
        {
            string strSeperatorID = "|";
            // The first piece is the source map ID and the rest are target map IDs, such as
            // '7.7|9.9|11.11'.
            string[] strSrcTgtId = pSrcTgtIds.Split(strSeperatorID.ToCharArray());
            int Length = strSrcTgtId.Length;

            string sFilterTgt = "/DictMappings/RegUser[@EmailAddress=" + CTDMFileHandler.XPathLiteral(pEmailAddress) + "]/Mappings/Mapping";
            // Left open on purpose: each use appends an ID literal and the closing ']'.
            sFilterTgt = sFilterTgt + "/Map/TargetMap[@TargetLCID=" + CTDMFileHandler.XPathLiteral(pLCID) + " and @Target=";

            _TgtAsSrcFilter = "/DictMappings/RegUser[@EmailAddress=" + CTDMFileHandler.XPathLiteral(pEmailAddress) + "]/Mappings/Mapping";
            _TgtAsSrcFilter += "/Map[@Source=";

            try
            {
                _DictMapDoc = CTDMCommon.GetDictMap();

                // If any TargetMap in pLCID points at the source, the source is another Map's
                // target. The method then throws CTransClientTDMEx 5001 before changing anything.
                int iCount1 = _DictMapDoc.SelectNodes(sFilterTgt + CTDMFileHandler.XPathLiteral(strSrcTgtId[0]) + "]").Count;
                if (iCount1 == 0)
                {
                    DeleteEntry(pEmailAddress, strSrcTgtId[0].Split('.')[0]);

                    // The source's Map must exist. Removing it also removes its TargetMaps, so
                    // they no longer count in the checks on the targets below.
                    XmlNode objDeleteMapSource = _DictMapDoc.SelectSingleNode(_TgtAsSrcFilter + CTDMFileHandler.XPathLiteral(strSrcTgtId[0]) + "]");
                    XmlNode objDeleteMapSourceParent = objDeleteMapSource.ParentNode;
                    objDeleteMapSourceParent.RemoveChild(objDeleteMapSource);
                }
                else
                {
                    throw new CTransClientTDMEx(5001,pEmailAddress);
                }

                // Starts at 1 to skip the source piece.
                for (int i = 1; i <= Length - 1; i++)
                {
                    string sFilterSrc = _TgtAsSrcFilter + CTDMFileHandler.XPathLiteral(strSrcTgtId[i]) + "]/TargetMap";

                    int iCount2 = _DictMapDoc.SelectNodes(sFilterSrc).Count;

                    // A target is deleted only if it has no TargetMaps of its own and no remaining
                    // TargetMap in pLCID points at it. Its Map must then exist, or DeleteMapping
                    // throws.
                    if (iCount2 == 0)
                    {
                        iCount1 = _DictMapDoc.SelectNodes(sFilterTgt + CTDMFileHandler.XPathLiteral(strSrcTgtId[i]) + "]").Count;
                        if (iCount1 == 0)
                        {
                            DeleteEntry(pEmailAddress, strSrcTgtId[i].Split('.')[0]);
                            DeleteMapping(ref _DictMapDoc, _TgtAsSrcFilter + CTDMFileHandler.XPathLiteral(strSrcTgtId[i]) + "]");
                        }
                    }
                }
                // Mapping removals are held in memory and saved once here; DeleteEntry saved each
                // USD removal as it went.
                CTDMFileHandler.SaveFile(_DictMapDoc, 1);
            }
            catch (Exception exc)
            {
                CTransEvents.Log(this, EventLogEntryType.Error, exc);
                throw exc;
            }
        }

        /// <summary>
        /// To move a draft entry from repository to Dictionary.
        /// </summary>
        /// <param name="strEntry"></param>
        /// <param name="strPos"></param>
        /// <param name="pGender"></param>
        public void MoveDraftToDictionaryEntry(string pEmailAddress, string pEntry, 
            string pPos, string pGender, string pLCID, string pShortDef, string pLongDef)
        {
            try
            {
                // Uses the POS-and-gender overload, so a same-text entry with a different POS or
                // gender does not block the move. A match throws CTransClientTDMEx 6001.
                if (!IsSourceDictionaryEntryExist(pEmailAddress, pEntry, pLCID, pPos, pGender))
                {
                    _USDTMP = new XmlDocument();
                    // The template supplies the Entry shape. Every attribute and child set below
                    // must exist in it, because each is set without a check.
                    string m_strUSDTmpTemplate = CTDMCommon.GetUSDTemplate();
                    _USDTMP.LoadXml(m_strUSDTmpTemplate);
                    // If the template has no Entry at this path, nothing is added and no error is
                    // raised.
                    XmlNode objNewEntry = _USDTMP.SelectSingleNode("Dictionaries/RegUser/Dictionary/Entries/Entry");

                    // For example, GetLastUsedId returning 57 gives '58'. That value becomes the
                    // entry ID, the Active meaning and the meaning ID, and the Map Source becomes
                    // '58.58'.
                    string strLatestId = Convert.ToString(CTDMCommon.GetLastUsedId(pEmailAddress) + 1);

                    if (objNewEntry != null)
                    {
                        objNewEntry.Attributes["ID"].Value = strLatestId;
                        objNewEntry.Attributes["Type"].Value = "multi";
                        objNewEntry.Attributes["POS"].Value = pPos;
                        objNewEntry.Attributes["LCID"].Value = pLCID;
                        objNewEntry.Attributes["WSDVer"].Value = "1";
                        objNewEntry.Attributes["Level"].Value = "";
                        objNewEntry.Attributes["Status"].Value = "0";


                        // The first child is the Base. The last child's first child is the
                        // meaning, whose first and last children receive the long and short
                        // definitions.
                        objNewEntry.FirstChild.InnerText = pEntry;
                        objNewEntry.FirstChild.Attributes["Gender"].Value = pGender;

                        objNewEntry.LastChild.Attributes["Active"].Value = strLatestId;
                        objNewEntry.LastChild.FirstChild.Attributes["ID"].Value = strLatestId;
                        objNewEntry.LastChild.FirstChild.FirstChild.InnerText = pLongDef;
                        objNewEntry.LastChild.FirstChild.LastChild.InnerText = pShortDef;

                        String strSourceEntryFilter = "/Dictionaries/RegUser[@EmailAddress=" + CTDMFileHandler.XPathLiteral(pEmailAddress) + "]";
                        strSourceEntryFilter += "/Dictionary/Entries[@LCID=" + CTDMFileHandler.XPathLiteral(pLCID) + "]";

                        CTDMCommon.AddNodeToUSD(pEmailAddress, strSourceEntryFilter, objNewEntry.OuterXml);

                        _SourceMap = strLatestId + "." + strLatestId;
                        _SortColumnVal = CTDMCommon.HandleSpecialCharsGet(pEntry);
                        _FilterColumnVal = pPos;

                        // The Map has no TargetMaps yet. AddMap in CreateDictionaryEntry mode
                        // appends it directly under the Mapping for pLCID.
                        _MapString.Append("<Map Source='" + _SourceMap + "' SortColumnVal='");
                        _MapString.Append(_SortColumnVal + "' FilterColumnVal='");
                        _MapString.Append(_FilterColumnVal + "'>");
                        _MapString.Append("</Map>");


                        AddMap(pEmailAddress, pLCID, _MapString, (int)SourceTargetMap.CreateDictionaryEntry);

                    } //if(objNewEntry != null)
                }//if(!IsSourceDictionaryEntryExist)
                else
                {
                    throw new CTransClientTDMEx(6001,pEmailAddress);
                }
            }
            catch (Exception exc)
            {
                CTransEvents.Log(this, EventLogEntryType.Error, exc);
                throw exc;
            }
        }

        /// <summary>
        /// To move a do not translate entries from Dictionary to translatable Dictionary.
        /// </summary>
        /// <param name="pEmailAddress"></param>
        /// <param name="pLCID"></param>
        /// <param name="pEntryId"></param>
        /// <param name="pEntry"></param>
        /// <param name="pPOS"></param>
        public void MoveDNTToDictionaryEntry(string pEmailAddress, string pLCID,
            string pEntryId, string pEntry, string pPOS)
        {
            try
            {
                XmlDocument objUSD = CTDMCommon.GetUSD();
                // Finds the entry by ID in any LCID of the user, whatever its current Type.
                XmlNode objNewEntry = objUSD.SelectSingleNode("Dictionaries/RegUser[@EmailAddress=" + CTDMFileHandler.XPathLiteral(pEmailAddress) + "]/Dictionary/Entries/Entry[@ID=" + CTDMFileHandler.XPathLiteral(pEntryId) + "]");

                // If the entry is missing, the method does nothing.
                if (objNewEntry != null)
                {
                    // The duplicate check uses the current base text, pPOS and gender 'U', before
                    // any rename by pEntry.
                    if (!IsSourceDictionaryEntryExist(pEmailAddress, objNewEntry.FirstChild.InnerText, pLCID, pPOS, "U"))
                    {
                        objNewEntry.Attributes["Type"].Value = "multi";
                        // An empty pEntry keeps the stored base text.
                        if (pEntry.Length > 0)
                        {
                            objNewEntry.FirstChild.InnerText = pEntry;
                        }
                        // Meaning ID and Active take the entry's own ID to match the 'id.id' Map
                        // built below, and the base text is copied in as the short definition.
                        objNewEntry.LastChild.Attributes["Active"].Value = pEntryId;
                        objNewEntry.LastChild.FirstChild.Attributes["ID"].Value = pEntryId;

                        objNewEntry.LastChild.FirstChild.LastChild.InnerText = objNewEntry.FirstChild.InnerText;

                        CTDMFileHandler.SaveFile(objUSD, 0);

                        _SourceMap = pEntryId + "." + pEntryId;
                        _SortColumnVal = CTDMCommon.HandleSpecialCharsGet(objNewEntry.FirstChild.InnerText);
                        // FilterColumnVal takes pPOS as given, while the entry's own POS attribute
                        // stays as stored.
                        _FilterColumnVal = pPOS;

                        _MapString.Append("<Map Source='" + _SourceMap + "' SortColumnVal='");
                        _MapString.Append(_SortColumnVal + "' FilterColumnVal='");
                        _MapString.Append(_FilterColumnVal + "'>");
                        _MapString.Append("</Map>");


                        AddMap(pEmailAddress, pLCID, _MapString, (int)SourceTargetMap.CreateDictionaryEntry);

                    }
                    else
                    {
                        throw new CTransClientTDMEx(6001,pEmailAddress);
                    }
                }
            }
            catch (Exception exc)
            {
                CTransEvents.Log(this, EventLogEntryType.Error, exc);
                throw exc;
            }
        }

        /// <summary>
        /// To perform check for source and target entries.
        /// </summary>
        /// <param name="pEmailAddress"></param>
        /// <param name="pXDoc"></param>
        /// <param name="pFilter"></param>
        private void SaveSourceTargetEntry(string pEmailAddress, XmlDocument pXDoc, string pFilter)
        {
            // pFilter must match a node in pXDoc whose parent carries MapID and LCID; otherwise
            // the following reads throw outside the try.
            XmlNode objSrcEntry = pXDoc.SelectSingleNode(pFilter);
            // Side effect: on every call, source or target, _SourceMap and _SourceLCID take the
            // parent's MapID and LCID.
            _SourceMap = objSrcEntry.ParentNode.Attributes["MapID"].Value;
            _SourceLCID = objSrcEntry.ParentNode.Attributes["LCID"].Value;
            // MapID '15.15' gives entry '15', and the stored Entry is searched across all LCIDs of
            // the user.
            string strEntryId = objSrcEntry.ParentNode.Attributes["MapID"].Value.Split('.')[0];
            strEntryId = "//Dictionaries/RegUser[@EmailAddress=" + CTDMFileHandler.XPathLiteral(pEmailAddress) + "]/Dictionary/Entries/Entry[@ID=" + CTDMFileHandler.XPathLiteral(strEntryId) + "]";
            try
            {
                XmlDocument docUSD = CTDMCommon.GetUSD();
                XmlNode objCheckEntry = docUSD.SelectSingleNode(strEntryId);

                if (objCheckEntry != null)
                {
                    // Only the children are replaced, so the stored Entry's attributes such as ID,
                    // Type and POS stay. An unknown ID changes nothing.
                    objCheckEntry.InnerXml = objSrcEntry.InnerXml;
                    CTDMFileHandler.SaveFile(docUSD, 0);
                }
            }
            catch (Exception exc)
            {
                CTransEvents.Log(this, EventLogEntryType.Error, exc);
                throw exc;
            }
        }

        /// <summary>
        /// To delete paricular entry from dictionary
        /// </summary>
        /// <param name="pEmailAddress"></param>
        /// <param name="pEntryId"></param>
        private void DeleteEntry(string pEmailAddress, string pEntryId)
        {
            // pEntryId is a bare entry ID; every caller strips the meaning part first.
            string strPEntryIdFilter = "//Dictionaries/RegUser[@EmailAddress=" + CTDMFileHandler.XPathLiteral(pEmailAddress) + "]";
            strPEntryIdFilter += "/Dictionary/Entries/Entry[@ID=" + CTDMFileHandler.XPathLiteral(pEntryId) + "]";

            try
            {
                XmlDocument docUSD = CTDMCommon.GetUSD();
                XmlNode objHavePEntry = docUSD.SelectSingleNode(strPEntryIdFilter);
                // An absent entry is a no-op. A found entry is removed and the USD is saved at
                // once.
                if (objHavePEntry != null)
                {
                    XmlNode objHavePEntryParent = objHavePEntry.ParentNode;
                    objHavePEntryParent.RemoveChild(objHavePEntry);
                    CTDMFileHandler.SaveFile(docUSD, 0);
                }
            }
            catch (Exception exc)
            {
                CTransEvents.Log(this, EventLogEntryType.Error, exc);
                throw exc;
            }
        }

        /// <summary>
        /// To add target entry to specified source location in USD.
        /// </summary>
        /// <param name="pEmailAddress"></param>
        /// <param name="pXDoc"></param>
        /// <param name="pFilter"></param>
        /// <param name="pWhatEntry"></param>
        private XmlNode AddEntry(string pEmailAddress, XmlDocument pXDoc, string pFilter, int pWhatEntry)
        {
            XmlNode objSrcTgtEntry = null;
            try
            {
                XmlNodeList objEntriesList = pXDoc.SelectNodes(pFilter);

                // One ID is fetched per call, before the loop, so every matched node gets the same
                // value.
                _LatestId = Convert.ToString(CTDMCommon.GetLastUsedId(pEmailAddress) + 1);

                if (objEntriesList.Count != 0)
                {
                    foreach (XmlNode tmp in objEntriesList)
                    {
                        // Source mode sets _SourceMap and the sort and filter values; any other
                        // mode sets _TargetMap and _TargetLCID.
                        if (pWhatEntry == (int)CheckDictEntry.Source)
                        {
                            _SourceMap = _LatestId + "." + _LatestId;
                            _FilterColumnVal = tmp.Attributes["POS"].Value.ToUpper();
                            _SortColumnVal = tmp.FirstChild.InnerText;
                        }
                        else
                        {
                            _TargetMap = _LatestId + "." + _LatestId;
                            _TargetLCID = tmp.Attributes["LCID"].Value;
                        }

                        // The node inside pXDoc itself is changed, so later lookups in the same
                        // document see the new ID.
                        tmp.Attributes["ID"].Value = _LatestId;
                        tmp.LastChild.Attributes["Active"].Value = _LatestId;
                        tmp.LastChild.FirstChild.Attributes["ID"].Value = _LatestId;

                        // The clone is detached from pXDoc. Only the last match's clone is
                        // returned, and null is returned when nothing matches, in which case the
                        // callers' OuterXml throws.
                        objSrcTgtEntry = tmp.Clone();
                    }
                }
            }
            catch (Exception exc)
            {
                CTransEvents.Log(this, EventLogEntryType.Error, exc);
                throw exc;
            }
            return objSrcTgtEntry;
        }

        /// <summary>
        /// To add maps to Mappings.xml when new source/target entries added
        /// </summary>
        /// <param name="pEmailAddress"></param>
        /// <param name="pLCID"></param>
        /// <param name="pMap"></param>
        private void AddMappings(string pEmailAddress, string pLCID, StringBuilder pMap)
        {
            try
            {
                XmlDocument docMapDoc = CTDMCommon.GetDictMap();
                string strSourceMap = "//DictMappings/RegUser[@EmailAddress=" + CTDMFileHandler.XPathLiteral(pEmailAddress) + "]";
                strSourceMap += "/Mappings/Mapping[@SourceLCID=" + CTDMFileHandler.XPathLiteral(pLCID) + "]";

                XmlDocumentFragment docMaps = docMapDoc.CreateDocumentFragment();
                // InnerXml parses the text, so pMap must be well-formed. It may hold several
                // top-level elements.
                docMaps.InnerXml = pMap.ToString();

                // The Mapping for pLCID must already exist for the user; otherwise the null result
                // makes the append throw.
                docMapDoc.SelectSingleNode(strSourceMap).AppendChild(docMaps);

                CTDMFileHandler.SaveFile(docMapDoc, 1);
            }
            catch (Exception exc)
            {
                CTransEvents.Log(this, EventLogEntryType.Error, exc);
                throw exc;
            }
        }

        /// <summary>
        /// To add maps to Mappings.xml file.
        /// </summary>
        /// <param name="pEmailAddress"></param>
        /// <param name="pLCID"></param>
        /// <param name="pMap"></param>
        private void AddMap(string pEmailAddress, string pLCID, StringBuilder pMap, int pSrcTgtMap)
        {
            string strSourceMap = "";
            try
            {
                XmlDocument docMapDoc;
                XmlDocumentFragment docUSDTermMap;

                // CreateTranslationTerm mode appends inside the Map keyed by _SourceMapForNew. Any
                // other mode appends directly under the Mapping for pLCID, as AddMappings does.
                if (pSrcTgtMap == (int)SourceTargetMap.CreateTranslationTerm)
                {
                    strSourceMap = "//DictMappings/RegUser[@EmailAddress=" + CTDMFileHandler.XPathLiteral(pEmailAddress) + "]";
                    strSourceMap += "/Mappings/Mapping[@SourceLCID=" + CTDMFileHandler.XPathLiteral(pLCID) + "]";
                    strSourceMap += "/Map[@Source=" + CTDMFileHandler.XPathLiteral(_SourceMapForNew) + "]";
                }
                else
                {
                    strSourceMap = "//DictMappings/RegUser[@EmailAddress=" + CTDMFileHandler.XPathLiteral(pEmailAddress) + "]";
                    strSourceMap += "/Mappings/Mapping[@SourceLCID=" + CTDMFileHandler.XPathLiteral(pLCID) + "]";
                }

                docMapDoc = CTDMCommon.GetDictMap();
                docUSDTermMap = docMapDoc.CreateDocumentFragment();
                docUSDTermMap.InnerXml = pMap.ToString();

                docMapDoc.SelectSingleNode(strSourceMap).AppendChild(docUSDTermMap);
                CTDMFileHandler.SaveFile(docMapDoc, 1);
            }
            catch (Exception exc)
            {
                CTransEvents.Log(this, EventLogEntryType.Error, exc);
                throw exc;
            }
        }

        /// <summary>
        /// Transform Mapping.xml for search functionality mainly inclduing source filter like alphhabets.
        /// </summary>
        /// <param name="pNode"></param>
        /// <returns></returns>
        private XmlDocument TransformMappingsV2(XmlNode pNode)
        {
			XslCompiledTransform objXsl = new XslCompiledTransform();    
			// The stylesheet is loaded by relative file name and compiled again on every call.
			objXsl.Load("XSLDictEntry.xslt");

			// No parameters are passed, so paging values are not given to the stylesheet, unlike
			// in TransformMappings.
			XsltArgumentList objArgs = new XsltArgumentList();

			StringBuilder sbResult = new StringBuilder();
			StringWriter objWriter = new StringWriter(sbResult);

			XmlDocument objXDoc = new XmlDocument();
			// Copying pNode into its own document makes the transform run over only this Mapping.
			objXDoc.LoadXml(pNode.OuterXml);

			XmlNode objXNode = objXDoc.SelectSingleNode("Mapping");
			objXsl.Transform(objXNode, objArgs, objWriter); 

            XmlDocument objXTransform = new XmlDocument();
            // The output is parsed as XML, so the stylesheet must produce a single root.
            // LoadEntries and LoadEntriesV2 read SourceId and TargetId from each child of that
            // root.
            objXTransform.LoadXml(objWriter.GetStringBuilder().ToString());

			return objXTransform;
        }


        /// <summary>
        /// Transform Mapping.xml for search functionality mainly inclduing source filter like alphhabets.
        /// </summary>
        /// <param name="pNode"></param>
        /// <param name="pPageNo"></param>
        /// <param name="pPageSize"></param>
        /// <returns></returns>
        private XmlDocument TransformMappings(XmlNode pNode,int pPageNo, int pPageSize)
        {
			XslCompiledTransform objXsl = new XslCompiledTransform();    
			objXsl.Load("XSLDictEntry.xslt");

			XsltArgumentList objArgs = new XsltArgumentList();
			objArgs.AddParam("recordsPerPage","",pPageSize);
			// The page number is passed zero-based: pPageNo 3 with pPageSize 20 sends pageNumber 2
			// and recordsPerPage 20.
			objArgs.AddParam("pageNumber","",(pPageNo-1));

			StringBuilder sbResult = new StringBuilder();
			StringWriter objWriter = new StringWriter(sbResult);

			XmlDocument objXDoc = new XmlDocument();
			objXDoc.LoadXml(pNode.OuterXml);

			XmlNode objXNode = objXDoc.SelectSingleNode("Mapping");
			objXsl.Transform(objXNode, objArgs, objWriter); 

            XmlDocument objXTransform = new XmlDocument();
            objXTransform.LoadXml(objWriter.GetStringBuilder().ToString());

			return objXTransform;
        }

        /// <summary>
        /// To build index for USD file for faster search.
        /// </summary>
        /// <param name="pEMailAddress"></param>
        /// <param name="nav"></param>
        /// <returns></returns>
        private IndexingXPathNavigator BuildIndex(string pEMailAddress,XPathNavigator nav)
        {
            IndexingXPathNavigator iNav = new IndexingXPathNavigator(nav);
            // Key 'EntryId' indexes this user's Entry elements by @ID; other users' entries cannot
            // be reached through it.
            iNav.AddKey("EntryId", "//Dictionaries/RegUser[@EmailAddress=" + CTDMFileHandler.XPathLiteral(pEMailAddress) + "]/Dictionary/Entries/Entry", "@ID");
            // The indexes must be built before any key() lookup.
            iNav.BuildIndexes();
            return iNav;
        }

        private bool FilterMatch(string strTermFilter, string strBaseForm)
        {
            bool bReturn = false;
            string strFilter = null;

            // An empty filter accepts every base form.
            if (strTermFilter.Length == 0)
                bReturn = true;

            else
            {
                // The filter text goes into the patterns below without escaping, so characters
                // with regex meaning keep that meaning.
                int iLocStar = strTermFilter.IndexOf("*");

                if (iLocStar < 0)        /* no star in string */
                {
                    // With no star, the whole strings must be equal ignoring case, so 'Run'
                    // matches 'run' only.
                    if (strTermFilter.ToUpper() == strBaseForm.ToUpper())
                        bReturn = true;
                }

                else if (iLocStar == 0)	/* star at beginning */
                {
                    int iLocLastStar = strTermFilter.LastIndexOf("*");
                    // With a single leading star, '*ing' becomes \b\w*ing\b, which matches any
                    // word in the base form ending in 'ing', such as 'running'.
                    if (iLocStar == iLocLastStar)
                    {
                        strFilter = strTermFilter.Substring(1);
                        Match objMatchPattern = Regex.Match(strBaseForm, @"\b\w*" + strFilter + @"\b", RegexOptions.IgnoreCase);

                        if (objMatchPattern.Success)
                            bReturn = true;
                    }

                    else
                    {
                        // With a leading star and more stars, the first and last characters are
                        // dropped, so '*ell*' becomes \b\w*ell\w*\b and matches 'hello'.
                        strFilter = strTermFilter.Substring(1, strTermFilter.Length - 2);
                        Match objMatchPattern = Regex.Match(strBaseForm, @"\b\w*" + strFilter + @"\w*\b", RegexOptions.IgnoreCase);

                        if (objMatchPattern.Success)
                            bReturn = true;
                    }
                }

                else
                {
                    // With a star that is not first, the last character is dropped for a prefix
                    // match, so 'run*' matches 'running' anywhere a word starts.
                    strFilter = strTermFilter.Substring(0, strTermFilter.Length - 1);
                    Match objMatchPattern = Regex.Match(strBaseForm, @"\b" + strFilter + @"\w*\b", RegexOptions.IgnoreCase);

                    if (objMatchPattern.Success)
                        bReturn = true;
                }
            }
            return bReturn;
        }

        private void LoadEntriesV2(string pEMailAddress, XmlDocument pDoc, string strTermFilter)
        {
            string strSeperatorMap = ".";
            string strSeperatorID = "|";
            string strLCID;

            string strEntryId = "";
            string strMapId = "";
            string strBF = "";
            string strShortDef = "";
            string strPOS = "";
            char[] strSepID = strSeperatorID.ToCharArray();
            char[] strSepMap = strSeperatorMap.ToCharArray();

            // Cleared first; the calling method reads the buffer afterwards.
            _lsbEntry.Length = 0;
            _lsbEntry.Append("<Entries>");

            try
            {
				XPathDocument docUSD = new XPathDocument(CTDMCommon.GetUSDReader());
                XPathNavigator navUSD = docUSD.CreateNavigator();
                IndexingXPathNavigator iNavUSD = BuildIndex(pEMailAddress, navUSD);

                foreach (XmlNode objMap in pDoc.DocumentElement.ChildNodes)
                {
					// SourceId is 'entry.meaning': '15.2' selects entry '15' and its meaning '2'.
					strEntryId = objMap.Attributes["SourceId"].Value.Split(strSepMap)[0].ToString();
					strMapId = objMap.Attributes["SourceId"].Value.Split(strSepMap)[1].ToString();
                    string strEntFilterUSD = "key('EntryId'," + CTDMFileHandler.XPathLiteral(strEntryId) + ")";

                    // Get Source Entry
                    XPathNodeIterator objEntry = iNavUSD.Select(strEntFilterUSD);

                    if (objEntry.MoveNext())
                    {
                        strPOS = objEntry.Current.GetAttribute("POS", "");
                        strPOS = CTDMCommon.DeConvertPOS(strPOS);

                        objEntry.Current.MoveToFirstChild();
                        strBF = objEntry.Current.Value;
                        strBF = CTDMCommon.HandleSpecialCharsGet(strBF);

						// The filter is applied to the base form after HandleSpecialCharsGet.
						// Sources that do not match are left out entirely.
						if (FilterMatch(strTermFilter,strBF))
						{
							objEntry.Current.MoveToParent();
							XPathNodeIterator objMeanings = objEntry.Current.Select("./Meanings/Meaning[@ID=" + CTDMFileHandler.XPathLiteral(strMapId) + "]/ShortDef");

							objMeanings.MoveNext();
							strShortDef = objMeanings.Current.Value;
							strShortDef = CTDMCommon.HandleSpecialCharsGet(strShortDef);

							_lsbEntry.Append("<Entry E_ID='" + objMap.Attributes["SourceId"].Value + "' ");
							_lsbEntry.Append("E_Source='" + strBF + "' ");
							_lsbEntry.Append("E_POS='" + strPOS + "' ");
							_lsbEntry.Append("E_SDef='" + strShortDef + "' >");
							_lsbEntry.Append("<Targets>");

							// The loop stops before the last '|' piece. For '9.9|11.11|', the
							// pieces '9.9' and '11.11' are read and the empty tail is skipped.
							string[] strTargetMapIds = objMap.Attributes["TargetId"].Value.Split(strSepID);
							for (int iCount = strTargetMapIds.GetLowerBound(0); iCount < strTargetMapIds.GetUpperBound(0); iCount++)
							{
							
								string strTgtEntryId = (string)strTargetMapIds.GetValue(iCount).ToString().Split(strSepMap).GetValue(0);
								strEntFilterUSD = "key('EntryId'," + CTDMFileHandler.XPathLiteral(strTgtEntryId) + ")";

								objEntry = iNavUSD.Select(strEntFilterUSD);

								if (objEntry.MoveNext())
								{
									// Each found target contributes its base form, its map ID and
									// its own LCID; a missing target entry is skipped.
									strLCID = objEntry.Current.GetAttribute("LCID", "");
									objEntry.Current.MoveToFirstChild();
									_lsbEntry.Append("<Target ");
									_lsbEntry.Append("BF='"+CTDMCommon.HandleSpecialCharsGet(objEntry.Current.Value)+"'");
									_lsbEntry.Append(" ID='"+ strTargetMapIds.GetValue(iCount).ToString()+"'");
									_lsbEntry.Append(" LCID='"+strLCID+"'>");
									_lsbEntry.Append("</Target>");
									
								}
							}

							_lsbEntry.Append("</Targets>");
							_lsbEntry.Append("</Entry>");
						}
					}
				}

				_lsbEntry.Append("</Entries>");
                 
            }

            catch (Exception exc)
            {
                CTransEvents.Log(this, EventLogEntryType.Error, exc);
                throw exc;
            }
        }

        private void LoadEntries(string pEMailAddress, XmlDocument pDoc)
        {
            string strSeperatorMap = ".";
            string strSeperatorID = "|";
            string strLCID;

            string strEntryId = "";
            string strMapId = "";
            string strBF = "";
            string strShortDef = "";
            string strPOS = "";
            string strWord1 = "";
            string strWord2 = "";
            string strWord3 = "";
            string strWord4 = "";
            string strWord5 = "";
            string strWord1_ID = "";
            string strWord2_ID = "";
            string strWord3_ID = "";
            string strWord4_ID = "";
            string strWord5_ID = "";
            char[] strSepID = strSeperatorID.ToCharArray();
            char[] strSepMap = strSeperatorMap.ToCharArray();

            _lsbEntry.Length = 0;
            _lsbEntry.Append("<Entries>");

            try
            {
                XPathDocument docUSD = new XPathDocument(CTDMCommon.GetUSDReader());
                XPathNavigator navUSD = docUSD.CreateNavigator();
                IndexingXPathNavigator iNavUSD = BuildIndex(pEMailAddress, navUSD);

                foreach (XmlNode objMap in pDoc.DocumentElement.ChildNodes)
                {
                    // The slots are reset for every Map so a target from one row never fills the
                    // next.
                    strWord1 = "";
                    strWord2 = "";
                    strWord3 = "";
                    strWord4 = "";
                    strWord5 = "";
                    strWord1_ID = "";
                    strWord2_ID = "";
                    strWord3_ID = "";
                    strWord4_ID = "";
                    strWord5_ID = "";

                    strEntryId = (string)objMap.Attributes["SourceId"].Value.Split(strSepMap).GetValue(0);
                    strMapId = (string)objMap.Attributes["SourceId"].Value.Split(strSepMap).GetValue(1);
                    string strEntFilterUSD = "key('EntryId'," + CTDMFileHandler.XPathLiteral(strEntryId) + ")";

                    // Get Source Entry
                    XPathNodeIterator objEntry = iNavUSD.Select(strEntFilterUSD);

                    if (objEntry.MoveNext())
                    {
                        strPOS = objEntry.Current.GetAttribute("POS", "");
                        strPOS = CTDMCommon.DeConvertPOS(strPOS);

                        objEntry.Current.MoveToFirstChild();
                        strBF = objEntry.Current.Value;
                        strBF = CTDMCommon.HandleSpecialCharsGet(strBF);

                        objEntry.Current.MoveToParent();
                        XPathNodeIterator objMeanings = objEntry.Current.Select("./Meanings/Meaning[@ID=" + CTDMFileHandler.XPathLiteral(strMapId) + "]/ShortDef");

                        objMeanings.MoveNext();
                        strShortDef = objMeanings.Current.Value;
                        strShortDef = CTDMCommon.HandleSpecialCharsGet(strShortDef);

                        string[] strTargetMapIds = objMap.Attributes["TargetId"].Value.Split(strSepID);

                        // Uses the same bound as LoadEntriesV2, so the last '|' piece is not read.
                        for (int iCount = strTargetMapIds.GetLowerBound(0); iCount < strTargetMapIds.GetUpperBound(0); iCount++)
                        {
                            string strTgtEntryId = (string)strTargetMapIds.GetValue(iCount).ToString().Split(strSepMap).GetValue(0);
                            strEntFilterUSD = "key('EntryId'," + CTDMFileHandler.XPathLiteral(strTgtEntryId) + ")";

                            objEntry = iNavUSD.Select(strEntFilterUSD);

                            if (objEntry.MoveNext())
                            {
                                strLCID = objEntry.Current.GetAttribute("LCID", "");
                                objEntry.Current.MoveToFirstChild();

                                // Only five LCIDs have columns. A target with any other LCID is
                                // dropped, and a later target with the same LCID overwrites an
                                // earlier one.
                                switch (strLCID)
                                {
                                    case "0x0809": // English
                                        strWord1 = objEntry.Current.Value;
                                        strWord1 = CTDMCommon.HandleSpecialCharsGet(strWord1);
                                        strWord1_ID = strTargetMapIds.GetValue(iCount).ToString();
                                        break;
                                    case "0x040C": // French
                                        strWord2 = objEntry.Current.Value;
                                        strWord2 = CTDMCommon.HandleSpecialCharsGet(strWord2);
                                        strWord2_ID = strTargetMapIds.GetValue(iCount).ToString();
                                        break;
                                    case "0x0407": // German
                                        strWord3 = objEntry.Current.Value;
                                        strWord3 = CTDMCommon.HandleSpecialCharsGet(strWord3);
                                        strWord3_ID = strTargetMapIds.GetValue(iCount).ToString();
                                        break;
                                    case "0x0410": // Italian
                                        strWord4 = objEntry.Current.Value;
                                        strWord4 = CTDMCommon.HandleSpecialCharsGet(strWord4);
                                        strWord4_ID = strTargetMapIds.GetValue(iCount).ToString();
                                        break;
                                    case "0x0C0A": // Spanish
                                        strWord5 = objEntry.Current.Value;
                                        strWord5 = CTDMCommon.HandleSpecialCharsGet(strWord5);
                                        strWord5_ID = strTargetMapIds.GetValue(iCount).ToString();
                                        break;
                                }

                            }
                        }
                    }

                    // Called for every Map, including those whose source entry was not found in
                    // the index.
                    CreateEntryData(objMap.Attributes["SourceId"].Value, strBF, strPOS, strShortDef,
                        strWord1, strWord2, strWord3, strWord4, strWord5,
                        strWord1_ID, strWord2_ID, strWord3_ID, strWord4_ID, strWord5_ID);

                }
                _lsbEntry.Append("</Entries>");

            }

            catch (Exception exc)
            {
                CTransEvents.Log(this, EventLogEntryType.Error, exc);
                throw exc;
            }
        }

        /// <summary>
        /// Helper method to store entry in Xml for grid display.
        /// </summary>
        /// <param name="_lSourceEntryId"></param>
        /// <param name="_lSourceEntry"></param>
        /// <param name="_lPOS"></param>
        /// <param name="_lSDef"></param>
        /// <param name="_lT1"></param>
        /// <param name="_lT2"></param>
        /// <param name="_lT3"></param>
        /// <param name="_lT4"></param>
        /// <param name="_lT5"></param>
        /// <param name="_lT1_ID"></param>
        /// <param name="_lT2_ID"></param>
        /// <param name="_lT3_ID"></param>
        /// <param name="_lT4_ID"></param>
        /// <param name="_lT5_ID"></param>
        private void CreateEntryData(string _lSourceEntryId, string _lSourceEntry, string _lPOS, string _lSDef,
            string _lT1, string _lT2, string _lT3, string _lT4, string _lT5,
            string _lT1_ID, string _lT2_ID, string _lT3_ID, string _lT4_ID, string _lT5_ID)
        {
            // Writes one Entry element per row. The attribute names become the DataSet column
            // names in GetDictionaryEntry, and values are inserted as given inside single quotes.
            _lsbEntry.Append("<Entry E_ID='" + _lSourceEntryId + "' ");
            _lsbEntry.Append("E_Source='" + _lSourceEntry + "' ");
            _lsbEntry.Append("E_POS='" + _lPOS + "' ");
            _lsbEntry.Append("E_SDef='" + _lSDef + "' ");
            _lsbEntry.Append("ENGLISH='" + _lT1 + "' ");
            _lsbEntry.Append("FRENCH='" + _lT2 + "' ");
            _lsbEntry.Append("GERMAN='" + _lT3 + "' ");
            _lsbEntry.Append("ITALIAN='" + _lT4 + "' ");
            _lsbEntry.Append("SPANISH='" + _lT5 + "' ");
            _lsbEntry.Append("ENGLISH_ID='" + _lT1_ID + "' ");
            _lsbEntry.Append("FRENCH_ID='" + _lT2_ID + "' ");
            _lsbEntry.Append("GERMAN_ID='" + _lT3_ID + "' ");
            _lsbEntry.Append("ITALIAN_ID='" + _lT4_ID + "' ");
            _lsbEntry.Append("SPANISH_ID='" + _lT5_ID + "'>");
            _lsbEntry.Append("</Entry>");
        }

        /// <summary>
        /// To delete paricular node from XmlDocument.
        /// </summary>
        /// <param name="pDoc"></param>
        /// <param name="pFilter"></param>
        private void DeleteMapping(ref XmlDocument pDoc, string pFilter)
        {
            // Removes only the first match; with no match, objXNode is null and reading ParentNode
            // throws. The caller saves the document.
            XmlNode objXNode = pDoc.SelectSingleNode(pFilter);
            XmlNode objXNodeParent = objXNode.ParentNode;
            objXNodeParent.RemoveChild(objXNode);
        }
    }
}
