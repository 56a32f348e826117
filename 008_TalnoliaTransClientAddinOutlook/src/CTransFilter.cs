/*
 * Switches an Outlook mail item's shown body among three views: the original body, each body-part
 * group's original beside its native-language translation, and each original beside its stored
 * translations. The constructor decrypts the item's encrypted data into an XML document, finds the
 * highest ControlPart and BodyPartGroup ids, reads options from the highest ControlPart and
 * captures the original body. ShowFilterStates advances the view and builds the second and third
 * bodies on first use. ResetFirstFilteredState restores and saves the original. Both builds append
 * HTML to the shared _Body string, and only the second decides whether a third view exists.
 */
using System;
using Microsoft.Win32;
using System.Diagnostics;
using System.Net;
using System.Resources;
using System.Windows.Forms;
using System.Xml;
using System.Xml.XPath;


using Talnolia.Common;
using Talnolia.TransClient.Common;
using Talnolia.TransClient.ALI;

namespace Talnolia.TransClient.Addin.Outlook
{
	public class CTransFilter
	{
		#region (-) Const
		private const string CONST_BODYPARTGROUP = "BodyPartGroup";
		private const string CONST_BODYPARTGROUP_CONTROLID = "ControlId";
		private const string CONST_BODYPARTGROUP_SOURCELANGUAGE = "SourceLanguage";
		private const string CONST_BODYPARTGROUP_BODYPART = "BodyPart";

		private const string CONST_BODYPART_CONTENTLANGUAGE = "ContentLanguage";

		private const string CONST_CONTROLPART = "ControlPart";
		private const string CONST_ACTIONTYPE = "ActionType";
		private const string CONST_CONTROLPARTS = "ControlParts";
		private const string CONST_BODYPART_CONTENTTYPE = "ContentType";
		#endregion (-) Const

		#region (+) enum EFilterState : int {}
		/// <summary>
		/// Order of the views that ShowFilterStates steps through. For example 1 → 2 → 3 → 1, where
		/// 3 falls straight back to 1 when no third view exists.
		/// </summary>
		public enum EFilterState : int
		{
			FILTER_STATE_FIRST = 1,
			FILTER_STATE_SECOND = 2,
			FILTER_STATE_THIRD = 3
		}
		#endregion (+) enum EFilterState : int {}

		#region Fields
		CMailItem _MailItem;
		CTransClientUser _TransClientUser;
		bool _FilteredMailFlag;
		bool _FilteredFlag;
		EFilterState _FilterState;
		/// <summary>
		/// Count of body parts in a language that is neither the group's source nor the native
		/// language, found while building the second view; any count above zero enables the third
		/// view.
		/// </summary>
		int _ThirdFilterState;
		bool _ThirdFilterStateExists;

		bool _FirstFilterStateReady;
		bool _SecondFilterStateReady;
		bool _ThirdFilterStateReady;

		/// <summary>
		/// Per-view bodies: the first holds the original in the item's own format, and the second
		/// and third hold HTML built from the XML.
		/// </summary>
		string _FirstFilterStateBody;
		string _SecondFilterStateBody;
		string _ThirdFilterStateBody;

		/// <summary>
		/// Accumulator that the Mearge methods append to. It starts with an HTML prefix for the
		/// second view and is emptied once that view is stored, so the third view is built from an
		/// empty string.
		/// </summary>
		string _Body;
		string _NativeLanguage;

		/// <summary>
		/// XML decrypted from the mail item; each view build queries it by BodyPartGroup ControlId.
		/// </summary>
		XmlDocument _MessageXmlDoc;
		/// <summary>
		/// Cursor shared by the option readers. IsRedirectedMail, GetTarGetLanguage and
		/// GetOptionsForSendMail each move it onto the ControlPart they select, and their lookups
		/// start with // so they still search the whole document.
		/// </summary>
		XPathNavigator _Navigator;
		/// <summary>
		/// Highest ids kept as strings from GetMaxValue; IsNewMessageBlockExists compares them as
		/// strings, which works because both come from the same int-to-string conversion.
		/// </summary>
		string _MaxControlPartId;
		string _MaxBodyPartGroupId;

		bool _IsRedirectedMail;
		bool _IsDNT;
		bool _IsTranslateOnlyNewMessageBlock;

		/// <summary>
		/// Format read when the first view is captured; it decides whether Body, HTMLBody or
		/// RTFBody receives the original body again.
		/// </summary>
		EBodyFormat _EBodyFormat;
		#endregion Fields

