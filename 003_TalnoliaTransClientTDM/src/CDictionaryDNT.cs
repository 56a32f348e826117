/*
 * Manages the entries of Type 'dnt' inside the per-user XML document returned by
 * CTDMCommon.GetUSD. Each entry is scoped by a RegUser EmailAddress and an Entries LCID. Most
 * methods first pass the LCID through CTDMCommon.CheckForChineseLanguage, build an XPath string
 * from their arguments, then either read matching Entry nodes or edit the loaded document and
 * write it back with CTDMFileHandler.SaveFile. Creation and editing check length with
 * IsDNTLengthValid and duplicates with an IsDNTExist overload before touching the document, and
 * throw CTransClientTDMEx when a check fails. Listing filters entry text with FilterMatch and
 * pages the result through CTDMCommon.TransformDicEntryXML into a DataSet, and most failures are
 * logged through CTransEvents and rethrown.
 */
using System;
using System.Data;
using System.Diagnostics;
using System.Xml;
using Talnolia.Common;
using Talnolia.TransClient.Common;

namespace Talnolia.TransClient.TDM
{
    public class CDictionaryDNT
	{
        #region Private Data Members
        /// <summary>
        /// Each CreateNewDNTEntry call parses a fresh template into this field; only the OuterXml
        /// of its filled-in Entry is passed on, and the template document itself is not written
        /// back.
        /// </summary>
        private XmlDocument _USDTMP = null;
        /// <summary>
        /// Shared instance state: GetDictionaryDNT stores the wrapper of matched entries here and
        /// CreateNewDNTEntry stores the template Entry, so the value reflects whichever of these
        /// ran last.
        /// </summary>
        private XmlNode _DNTNode;
        /// <summary>
        /// Replaced on each successful GetDictionaryDNT call and returned from it.
        /// </summary>
        private DataSet dsDNT;
        /// <summary>
        /// Resolved once from CTransRegistry.GetFolderPath when the type is first used, and shared
        /// by all instances.
        /// </summary>
        private static string _Directory = CTransRegistry.GetFolderPath();
        private static string _filePathUSDTMP = _Directory + @"\Talnolia\USDTMP.xml";
        #endregion

        #region Public Member Functions
        /// <summary>
        /// Default constructor
        /// </summary>
        public CDictionaryDNT()
		{
		}

        /// <summary>
        /// Overload without a text filter: it passes an empty strFilter, which FilterMatch treats
        /// as matching every entry.
        /// </summary>
        public DataSet GetDictionaryDNT(string pEmailAddress, string pLCID, string pFilter,
            int pPageNo, int pPageSize, out int pTotalRec)
        {
            return GetDictionaryDNT(pEmailAddress, pLCID, pFilter, pPageNo, pPageSize, "", out pTotalRec);
        }

