/*
 * Provides process-wide static helpers for an Outlook add-in. Five events keep their handlers in
 * static delegate fields. Matching static methods raise them, and any exception a handler throws
 * is logged rather than passed back to the caller. Because the fields are static, a subscription
 * lasts for the whole process until it is removed. The remaining methods are independent helpers:
 * releasing COM objects, finding a delegate entry by email, computing a monthly anniversary date,
 * pulling a record key out of a hex entry id, counting words, reading file extensions and XML
 * attributes, matching languages, and writing an email address to the current user's registry.
 */
using System;

namespace Talnolia.TransClient.Addin.Outlook
{
    public partial class CTransOutlookUtils
    {
        #region Activation Notification Delegates
        public delegate void ActivationChangedDelegate(Talnolia.Common.EProductType pProductType);
        public delegate void InvalidUserDelegate();
        public delegate void SelectionChangeDelegate(string pEntryID);
        public delegate void FilterStateChanged(string pEntryID, int pFilterSatate, bool IsThirdFilterState);
        public delegate void UseTalnoliaServiceSwitchDelegate(bool pUseTalnoliaService);
        #endregion

        /// <summary>
        /// The values are assigned explicitly and SUCCESS sits at 2, between the warning values, so
        /// numeric order does not separate success from the warnings.
        /// </summary>
        public enum ELimitWarning : int
        {
            MONTHLY_QUOTA_EXCEEDED = 0,
            TRIAL_PERIOD_EXPIRED = 1,
            SUCCESS = 2,
            WORD_LIMIT_EXCEEDED_UNREG = 3,
            WORD_LIMIT_EXCEEDED_LIGHT = 4,
            WORD_LIMIT_EXCEEDED_PRO = 5,
            WORD_LIMIT_EXCEEDED_CORP = 6,
        }

        /// <summary>
        /// One flag is shared by all callers in the process, and the property below reads and
        /// writes it with no other logic.
        /// </summary>
        private static bool _ProgramaticForward = false;

        public static bool ProgramaticForward
        {
            get { return _ProgramaticForward; }
            set { _ProgramaticForward = value; }
        }


        #region Activation Changed Notification

		#region Member Variables
		/// <summary>
		/// Each field stays null until a handler is added, which is why every raiser below checks
		/// for null before invoking.
		/// </summary>
		private static UseTalnoliaServiceSwitchDelegate  mUseTalnoliaServiceSwitch = null;
		private static ActivationChangedDelegate mActivationChangedDelegate = null;
        private static InvalidUserDelegate mInvalidUserDelegate = null;
        private static SelectionChangeDelegate mSelectionChangeDelegate = null;
        private static FilterStateChanged mFilterStateChanged = null;
		#endregion

        /// <summary>
        /// The accessors combine handlers with += and -=, so a handler added twice runs twice, and
        /// one removal takes away only one of its occurrences.
        /// </summary>
        public static event UseTalnoliaServiceSwitchDelegate UseTalnoliaServiceSwitch
        {
            add
            {
                mUseTalnoliaServiceSwitch += value;
            }
            remove
            {
                mUseTalnoliaServiceSwitch -= value;
            }
        }
        public static event ActivationChangedDelegate ActivationNotification
        {
            add
            {
                mActivationChangedDelegate += value;
            }
            remove
            {
                mActivationChangedDelegate -= value;
            }
        }

        public static event InvalidUserDelegate InvalidUserNotification
        {
            add
            {
                mInvalidUserDelegate += value;
            }
            remove
            {
                mInvalidUserDelegate -= value;
            }
        }
        public static event SelectionChangeDelegate SelectionChangeNotification
        {
            add
            {
                mSelectionChangeDelegate += value;
            }
            remove
            {
                mSelectionChangeDelegate -= value;
            }
        }


        public static event FilterStateChanged FilterStateChangedNotification
        {
            add
            {
                mFilterStateChanged += value;
            }
            remove
            {
                mFilterStateChanged -= value;
            }
        }


