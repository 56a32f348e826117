using Microsoft.Win32;
using System;
using System.Collections.Generic;
using Talnolia.Common;

namespace Talnolia.TransClient.Common
{
    /// <summary>
    /// Reads the Office version and the Outlook mail editor from the registry; all members are
    /// static.
    /// </summary>
    public class CTransOffice
    {
        #region private member definitions

        private static readonly string CONST_SOFTWARE = "Software";
        private static readonly string CONST_PATH = "Path";
        private static readonly string CONST_OFFICE = "OFFICE";
        private static readonly string CONST_OFFICE_CURRENT_VERSION = @"Microsoft\Windows\CurrentVersion\App Paths\";
        private static readonly string CONST_OFFICE_OUTLOOK_APPLICATION = "Outlook.exe";
        private static readonly string CONST_OFFICE_WORD_APPLICATION = "Winword.exe";
        private static readonly string CONST_MICROSOFT_OFFICE = "Microsoft\\Office\\";
        private static readonly string CONST_MICROSOFT_OFFICE_INSTALLROOT = @"Microsoft\Office\x.0\Common\InstallRoot";
        
        // Mail options for the email editor.
        private static readonly string CONST_OUTLOOK_OPTIONS_MAIL = @"\Outlook\Options\Mail";
        // Registry Key for the email editor
        private static readonly string CONST_EDITOR_PREFERENCE = @"EditorPreference";
        /// <summary>
        /// Indexed by Office version minus 9, so it covers versions 9 to 12; for example version 11
        /// gives index 2, the Word editor.
        /// </summary>
        private static readonly EOutlookEditor[] OutlookDefaultEditor =
            {
              EOutlookEditor.OUTLOOK_EDITOR,
              EOutlookEditor.WORD_EDITOR,
              EOutlookEditor.WORD_EDITOR,
              EOutlookEditor.WORD_EDITOR
            };


        /// <summary>
        /// Indexed by the low bit of EditorPreference: 0 selects the Outlook editor, 1 the Word
        /// editor.
        /// </summary>
        private static readonly EOutlookEditor[] OutlookEditor =
          {
              EOutlookEditor.OUTLOOK_EDITOR,
              EOutlookEditor.WORD_EDITOR
          };

        /// <summary>
        /// This function will get the installed Office version and do
        /// the following
        /// If the Office Application was installed via SMS it will determine
        /// the version by comparing the application path with the
        /// InstallRoot path of each Office version
        /// </summary>
        /// <param name="OfficeApplication"></param>
        /// <returns></returns>
        private static EOfficeVersion GetOfficeVersion(string OfficeApplication)
        {
            // Returned as -1 when the version cannot be determined from the install path or
            // InstallRoot.
            EOfficeVersion m_OfficeVersion = (EOfficeVersion)(-1);

            string m_RegistryKeyName = CONST_OFFICE_CURRENT_VERSION + OfficeApplication;
            
            // Get Path key from Local Machine Software registry
            RegistryKey m_RegistryParent = Registry.LocalMachine.OpenSubKey(CONST_SOFTWARE, false);

            // Throws if the App Paths key or its Path value is absent, since neither result is
            // checked for null.
            RegistryKey m_RegistryChild = m_RegistryParent.OpenSubKey(m_RegistryKeyName, false);

            string m_DestinationPath = m_RegistryChild.GetValue(CONST_PATH).ToString();

            String[] Tokens = m_DestinationPath.Split('\\', '/');
            if(Tokens.GetLength(0) > 0)
            {
                // Takes the folder name before the final separator and strips the leading "OFFICE"
                // prefix, so a path ending "...\OFFICE11\" yields "11". The path must end in a
                // separator, so that the last token is empty, for this to pick the right folder.
                string DestinationPath = Tokens[Tokens.GetUpperBound(0) - 1].Remove(0,CONST_OFFICE.Length);
                // An empty remainder means the folder is just "OFFICE", so the version is found by
                // matching the path against each version's InstallRoot key.
                if (DestinationPath == "")
                {
                    // SMS has been used to install the Office products
                    for (int i = 9; i <= 12; i++)
                    {
                        m_RegistryKeyName = CONST_MICROSOFT_OFFICE_INSTALLROOT.Replace("x",i.ToString());
                        RegistryKey m_RegistryApplication = m_RegistryParent.OpenSubKey(m_RegistryKeyName, false);
                        if (m_RegistryApplication != null)
                        {
                            string m_RegistryPath = m_RegistryApplication.GetValue(CONST_PATH).ToString();
                            if (m_DestinationPath == m_RegistryPath)
                            {
                                m_OfficeVersion = (EOfficeVersion)i;
                                break;
                            }
                        }
                    }
                }
                else
                {
                    // Throws a FormatException if the remainder after "OFFICE" is not numeric.
                    m_OfficeVersion = (EOfficeVersion)Convert.ToUInt32(DestinationPath);
                }
            }
            return m_OfficeVersion;
        }
        #endregion

