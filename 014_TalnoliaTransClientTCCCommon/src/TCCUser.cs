/*
 * Holds the transaction client's current user in static state and keeps that user's preferences in
 * the Windows registry. LoadCurrentUser must run first: it builds the CTransClientUser, reads the
 * last email address from HKCU\Software\Talnolia and derives the working folders. The preference
 * methods then use that email as the name of a subkey below Talnolia. Each preference is the
 * string 1 or 0 in that subkey. The getters write a default when the value is missing, and the
 * setters write nothing when the subkey itself is absent. Errors in the preference methods are
 * logged and turned into default results rather than thrown.
 */
using System;
using Microsoft.Win32;
using Talnolia.TransClient.Common;
using System.Diagnostics;
using Talnolia.Common;

namespace Talnolia.TransClient.TCCCommon
{
    public static class TCCUser
    {
        /// <summary>
        /// Value names stored under the user's email subkey.
        /// </summary>
        private const string CONST_TCCWIZARDPREF    = "TCCWizardPref";
        private const string CONST_TSESENDCOPYPREF   = "TSECopyPref";
        private const string CONST_TCCHELP_WORDPREF    = "TCCHelpWordPref";
        private const string CONST_TCCHELP_OLPREF      = "TCCHelpOLPref";
        /// <summary>
        /// Stored values for the wizard preference: 0 means wizard mode and 1 means advanced mode.
        /// The 0 is also reused as the default written for the send-copy preference.
        /// </summary>
        private const string CONST_TCCWIZARDMODE    = "0";
        private const string CONST_TCCADVMODE       = "1";
        /// <summary>
        /// App Paths keys under HKLM whose presence is taken to mean the program is installed.
        /// </summary>
        private const string CONST_REGWORDPATH      = @"SOFTWARE\Microsoft\Windows\CurrentVersion\App Paths\Winword.exe";
        private const string CONST_REGOLPATH        = @"SOFTWARE\Microsoft\Windows\CurrentVersion\App Paths\OUTLOOK.exe";

        /// <summary>
        /// Set by LoadCurrentUser and null until it runs.
        /// </summary>
        public static CTransClientUser TransClientUser;
        /// <summary>
        /// Name of the subkey used by every preference method. Only LoadCurrentUser sets it, and
        /// after that it is never null, though it may be empty.
        /// </summary>
        private static string m_EMailAddress;
        private static string m_Directory;
        /// <summary>
        /// Folder paths built by GetDirectoryPath. None of them is created on disk here.
        /// </summary>
        public static string UploadDirectory;
        public static string RequestDirectory;
        public static string ResponseDirectory;
        public static string DownloadDirectory;
        public static string PendingJobDirectory;
        /// <summary>
        /// Copied from TransClientUser only when a registry email was found and users exist.
        /// Otherwise it keeps whatever value it already had.
        /// </summary>
        public static EProductType UserProductType;

        /// <summary>The wizard's names for the help preferences, with the ETCCApssToLoad values.</summary>
        public enum TCC_MODE
        {
            TM_EMAIL = (int)ETCCApssToLoad.Outlook,
            TM_WORD = (int)ETCCApssToLoad.Word
        }

        /// <summary>
        /// Converts the enum to its ETCCApssToLoad number and hands off to the int overload, so
        /// both overloads read and write the same registry value.
        /// </summary>
        public static void SetTCCHelpPref(TCC_MODE AppType, bool blnShow)
        {
            SetTCCHelpPref((int)AppType, blnShow);
        }

        public static bool GetTCCHelpPref(TCC_MODE AppType)
        {
            return GetTCCHelpPref((int)AppType);
        }

        /// <summary>
        /// Only checks that the App Paths key opens; the executable itself is never looked at. Any
        /// registry error is read as not installed.
        /// </summary>
        public static bool IsWordInstalled()
        {
            bool isPresent = false;
            try
            {
                RegistryKey WordKeys = Microsoft.Win32.Registry.LocalMachine.OpenSubKey(CONST_REGWORDPATH);
                if (WordKeys != null)
                {
                    isPresent = true;
                }
            }
            catch
            {
                isPresent = false;
            }
            return isPresent;
        }

        /// <summary>
        /// Same test as IsWordInstalled, applied to the Outlook App Paths key.
        /// </summary>
        public static bool IsOutlookInstalled()
        {
            bool isPresent = false;
            try
            {
                RegistryKey OutlookKeys = Microsoft.Win32.Registry.LocalMachine.OpenSubKey(CONST_REGOLPATH);
                if (OutlookKeys != null)
                {
                    isPresent = true;
                }
            }
            catch
            {
                isPresent = false;
            }
            return isPresent;
        }