        /// <summary>
        /// Returns one page of dnt entries for a user and locale as a DataSet. When pFilter is
        /// 'ALL' in any case, every dnt entry is selected; otherwise the part of pFilter before the
        /// first '|' must equal the POS attribute. Entries whose first child text passes
        /// FilterMatch against strFilter are wrapped in a DNTEntries element, then paged by
        /// CTDMCommon.TransformDicEntryXML. pTotalRec counts the entries before strFilter is
        /// applied.
        /// </summary>
        public DataSet GetDictionaryDNT(string pEmailAddress, string pLCID, string pFilter,
            int pPageNo, int pPageSize, string strFilter, out int pTotalRec)
        {
            // The locale is normalised before it goes into the XPath, the same step the create,
            // save and existence-check methods take, so lookups use the same LCID value.
            pLCID = CTDMCommon.CheckForChineseLanguage(pLCID);
            string strXPATH = "";
            string[] strFilterArray = null;

            // pFilter must not be null, because ToUpper is called on it.
            if (pFilter.ToUpper() == "ALL")
            {
                strXPATH = @"/Dictionaries/RegUser[@EmailAddress='" + pEmailAddress + "']/Dictionary/Entries[@LCID='" + pLCID + "']/Entry[@Type='dnt']";
            }
            else
            {
                // Split always yields at least one element, so a filter with no '|' is compared to
                // POS as a whole.
                strFilterArray = pFilter.Split('|');
                strXPATH = "/Dictionaries/RegUser[@EmailAddress='" + pEmailAddress + "']/Dictionary";
                strXPATH += "/Entries[@LCID='" + pLCID + "']";
                strXPATH += "/Entry[@Type='dnt' and @POS='" + strFilterArray[0].ToString() + "']";
            }
            try
            {
                // The document is loaded through a reader here rather than through GetUSD, and the
                // reader is closed as soon as loading finishes.
                XmlTextReader objXmlReader = CTDMCommon.GetUSDReader();
                XmlDataDocument objXdoc = new XmlDataDocument();
                objXdoc.Load(objXmlReader);
                objXmlReader.Close();

                XmlNodeList objDNTNodeList = objXdoc.SelectNodes(strXPATH);


                System.Text.StringBuilder strDNTBuilder = new System.Text.StringBuilder();
                strDNTBuilder.Append("<DNTEntries>");
                foreach (XmlNode objDNTNode in objDNTNodeList)
                {
                    // The first child's text is the value tested; every Entry is assumed to have
                    // at least one child node.
                    if (FilterMatch(strFilter, objDNTNode.ChildNodes[0].InnerText))
                    {
                        strDNTBuilder.Append(objDNTNode.OuterXml);
                    }
                }
                strDNTBuilder.Append("</DNTEntries>");

                // Parsing the collected OuterXml again gives a standalone document whose root
                // holds only the matched entries, which is the node TransformDicEntryXML receives.
                XmlDocument objTempDoc = new XmlDocument();
                objTempDoc.LoadXml(strDNTBuilder.ToString());
                _DNTNode = objTempDoc.DocumentElement;
                // This is the XPath match count, taken before strFilter: 10 POS matches of which 3
                // pass strFilter still report 10.
                pTotalRec = objDNTNodeList.Count;

                // Paging by pPageNo and pPageSize happens here. The DictionaryEntries element is
                // selected from a copy of the result and read into the DataSet.
                XmlNode objTransformedNode = CTDMCommon.TransformDicEntryXML(_DNTNode, "Entry", pPageNo, pPageSize);
                XmlDocument objTempDocTransform = new XmlDocument();
                objTempDocTransform.LoadXml(objTransformedNode.OuterXml);
                XmlNodeReader xnReader = new XmlNodeReader(objTempDocTransform.SelectSingleNode("DictionaryEntries"));

                XmlDataDocument xmlDataDoc = new XmlDataDocument();

                // The DataSet comes from a new XmlDataDocument, so ReadXml infers its tables from
                // the paged XML alone.
                dsDNT = xmlDataDoc.DataSet;


                dsDNT.ReadXml(xnReader);
            }
            catch (Exception err)
            {
                // The error is logged and then rethrown, so callers still see the failure.
                CTransEvents.Log(this, EventLogEntryType.Error, err);
                throw err;
            }
            return dsDNT;
        }

        /// <summary>
        /// Decides, ignoring case, whether strBaseForm passes a term filter. An empty filter
        /// matches everything. With no '*', the whole text must equal the filter. A single leading
        /// '*' tests for a word ending in the rest. A leading and a trailing '*' test for a word
        /// containing the middle. A first '*' anywhere else tests for a word starting with
        /// everything but the last character.
        /// </summary>
        private bool FilterMatch(string strTermFilter, string strBaseForm)
        {
            bool blnMatch = false;
            string strSearchTerm = null;

            // strTermFilter must not be null, and an empty filter accepts every entry.
            if (strTermFilter.Length == 0)
            {
                blnMatch = true;
            }
            else
            {
                //check if filter has atleast one wild char '*'
                int intWildPOS = strTermFilter.IndexOf("*");
                if (intWildPOS < 0) //no wild char
                {
                    // Both sides are upper-cased before comparison, so 'paris' equals 'PARIS'; the
                    // text must match as a whole, not as one word inside it.
                    if (strTermFilter.ToUpper() == strBaseForm.ToUpper())
                    {
                        blnMatch = true;
                    }
                }
                else if (intWildPOS == 0)
                {
                    // check if it is "contins" .ie only first and last chars are wild
                    int intLastWild = strTermFilter.LastIndexOf("*");
                    // A single '*' at position 0: '*ton' becomes \b\w*ton\b, which matches any
                    // word in the text that ends in 'ton'.
                    if (intWildPOS == intLastWild)
                    {
                        strSearchTerm = strTermFilter.Substring(1);
                        System.Text.RegularExpressions.Match objMatch = System.Text.RegularExpressions.Regex.Match(strBaseForm, @"\b\w*" + strSearchTerm + @"\b", System.Text.RegularExpressions.RegexOptions.IgnoreCase);
                        if (objMatch.Success)
                        {
                            blnMatch = true;
                        }
                    }
                    else
                    {
                        // More than one '*', with the first at position 0: the first and last
                        // characters are cut off, so '*ari*' becomes \b\w*ari\w*\b, a word
                        // containing 'ari'.
                        strSearchTerm = strTermFilter.Substring(1, strTermFilter.Length - 2);
                        System.Text.RegularExpressions.Match objMatch = System.Text.RegularExpressions.Regex.Match(strBaseForm, @"\b\w*" + strSearchTerm + @"\w*\b", System.Text.RegularExpressions.RegexOptions.IgnoreCase);
                        if (objMatch.Success)
                        {
                            blnMatch = true;
                        }

                    }
                }
                else
                {
                    // The first '*' is past position 0: the last character is dropped, so 'Par*'
                    // becomes \bPar\w*\b, a word starting with 'Par'.
                    strSearchTerm = strTermFilter.Substring(0, strTermFilter.Length - 1);
                    System.Text.RegularExpressions.Match objMatch = System.Text.RegularExpressions.Regex.Match(strBaseForm, @"\b" + strSearchTerm + @"\w*\b", System.Text.RegularExpressions.RegexOptions.IgnoreCase);
                    if (objMatch.Success)
                    {
                        blnMatch = true;
                    }
                }
            }
            return blnMatch;
        }