		public CTransFilter(CMailItem MailItem)
		{
			try
			{
				_MailItem = MailItem;
				_TransClientUser = Connect.Addin.TransClientUser;
				_FilteredMailFlag = false;
				_FilteredFlag = false;
				_FilterState = EFilterState.FILTER_STATE_FIRST;
				_ThirdFilterState = 0;
				_ThirdFilterStateExists = false;

				_FirstFilterStateReady = false;
				_SecondFilterStateReady = false;
				_ThirdFilterStateReady = false;

				_SecondFilterStateBody = "";
				_ThirdFilterStateBody = "";

				_Body = "<html><body>";

				// Default native language, replaced in SetGlobalOptions whenever encrypted data is
				// present.
				_NativeLanguage = "0x0809";

				#region (+) ParseMailItem

				string EncryptedMailMessage = _MailItem.EncryptedData;
				
				// Without encrypted data no XML is loaded and _FilteredMailFlag stays false, so
				// only the original view is prepared and ResetFirstFilteredState does nothing.
				if (EncryptedMailMessage != null && EncryptedMailMessage != "")
				{
					CTransEncryption lTransEncryption = new CTransEncryption();
					EncryptedMailMessage = lTransEncryption.DecryptBase64(EncryptedMailMessage);
					
					// Creates a new XML Document object
					_MessageXmlDoc = new XmlDocument();

					// Junk characters are replaced before LoadXml, which throws on malformed XML;
					// the catch then logs it, _FilteredMailFlag stays false and the original view
					// is not captured here.
					EncryptedMailMessage = CTransOutlookUtils.ReplaceJunkChars(EncryptedMailMessage);

					_MessageXmlDoc.LoadXml(EncryptedMailMessage);

					// Navigate to the Document element
					_Navigator = _MessageXmlDoc.CreateNavigator();

					// The navigator must exist before these lookups, and both ids must be known
					// before SetGlobalOptions, whose XPath queries select the ControlPart by
					// _MaxControlPartId.
					_MaxControlPartId = GetMaxValue("//" + CONST_CONTROLPARTS + "/" + CONST_CONTROLPART + "/@Id");
					_MaxBodyPartGroupId = GetMaxValue("//BodyParts/BodyPartGroup/@ControlId");

					SetGlobalOptions();

					// Set only after parsing and option reading succeed, so a failure above leaves
					// the mail treated as not filtered.
					_FilteredMailFlag = true;
				}
								
				#endregion  (+) ParseMailItem

				// Captures the original body; ShowFilterStates repeats this call for as long as
				// the ready flag stays false.
				CreateFirstFilterStateBody();
			}
			catch (System.Exception ex)
			{
				CTransEvents.Log(this,
						 System.Diagnostics.EventLogEntryType.Error, ex);

			}
		}

		//EFilterState FilterState property
		#region (+) public EFilterState FilterState {get;} 
		/// <summary>
		/// Property get accessor for FilterState
		/// </summary>
		/// <value>Gets FilterState</value>
		public EFilterState FilterState
		{
			get { return _FilterState; }
		}
		#endregion (+) public EFilterState FilterState {get;} 

		//bool FilteredMailFlag property
		#region (+) public bool FilteredMailFlag {get;} 
		/// <summary>
		/// Property get accessor for FilteredMailFlag
		/// </summary>
		/// <value>Gets FilteredMailFlag</value>
		public bool FilteredMailFlag
		{
			get { return _FilteredMailFlag; }
		}
		#endregion (+) public bool FilteredMailFlag {get;} 

