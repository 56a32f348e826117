/*
 * Loads an encrypted language-pair file from the shared directory named in the registry into an
 * XML document, and answers lookups of source and target languages using display names from
 * localized resources. The constructor must run its steps in order: localization is set first,
 * then _SetSourceLanguageName stamps each language element with its localized name, and then
 * _SetSourceLanguageCollection builds the id/name list. Lookups by display name query the stamped
 * attribute, so they only work after the constructor has finished. The query methods all read the
 * same document through one navigator. Each source language stores its target ids in one
 * pipe-separated attribute.
 */
using System;
using System.Xml.XPath;
using Talnolia.Common;

namespace Talnolia.TransClient.Common
{
    /// <summary>
    /// This class has all the members required to receive and process the 
    /// Language Pair Information that is available in Languages.dat file 
    /// stored in the Talnolia shared folder.
    /// </summary>
    public class CTransLanguagePair
    {
        private string _LocaleId;
        private CTransConstants _TransConstants;
        private string _FileName;
        /// <summary>
        /// Collects localized source names joined by '|' while _SetSourceLanguageName runs; it is
        /// never cleared, so that method must run only once per instance.
        /// </summary>
        private System.Text.StringBuilder _SourceBuilder = new System.Text.StringBuilder();
        /// <summary>
        /// Localized source names in document order; stays null when the language file is absent.
        /// </summary>
        private string[] _SourceLanguageArray;
        /// <summary>
        /// Id/localized-name pairs in document order; stays null when the language file is absent,
        /// and GetSourceLanguages then returns null.
        /// </summary>
        private CTransCollection SourceLanguages;
        private CTransLocalization _TransLocalization;
        private System.Xml.XmlDocument _XmlDoc = new System.Xml.XmlDocument();
        /// <summary>
        /// Created over _XmlDoc, so queries through it see the localized-name attributes added to
        /// the elements through the DOM.
        /// </summary>
        private System.Xml.XPath.XPathNavigator _Navigator;
        /// <summary>
        /// Assign the Locale ID for localizing the language pair information.
        /// Instantiate the public constant fields. Load the language pair
        /// information dat file into an XMLDocument. Set the source language
        /// names and their respective collection.
        /// </summary>
        /// <param name="pLocalisationId"></param>
        public CTransLanguagePair(string pLocalisationId)
        {
            CTransTrace.WriteLine(this, "Function entry");
            try
            {
                _LocaleId = pLocalisationId;
                _TransLocalization = new CTransLocalization();
                // Localization must be ready before the file is read, because every localized name
                // below is fetched through _TransLocalization.
                _TransLocalization.SetLocalizationLanguage(_LocaleId);
                _TransLocalization.LoadResourceStrings("Talnolia.TransClient.Common.StringResource");
                _FileName = CTransRegistry.GetDirectoryNameFromRegistry() + "\\Languages.dat";
                // A missing file raises no error here, but the navigator and constants stay null,
                // so every XPath query method later throws a NullReferenceException, which it logs
                // and rethrows.
                if (System.IO.File.Exists(_FileName))
                {
                    _TransConstants = new CTransConstants();
                    System.IO.Stream _SourceStream = new System.IO.MemoryStream();
                    _SourceStream = CTransEncryption.DecryptAndLoadFileToStream(_FileName);
                    // Rewinds the decrypted stream so Load reads from the start rather than from
                    // wherever decryption left the position.
                    _SourceStream.Position = 0;                    
                    _XmlDoc.Load(_SourceStream);
                    _Navigator = _XmlDoc.CreateNavigator(); 
                    // Must precede any lookup by localized name, since this call adds the
                    // attribute those lookups match on.
                    _SetSourceLanguageName(); 
                    _SetSourceLanguageCollection();
                }
            }
            catch (Exception e)
            {
                CTransEvents.Log(this, System.Diagnostics.EventLogEntryType.Error, e);
                throw (e);
            }
            CTransTrace.WriteLine(this, "Function exit");
        }

        /// <summary>
        /// Returns the value as an XPath string literal.
        /// </summary>
        /// <param name="pValue"></param>
        /// <returns></returns>
        private static string _ToXPathLiteral(string pValue)
        {
            // XPath 1.0 string literals have no escape character, so the value is wrapped in
            // whichever quote it lacks; null becomes the empty literal and matches only empty
            // attribute values.
            if (pValue == null)
            {
                return "''";
            }
            if (pValue.IndexOf('\'') < 0)
            {
                return "'" + pValue + "'";
            }
            if (pValue.IndexOf('"') < 0)
            {
                return "\"" + pValue + "\"";
            }
            // When both quote kinds occur, each apostrophe is split out and joined back with
            // concat: the value It's "x" becomes concat('It',"'",'s "x"').
            return "concat('" + pValue.Replace("'", "',\"'\",'") + "')";
        }

