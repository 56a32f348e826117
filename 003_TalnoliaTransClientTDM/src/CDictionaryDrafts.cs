/*
 * Keeps each registered user's draft dictionary entries in the user dictionary XML and lets
 * callers page through them, add one and delete one. Reads and writes go through CTDMCommon and
 * CTDMFileHandler. Every XPath embeds the email address and draft id through XPathLiteral. A new
 * draft is built from the template's Draft node, but only after its trimmed length and
 * case-insensitive uniqueness are checked. Each public method logs any exception before rethrowing
 * it, including the CTransClientTDMEx errors it raises itself.
 */
using System;
using System.Xml;
using System.Data;
using Talnolia.TransClient.Common;
using Talnolia.Common;
using System.Diagnostics;

namespace Talnolia.TransClient.TDM
{
    public class CDictionaryDrafts
    {
        /// <summary>
        /// Replaced on every CreateDEDraft call by a freshly loaded template, so no attribute
        /// values carry over from an earlier draft.
        /// </summary>
        private XmlDocument _USDTMP;
        private XmlNode _DraftNode;
        private DataSet dsDrafts;
        /// <summary>
        /// Static initializers run in textual order, so this must stay above _filePathUSDTMP;
        /// otherwise the path would be built from a null directory.
        /// </summary>
        private static string _Directory = CTransRegistry.GetFolderPath();
        private static string _filePathUSDTMP = _Directory + @"\Talnolia\USDTMP.xml";

        public CDictionaryDrafts()
        {

        }

        /// <summary>
        /// pTotalRec is the count of all the user's draft nodes before paging, so a caller can work
        /// out the page count. The returned DataSet holds only the requested page.
        /// </summary>
        public DataSet GetDEDrafts(string pEmailAddress, int pPageNo, int pPageSize, out int pTotalRec)
        {
            // Selects the user's DictionaryEntries container, not the Draft nodes themselves.
            string sXpath = "/Dictionaries/RegUser[@EmailAddress=" + CTDMFileHandler.XPathLiteral(pEmailAddress) + "]/Drafts/DictionaryEntries";

            try
            {
                XmlTextReader reader = CTDMCommon.GetUSDReader();
                XmlDataDocument xdoc = new XmlDataDocument();
                xdoc.Load(reader);
                reader.Close();
                XmlNode _DraftsNode = xdoc.SelectSingleNode(sXpath);
                // If the user has no Drafts/DictionaryEntries node, _DraftsNode is null and this
                // throws; the exception is logged and rethrown below.
                pTotalRec = _DraftsNode.ChildNodes.Count;
                // The transformed page is handed to ReadXml through a node reader, so it is never
                // turned into a string.
                XmlNodeReader nodeReader =  new XmlNodeReader(CTDMCommon.TransformDicEntryXML(_DraftsNode, CTDMConstants.CONST_DRAFT, pPageNo, pPageSize));

                XmlDataDocument xmlDoc = new XmlDataDocument();
                // The result is kept in the dsDrafts field, so each call replaces what an earlier
                // call returned.
                dsDrafts = xmlDoc.DataSet;
                dsDrafts.ReadXml(nodeReader);
            }
            catch (Exception ex)
            {
                CTransEvents.Log(this, EventLogEntryType.Error, ex);
                throw ex;
            }
            return dsDrafts;
        }

        /// <summary>
        /// The checks run in a fixed order: the LCID is normalized, then the trimmed length is
        /// checked, then duplicates are checked. Only then is a node built and appended. A failed
        /// check throws 2002 or 2001, which the catch logs and rethrows.
        /// </summary>
        public void CreateDEDraft(string pEmailAddress, string pEntry, CTDMCommon.SourceApp penumSourceApp, string pSourceDoc, string pSourceLCID)
        {
            try
            {
                pSourceLCID = CTDMCommon.CheckForChineseLanguage(pSourceLCID);
                if (IsDraftLengthValid(pEntry))
                {
                    if (!IsDraftExist(pEmailAddress, pEntry))
                    {
                        // The template supplies a Draft node that already carries every attribute
                        // set below; without an attribute, its indexer returns null and the
                        // assignment throws.
                        _USDTMP = new XmlDocument();
                        string USDTMPstr = CTDMCommon.GetUSDTemplate();
                        _USDTMP.LoadXml(USDTMPstr);
                        _DraftNode = _USDTMP.SelectSingleNode("Dictionaries/RegUser/Drafts/DictionaryEntries/Draft");
                        if (_DraftNode != null)
                        {
                            // The new id is the last used id plus one, so if the last used id is
                            // 41 the draft gets D_Id "42".
                            _DraftNode.Attributes["D_Id"].Value = Convert.ToString(CTDMCommon.GetLastUsedId(pEmailAddress) + 1);
                            _DraftNode.Attributes["D_Entry"].Value = pEntry;
                            _DraftNode.Attributes["D_SourceApp"].Value = ((int)penumSourceApp).ToString();
                            _DraftNode.Attributes["D_SourceDoc"].Value = pSourceDoc;
                            _DraftNode.Attributes["D_LCID"].Value = pSourceLCID;
                            // The timestamp is written in the current culture's default date
                            // format.
                            _DraftNode.Attributes["D_Datetime"].Value = DateTime.Now.ToString();

                            // Only the node's markup is passed on, so the template document itself
                            // is never attached to the user dictionary.
                            CTDMCommon.AddNodeToUSD(pEmailAddress, "/Dictionaries/RegUser[@EmailAddress=" + CTDMFileHandler.XPathLiteral(pEmailAddress) + "]/Drafts/DictionaryEntries", _DraftNode.OuterXml);
                        }
                    }
                    else
                    {
                        // This is raised inside the try, so it is logged by the catch before it
                        // reaches the caller.
                        throw new CTransClientTDMEx(2001, pEmailAddress); //Draft entry already exists in the dictionary
                    }
                }
                else
                {
                    throw new CTransClientTDMEx(2002, pEmailAddress); //Please enter valid Draft entry
                }
            }
            catch (Exception ex)
            {
                CTransEvents.Log(this, EventLogEntryType.Error, ex);
                throw ex;
            }
        }