		/// <summary>
		/// Picks the native language and the DNT and new-block flags from the highest ControlPart.
		/// Redirected mail takes its target language and leaves both flags false; otherwise the
		/// values come from the Recipient entry whose EMailId equals the user's address.
		/// </summary>
		private void SetGlobalOptions()
		{
			string userMailID = _TransClientUser.EmailAddress;

			// Check for redirect first

			if (IsRedirectedMail())
			{
				_IsRedirectedMail = true;
				_NativeLanguage = GetTarGetLanguage();
			}
			else
			{

				string actionType;
				string senderLanguage;
				string onlyTranslateNewMessageBlock;
				string DNT;
				string recipientLanguage;

				GetOptionsForSendMail(userMailID, out actionType, out senderLanguage, out onlyTranslateNewMessageBlock, out DNT, out recipientLanguage);

				// Any value other than "0" counts as set, including the empty strings
				// GetOptionsForSendMail returns on failure; such a failure makes both flags true
				// and _NativeLanguage empty.
				if (DNT == "0")
				{
					_IsDNT = false;
				}
				else
				{
					_IsDNT = true;
				}

				if (onlyTranslateNewMessageBlock == "0")
				{
					_IsTranslateOnlyNewMessageBlock = false;
				}
				else
				{
					_IsTranslateOnlyNewMessageBlock = true;
				}

				_NativeLanguage = recipientLanguage;
			}
		}

		
		#region (+) FirstFilteredState
		#region (+) public void ShowFilterStates ()
		/// <summary>
		/// Advances the view by one and writes it to the mail item. Example: from FIRST one call
		/// shows the second view; the next shows the third if it exists, else the original with
		/// state reset to FIRST; the call after that shows the second again.
		/// </summary>
		public void ShowFilterStates()
		{
			if (!_FirstFilterStateReady)
			{
				CreateFirstFilterStateBody();
			}

			_FilteredFlag = true;
			_FilterState = _FilterState + 1;

			// Adding one to THIRD gives 4, which wraps to FIRST so the original is shown again.
			if (_FilterState > EFilterState.FILTER_STATE_THIRD)
			{
				_FilterState = EFilterState.FILTER_STATE_FIRST;
			}

			switch (_FilterState)
			{
				case EFilterState.FILTER_STATE_FIRST:

					#region (+) FirstFilterState

					if (_EBodyFormat == EBodyFormat.PLAINTEXT)
					{
						_MailItem.Body = _FirstFilterStateBody;
					}
					else if (_EBodyFormat == EBodyFormat.HTML)
					{
						_MailItem.HTMLBody = _FirstFilterStateBody;
					}
					else if (_EBodyFormat == EBodyFormat.RTF)
					{
						_MailItem.RTFBody = _FirstFilterStateBody;
					}

					#endregion (+) FirstFilterState

					break;

				case EFilterState.FILTER_STATE_SECOND:
					if (!_SecondFilterStateReady)
					{
						CreateSecondFilterStateBody();
					}

					// The second view is HTML built from the XML, so it always goes to HTMLBody
					// whatever the original format was.
					_MailItem.HTMLBody = _SecondFilterStateBody;
					break;

				case EFilterState.FILTER_STATE_THIRD:

					// _ThirdFilterStateExists is set only by CreateSecondFilterStateBody, which
					// has always run by now because state moves up by one at a time and THIRD is
					// reached only through SECOND.
					if (_ThirdFilterStateExists)
					{
						if (!_ThirdFilterStateReady)
						{
							CreateThirdFilterStateBody();
						}

						_MailItem.HTMLBody = _ThirdFilterStateBody;
					}
					else
					{
						if (_EBodyFormat == EBodyFormat.PLAINTEXT)
						{
							_MailItem.Body = _FirstFilterStateBody;
						}
						else if (_EBodyFormat == EBodyFormat.HTML)
						{
							_MailItem.HTMLBody = _FirstFilterStateBody;
						}
						else if (_EBodyFormat == EBodyFormat.RTF)
						{
							_MailItem.RTFBody = _FirstFilterStateBody;
						}

						// Skips the empty third view: state drops to FIRST, so the next call goes
						// straight to the second view.
						_FilterState = EFilterState.FILTER_STATE_FIRST;
					}
					break;
			}
		}

		/// <summary>
		/// Restores the original body and saves the item, only for filtered mail. If another view
		/// is shown, the original is written back in its own format and state returns to FIRST; if
		/// the original is shown but some view was shown earlier, the item is still saved.
		/// </summary>
		public void ResetFirstFilteredState()
		{
			if (_FilteredMailFlag)
			{
				if (_FilterState != EFilterState.FILTER_STATE_FIRST)
				{
					if (_EBodyFormat == EBodyFormat.PLAINTEXT)
					{
						_MailItem.Body = _FirstFilterStateBody;
						_MailItem.Save();
					}
					else if (_EBodyFormat == EBodyFormat.HTML)
					{
						_MailItem.HTMLBody = _FirstFilterStateBody;
						_MailItem.Save();
					}
					else if (_EBodyFormat == EBodyFormat.RTF)
					{
						_MailItem.RTFBody = _FirstFilterStateBody;
						_MailItem.Save();
					}

					// Also reached for an unspecified format, where nothing is written or saved
					// but state still returns to FIRST.
					_FilterState = EFilterState.FILTER_STATE_FIRST;
				}
				else
				{
					if (_FilteredFlag)
					{
						_MailItem.Save(); 
					}
				}
			}
		}

		/// <summary>
		/// Captures the original body once. Plain and HTML bodies pass through CMailItem's
		/// tag-removal helper, while RTF is kept as it is.
		/// </summary>
		private void CreateFirstFilterStateBody()
		{
			if (!_FirstFilterStateReady)
			{

				Microsoft.Office.Interop.Outlook.OlBodyFormat lOlBodyFormat = _MailItem.BodyFormat;

				switch (lOlBodyFormat)
				{
					// Returns before the ready flag is set, so an unspecified format is read again
					// on each ShowFilterStates call and the first view stays empty.
					case (Microsoft.Office.Interop.Outlook.OlBodyFormat.olFormatUnspecified):
						_EBodyFormat = EBodyFormat.UNSPECIFIED;
						_FirstFilterStateBody = "";
						return;

					case (Microsoft.Office.Interop.Outlook.OlBodyFormat.olFormatPlain):
						_EBodyFormat = EBodyFormat.PLAINTEXT;
						_FirstFilterStateBody = CMailItem.RemoveTalnoliaTags(_MailItem.Body);
						break;

					case (Microsoft.Office.Interop.Outlook.OlBodyFormat.olFormatHTML):
						_EBodyFormat = EBodyFormat.HTML;
						_FirstFilterStateBody = CMailItem.RemoveTalnoliaTags(_MailItem.HTMLBody);
						break;

					case (Microsoft.Office.Interop.Outlook.OlBodyFormat.olFormatRichText):
						_EBodyFormat = EBodyFormat.RTF;
						_FirstFilterStateBody = _MailItem.RTFBody;
						break;
				}

				_FirstFilterStateReady = true;
			}
		}
		#endregion (+) public void ShowFilterStates ()
		#endregion (+) FirstFilteredState

