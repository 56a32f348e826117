/*
 * Reads and writes per-mailbox settings in the current user's registry hive and keeps one open key
 * for the most recently used address. Every Set and Get overload first compares its address with
 * the cached _EmailAddress and, on a change, creates the subkey if needed and reopens it, so calls
 * that alternate between two addresses reopen the key each time. Bool, int and DateTime values are
 * turned into text before SetValue and parsed back on read. A Get that finds no value writes the
 * default through a Set overload and returns it, so reading a setting also creates it.
 */
using System;
using Microsoft.Win32;
using Talnolia.Common;
using System.Diagnostics;

namespace Talnolia.TransClient.Common
{
    /// <summary>
    /// Per-user settings under HKCU\Software\Talnolia, with one subkey per mailbox address. Every
    /// value is stored as text, whatever its type, and readers write the default back when a value
    /// is missing.
    /// </summary>
    public class CTransUserRegistry
    {
        private RegistryKey _SoftwareKey;
        private RegistryKey _TransKey;
        /// <summary>
        /// Set only through the address check in each Set and Get, which opens it on first use when
        /// the default constructor was used.
        /// </summary>
        private RegistryKey _EmailKey;
        /// <summary>
        /// Starts empty so that the first call with a real address fails the equality test and
        /// opens _EmailKey.
        /// </summary>
        private string _EmailAddress = "";

        /// <summary>
        /// Opens only the Talnolia key, so no mailbox key is open yet; the first Set or Get call
        /// opens the mailbox key, because the empty cached address differs from any real one.
        /// </summary>
        public CTransUserRegistry()
        {
            // OpenSubKey returns null when the key cannot be opened, and the next line would then
            // throw NullReferenceException; passing true requests write access, which every Set
            // needs.
            _SoftwareKey = Registry.CurrentUser.OpenSubKey("Software", true);
            // CreateSubKey leaves an existing key as it is, so this also works on later runs; its
            // returned key is not kept, and the key is reopened writable below.
            _SoftwareKey.CreateSubKey("Talnolia");
            _TransKey = _SoftwareKey.OpenSubKey("Talnolia", true);
        }

        public CTransUserRegistry(string EmailAddress)
        {
            _SoftwareKey = Registry.CurrentUser.OpenSubKey("Software", true);
            _SoftwareKey.CreateSubKey("Talnolia");
            _TransKey = _SoftwareKey.OpenSubKey("Talnolia", true);
            // Opens the mailbox key at once, so later calls with this same address skip the reopen
            // step.
            _TransKey.CreateSubKey(EmailAddress);
            _EmailKey = _TransKey.OpenSubKey(EmailAddress, true);
            _EmailAddress = EmailAddress;
        }

        public void SetRegistry(string EmailAddress, string Key, string Value)
        {
            if (_EmailAddress != EmailAddress)
            {
                _TransKey.CreateSubKey(EmailAddress);
                _EmailKey = _TransKey.OpenSubKey(EmailAddress, true);
                _EmailAddress = EmailAddress;
            }
            _EmailKey.SetValue(Key, Value);
        }

        public void GetRegistry(string EmailAddress, string Key, ref string Value, string Default)
        {
            if (_EmailAddress != EmailAddress)
            {
                _TransKey.CreateSubKey(EmailAddress);
                _EmailKey = _TransKey.OpenSubKey(EmailAddress, true);
                _EmailAddress = EmailAddress;
            }
            // The cast needs text: a value stored under this name as a number or other non-string
            // kind throws InvalidCastException, while an absent name gives null.
            Value = (string)_EmailKey.GetValue(Key);
            if (Value == null)
            {
                // Writes the default so later reads find it; a null Default would make SetValue
                // throw ArgumentNullException.
                SetRegistry(EmailAddress, Key, Default);
                Value = Default;
            }
        }

        public void SetRegistry(string EmailAddress, string Key, bool Value)
        {
            string _BoolString = "";
            if (Value)
            {
                // Booleans are stored as "y" or "n", not as True or False.
                _BoolString = "y";                
            }
            else
            {
                _BoolString = "n";
            }
            if (_EmailAddress != EmailAddress)
            {                               
                _TransKey.CreateSubKey(EmailAddress);
                _EmailKey = _TransKey.OpenSubKey(EmailAddress, true);
                _EmailAddress = EmailAddress;
            }
            _EmailKey.SetValue(Key, _BoolString);
        }

        public void GetRegistry(string EmailAddress, string Key, ref bool Value, bool Default)
        {
            if (_EmailAddress != EmailAddress)
            {
                _TransKey.CreateSubKey(EmailAddress);
                _EmailKey = _TransKey.OpenSubKey(EmailAddress, true);
                _EmailAddress = EmailAddress;
            }
            string _BoolString = (string)_EmailKey.GetValue(Key);
            if (_BoolString == null)
            {
                string _DefaultString;
                if (Default)
                {
                    _DefaultString = "y";
                
                }
                else
                {
                    _DefaultString = "n";
                }
                // Goes through the string overload, which stores the same "y" or "n" text that the
                // bool overload would.
                SetRegistry(EmailAddress, Key, _DefaultString);
                Value = Default;
                return;
            }
            // The comparison is exact and case-sensitive, so "Y", "yes" or "true" all read as
            // false.
            Value = _BoolString.Equals("y");
        }