        /// <summary>
        /// Set the source language collection.
        /// </summary>
        private void _SetSourceLanguageCollection()
        {
            try
            {
                SourceLanguages = new CTransCollection();
                string m_LangId;
                string m_LocalisedLanguage;                
                CTransNameValuePair m_NVPair;
                // Selects every un-namespaced element with the language name anywhere under the
                // root, in document order; matchSelf false excludes the document node itself.
                XPathNodeIterator m_Nodes = _Navigator.SelectDescendants(_TransConstants.CONST_LANGUAGE, "", false);
                while (m_Nodes.MoveNext())
                {
                    // GetAttribute returns an empty string when the attribute is missing, so such
                    // an entry gets an empty key.
                    m_LangId = m_Nodes.Current.GetAttribute(_TransConstants.CONST_SOURCE_LANGUAGE_ID, "");
                    m_LocalisedLanguage = GetLocalisedLanguage(m_LangId);
                    m_NVPair = new CTransNameValuePair(m_LangId, m_LocalisedLanguage);
                    SourceLanguages.Add(m_NVPair);
                }
            }
            catch (Exception e)
            {
                CTransEvents.Log(this, System.Diagnostics.EventLogEntryType.Error, e);
                throw(e);
            }
        }


        /// <summary>
        /// Returns locallized source language names.
        /// </summary>
        /// <param name="pLanguageId"></param>
        /// <returns></returns>
        public string GetLocalisedLanguage(string pLanguageId) 
        {
            try
            {
                return _TransLocalization.GetResourceString(pLanguageId);
            }
            catch (Exception e)
            {
                CTransEvents.Log(this, System.Diagnostics.EventLogEntryType.Error, e);
                throw(e);
            }
        }

        /// <summary>
        /// Gets the source language XmlNode where node points to the individual
        /// language entries for EN, FR, DE, ES etc.
        /// </summary>
        private void _SetSourceLanguageName()
        {
            try
            {
                System.Xml.XmlNode _Node;
                string _SourceLanguageId;
                XPathNodeIterator _Nodes = _Navigator.SelectDescendants(_TransConstants.CONST_LANGUAGE, "", false);
                while (_Nodes.MoveNext())
                {
                    _SourceLanguageId = _Nodes.Current.GetAttribute(_TransConstants.CONST_SOURCE_LANGUAGE_ID, "");
                    // Assumes the n-th language element found by the iterator is the n-th child of
                    // the languages element (CurrentPosition is 1-based, Item is 0-based); any
                    // other child node there would shift the index and stamp the wrong node or
                    // fail the cast.
                    _Node = _XmlDoc.SelectSingleNode(_TransConstants.CONST_LANGUAGES).ChildNodes.Item(_Nodes.CurrentPosition - 1);
                    // From here the variable holds the localized name, not the id.
                    _SourceLanguageId = GetLocalisedLanguage(_SourceLanguageId);
                    // The first name is appended bare and later ones with a leading '|', so for
                    // names English and French the builder holds English|French.
                    if (_SourceBuilder.Length == 0)
                    {
                        _SourceBuilder.Append(_SourceLanguageId);
                    }
                    else
                    {
                        _SourceBuilder.Append("|" + _SourceLanguageId);
                    }
                    // Append Localised language name as an Attribute of xmlnode _Node
                    ((System.Xml.XmlElement)_Node).SetAttribute(_TransConstants.CONST_LOCALISED_LANGUAGE_NAME, _SourceLanguageId);
                }
                // With no language elements the builder is empty and Split returns one empty
                // string, not an empty array.
                _SourceLanguageArray = _SourceBuilder.ToString().Split('|');
            }
            catch (Exception e)
            {
                CTransEvents.Log(this, System.Diagnostics.EventLogEntryType.Error, e);
                throw(e);
            }
        }

        /// <summary>
        /// Returns Source Languages.
        /// </summary>
        /// <returns></returns>
        public CTransCollection GetSourceLanguages() 
        {
            return SourceLanguages;
        }
        /// <summary>
        /// Returns Source Language Array.
        /// </summary>
        /// <returns></returns>
        public string[] GetSourceLanguageArray() 
        {
            try
            {
                // Returns the shared array itself, so a caller changing its elements changes what
                // later callers get.
                return _SourceLanguageArray;
            }
            catch (Exception e)
            {
                throw(e);
            }
        }
        /// <summary>
        /// Returns the source language id for the localised language name supplied.
        /// </summary>
        /// <param name="pLanguageName"></param>
        /// <returns></returns>
        public string GetCultureInfoId(string pLanguageName) 
        {
            string _Id;
            try
            {
                _Id = "";
                // Reverse lookup from display name to id, matching the attribute added in
                // _SetSourceLanguageName.
                XPathNodeIterator _Nodes = _Navigator.Select(_Navigator.Compile("//" + _TransConstants.CONST_LANGUAGES + 
                                                                                "/" + _TransConstants.CONST_LANGUAGE + 
                                                                                "[@" + _TransConstants.CONST_LOCALISED_LANGUAGE_NAME + 
                                                                                "=" + _ToXPathLiteral(pLanguageName) + "]"));
                // If several elements match, the last one wins; with no match the result stays an
                // empty string.
                while (_Nodes.MoveNext())
                {
                    _Id = _Nodes.Current.GetAttribute(_TransConstants.CONST_SOURCE_LANGUAGE_ID, "").ToString();
                }
                return _Id;
            }
            catch (Exception e)
            {
                CTransEvents.Log(this, System.Diagnostics.EventLogEntryType.Error, e);
                throw (e);
            }
        }