		#region (+) SecondFilterState
		/// <summary>
		/// Builds the second view by appending, per group, the original text and a native-language
		/// translation chosen by the redirect, DNT and new-block options. It also counts parts in
		/// other languages for the third view.
		/// </summary>
		private void CreateSecondFilterStateBody()
		{
			XmlNodeList lBodyParts;
			XmlNode lBodyPartGroup;
			string lSourceLanguage = "";
			string lContentLanguage = "";
			string lOriginalContent = "";
			string lNativeContent = "";
			string lContent = "";
			string lError = null;
			bool lIsPlainText = false;

			try
			{
				// Group ids are walked from the highest ControlId down to 0, so the newest group
				// is rendered first; a missing id is skipped.
				for (int lControlId = Convert.ToInt16(_MaxBodyPartGroupId); lControlId >= 0; lControlId--)
				{
					lBodyPartGroup = _MessageXmlDoc.SelectSingleNode("//BodyParts/" + CONST_BODYPARTGROUP + "[@" + CONST_BODYPARTGROUP_CONTROLID + "='" + lControlId.ToString() + "']");
					if (lBodyPartGroup == null)
					{
						continue;
					}
					lSourceLanguage = GetAttribute(lBodyPartGroup, CONST_BODYPARTGROUP_SOURCELANGUAGE);
					lBodyParts = lBodyPartGroup.ChildNodes;

					lOriginalContent = "";
					lNativeContent = "";

					// Each part is checked in order: errored parts are dropped, the part in the
					// source language becomes the original, and the native candidate depends on
					// the options below.
					foreach (XmlNode lBodyPart in lBodyParts)
					{
						if (lBodyPart.OuterXml.IndexOf("text/plain") != -1)
						{
							lIsPlainText = true;
						}

						lContentLanguage = GetAttribute(lBodyPart, CONST_BODYPART_CONTENTLANGUAGE);
						lError = GetAttribute(lBodyPart, "Error");

						if (lError != null && lError.Trim() != "")
						{
							lError = lError.Trim().ToUpper();
							if (lError == "TRUE")
							{
								// An Error attribute equal to TRUE, ignoring case and surrounding
								// spaces, drops the part before it can become original or native
								// content, or count toward the third view.
								continue;
							}
						}

						if (lContentLanguage == lSourceLanguage)
						{
							lOriginalContent = lBodyPart.InnerText;
						}

						// Redirected mail ignores DNT and the new-block option; it takes the part
						// in the native language whenever that language differs from the source.
						if (_IsRedirectedMail)
						{
							if (_NativeLanguage != lSourceLanguage && lContentLanguage == _NativeLanguage)
							{
								lNativeContent = lBodyPart.InnerText;
							}
						}
						else if (!_IsDNT)
						{
							// If the highest group id equals the highest ControlPart id, the first
							// native-language part found is taken and _IsDNT is then set, so later
							// parts and groups get no translation. Otherwise _IsDNT is set at once
							// and no translation is shown.
							if (_IsTranslateOnlyNewMessageBlock)
							{
								if (IsNewMessageBlockExists())
								{
									if (_NativeLanguage != lSourceLanguage && lContentLanguage == _NativeLanguage)
									{
										lNativeContent = lBodyPart.InnerText;
										_IsDNT = true;
									}
								}
								else
								{
									_IsDNT = true;
								}
							}
							else if (_NativeLanguage != lSourceLanguage && lContentLanguage == _NativeLanguage)
							{
								lNativeContent = lBodyPart.InnerText;
							}
						}

						// Example: with source "A" and native "B", a group holding parts in A, B
						// and C adds one for the C part.
						if (lContentLanguage != lSourceLanguage && lContentLanguage != _NativeLanguage)
						{
							_ThirdFilterState++;
						}
					}

					// Groups without a non-empty original body are left out of the view, even when
					// they hold a translation.
					if (lOriginalContent != null && ContentCleanUP(lOriginalContent).Trim() != "")
					{
						lContent = lNativeContent;
						lContent = RemoveOutlookHeaders(lContent);

						if (lIsPlainText)
						{
							// Plain text is HTML-encoded before the line breaks become <br>, so
							// the inserted tags are not escaped; for example "a<b\r\nc" becomes
							// "a&lt;b<br>c".
							lContent = WebUtility.HtmlEncode(lContent);
							lOriginalContent = WebUtility.HtmlEncode(lOriginalContent);
							lContent = lContent.Replace("\r\n", "<br>");
							lContent = lContent.Replace("\n", "<br>");
							lOriginalContent = lOriginalContent.Replace("\r\n", "<br>");
							lOriginalContent = lOriginalContent.Replace("\n", "<br>");
						}

						// Language codes become localized names for the banners; empty native
						// content yields a section with the original only.
						MeargeContentSecondFilterState(lContent, lOriginalContent, MapLCIDToLanguage(lSourceLanguage), MapLCIDToLanguage(_NativeLanguage));
					}
				}

				if (_ThirdFilterState > 0)
				{
					_ThirdFilterStateExists = true;
				}

				// Stores the built HTML and empties _Body so CreateThirdFilterStateBody starts
				// from nothing.
				_SecondFilterStateReady = true;
				_SecondFilterStateBody = _Body;
				_Body = "";
			}
			catch (System.Exception ex)
			{
				CTransEvents.Log(this,
						 System.Diagnostics.EventLogEntryType.Error, ex);

				// Resets the accumulator and counter. The ready flag stays false, so the next
				// visit to the second view rebuilds it, and this visit shows the still-empty
				// _SecondFilterStateBody.
				_Body = "<html><body>";
				_ThirdFilterState = 0;
			}
		}
		#endregion (+) SecondFilterState