        /// <summary>
        /// This function will return DNTEntry
        /// </summary>
        /// <param name="pEmailAddress"></param>
        /// <param name="pDNTID"></param>
        /// <returns></returns>
        public string GetDNTEntry(string pEmailAddress, string pDNTID, string pLCID)
        {
            pLCID = CTDMCommon.CheckForChineseLanguage(pLCID);
            // Finds one dnt entry by ID in the user's entries for the normalised locale. It
            // returns the entry's OuterXml, or an empty string when nothing matches; if IDs
            // repeat, the first in document order is returned.
            string strXPATH = "//Dictionaries/RegUser[@EmailAddress='" + pEmailAddress + "']/Dictionary/Entries[@LCID='" + pLCID + "']/Entry[@Type='dnt' and @ID='" + pDNTID + "']";
            XmlDocument objUSD = CTDMCommon.GetUSD();
            XmlNode objDNTNode = objUSD.SelectSingleNode(strXPATH);

            if (objDNTNode != null)
            {
                return objDNTNode.OuterXml;
            }
            else
            {
                return "";
            }
        }


        /// <summary>
        /// Returns true when a dnt entry for the user and locale has Base text exactly equal,
        /// case-sensitively, to pDNTEntry. A non-empty strDNTID leaves out the entry with that ID,
        /// so an entry is not counted as its own duplicate. Unlike IsDNTExist, POS is ignored.
        /// </summary>
        public bool DoesDNTEntryExist(string pEmailAddress, string pLCID, string pDNTEntry, string strDNTID)
        {
            pLCID = CTDMCommon.CheckForChineseLanguage(pLCID);
            string strXPATH = null;
            bool blnExist = false;

            // An empty ID excludes nothing; MoveTermtoDNT calls it this way.
            if (strDNTID == "")
            {

                strXPATH = @"//Dictionaries/RegUser[@EmailAddress='" + pEmailAddress + "']/Dictionary/Entries[@LCID='" + pLCID + "']/Entry[@Type='dnt']";
            }
            else
            {
                strXPATH = @"//Dictionaries/RegUser[@EmailAddress='" + pEmailAddress + "']/Dictionary/Entries[@LCID='" + pLCID + "']/Entry[@Type='dnt' and @ID !='" + strDNTID + "']";
            }

            XmlDocument objUSD = CTDMCommon.GetUSD();
            XmlNodeList objDNTNodeList = objUSD.SelectNodes(strXPATH);
            if (objDNTNodeList != null)
            {
                XmlNode objBaseFormNode = null;
                foreach (XmlNode objDNTNode in objDNTNodeList)
                {
                    // Each selected entry must have a Base child, since its InnerText is read
                    // without a null check.
                    objBaseFormNode = objDNTNode.SelectSingleNode("Base");
                    if (objBaseFormNode.InnerText == pDNTEntry)
                    {
                        blnExist = true;
                        break;
                    }
                }
            }
            return blnExist;
        }