        /// <summary>
        /// Writes 1 or 0 for the help panel of the given application. Outlook and Word map to
        /// separate value names. Any other number leaves the name empty, which the registry treats
        /// as the key's default unnamed value.
        /// </summary>
        public static void SetTCCHelpPref(int AppType, bool blnShow)
        {
            try
            {
                RegistryKey rootKey = Microsoft.Win32.Registry.CurrentUser.OpenSubKey("Software", true);
                // Makes sure the Talnolia key exists before it is opened for writing below.
                rootKey.CreateSubKey("Talnolia");
                RegistryKey CompanyKey = rootKey.OpenSubKey("Talnolia", true);
                RegistryKey EmailKey = CompanyKey.OpenSubKey(m_EMailAddress, true);
                string strHelpPref = "";

                if (AppType == (int)ETCCApssToLoad.Outlook)
                {
                    strHelpPref = CONST_TCCHELP_OLPREF;
                }
                else if (AppType == (int)ETCCApssToLoad.Word)
                {
                    strHelpPref = CONST_TCCHELP_WORDPREF;
                }

                if (EmailKey != null)
                {
                    // Nothing is written when the email subkey does not exist, because this method
                    // never creates that subkey.
                    EmailKey.SetValue(strHelpPref, (blnShow ? "1" : "0"));
                }
            }
            catch (System.Exception ex)
            {
                CTransEvents.Log(EventLogEntryType.Error, ex);
            }
        }

        /// <summary>
        /// Returns true only for a stored 1. When the email subkey is missing the result is false.
        /// When only the value is missing, it is created as 1 and the result is true, so help shows
        /// by default for a known user. Any other AppType reads the key's default unnamed value, as
        /// in the setter.
        /// </summary>
        public static bool  GetTCCHelpPref(int AppType)
        {
              bool blnTCCHelp = false;
              string strHelpPref = "";
              if (AppType == (int)ETCCApssToLoad.Outlook)
              {
                  strHelpPref = CONST_TCCHELP_OLPREF;
              }
              else if (AppType == (int)ETCCApssToLoad.Word)
              {
                  strHelpPref = CONST_TCCHELP_WORDPREF;
              }
              try
              {
                  
                  RegistryKey rootKey = Microsoft.Win32.Registry.CurrentUser.OpenSubKey("Software", true);
                  rootKey.CreateSubKey("Talnolia");
                  RegistryKey CompanyKey = rootKey.OpenSubKey("Talnolia", true);
                  RegistryKey EmailKey = CompanyKey.OpenSubKey(m_EMailAddress, true);
                  string strValue = null;
                  if (EmailKey != null)
                  {
                      if (EmailKey.GetValue(strHelpPref) != null)
                      {
                          // A value stored as a non-string registry type makes this cast throw.
                          // The catch logs it and the method returns false.
                          strValue = (string)EmailKey.GetValue(strHelpPref);
                      }
                      else
                      {
                          EmailKey.SetValue(strHelpPref, "1");
                          strValue = "1";
                      }
                  }
                  if ((strValue != null) && (strValue == "1"))
                  {
                      blnTCCHelp = true;
                  }
              }
              catch (System.Exception ex)
              {
                  CTransEvents.Log(EventLogEntryType.Error, ex);
              }
              return blnTCCHelp;
        }

        /// <summary>
        /// true stores 1 (advanced mode) and false stores 0 (wizard mode). The meaning is inverted
        /// against GetTCCWizardPref: after SetTCCWizardPref(true), that getter returns false.
        /// </summary>
        public static void SetTCCWizardPref(bool blnTCCAdvMode)
        {
            try
            {
                RegistryKey rootKey = Microsoft.Win32.Registry.CurrentUser.OpenSubKey("Software", true);
                rootKey.CreateSubKey("Talnolia");
                RegistryKey CompanyKey = rootKey.OpenSubKey("Talnolia", true);
                RegistryKey EmailKey = CompanyKey.OpenSubKey(m_EMailAddress, true);
                if (EmailKey != null)
                {
                    EmailKey.SetValue(CONST_TCCWIZARDPREF, (blnTCCAdvMode ? CONST_TCCADVMODE : CONST_TCCWIZARDMODE));
                }
            }
            catch (System.Exception ex)
            {
                CTransEvents.Log(EventLogEntryType.Error, ex);
            }
        }

        /// <summary>
        /// Stores 1 when a copy should be sent and 0 otherwise, following the same subkey rule as
        /// the other setters.
        /// </summary>
        public static void SetTSESendCopyPref(bool blnSendCopy)
        {
            try
            {
                RegistryKey rootKey = Microsoft.Win32.Registry.CurrentUser.OpenSubKey("Software", true);
                rootKey.CreateSubKey("Talnolia");
                RegistryKey CompanyKey = rootKey.OpenSubKey("Talnolia", true);
                RegistryKey EmailKey = CompanyKey.OpenSubKey(m_EMailAddress, true);
                if (EmailKey != null)
                {
                    EmailKey.SetValue(CONST_TSESENDCOPYPREF, (blnSendCopy ? "1" : "0"));
                }
            }
            catch(System.Exception ex)
            {
                CTransEvents.Log(EventLogEntryType.Error, ex);
            }
        }