		#region (+) ThirdFilterState
		/// <summary>
		/// Builds the third view by walking groups from the highest id down. It appends each
		/// non-source, non-errored, non-empty part as a translation section and then the group's
		/// original. Any exception leaves the ready flag false and _ThirdFilterStateBody as it was.
		/// </summary>
		private void CreateThirdFilterStateBody()
		{
			XmlNodeList lBodyParts;
			XmlNode lBodyPartGroup;
			string lSourceLanguage = "";
			string lContentLanguage = "";
			string lOriginalContent = "";
			string lTranslatedContent = "";
			string lError = null;
			bool lIsPlainText = false;

			try
			{
				for (int lControlId = Convert.ToInt16(_MaxBodyPartGroupId); lControlId >= 0; lControlId--)
				{
					lBodyPartGroup = _MessageXmlDoc.SelectSingleNode("//BodyParts/" + CONST_BODYPARTGROUP + "[@" + CONST_BODYPARTGROUP_CONTROLID + "='" + lControlId.ToString() + "']");
					if (lBodyPartGroup == null)
					{
						continue;
					}
					lSourceLanguage = GetAttribute(lBodyPartGroup, CONST_BODYPARTGROUP_SOURCELANGUAGE);
					lBodyParts = lBodyPartGroup.ChildNodes;

					foreach (XmlNode lBodyPart in lBodyParts)
					{
						lContentLanguage = GetAttribute(lBodyPart, CONST_BODYPART_CONTENTLANGUAGE);

						if (lBodyPart.OuterXml.IndexOf("text/plain") != -1)
						{
							lIsPlainText = true;
						}

						// The source-language part is held back and appended after the group's
						// translations, which are appended in document order.
						if (lContentLanguage == lSourceLanguage)
						{
							lOriginalContent = lBodyPart.InnerText;
						}
						else
						{
							lTranslatedContent = lBodyPart.InnerText;
							lError = GetAttribute(lBodyPart, "Error");

							if (lError != null && lError.Trim() != "")
							{
								lError = lError.Trim().ToUpper();
								if (lError == "TRUE")
								{
									continue;
								}
							}

							if (lTranslatedContent != null && ContentCleanUP(lTranslatedContent).Trim() != "")
							{
								lTranslatedContent = RemoveOutlookHeaders(lTranslatedContent);

								if (lIsPlainText)
								{
									lTranslatedContent = WebUtility.HtmlEncode(lTranslatedContent);
									lTranslatedContent = lTranslatedContent.Replace("\r\n", "<br>");
									lTranslatedContent = lTranslatedContent.Replace("\n", "<br>");
								}

								MeargeContentThirdFilterState(lTranslatedContent, MapLCIDToLanguage(lSourceLanguage), MapLCIDToLanguage(lContentLanguage));
							}
						}
					}

					if (lOriginalContent != null && ContentCleanUP(lOriginalContent).Trim() != "")
					{
						if (lIsPlainText)
						{
							lOriginalContent = WebUtility.HtmlEncode(lOriginalContent);
							lOriginalContent = lOriginalContent.Replace("\r\n", "<br>");
							lOriginalContent = lOriginalContent.Replace("\n", "<br>");
						}

						MeargeOriginal(lOriginalContent, MapLCIDToLanguage(lSourceLanguage));
					}
				}

				_ThirdFilterStateReady = true;
				_ThirdFilterStateBody = _Body;
			}
			catch
			{
			}
		}
		#endregion (+) ThirdFilterState

		
		#region (+) RemoveOutlookHeaders
		/// <summary>
		/// Removes the block that opens with the OutlookMessageHeader div and ends at the next
		/// "&lt;/div&gt;". Example: a header starting at index 10 whose closing tag begins 40
		/// characters later loses 46 characters from index 10. Replace also removes any identical
		/// copy elsewhere. Text without either marker is returned unchanged.
		/// </summary>
		private string RemoveOutlookHeaders(string pBodyPart)
		{
			string lBodyPart = pBodyPart;
			string lOutlookHeaderDiv = "<div class=\"OutlookMessageHeader\"";

			string lOutlookHeaderBlock;

			try
			{
				int lStartIndex = lBodyPart.IndexOf(lOutlookHeaderDiv);

				if (lStartIndex == -1)
				{
					return lBodyPart;
				}

				lOutlookHeaderBlock = lBodyPart.Substring(lStartIndex);
				int lBlockLength = lOutlookHeaderBlock.IndexOf("</div>");

				if (lBlockLength == -1)
				{
					return lBodyPart;
				}

				lOutlookHeaderBlock = lBodyPart.Substring(lStartIndex, lBlockLength + "</div>".Length);

				lBodyPart = lBodyPart.Replace(lOutlookHeaderBlock, "");
			}
			catch (Exception lException)
			{
				CTransEvents.Log(this,
						 System.Diagnostics.EventLogEntryType.Error, lException);

			}
			return lBodyPart;
		}
		#endregion (+) RemoveOutlookHeaders