        #region Constructor Function
        public CTransOffice() { }
        #endregion
        /// <summary>
        /// Function that calls the generic Office version function to
        /// provide the Outlook Version.
        /// </summary>
        /// <returns></returns>
        public static EOfficeVersion GetOutlookVersion()
        {
            return GetOfficeVersion(CONST_OFFICE_OUTLOOK_APPLICATION);
        }
        /// <summary>
        /// Function that calls the generic Office version function to
        /// provide the Word Version.
        /// </summary>
        /// <returns></returns>
        public static EOfficeVersion GetWordVersion()
        {
            return GetOfficeVersion(CONST_OFFICE_WORD_APPLICATION);
        }
        /// <summary>
        /// This function will accept the office version and return
        /// the default email editor that is in use.
        /// </summary>
        /// <param name="OfficeVersion"></param>
        /// <returns>EOutlookEditor</returns>
        public static EOutlookEditor GetOutlookDefaultEditor(EOfficeVersion OfficeVersion)
        {
            // Versions outside 9 to 12, including the -1 returned when the version is unknown,
            // give an index outside the array and throw.
            return OutlookDefaultEditor[(int)OfficeVersion - 9];
        }
        /// <summary>
        /// This function will get the office version of Outlook and then 
        /// retrieve the current editor for Outlook email. If no 
        /// editor exists, the the default mail editor based on the 
        /// Outlook version is returned.
        /// </summary>
        /// <returns>EOutlookEditor</returns>
        public static EOutlookEditor GetOutlookEditor()
        {
            EOutlookEditor m_MailEditorValue;
  
            EOfficeVersion m_OfficeVersion = GetOutlookVersion();
            
            // Builds the registry version segment; for example 11 gives "11.0".
            string m_Version = Convert.ToString((int)m_OfficeVersion, 10) + ".0";

            // Diretory path to mail editor key.
            string m_MailEditorKeyPath = CONST_MICROSOFT_OFFICE + m_Version + CONST_OUTLOOK_OPTIONS_MAIL;
            
            // Get the email editor key to see if it exists.
            // Get Software key from Current User registry
            RegistryKey m_RegistryParent = Registry.CurrentUser.OpenSubKey(CONST_SOFTWARE, true);
           
            // The mail editor key registry is present
            RegistryKey m_MailEditorRegistryKey = m_RegistryParent.OpenSubKey(m_MailEditorKeyPath, true);
            
            if (m_MailEditorRegistryKey == null)
            {
                m_MailEditorValue = GetOutlookDefaultEditor(m_OfficeVersion);
            }
            else
            {
                // Get the value of the mail editor key
                Object EditorPreferenceKey = m_MailEditorRegistryKey.GetValue(CONST_EDITOR_PREFERENCE);

                if (EditorPreferenceKey == null)
                {
                    m_MailEditorValue = GetOutlookDefaultEditor(m_OfficeVersion);
                }
                else
                {
                    // Only bit 0 is used; for example 0x20001 & 0x01 = 1 selects Word, and 0x20000
                    // gives 0, which selects Outlook.
                    m_MailEditorValue = OutlookEditor[Convert.ToUInt32(EditorPreferenceKey) & (UInt32)EEditorPreference.EDITOR_MASK];
                }
            }
            
            return m_MailEditorValue;
        }

        /// <summary>
        /// This enumeration defines the Outlook bits used to determine which editor
        /// should be used. The editor could be Outlook or Word.
        /// </summary>
        public enum EEditorPreference
        {
            // Outlook Editor (Plain text format)
            PLAIN_TEXT_OUTLOOK_EDITOR = 0x10000,
            // Outlook Editor (HTML)
            HTML_TEXT_OUTLOOK_EDITOR = 0x20000,
            // Outlook Editor (Rich Text Format - RTF)
            RTF_TEXT_OUTLOOK_EDITOR = 0x30002,
            // Word Editor (Plain text format)
            PLAIN_TEXT_WORD_EDITOR = 0x10001,
            // Word Editor (HTML)
            HTML_TEXT_WORD_EDITOR = 0x20001,
            // Word Editor (Rich Text Format - RTF)
            RTF_TEXT_WORD_EDITOR = 0x30001,
            // Editor Mask. Used for calculating the editor type.
            EDITOR_MASK = 0x01
        };
    }
}