        /// <summary>
        /// When several handlers are attached and one throws, the handlers after it are not run;
        /// the exception is logged here and the caller continues normally.
        /// </summary>
        public static void UseTalnoliaService(bool pUseTalnoliaService)
        {
            try
            {
                if (mUseTalnoliaServiceSwitch != null)
                {
                    mUseTalnoliaServiceSwitch(pUseTalnoliaService);
                }
            }
            catch (Exception exception)
            {
                Talnolia.Common.CTransEvents.Log(System.Diagnostics.EventLogEntryType.Error, exception);
            }
        }

        public static void ProductActivated(Talnolia.Common.EProductType pProductType)
        {
            try
            {
                if (mActivationChangedDelegate != null)
                {
                    mActivationChangedDelegate(pProductType);
                }
            }
            catch (Exception exception)
            {
                Talnolia.Common.CTransEvents.Log(System.Diagnostics.EventLogEntryType.Error, exception);
            }
        }


        /// <summary>
        /// Raises the invalid-user handlers with no arguments.
        /// </summary>
        public static void UsageCountOver()
        {
            try
            {
                if (mInvalidUserDelegate != null)
                {
                    mInvalidUserDelegate();
                }
            }
            catch (Exception exception)
            {
                Talnolia.Common.CTransEvents.Log(System.Diagnostics.EventLogEntryType.Error, exception);
            }
        }

        public static void FilterSelectionChangeNotification(string pEntryID)
        {
            try
            {
                if (mSelectionChangeDelegate != null)
                {
                    mSelectionChangeDelegate(pEntryID);
                }
            }
            catch (Exception exception)
            {
                Talnolia.Common.CTransEvents.Log(System.Diagnostics.EventLogEntryType.Error, exception);
            }
        }

        /// <summary>
        /// The entry id, filter state and third-state flag are passed through unchanged to every
        /// attached handler.
        /// </summary>
        public static void NotifyFilterStateChange(string pEntryID, int pFilterState, bool pIsThirdFilterState)
        {
            try
            {
                if (mFilterStateChanged != null)
                {
                    mFilterStateChanged(pEntryID, pFilterState, pIsThirdFilterState);
                }
            }
            catch (Exception exception)
            {
                Talnolia.Common.CTransEvents.Log(System.Diagnostics.EventLogEntryType.Error, exception);
            }
        }
		#endregion
		#region Private Methods

        /// <summary>
        /// Calls Marshal.ReleaseComObject repeatedly until the wrapper's reference count reaches
        /// zero, so every reference the runtime wrapper holds is released, not just one. An object
        /// that is not a COM object makes the call throw, and that exception is logged here.
        /// </summary>
        internal static void DisposeObject(Object pObject)
        {
            int mReferenceCount;
            try
            {
                //Object release is not working, so force the release.
                if (null == pObject)
                {
                    return;
                }
                // The loop body is empty on purpose: the release itself happens in the condition,
                // and the loop ends once the returned count falls to zero.
                while ((mReferenceCount = System.Runtime.InteropServices.Marshal.ReleaseComObject(pObject)) > 0)
                {
                }
            }
            catch (Exception exception)
            {
                Talnolia.Common.CTransEvents.Log(System.Diagnostics.EventLogEntryType.Error, exception);
            }
            finally
            {
                pObject = null;
            }
        }

        /// <summary>
        /// Scans the list in order and returns the first StructDelegates entry whose
        /// EMailAddressOfDelegate equals the given id under case-sensitive string equality. Entries
        /// of any other type are skipped. It returns false for a null or empty list, when nothing
        /// matches, or when an exception is logged.
        /// </summary>
        public static bool GetDelegate(System.Collections.ArrayList pDelegatesList, string pDelegatedUserEmailId, out TransClient.Common.StructDelegates pStructDelegate)
        {
            // The out value is set to a default before any early return, so callers may read it
            // even when the method returns false.
            pStructDelegate = new TransClient.Common.StructDelegates();

            try
            {
                if (pDelegatesList == null)
                {
                    return false;
                }

                if (pDelegatesList.Count == 0)
                {
                    return false;
                }

                foreach (object lstObject in pDelegatesList)
                {
                    if (lstObject is TransClient.Common.StructDelegates)
                    {
                        TransClient.Common.StructDelegates lStructDelegate = (TransClient.Common.StructDelegates)lstObject;
                        if (lStructDelegate.EMailAddressOfDelegate == pDelegatedUserEmailId)
                        {
                            pStructDelegate = lStructDelegate;
                            return true;
                        }
                    }
                }
            }
            catch (Exception exception)
            {
                Talnolia.Common.CTransEvents.Log(System.Diagnostics.EventLogEntryType.Error, exception);
            }
            return false;
        }