		/// <summary>
		/// Compares the highest BodyPartGroup ControlId with the highest ControlPart Id. For
		/// example "2" and "2" give true, while "1" and "2" give false.
		/// </summary>
		private bool IsNewMessageBlockExists()
		{
			try
			{
				if (_MaxBodyPartGroupId != _MaxControlPartId)
				{
					return false;
				}
				else
				{
					return true;
				}
			}
			catch (System.Exception ex)
			{
				throw ex;
			}
		}		
				


		/// <summary>
		/// Returns the value of the first attribute with this exact name, or null when none
		/// matches. Nodes without attributes, such as text nodes whose Attributes is null, also
		/// yield null through the catch.
		/// </summary>
		private string GetAttribute(XmlNode pXmlNode, string pAttributeName)
		{
			string lAttribValue = null;
			try
			{
				XmlAttributeCollection lXmlAttributeCollection = pXmlNode.Attributes;
				foreach (XmlAttribute lXmlAttrib in lXmlAttributeCollection)
				{
					if (lXmlAttrib.Name == pAttributeName)
					{
						lAttribValue = lXmlAttrib.Value;
						return lAttribValue;
					}
				} 
			}
			catch
			{
				return lAttribValue;
			}
			return lAttribValue;
		}		

		/// <summary>
		/// Appends the grey banner with the localized original label and source language name, then
		/// the body content of the original.
		/// </summary>
		private void MeargeOriginal(string pOriginalContent, string pSourceLanguage)
		{
			string TAG_LANGUAGE_TABLE_BEGIN = "<TABLE width='100%' style='BACKGROUND-COLOR: #c0c0c0' cellSpacing='1'>" +
						"<TR>" +
						"<TD width='100%'>";
			string TAG_LANGUAGE_TABLE_END = "</TD></TR></TABLE>";
			string TAG_TRANSLATION = CTransOutlookUtils.GetResourceString("TAG_TRANSLATION");
			string TAG_ORIGINAL = CTransOutlookUtils.GetResourceString("TAG_ORIGINAL");

			_Body = _Body + "<br><p>" + TAG_LANGUAGE_TABLE_BEGIN + "<center>" + TAG_ORIGINAL + " (" + pSourceLanguage + ")</center>" +
											TAG_LANGUAGE_TABLE_END + "<br>" + ContentCleanUP(pOriginalContent);
		}
		
		/// <summary>
		/// Appends a "(source&gt;native)" translation section with the cleaned translation, then
		/// the original section. With empty native content only the original section is added, led
		/// by "&lt;p&gt;" instead of "&lt;br&gt;&lt;p&gt;".
		/// </summary>
		private void MeargeContentSecondFilterState(string pNativeContent, string pOriginalContent, string pSourceLanguage, string pNativeLanguage)
		{
			string TAG_LANGUAGE_TABLE_BEGIN = "<TABLE width='100%' style='BACKGROUND-COLOR: #c0c0c0' cellSpacing='1'>" +
										"<TR>" +
										"<TD width='100%'>";
			string TAG_LANGUAGE_TABLE_END = "</TD></TR></TABLE>";
			string TAG_TRANSLATION = CTransOutlookUtils.GetResourceString("TAG_TRANSLATION"); ;
			string TAG_ORIGINAL = CTransOutlookUtils.GetResourceString("TAG_ORIGINAL"); ;

			if (pNativeContent != "")
			{
				_Body = _Body + "<br><p>" + TAG_LANGUAGE_TABLE_BEGIN +
							"<center>" + TAG_TRANSLATION + " (" + pSourceLanguage + ">" + pNativeLanguage + ")</center>" +
							TAG_LANGUAGE_TABLE_END + "<br>" + ContentCleanUP(pNativeContent) + "<br><p>" + TAG_LANGUAGE_TABLE_BEGIN +
							"<center>" + TAG_ORIGINAL + " (" + pSourceLanguage + ")</center>" +
							TAG_LANGUAGE_TABLE_END + "<br>" + ContentCleanUP(pOriginalContent);
			}
			else
			{
				_Body = _Body + "<p>" + TAG_LANGUAGE_TABLE_BEGIN + "<center>" + TAG_ORIGINAL + " (" + pSourceLanguage + ")</center>" +
												TAG_LANGUAGE_TABLE_END + "<br>" + ContentCleanUP(pOriginalContent);
			}
		}
		