        /// <summary>
        /// Nothing happens when no draft has that id; the file is written only after a removal.
        /// </summary>
        public void DeleteDEDraft(string pEmailAddress, string pDraftId)
        {
            try
            {
                XmlDocument dicEntryDoc = CTDMCommon.GetUSD();
                XmlNode dicEntryNode = dicEntryDoc.SelectSingleNode("//Dictionaries/RegUser[@EmailAddress=" + CTDMFileHandler.XPathLiteral(pEmailAddress) + "]/Drafts/DictionaryEntries/Draft[@D_Id=" + CTDMFileHandler.XPathLiteral(pDraftId) + "]");
                if (dicEntryNode != null)
                {
                    XmlNode dicEntriesNode = dicEntryNode.ParentNode;
                    dicEntriesNode.RemoveChild(dicEntryNode);
                    //update modified date in USD for user
                    CTDMCommon.UpdateModifiedDate(pEmailAddress, ref dicEntryDoc);
                    // The modified date is stamped on the in-memory document first, so the save
                    // writes both changes together.
                    CTDMFileHandler.SaveFile(dicEntryDoc, 0);
                }
            }
            catch (Exception ex)
            {
                CTransEvents.Log(this, EventLogEntryType.Error, ex);
                throw ex;
            }
        }
                             
        /// <summary>
        /// Leading and trailing spaces are ignored, so "   " counts as empty and is rejected. A
        /// trimmed length from 1 to 320 passes. A null entry throws, and that exception is logged
        /// and rethrown.
        /// </summary>
        private bool IsDraftLengthValid(string pDraftEntry)
        {
            bool bRecordValid = false;
            try
            {
                pDraftEntry = pDraftEntry.Trim();
                // The existing comparison in IsDraftExist uses the untrimmed entry, while this
                // check measures the trimmed one.
                if ((pDraftEntry.Length <= 320) && (pDraftEntry.Length != 0))
                {
                    bRecordValid = true;
                }
            }
            catch (Exception ex)
            {
                CTransEvents.Log(this, EventLogEntryType.Error, ex);
                throw ex;
            }
            return bRecordValid;
        }

        /// <summary>
        /// Reads the user dictionary from disk on each call and compares D_Entry values without
        /// regard to case.
        /// </summary>
        private bool IsDraftExist(string pEmailAddress, string pNewEntry) 
        {
            bool blnIsDraftExist = false;
            try
            {
                XmlDocument xmlDicEntryDoc = CTDMCommon.GetUSD();
                //Get number of drafts of the user 
                int nDrafts = xmlDicEntryDoc.SelectNodes("//Dictionaries/RegUser[@EmailAddress=" + CTDMFileHandler.XPathLiteral(pEmailAddress) + "]/Drafts/DictionaryEntries/Draft").Count;
                // With no drafts the loop is skipped and the result stays false.
                if (nDrafts > 0)
                {
                    XmlNodeList xmlDraftNodes = xmlDicEntryDoc.SelectNodes("//Dictionaries/RegUser[@EmailAddress=" + CTDMFileHandler.XPathLiteral(pEmailAddress) + "]/Drafts/DictionaryEntries/Draft");
                    foreach (XmlNode xmlDraftNode in xmlDraftNodes)
                    {
                        // Both sides are upper-cased, so "Table" matches an existing "TABLE".
                        if (xmlDraftNode.Attributes["D_Entry"].Value.ToUpper() == pNewEntry.ToUpper())
                        {
                            blnIsDraftExist = true;
                            break;
                        }
                    }
                }
                else
                {
                    blnIsDraftExist = false;
                }
            }
            catch (Exception ex)
            {
                CTransEvents.Log(this, EventLogEntryType.Error, ex);
                throw ex;
            }
            return blnIsDraftExist;
        }
    }
}
