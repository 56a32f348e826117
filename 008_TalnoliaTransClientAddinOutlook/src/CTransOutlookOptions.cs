/*
 * Reads once, when built, which editor Outlook uses to compose mail and the mail editor preference
 * stored per user in the registry for the running Outlook version, then exposes both read-only.
 * Any failure is logged and leaves the defaults or values already read in place.
 */
using System;
using System.Diagnostics;

using Microsoft.Win32;

using Talnolia.Common;
using Talnolia.TransClient.Common;

namespace Talnolia.TransClient.Addin.Outlook
{
	/// <summary>
	/// The Outlook settings the add-in follows: which editor writes mail, as Outlook's mail
	/// options (HKCU\Software\Microsoft\Office\&lt;version&gt;.0\Outlook\Options\Mail) give it.
	/// </summary>
	public class CTransOutlookOptions
	{
		public enum EEditorType
		{
			EDITOR_TYPE_OUTLOOK	= 0,
			EDITOR_TYPE_WORD	= 1
		}

		private EEditorType _EditorType;
		private CTransOffice.EEditorPreference _EditorPreference;

		/// <summary>
		/// Without a setting of its own, Outlook's default editor for its version is taken.
		/// </summary>
		public CTransOutlookOptions(CTransOutlookAddin TransOutlookAddin)
		{
			// Set before the try block, so an exception part-way through still leaves valid
			// values.
			_EditorType = EEditorType.EDITOR_TYPE_OUTLOOK;
			_EditorPreference = CTransOffice.EEditorPreference.HTML_TEXT_OUTLOOK_EDITOR;
			try
			{
				_EditorType = (CTransOffice.GetOutlookEditor() == EOutlookEditor.WORD_EDITOR) ? EEditorType.EDITOR_TYPE_WORD : EEditorType.EDITOR_TYPE_OUTLOOK;

				// The version's integer value forms the key, so a version of 16 gives
				// Software\Microsoft\Office\16.0\Outlook\Options\Mail.
				string KeyName = @"Software\Microsoft\Office\" + ((int)TransOutlookAddin.OutlookVersion).ToString() + @".0\Outlook\Options\Mail";
				using (RegistryKey Key = Registry.CurrentUser.OpenSubKey(KeyName, false))
				{
					// A missing key is handled like a missing value.
					object Value = (Key == null) ? null : Key.GetValue("EditorPreference");
					if (Value != null)
					{
						// The stored integer is cast without a range check.
						_EditorPreference = (CTransOffice.EEditorPreference)Convert.ToInt32(Value);
					}
					else if (_EditorType == EEditorType.EDITOR_TYPE_WORD)
					{
						// Only when no registry value exists does the editor type choose the
						// preference.
						_EditorPreference = CTransOffice.EEditorPreference.HTML_TEXT_WORD_EDITOR;
					}
				}
			}
			catch (Exception e)
			{
				CTransEvents.Log(this, EventLogEntryType.Error, e);
			}
		}

		public EEditorType EditorType
		{
			get
			{
				return _EditorType;
			}
		}

		public CTransOffice.EEditorPreference EditorPreference
		{
			get
			{
				return _EditorPreference;
			}
		}
	}
}