        /// <summary>
        /// Moves the activation date forward by the year and month difference from now, then adds
        /// one month if the result is still in the past. Example: activation on day 15 of month 3,
        /// now on day 20 of month 7 of a later year. The result is day 15 of month 7, which is
        /// earlier than now, so it becomes day 15 of month 8. AddMonths clamps to the end of
        /// shorter months, so day 31 becomes 30. The time of day comes from the activation date.
        /// </summary>
        public static DateTime GetNextAnniversaryDate(DateTime pActivationDate)
        {
            DateTime NewDateTime;
            try
            {
                DateTime lCurrentDateTime = System.DateTime.Now;

                int lDiff1 = lCurrentDateTime.Year - pActivationDate.Year;
                int lDiff2 = lCurrentDateTime.Month - pActivationDate.Month;

                NewDateTime = pActivationDate.AddYears(lDiff1);
                NewDateTime = NewDateTime.AddMonths(lDiff2);

                if (NewDateTime < lCurrentDateTime)
                {
                    NewDateTime = NewDateTime.AddMonths(1);
                }
            }
            catch (Exception pException)
            {
                Talnolia.Common.CTransEvents.Log(System.Diagnostics.EventLogEntryType.Error, pException);
                // Unlike most helpers here, this method logs the failure and then rethrows it to
                // the caller.
                throw pException;
            }
            return NewDateTime;
        }

        /// <summary>
        /// Reads the input as a hex string. The 8 characters at offset 64 are taken as a 4-byte
        /// little-endian length, and twice that many characters are returned starting at offset 72.
        /// Example: "10000000" at offset 64 gives 0x10 = 16 bytes, so 32 characters are returned
        /// from offset 72. Short input returns "". Null or non-hex input is logged and also returns
        /// "".
        /// </summary>
        public static string GetContactEntryID(string pAddressEntryId)
        {
            String lEntryID = "";

            try
            {
                String lStrHex = pAddressEntryId;

                int lStartOffset = 32 + 32;	// 16 bytes = 32 chars
                int lLengthOfRequest = 8;	// 4 bytes = 8 chars
                const int lExchangeFlag = 72;
                if (lStrHex.Length >= lExchangeFlag)
                {
                    String lStrLen = lStrHex.Substring(lStartOffset, lLengthOfRequest);
                    double lRecordKeyLength = 0;
                    // The first pair of hex digits is the least significant byte; each later pair
                    // is weighted by a further power of 256.
                    lRecordKeyLength = lRecordKeyLength + (Convert.ToInt64(lStrLen.Substring(0, 2), 16));
                    lRecordKeyLength = lRecordKeyLength + (Convert.ToInt64(lStrLen.Substring(2, 2), 16)) * (Math.Pow(2, 8));
                    lRecordKeyLength = lRecordKeyLength + (Convert.ToInt64(lStrLen.Substring(4, 2), 16)) * (Math.Pow(2, 16));
                    lRecordKeyLength = lRecordKeyLength + (Convert.ToInt64(lStrLen.Substring(6, 2), 16)) * (Math.Pow(2, 24));
                    // The length is checked against the string first, so Substring cannot run past
                    // its end.
                    if (lStrHex.Length >= (lExchangeFlag + (lRecordKeyLength * 2)))
                    {
                        lEntryID = lStrHex.Substring(lExchangeFlag, (int)lRecordKeyLength * 2);
                    }
                }
            }
            catch (Exception ex)
            {
                Talnolia.Common.CTransEvents.Log(System.Diagnostics.EventLogEntryType.Error, ex);
            }
            return lEntryID;
        }