        /// <summary>
        /// This function will create new entry
        /// </summary>
        /// <param name="pEmailAddress"></param>
        /// <param name="pEntry"></param>
        /// <param name="pPos"></param>
        /// <param name="pLCID"></param>
        /// <param name="pShortDef"></param>
        /// <param name="pLongDef"></param>
        public void CreateNewDNTEntry(string pEmailAddress, string pEntry, string pPos, string pLCID, string pShortDef, string pLongDef)
        {
            // Adds a dnt entry with the given POS and both definitions. It first asks IsDNTExist
            // whether the user and locale already have the same text with the same POS, and throws
            // I18N_EX_3001 if so. Unlike the three-argument overload, it does not call
            // IsDNTLengthValid.
            try
            {
                pLCID = CTDMCommon.CheckForChineseLanguage(pLCID);

                if (!IsDNTExist(pEmailAddress, pEntry, pLCID, pPos))
                {
                    // A new template is parsed on every call, so values written for one entry
                    // never carry into the next.
                    _USDTMP = new XmlDocument();
                    string USDTemplate = CTDMCommon.GetUSDTemplate();
                    _USDTMP.LoadXml(USDTemplate);
                    // The template's first Entry is filled in. Every attribute assigned below must
                    // already exist in the template, or the assignment throws.
                    _DNTNode = _USDTMP.SelectSingleNode("Dictionaries/RegUser/Dictionary/Entries/Entry");

                    // The new ID is one more than CTDMCommon.GetLastUsedId for the user, so 41
                    // gives '42'. The same value goes into the Entry ID, the last child's Active
                    // attribute and that child's first child's ID.
                    string DNTID = Convert.ToString(CTDMCommon.GetLastUsedId(pEmailAddress) + 1);
                    // If the template has no Entry node, nothing is added and no error is raised.
                    if (_DNTNode != null)
                    {
                        _DNTNode.Attributes["ID"].Value = DNTID;
                        _DNTNode.Attributes["Type"].Value = "dnt";
                        _DNTNode.Attributes["POS"].Value = pPos;
                        _DNTNode.Attributes["LCID"].Value = pLCID;
                        _DNTNode.Attributes["WSDVer"].Value = "1";
                        _DNTNode.Attributes["Status"].Value = "0";
                        // The first child takes the entry text untrimmed, and the duplicate checks
                        // later compare against it exactly.
                        _DNTNode.FirstChild.InnerText = pEntry;
                        _DNTNode.FirstChild.Attributes["Gender"].Value = "U";
                        _DNTNode.LastChild.Attributes["Active"].Value = DNTID;
                        _DNTNode.LastChild.FirstChild.Attributes["ID"].Value = DNTID;
                        // Within the last child's first child, the first child takes the long
                        // definition and the last child takes the short one.
                        _DNTNode.LastChild.FirstChild.FirstChild.InnerText = pLongDef;
                        _DNTNode.LastChild.FirstChild.LastChild.InnerText = pShortDef;

                        // The entry is appended as a string under this user's Entries element for
                        // the locale, through CTDMCommon.AddNodeToUSD.
                        string strParentNodePath = "/Dictionaries/RegUser[@EmailAddress='" + pEmailAddress + "']/Dictionary/Entries[@LCID='" + pLCID + "']";
                        CTDMCommon.AddNodeToUSD(pEmailAddress, strParentNodePath, _DNTNode.OuterXml);
                    }
                }
                else
                {

                    throw new CTransClientTDMEx((int)CTransClientTDMExceptionType.I18N_EX_3001, pEmailAddress);
                }
            }
            catch (Exception err)
            {
                CTransEvents.Log(this, EventLogEntryType.Error, err);
                throw err;
            }
        }