        /// <summary>
        /// Returns Target Languages for Source LCID.
        /// </summary>
        /// <param name="pSourceLCID"></param>
        /// <returns></returns>
        public CTransCollection GetTargetLanguages(string pSourceLCID) 
        {
            try
            {
                string _Tlang;
                _Tlang = "";
                CTransCollection _N = new CTransCollection();
                XPathNodeIterator _Nodes = _Navigator.Select(_Navigator.Compile("//" + _TransConstants.CONST_LANGUAGES + 
                                                                                "/" + _TransConstants.CONST_LANGUAGE + 
                                                                                "[@" + _TransConstants.CONST_SOURCE_LANGUAGE_ID + 
                                                                                "=" + _ToXPathLiteral(pSourceLCID) + "]"));
                while (_Nodes.MoveNext())
                {
                    // Only the last matching element's target list is kept.
                    _Tlang = _Nodes.Current.GetAttribute(_TransConstants.CONST_TARGET_LANGUAGE_IDS, "").ToString();
                }
                string[] _TargetLanguages;
                // For a list "FR|DE" this yields FR and DE; with no matching source the list is
                // empty and Split yields one empty id, so the collection holds a single pair with
                // an empty key.
                _TargetLanguages = _Tlang.Split('|');
                for (int _Target = 0; _Target < _TargetLanguages.Length; _Target++)
                {
                    // Each pair keeps the raw id as key and its localized name as value, for
                    // display in a combo box.
                    CTransNameValuePair _NVP = new CTransNameValuePair(_TargetLanguages[_Target], GetLocalisedLanguage(_TargetLanguages[_Target]));
                    _N.Add(_NVP);
                }
                return _N;
            }
            catch (Exception e)
            {
                CTransEvents.Log(this, System.Diagnostics.EventLogEntryType.Error, e);
                throw (e);
            }
        }
        /// <summary>
        /// Returns the localised Target Language Array for the localised language name supplied.
        /// </summary>
        /// <param name="pLanguageName"></param>
        /// <returns></returns>
        public string[] GetTargetLanguageArray(string pLanguageName) 
        {
            string _Tlang;
            try
            {
                _Tlang = "";
                XPathNodeIterator _Nodes = _Navigator.Select(_Navigator.Compile("//" + _TransConstants.CONST_LANGUAGES +
                                                                                "/" + _TransConstants.CONST_LANGUAGE + 
                                                                                "[@" + _TransConstants.CONST_LOCALISED_LANGUAGE_NAME + 
                                                                                "=" + _ToXPathLiteral(pLanguageName) + "]"));
                while (_Nodes.MoveNext())
                {
                    _Tlang = _Nodes.Current.GetAttribute(_TransConstants.CONST_TARGET_LANGUAGE_IDS, "").ToString();
                }
                string[] _TargetLanguages;
                _TargetLanguages = _Tlang.Split('|');
                for (int _Target = 0; _Target < _TargetLanguages.Length; _Target++)
                {
                    // Overwrites each id in place with its localized name, so the returned array
                    // holds display names only, in file order.
                    _TargetLanguages[_Target] = GetLocalisedLanguage(_TargetLanguages[_Target]);
                }
                return _TargetLanguages;
            }
            catch (Exception e)
            {
                CTransEvents.Log(this, System.Diagnostics.EventLogEntryType.Error, e);
                throw (e);
            }
        }
        /// <summary>
        /// Reports whether the target appears in the target list of the given source id; the last
        /// matching source element supplies the list.
        /// </summary>
        public bool IsValidLanguagePair(string pSourceLanguage, string pTargetLanguage) 
        {
            try
            {
                string m_sTargetLanguages;
                m_sTargetLanguages = "";
                XPathNodeIterator _Nodes = _Navigator.Select(_Navigator.Compile("//" + _TransConstants.CONST_LANGUAGES + 
                                                                                "/" + _TransConstants.CONST_LANGUAGE + 
                                                                                "[@" + _TransConstants.CONST_SOURCE_LANGUAGE_ID + 
                                                                                "=" + _ToXPathLiteral(pSourceLanguage) + "]"));
                while (_Nodes.MoveNext())
                {
                    m_sTargetLanguages = _Nodes.Current.GetAttribute(_TransConstants.CONST_TARGET_LANGUAGE_IDS, "").ToString();
                }
                // A substring search, not a match on whole ids: with "FR|DE", "DE" gives true and
                // so does "R|D"; an empty target gives true even for an unknown source, and a null
                // target throws, which is logged and rethrown.
                if (m_sTargetLanguages.IndexOf(pTargetLanguage) >= 0)
                {
                    return true;
                }
                else
                {
                    return false;
                }
            }
            catch (Exception e)
            {
                CTransEvents.Log(this, System.Diagnostics.EventLogEntryType.Error, e);
                throw (e);
            }
        }
    }
}