		/// <summary>
		/// Appends one translation section labelled "(source&gt;target)" for the third view; the
		/// original is added separately by MeargeOriginal.
		/// </summary>
		private void MeargeContentThirdFilterState(string pNativeContent, string pSourceLanguage, string pNativeLanguage)
		{
			string TAG_LANGUAGE_TABLE_BEGIN = "<TABLE width='100%' style='BACKGROUND-COLOR: #c0c0c0' cellSpacing='1'>" +
										"<TR>" +
										"<TD width='100%'>";
			string TAG_LANGUAGE_TABLE_END = "</TD></TR></TABLE>";
			string TAG_TRANSLATION = CTransOutlookUtils.GetResourceString("TAG_TRANSLATION");
			string TAG_ORIGINAL = CTransOutlookUtils.GetResourceString("TAG_ORIGINAL");
			
			_Body = _Body + "<br><p>" + TAG_LANGUAGE_TABLE_BEGIN +
						"<center>" + TAG_TRANSLATION + " (" + pSourceLanguage + ">" + pNativeLanguage + ")</center>" +
						TAG_LANGUAGE_TABLE_END + "<br>" + ContentCleanUP(pNativeContent);
		}

		/// <summary>
		/// Reads ActionType from the node's first child and parses it as an int; a missing
		/// attribute or non-numeric text is logged and rethrown.
		/// </summary>
		private int GetActionType(XmlNode pXmlNode)
		{
			try
			{
				XmlNode lChildNode = pXmlNode.FirstChild;
				string actionType = GetAttribute(lChildNode, CONST_ACTIONTYPE);

				return Convert.ToInt32(actionType.Trim());
			}
			catch (Exception ex)
			{
				CTransEvents.Log(this,
						 System.Diagnostics.EventLogEntryType.Error, ex);

				throw ex;
			}
		}

		#region (+) XPath related methods
		/// <summary>
		/// Returns the largest numeric value among the selected nodes as a string, starting from 0.
		/// Example: Ids "0", "3", "1" give "3", and no match gives "0". A value that fails to parse
		/// is logged, and the maximum found before it is returned.
		/// </summary>
		private string GetMaxValue(string strXPathExpression)
		{
			int lMaxValue = 0;
			try
			{
				XPathNodeIterator lXPathNodeIterator = _Navigator.Select(strXPathExpression);
				int lCurrentValue = 0;
				while (lXPathNodeIterator.MoveNext())
				{
					lCurrentValue = Convert.ToInt16(lXPathNodeIterator.Current.Value);
					lMaxValue = Math.Max(lMaxValue, lCurrentValue);
				}
			}
			catch (Exception lException)
			{
				CTransEvents.Log(this,
						 System.Diagnostics.EventLogEntryType.Error, lException);


			}
			return lMaxValue.ToString();
		}

		/// <summary>
		/// Reads ReDirection from Options/General of the highest ControlPart. "0" or "2" count as
		/// redirected; any other value, or any exception, counts as not. It leaves _Navigator on
		/// that ControlPart.
		/// </summary>
		private bool IsRedirectedMail()
		{
			try
			{
				string lRedirectAttribute;

				XPathExpression xpath = _Navigator.Compile("//" + CONST_CONTROLPARTS + "/" + CONST_CONTROLPART + "[@Id='" + _MaxControlPartId + "']");
				XPathNodeIterator iterator = _Navigator.Select(xpath);
				iterator.MoveNext();

				_Navigator = iterator.Current;

				xpath = _Navigator.Compile("./Options/General");
				iterator = _Navigator.Select(xpath);
				iterator.MoveNext();

				lRedirectAttribute = iterator.Current.GetAttribute("ReDirection", "");

				if ((lRedirectAttribute == "0") || (lRedirectAttribute == "2"))
				{
					return true;
				}
				else
				{
					return false;
				}
			}
			catch
			{
				return false;
			}
		}

		/// <summary>
		/// Returns the ReceiveOptions TargetLanguage of the highest ControlPart. When that is
		/// empty, it falls back to the Language of the ExchangeOptions EMailAddress whose EMailId
		/// is the user's address. Any exception gives "".
		/// </summary>
		private string GetTarGetLanguage()
		{
			try
			{
				XPathExpression xpath = _Navigator.Compile("//" + CONST_CONTROLPARTS + "/" + CONST_CONTROLPART + "[@Id='" + _MaxControlPartId + "']");
				XPathNodeIterator iterator = _Navigator.Select(xpath);
				iterator.MoveNext();

				_Navigator = iterator.Current;

				xpath = _Navigator.Compile("./Options/ReceiveOptions");
				iterator = _Navigator.Select(xpath);
				iterator.MoveNext();

				string lTargetLanguage = iterator.Current.GetAttribute("TargetLanguage", "");

				if (lTargetLanguage == null || lTargetLanguage == "")
				{
					string lEmailId = _TransClientUser.EmailAddress;

					xpath = _Navigator.Compile("./Options/ExchangeOptions/EMailAddresses/EMailAddress[@EMailId='" + lEmailId + "']");
					iterator = _Navigator.Select(xpath);
					iterator.MoveNext();

					_Navigator = iterator.Current;

					lTargetLanguage = iterator.Current.GetAttribute("Language", "");

					return lTargetLanguage;
				}
				else
				{
					return lTargetLanguage;
				}
			}
			catch
			{
				return "";
			}
		}