        /// <summary>
        /// This function will create new entry
        /// </summary>
        /// <param name="pEmailAddress"></param>
        /// <param name="pEntry"></param>
        /// <param name="pLCID"></param>
        public void CreateNewDNTEntry(string pEmailAddress, string pEntry, string pLCID)
        {
            // Adds a dnt entry with POS 'PNOUN', Level 'bas' and no definitions. The length check
            // runs first and throws I18N_EX_3002 when the trimmed text is empty or longer than 320
            // characters. The duplicate check runs second, across every POS, and throws
            // I18N_EX_3001. MoveTermtoDNT relies on this overload.
            try
            {
                pLCID = CTDMCommon.CheckForChineseLanguage(pLCID);

                if (IsDNTLengthValid(pEntry))
                {
                    if (!IsDNTExist(pEmailAddress, pEntry, pLCID))
                    {
                        _USDTMP = new XmlDocument();
                        string USDTemplate = CTDMCommon.GetUSDTemplate();
                        _USDTMP.LoadXml(USDTemplate);
                        _DNTNode = _USDTMP.SelectSingleNode("Dictionaries/RegUser/Dictionary/Entries/Entry");

                        if (_DNTNode != null)
                        {
                            // The ID is GetLastUsedId plus one, as in the other overload, but here
                            // only the Entry ID attribute is set.
                            _DNTNode.Attributes["ID"].Value = Convert.ToString(CTDMCommon.GetLastUsedId(pEmailAddress) + 1);
                            _DNTNode.Attributes["Type"].Value = "dnt";
                            _DNTNode.Attributes["POS"].Value = "PNOUN";
                            _DNTNode.Attributes["LCID"].Value = pLCID;
                            _DNTNode.Attributes["WSDVer"].Value = "1";
                            _DNTNode.Attributes["Level"].Value = "bas";
                            _DNTNode.Attributes["Status"].Value = "0";
                            _DNTNode.FirstChild.InnerText = pEntry;
                            _DNTNode.FirstChild.Attributes["Gender"].Value = "U";

                            string strParentNodePath = "/Dictionaries/RegUser[@EmailAddress='" + pEmailAddress + "']/Dictionary/Entries[@LCID='" + pLCID + "']";
                            CTDMCommon.AddNodeToUSD(pEmailAddress, strParentNodePath, _DNTNode.OuterXml);
                        }
                    }
                    else
                    {
                        throw new CTransClientTDMEx((int)CTransClientTDMExceptionType.I18N_EX_3001, pEmailAddress);
                    }
                }
                else
                {
                    throw new CTransClientTDMEx((int)CTransClientTDMExceptionType.I18N_EX_3002, pEmailAddress);
                }
            }
            catch (Exception err)
            {
                CTransEvents.Log(this, EventLogEntryType.Error, err);
                throw err;
            }
        }


        /// <summary>
        /// This function will save the DNT Entry
        /// </summary>
        /// <param name="pEmailAddress"></param>
        /// <param name="pLCID"></param>
        /// <param name="pDNTId"></param>
        /// <param name="pEntry"></param>
        /// <param name="pPos"></param>
        public void SaveDNTEntry(string pEmailAddress, string pLCID, string pDNTId, string pEntry, string pPos)
        {

            pLCID = CTDMCommon.CheckForChineseLanguage(pLCID);
            // The entry is found by ID across all of the user's locales, because this XPath has no
            // LCID filter, while the duplicate check below is limited to the normalised locale.
            string strXPATH = "//Dictionaries/RegUser[@EmailAddress='" + pEmailAddress + "']/Dictionary/Entries/Entry[@Type='dnt' and @ID='" + pDNTId + "']";

            try
            {
                if (IsDNTLengthValid(pEntry))
                {
                    // The five-argument IsDNTExist skips the entry with pDNTId, so saving an entry
                    // with its text unchanged is not reported as a duplicate.
                    if (!IsDNTExist(pEmailAddress, pEntry, pLCID, pPos, pDNTId))
                    {
                        XmlDocument objUSD = CTDMCommon.GetUSD();
                        XmlNode objDNTNode = objUSD.SelectSingleNode(strXPATH);

                        if (objDNTNode != null)
                        {
                            objDNTNode.Attributes["POS"].Value = pPos;
                            objDNTNode.FirstChild.InnerText = pEntry;
                            // Saving clears Gender to an empty string, whereas creation sets it to
                            // 'U'.
                            objDNTNode.FirstChild.Attributes["Gender"].Value = "";

                            // Nothing is written if no entry has this ID. Here the second argument
                            // is 0 with the GetUSD document, while MoveDictionaryEntryToDNT passes
                            // 1 with the GetDictMap document.
                            CTDMFileHandler.SaveFile(objUSD, 0);
                        }
                    }
                    else
                    {
                        throw new CTransClientTDMEx((int)CTransClientTDMExceptionType.I18N_EX_3001, pEmailAddress);
                    }
                }
                else
                {
                    throw new CTransClientTDMEx((int)CTransClientTDMExceptionType.I18N_EX_3002, pEmailAddress);
                }
            }
            catch (Exception err)
            {
                CTransEvents.Log(this, EventLogEntryType.Error, err);
                throw err;
            }

        }