        /// <summary>
        /// Counts the non-empty pieces left after splitting on the listed separators. Example: "Hi,
        /// there." splits into "Hi", "", "there" and "", which counts as 2. Carriage return is not
        /// a separator, so a lone "\r" between two newlines counts as a word. This method has no
        /// try block, so a null body throws to the caller.
        /// </summary>
        public static int GetNumberOfWords(string pBody)
        {
            int lVal = 0;

            string lsSeparators = " ,;.:?\t\n()";
            char[] lcSeparators = lsSeparators.ToCharArray();
            string[] lWords = null;
            lWords = pBody.Split(lcSeparators);

            foreach (string lstr in lWords)
            {
                if (lstr == "")
                    continue;
                lVal++;
            }
            return lVal;
        }

        /// <summary>
        /// Returns the text after the last dot, or "" when there is no dot. Examples: "a.tar.gz"
        /// gives "gz" and "name." gives "". A dot in a folder name also counts, so "dir.x\file"
        /// gives "x\file".
        /// </summary>
        internal static string GetFileExtension(string pFileName)
        {
            string lVal = "";
            try
            {
                string lstr = pFileName;
                int lindex = lstr.LastIndexOf(".");
                if (lindex != -1)
                {
                    lVal = lstr.Substring(lindex + 1);
                }
            }
            catch (Exception exception)
            {
                Talnolia.Common.CTransEvents.Log(System.Diagnostics.EventLogEntryType.Error, exception);
            }
            return lVal;
        }

        /// <summary>
        /// Returns the same constant every time, independent of any input or setting.
        /// </summary>
        internal static Int32 GetCodePage()
        {
            Int32 lCodePage = 65001;
            return lCodePage;
        }

        /// <summary>
        /// Returns the value of the first attribute whose name matches exactly, or null. A null
        /// node, or a node whose Attributes is null, throws inside the loop, and the empty catch
        /// turns that into a null result with nothing logged.
        /// </summary>
        internal static String GetAttribute(System.Xml.XmlNode pXmlNode, String pAttributeName)
        {
            System.Xml.XmlAttributeCollection lXmlAttributes;
            String lValue = null;
            try
            {
                lXmlAttributes = pXmlNode.Attributes;
                foreach (System.Xml.XmlAttribute lAttribute in lXmlAttributes)
                {
                    if (lAttribute.Name == pAttributeName)
                    {
                        lValue = lAttribute.Value;
                        return lValue;
                    }
                }
            }
            catch
            {
            }
            return lValue;
        }

        /// <summary>
        /// Uses an exact, case-sensitive match. A null array throws, which is logged and then
        /// rethrown.
        /// </summary>
        internal static bool CheckLangaugeSupport(string[] pTargetLanguageArray, string pRecipientLanguage)
        {
            try
            {
                foreach (string lTargetLanguage in pTargetLanguageArray)
                {
                    if (lTargetLanguage == pRecipientLanguage)
                    {
                        return true;
                    }
                }
            }
            catch (Exception pException)
            {
                Talnolia.Common.CTransEvents.Log(System.Diagnostics.EventLogEntryType.Error, pException);
                throw pException;
            }
            return false;
        }

        /// <summary>
        /// Opens HKEY_CURRENT_USER\Software for writing and creates the Talnolia subkey if it is
        /// missing. It then reopens that subkey writable and stores the address as the EMailAddress
        /// value. Failures, including a null address, are logged and not rethrown.
        /// </summary>
        internal static void SetRegistryCurrentUser(string pEmailId)
        {

            try
            {
                Microsoft.Win32.RegistryKey rkHKCU = Microsoft.Win32.Registry.CurrentUser.OpenSubKey("Software", true);
                rkHKCU.CreateSubKey("Talnolia");

                Microsoft.Win32.RegistryKey rk = rkHKCU.OpenSubKey("Talnolia", true);
                rk.SetValue("EMailAddress", pEmailId);
            }
            catch (Exception pException)
            {
                Talnolia.Common.CTransEvents.Log(System.Diagnostics.EventLogEntryType.Error, pException);
            }
        }
		#endregion
	}
}