		/// <summary>
		/// Reads the highest ControlPart's SourceLanguage, its ActionType and TranslateOnlyNewBlock
		/// from Options/General, and DNT and Language from the Recipient whose EMailId equals
		/// pUserMailID. Any exception sets every output to "".
		/// </summary>
		private void GetOptionsForSendMail(string pUserMailID, out string pActionType, out string pSenderLanguage,
																			 out string pOnlyTranslateNewMessageBlock, out string pDNT,
																			 out string pRecipientLanguage)
		{
			//ControlParts/ControlPart[@Id="0"]/Options/SendOptions/Recipients
			string xpathContro = "//" + CONST_CONTROLPARTS + "/" + CONST_CONTROLPART + "[@Id='" + _MaxControlPartId + "']";
			string xpathOptions = "./Options/SendOptions/Recipients/Recipient[@EMailId='" + pUserMailID + "']";


			string lActionType;
			string lSenderLanguage;
			string lOnlyTranslateNewMessageBlock;
			string lDNT;
			string lRecipientLanguage;
			try
			{
				XPathExpression xpath = _Navigator.Compile(xpathContro);
				XPathNodeIterator iterator = _Navigator.Select(xpath);
				iterator.MoveNext();
				
				lSenderLanguage = iterator.Current.GetAttribute(CONST_BODYPARTGROUP_SOURCELANGUAGE, "");


				// Parse again to move to the right options
				_Navigator = iterator.Current;

				xpath = _Navigator.Compile("./Options/General");
				iterator = _Navigator.Select(xpath);
				iterator.MoveNext();


				lActionType = iterator.Current.GetAttribute(CONST_ACTIONTYPE, "");
				lOnlyTranslateNewMessageBlock = iterator.Current.GetAttribute("TranslateOnlyNewBlock", "");



				// Parse again to move to the right recipient
				xpath = _Navigator.Compile(xpathOptions);
				iterator = _Navigator.Select(xpath);

				iterator.MoveNext();

				lDNT = iterator.Current.GetAttribute("DNT", "");

				lRecipientLanguage = iterator.Current.GetAttribute("Language", "");

				pActionType = lActionType;
				pSenderLanguage = lSenderLanguage;
				pOnlyTranslateNewMessageBlock = lOnlyTranslateNewMessageBlock;
				pDNT = lDNT;
				pRecipientLanguage = lRecipientLanguage;
			}
			catch
			{
				pActionType = "";
				pSenderLanguage = "";
				pOnlyTranslateNewMessageBlock = "";
				pDNT = "";
				pRecipientLanguage = "";
			}
		}
		#endregion (+) XPath related methods

		/// <summary>
		/// Creates a language pair for the user's localisation language on each call and returns
		/// the localized name for the code, or null when that fails.
		/// </summary>
		private string MapLCIDToLanguage(string pLCID)
		{
			string lTargetLanguage = null;
			CTransLanguagePair lTransClientLanguages = null;

			try
			{
				lTransClientLanguages = new CTransLanguagePair(_TransClientUser.LocalisationLanguageId);
				lTargetLanguage = lTransClientLanguages.GetLocalisedLanguage(pLCID);
				
			}
			catch (Exception)
			{
				
			}
			finally
			{
				if (lTransClientLanguages != null)
					lTransClientLanguages = null;
			}
			return lTargetLanguage;
		}

		/// <summary>
		/// Returns the text between the first "&lt;body&gt;" and the first "&lt;/body&gt;"; only
		/// the exact lowercase tag without attributes is found, otherwise the input comes back
		/// whole. Example: "&lt;html&gt;&lt;body&gt;hi&lt;/body&gt;&lt;/html&gt;" gives start
		/// 6+6=12, end 14-1=13, length 2, so "hi". A missing "&lt;/body&gt;" makes the length
		/// negative, so Substring throws and "" is returned after logging.
		/// </summary>
		private string ContentCleanUP(string pContent)
		{
			try
			{
				int lBodyTagBeginIndex = pContent.IndexOf("<body>");

				if (lBodyTagBeginIndex == -1)
				{
					return pContent;
				}
				else
				{
					// Add the length of the tag so that the new index is calculated right
					lBodyTagBeginIndex = lBodyTagBeginIndex + "<body>".Length;

					int lBodyTagEndIndex = pContent.IndexOf("</body>") - 1;

					int lLength = lBodyTagEndIndex - lBodyTagBeginIndex + 1;

					string lBodyContent = pContent.Substring(lBodyTagBeginIndex, lLength);

					return lBodyContent;
				}
			}
			catch (Exception lException)
			{
				CTransEvents.Log(this,
						 System.Diagnostics.EventLogEntryType.Error, lException);

				return "";
			}
		}
	}
}