        /// <summary>
        /// This function will delete DNT Entry in USD
        /// </summary>
        /// <param name="pEmailAddress"></param>
        /// <param name="pDNTId"></param>
        public void DeleteDNTEntry(string pEmailAddress, string pDNTId)
        {
            // Removes the entry with pDNTId whatever its locale or Type, because the XPath checks
            // neither; an ID that is not found is ignored without error.
            string strXPATH = "//Dictionaries/RegUser[@EmailAddress='" + pEmailAddress + "']/Dictionary/Entries/Entry[@ID='" + pDNTId + "']";
            try
            {
                XmlDocument objUSD = CTDMCommon.GetUSD();
                XmlNode objDNTNode = objUSD.SelectSingleNode(strXPATH);

                if (objDNTNode != null)
                {
                    XmlNode objParentNode = objDNTNode.ParentNode;
                    objParentNode.RemoveChild(objDNTNode);
                    CTDMFileHandler.SaveFile(objUSD, 0);
                }
            }
            catch (Exception err)
            {
                CTransEvents.Log(this, EventLogEntryType.Error, err);
                throw err;
            }
        }

        public bool MoveTermtoDNT(string pEmailAddress, string pLCID, string pTermId)
        {
            // Turns a 'multi' entry's Base text into a new dnt entry. Only the part of pTermId
            // before the first '.' selects the Entry, so '17.2' looks up ID '17', while the full
            // pTermId goes to CDictionaryEntry.DeleteSourceTerm. It returns false when the term is
            // missing or the deletion reports failure, and it deletes the source term before the
            // new entry is created.
            pLCID = CTDMCommon.CheckForChineseLanguage(pLCID);
            bool blnRetVal = true;


            XmlDocument objUSD = CTDMCommon.GetUSD();

            String strXPath = "//Dictionaries/RegUser[@EmailAddress='" + pEmailAddress + "']";
            strXPath += "/Dictionary/Entries[@LCID='" + pLCID + "']/Entry[@Type='multi' and @ID='" + pTermId.Split('.')[0].ToString() + "']";
            strXPath += "/Base";

            XmlNode objTermNode = objUSD.SelectSingleNode(strXPath);

            string sourceEntry = null;

            if (objTermNode != null)
            {
                sourceEntry = objTermNode.InnerText.ToString();

                // The duplicate test compares text only, over every POS, and runs before the
                // length check.
                if (!DoesDNTEntryExist(pEmailAddress, pLCID, sourceEntry, ""))
                {
                    if (IsDNTLengthValid(sourceEntry))
                    {
                        CDictionaryEntry objSrcEntry = new CDictionaryEntry();

                        if (objSrcEntry.DeleteSourceTerm(pEmailAddress, pTermId))
                        {
                            // CreateNewDNTEntry runs the length and duplicate checks again and
                            // creates the entry with POS 'PNOUN'.
                            CreateNewDNTEntry(pEmailAddress, sourceEntry, pLCID);
                        }
                        else
                        {
                            blnRetVal = false;
                        }
                    }
                    else
                    {
                        throw new CTransClientTDMEx((int)CTransClientTDMExceptionType.I18N_EX_3002, pEmailAddress);
                    }
                }
                else
                {
                    throw new CTransClientTDMEx((int)CTransClientTDMExceptionType.I18N_EX_3001, pEmailAddress);
                }
            }
            else
            {
                blnRetVal = false;
            }
            return blnRetVal;
        }