        /// <summary>
        /// Defaults to false. A missing value is written as 0 and read back as false, and a missing
        /// subkey or any error also gives false.
        /// </summary>
        public static bool GetTSESendCopyPref()
        {
            bool blnSendCopy = false;
            try
            {
                
                RegistryKey rootKey = Microsoft.Win32.Registry.CurrentUser.OpenSubKey("Software", true);
                rootKey.CreateSubKey("Talnolia");
                RegistryKey CompanyKey = rootKey.OpenSubKey("Talnolia", true);
                RegistryKey EmailKey = CompanyKey.OpenSubKey(m_EMailAddress, true);
                string strValue = null;
                if (EmailKey != null)
                {
                    if (EmailKey.GetValue(CONST_TSESENDCOPYPREF) != null)
                    {
                        strValue = (string)EmailKey.GetValue(CONST_TSESENDCOPYPREF);
                    }
                    else
                    {
                        EmailKey.SetValue(CONST_TSESENDCOPYPREF, CONST_TCCWIZARDMODE);
                        strValue = CONST_TCCWIZARDMODE;
                    }
                }
                if ((strValue != null) && (strValue == "1"))
                {
                    blnSendCopy = true;
                }
            }
            catch (System.Exception ex)
            {
                CTransEvents.Log(EventLogEntryType.Error, ex);
            }

            return blnSendCopy;
        }

        /// <summary>
        /// Returns true for wizard mode. It starts as true, so a missing subkey, a missing value
        /// (written as 0) or an error all mean wizard mode. Only a stored 1 gives false.
        /// </summary>
        public static bool GetTCCWizardPref()
        {
            bool blnWizard = true;
            try
            {
                RegistryKey rootKey = Microsoft.Win32.Registry.CurrentUser.OpenSubKey("Software", true);
                rootKey.CreateSubKey("Talnolia");
                RegistryKey CompanyKey = rootKey.OpenSubKey("Talnolia", true);
                RegistryKey EmailKey = CompanyKey.OpenSubKey(m_EMailAddress, true);
                string strValue = null;
                if (EmailKey != null)
                {
                    if (EmailKey.GetValue(CONST_TCCWIZARDPREF) != null)
                    {
                        strValue = (string)EmailKey.GetValue(CONST_TCCWIZARDPREF);
                    }
                    else
                    {
                        EmailKey.SetValue(CONST_TCCWIZARDPREF, CONST_TCCWIZARDMODE);
                        strValue = CONST_TCCWIZARDMODE;
                    }
                }
                if ((strValue != null) && (strValue == "1"))
                {
                    blnWizard = false;
                }
            }
            catch (System.Exception ex)
            {
                CTransEvents.Log(EventLogEntryType.Error, ex);
            }
            return blnWizard;
        }

        /// <summary>
        /// Reads the last user's email address from HKCU\Software\Talnolia; returns an empty string
        /// when it is absent or unreadable, never null.
        /// </summary>
        private static string GetRegistryCurrentUser()
        {
            string emailAddress = "";
            try
            {
                RegistryKey rootKey = Microsoft.Win32.Registry.CurrentUser.OpenSubKey("Software", true);
                rootKey.CreateSubKey("Talnolia");
                RegistryKey CompanyKey = rootKey.OpenSubKey("Talnolia", true);
                emailAddress = (string)CompanyKey.GetValue("EMailAddress");
                if (emailAddress == null)
                {
                    emailAddress = "";
                }
            }
            catch (System.Exception ex)
            {
                CTransEvents.Log(EventLogEntryType.Error, ex);
                return "";
            }
            return emailAddress;
        }

        private static void GetDirectoryPath()
        {
            // All working folders sit under <registry folder>\Talnolia. Example: a base of C:\Data
            // gives an upload folder of C:\Data\Talnolia\Uploaded and a pending-job folder of
            // C:\Data\Talnolia.
            m_Directory = Talnolia.TransClient.Common.CTransRegistry.GetFolderPath();
            UploadDirectory = m_Directory + "\\Talnolia\\Uploaded";
            RequestDirectory = m_Directory + "\\Talnolia\\Request";
            ResponseDirectory = m_Directory + "\\Talnolia\\Response";
            DownloadDirectory = m_Directory + "\\Talnolia\\Download";
            PendingJobDirectory = m_Directory + "\\Talnolia";

        }

        /// <summary>
        /// Builds a fresh user object, then lets the registry email replace the user that
        /// GetFirstNonLightUser selected. That happens only if the email is non-empty and at least
        /// one user exists.
        /// </summary>
        public static void LoadCurrentUser()
        {
            TransClientUser = new CTransClientUser();
            TransClientUser.GetFirstNonLightUser();
            m_EMailAddress = GetRegistryCurrentUser();
            // Example: an empty registry email, or a GetUsers result with no entries, leaves
            // EmailAddress and UserProductType as they were.
            if ((m_EMailAddress != "") && (TransClientUser.GetUsers().Length > 0) )
            {
                TransClientUser.EmailAddress = m_EMailAddress;
                UserProductType = TransClientUser.ProductType;
            }
            // Runs whether or not a user was matched, so the folder fields are set once this call
            // returns.
            GetDirectoryPath();
        }
    }
}