        public void SetRegistry(string EmailAddress, string Key, int Value)
        {
            if (_EmailAddress != EmailAddress)
            {
                _TransKey.CreateSubKey(EmailAddress);
                _EmailKey = _TransKey.OpenSubKey(EmailAddress, true);
                _EmailAddress = EmailAddress;
            }
            // Stored as decimal text, so 1000 is written as "1000".
            _EmailKey.SetValue(Key, Value.ToString());
        }

        public void GetRegistry(string EmailAddress, string Key, ref int Value, int Default)
        {
            if (_EmailAddress != EmailAddress)
            {
                _TransKey.CreateSubKey(EmailAddress);
                _EmailKey = _TransKey.OpenSubKey(EmailAddress, true);
                _EmailAddress = EmailAddress;
            }
            string _IntString = (string)_EmailKey.GetValue(Key);
            if (_IntString == null)
            {
                SetRegistry(EmailAddress, Key, Default.ToString());
                Value = Default;
                return;
            }
            // Text that is not a whole number throws FormatException, and a number outside the
            // Int32 range throws OverflowException.
            Value = Convert.ToInt32(_IntString);
        }

        public void SetRegistry(string EmailAddress, string Key, DateTime Value)
        {
            if (_EmailAddress != EmailAddress)
            {
                _TransKey.CreateSubKey(EmailAddress);
                _EmailKey = _TransKey.OpenSubKey(EmailAddress, true);
                _EmailAddress = EmailAddress;
            }
            // Stored through _DateTimeToString, so milliseconds and the DateTime kind are lost.
            _EmailKey.SetValue(Key, _DateTimeToString(Value));
        }

        public void GetRegistry(string EmailAddress, string Key, ref DateTime Value, DateTime Default)
        {
            if (_EmailAddress != EmailAddress)
            {
                _TransKey.CreateSubKey(EmailAddress);
                _EmailKey = _TransKey.OpenSubKey(EmailAddress, true);
                _EmailAddress = EmailAddress;
            }
            string _DateString = (string)_EmailKey.GetValue(Key);
            if (_DateString == null)
            {
                SetRegistry(EmailAddress, Key, _DateTimeToString(Default));
                Value = Default;
                return;
            }
            Value = _StringToDateTime(_DateString);
        }

        public void GetRegistry(string EmailAddress, string Key, ref DateTime Value)
        {
            if (_EmailAddress != EmailAddress)
            {
                _TransKey.CreateSubKey(EmailAddress);
                _EmailKey = _TransKey.OpenSubKey(EmailAddress, true);
                _EmailAddress = EmailAddress;
            }
            string _DateString = (string)_EmailKey.GetValue(Key);
            if (_DateString == null)
            {
                // With no default, a missing value becomes the current local time and is written
                // back; the returned Value keeps its milliseconds, but the stored text drops them,
                // so the next read returns a slightly earlier time.
                Value = DateTime.Now;
                SetRegistry(EmailAddress, Key, _DateTimeToString(Value));
                return;
            }
            Value = _StringToDateTime(_DateString);
        }
        private string _DateTimeToString(DateTime pDateTime)
        {
            string _LocalDateTimeString = "";
            try
            {
                // Builds month/day/year|hour:minute:second from the numeric parts with no zero
                // padding and a 24-hour clock, so day 3 of month 2 at 14:05:09 gives
                // "2/3/<year>|14:5:9"; the order and separators are fixed.
                _LocalDateTimeString = pDateTime.Month + "/" + pDateTime.Day + "/" + pDateTime.Year + "|" + pDateTime.TimeOfDay.Hours + ":" + pDateTime.TimeOfDay.Minutes + ":" + pDateTime.TimeOfDay.Seconds;
            }
            catch (Exception Err)
            {
                // Logs through CTransEvents.Log and then rethrows, so callers still receive the
                // exception.
                CTransEvents.Log(this, EventLogEntryType.Error, Err);
                throw (Err);
            }

            return _LocalDateTimeString;
        }

        private DateTime _StringToDateTime(string pDateTimeString)
        {
            DateTime _LocalDateTime;
            
            try
            {
                // Expects exactly the layout written by _DateTimeToString; text without '|' yields
                // one part, and _MainComponents[1] then throws IndexOutOfRangeException, which is
                // logged and rethrown below.
                string[] _MainComponents = pDateTimeString.Split('|');
                string[] _DateComponents = _MainComponents[0].Split('/');
                string[] _TimeComponents = _MainComponents[1].Split(':');

                // Takes the year from index 2, the month from 0 and the day from 1, matching the
                // month-first writer; an out-of-range part such as month 13 makes the constructor
                // throw ArgumentOutOfRangeException, and the result has DateTimeKind.Unspecified.
                _LocalDateTime = new DateTime(Convert.ToInt32(_DateComponents[2]), Convert.ToInt32(_DateComponents[0]), Convert.ToInt32(_DateComponents[1]), Convert.ToInt32(_TimeComponents[0]), Convert.ToInt32(_TimeComponents[1]), Convert.ToInt32(_TimeComponents[2]));
                return _LocalDateTime;
            }
            catch (Exception Err)
            {
                CTransEvents.Log(this, EventLogEntryType.Error, Err);
                throw (Err);
            }

            
        }
    }
}