        /// <summary>
        /// This function will move Diction(Multi) Entry to DNT Entry
        /// </summary>
        /// <param name="pEmailAddress"></param>
        /// <param name="pLCID"></param>
        /// <param name="pMapId"></param>
        /// <param name="pEntry"></param>
        public void MoveDictionaryEntryToDNT(string pEmailAddress, string pLCID, string pMapId, string pEntry)
        {
            try
            {
                // Converts an existing entry into a dnt entry in place by changing its Type, after
                // removing its source Map from the mapping document. The part of pMapId before the
                // first '.' is the entry ID, so '17.2' selects ID '17'. When the duplicate check
                // on pEntry, which is text as supplied across all POS values, finds a match,
                // I18N_EX_3001 is thrown.
                pLCID = CTDMCommon.CheckForChineseLanguage(pLCID);

                if (!IsDNTExist(pEmailAddress, pEntry, pLCID))
                {
                    #region Deleting from Dictionary Map
                    //Here are are checking whether the map is present in dictionary map
                    //If the no node that is returned then that means the entry does not have a map
                    XmlDocument objDictMap = CTDMCommon.GetDictMap();
                    string strXPATH = "/DictMappings/RegUser[@EmailAddress='" + pEmailAddress + "']/Mappings/Mapping";
                    strXPATH += "/Map/TargetMap[@Target='" + pMapId + "']";
                    int nCnt = objDictMap.SelectNodes(strXPATH).Count;
                    // Nothing changes, and no error is raised, unless no TargetMap has Target
                    // equal to pMapId.
                    if (nCnt == 0)
                    {
                        //Now select the map node
                        string strXPATH1 = "/DictMappings/RegUser[@EmailAddress='" + pEmailAddress + "']/Mappings/Mapping";
                        strXPATH1 = strXPATH1 + "/Map[@Source='" + pMapId + "']";
                        // Only the first Map whose Source equals pMapId is removed.
                        XmlNode objMapNode = objDictMap.SelectSingleNode(strXPATH1);

                        //Remove the Node.

                        if (objMapNode != null)
                        {
                            XmlNode objParentNode = objMapNode.ParentNode;
                            objParentNode.RemoveChild(objMapNode);
                        }

                        //Save the DictMap
                        CTDMFileHandler.SaveFile(objDictMap, 1);
                        #endregion
                        #region Moving the Dictionary Entry to DNT
                        //Doing the Magic here - moving it to the DNT file
                        //USD Part
                        XmlDocument objUSD = CTDMCommon.GetUSD();

                        //Select the Node
                        XmlNode objMulti = objUSD.SelectSingleNode("Dictionaries/RegUser[@EmailAddress='" + pEmailAddress + "']/Dictionary/Entries/Entry[@ID='" + pMapId.Split('.')[0] + "']");

                        //Do the Magic if the Multi is valid :)

                        if (objMulti != null)
                        {
                            // The mapping document has already been saved at this point, even when
                            // no entry with this ID is found. The lookup also ignores locale and
                            // the entry's current Type.
                            objMulti.Attributes["Type"].Value = "dnt";
                            CTDMFileHandler.SaveFile(objUSD, 0);
                        }
                        #endregion
                    }
                }
                else
                {
                    throw new CTransClientTDMEx((int)CTransClientTDMExceptionType.I18N_EX_3001, pEmailAddress);
                }
            }
            catch (Exception err)
            {
                CTransEvents.Log(this, EventLogEntryType.Error, err);
                throw err;
            }
        }
        #endregion

        #region Private Member Functions
        /// <summary>
        /// Checks if the source entry length is valid.
        /// </summary>
        /// <param name="pDNTEntry">DNT entry</param>
        /// <returns>true if valid, flase if not valid</returns>
        private bool IsDNTLengthValid(string pDNTEntry)
        {
            // An entry is valid when it has 1 to 320 characters after trimming, so '  ab  ' counts
            // as 2. The trimmed copy is used only for this test, and a null entry throws from
            // Trim, which is logged and rethrown.
            bool blnRetVal = false;

            try
            {
                pDNTEntry = pDNTEntry.Trim();
                if (pDNTEntry.Length <= 320 && pDNTEntry.Length != 0)
                {
                    blnRetVal = true;
                }
            }
            catch (Exception err)
            {
                CTransEvents.Log(this, EventLogEntryType.Error, err);
                throw err;
            }
            return blnRetVal;
        }

        /// <summary>
        /// Checks whether the entry already exist.
        /// </summary>
        /// <param name="pEmailAddress">Email address of the user</param>
        /// <param name="pNewEntry">Entry to be checked</param>
        /// <param name="pLCID">Locale ID of the entry</param>
        /// <param name="pPOS">Part of speech of the entry</param>
        /// <returns></returns>
        public bool IsDNTExist(string pEmailAddress, string pNewEntry, string pLCID, string pPOS)
        {

            // Returns true when a dnt entry for the user and locale has the same POS and Base text
            // equal to pNewEntry, compared case-sensitively and without trimming. The first query
            // only checks whether the locale has any dnt entries at all; when it has none, the POS
            // query is skipped.
            bool blnExists = false;
            pLCID = CTDMCommon.CheckForChineseLanguage(pLCID);
            string strXPATH = "//Dictionaries/RegUser[@EmailAddress='" + pEmailAddress + "']/Dictionary/Entries[@LCID='" + pLCID + "']/Entry[@Type='dnt' and @POS='" + pPOS + "']/Base";
            try
            {
                XmlDocument objUSD = CTDMCommon.GetUSD();
                if (objUSD.SelectNodes("//Dictionaries/RegUser[@EmailAddress='" + pEmailAddress + "']/Dictionary/Entries[@LCID='" + pLCID + "']/Entry[@Type='dnt']").Count > 0)
                {
                    XmlNodeList objBaseFormNodeList = objUSD.SelectNodes(strXPATH);

                    foreach (XmlNode objBaseFormNode in objBaseFormNodeList)
                    {
                        if (objBaseFormNode.InnerText == pNewEntry)
                        {
                            blnExists = true;
                            break;
                        }
                    }
                }
                else
                {
                    blnExists = false;
                }
            }
            catch (Exception err)
            {
                CTransEvents.Log(this, EventLogEntryType.Error, err);
                throw err;
            }
            return blnExists;
        }

        private bool IsDNTExist(string pEmailAddress, string pNewEntry, string pLCID, string pPOS, string pDNTId)
        {

            bool blnExists = false;
            // Runs the same test as the four-argument overload but leaves out the entry whose ID
            // is pDNTId. It does not normalise pLCID itself; SaveDNTEntry passes a value it has
            // already normalised.
            string strXPATH = "//Dictionaries/RegUser[@EmailAddress='" + pEmailAddress + "']/Dictionary/Entries[@LCID='" + pLCID + "']/Entry[@Type='dnt' and @POS='" + pPOS + "' and @ID!='" + pDNTId + "']/Base";
            try
            {
                XmlDocument objUSD = CTDMCommon.GetUSD();
                if (objUSD.SelectNodes("//Dictionaries/RegUser[@EmailAddress='" + pEmailAddress + "']/Dictionary/Entries[@LCID='" + pLCID + "']/Entry[@Type='dnt']").Count > 0)
                {
                    XmlNodeList objBaseFormNodeList = objUSD.SelectNodes(strXPATH);

                    foreach (XmlNode objBaseFormNode in objBaseFormNodeList)
                    {
                        if (objBaseFormNode.InnerText == pNewEntry)
                        {
                            blnExists = true;
                            break;
                        }
                    }
                }
                else
                {
                    blnExists = false;
                }
            }
            catch (Exception err)
            {
                CTransEvents.Log(this, EventLogEntryType.Error, err);
                throw err;
            }
            return blnExists;
        }

        public bool IsDNTExist(string pEmailAddress, string pNewEntry, string pLCID)
        {
            // Works like the four-argument overload but ignores POS, so any dnt entry in the
            // locale with the same Base text counts as existing.
            bool blnExists = false;
            pLCID = CTDMCommon.CheckForChineseLanguage(pLCID);
            string strXPATH = "//Dictionaries/RegUser[@EmailAddress='" + pEmailAddress + "']/Dictionary/Entries[@LCID='" + pLCID + "']/Entry[@Type='dnt']/Base";
            try
            {
                XmlDocument objUSD = CTDMCommon.GetUSD();
                if (objUSD.SelectNodes("//Dictionaries/RegUser[@EmailAddress='" + pEmailAddress + "']/Dictionary/Entries[@LCID='" + pLCID + "']/Entry[@Type='dnt']").Count > 0)
                {
                    XmlNodeList objBaseFormNodeList = objUSD.SelectNodes(strXPATH);

                    foreach (XmlNode objBaseFormNode in objBaseFormNodeList)
                    {
                        if (objBaseFormNode.InnerText == pNewEntry)
                        {
                            blnExists = true;
                            break;
                        }
                    }
                }
                else
                {
                    blnExists = false;
                }
            }
            catch (Exception err)
            {
                CTransEvents.Log(this, EventLogEntryType.Error, err);
                throw err;
            }
            return blnExists;
        }
        #endregion

    }
}
