using System;


using Extensibility;
using System.Runtime.InteropServices;
using Microsoft.Office.Core;
using Microsoft.Office.Interop.Outlook;
using System.Data;
using Talnolia.TransClient.Common;
using Talnolia.TransClient.TDM;
using Redemption;
using Talnolia.Common;
using System.Diagnostics;
using System.Windows.Forms;

namespace Talnolia.TransClient.Addin.Outlook
{
	/// <summary>
	/// The object for implementing an Add-in.
	/// </summary>
	[GuidAttribute("20FF5873-DB79-44A9-AACA-C109FFDA5BD6"), ProgId("Talnolia.TransClient.Addin.Outlook.Connect")]
    public class Connect : IDTExtensibility2
	{
		static Connect _Addin;
		Microsoft.Office.Interop.Outlook.Application _OfficeApplication;
		object _OfficeAddinModule;
		CApplication _Application;
		CTransClientUser _TransClientUser;
		CTransOutlookAddin _TransOutlookAddin;
		MAPIUtils _MAPIUtils;
		string _CurrentUserEmailAddress;
	
		public Connect()
		{
		}

		/// <summary>
		///      Implements the OnConnection method of the IDTExtensibility2 interface.
		///      Receives notification that the Add-in is being loaded.
		/// </summary>
		/// <param term='application'>
		///      Root object of the host application.
		/// </param>
		/// <param term='connectMode'>
		///      Describes how the Add-in is being loaded.
		/// </param>
		/// <param term='addInInst'>
		///      Object representing this Add-in.
		/// </param>
		/// <seealso class='IDTExtensibility2' />
        public void OnConnection(object Application, ext_ConnectMode ConnectMode, object AddinInstance, ref System.Array Custom)
		{
            CTransTrace.WriteLine(this, "Function entry");

            // The static instance is set first, so Connect.Addin is available to code that runs
            // during startup. It is cleared again on disconnection.
            _Addin = this;
            _OfficeApplication = (Microsoft.Office.Interop.Outlook.Application)Application;
            _OfficeAddinModule = AddinInstance;

            // If the Add-in is not loaded at startup, OnStartupComplete is never called.
            // In this case, loading the Add-in and then calling OnStartupComplete.
            if (ConnectMode != ext_ConnectMode.ext_cm_Startup)
            {
                // For a load after startup, such as from the add-ins dialog, the host never sends
                // OnStartupComplete, so it is called directly here with the same Custom array.
                this.OnStartupComplete(ref Custom);
            }

            CTransTrace.WriteLine(this, "Function exit");
		}

		/// <summary>
		///		Implements the OnStartupComplete method of the IDTExtensibility2 interface.
		///		Receives notification that the host application has completed loading.
		/// </summary>
		/// <param name="custom">
		///		Array of parameters that are host application specific.
		///	</param>
		/// <seealso class='IDTExtensibility2' />
        public void OnStartupComplete(ref System.Array Custom)
		{
            CTransTrace.WriteLine(this, "Function entry");

            try
            {
                //Abort if no explorers and no inspectors are open.
                //Means Outlook has performed a MAPI Logon without showing the UI.
                if (_OfficeApplication.Explorers.Count > 0 || _OfficeApplication.Inspectors.Count > 0)
                {
                    // This code is reached only when at least one explorer or inspector exists.
                    // Otherwise every field except the host objects stays null.
                    _Application = new CApplication(_OfficeApplication);

                    // Get the ProgID of the Add-in
                    Type type = _OfficeAddinModule.GetType();
                    object[] paramArray = null;
                    // The add-in instance is a late-bound COM object. Its ProgID is read through
                    // reflection, as a field or a property, and the result is cast to string. A
                    // missing member throws and is logged by the outer catch, which leaves the
                    // add-in uninitialized.
                    object progID = type.InvokeMember("ProgID",
                        System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance |
                        System.Reflection.BindingFlags.GetField |
                        System.Reflection.BindingFlags.GetProperty,
                        null, _OfficeAddinModule,
                        paramArray);
                    string strProgID = (string)progID;

                    _MAPIUtils = new MAPIUtilsClass();
                    // The MAPI utilities must be handed over before the current user's address is
                    // looked up, since that lookup goes through CTransOutlookUtils.
                    CTransOutlookUtils.Initialize(_MAPIUtils);
                    _CurrentUserEmailAddress = CTransOutlookUtils.GetCurrentUserEmailAddress();

                    _TransClientUser = new CTransClientUser(_CurrentUserEmailAddress);

                    // upgrade dictionary encryption if needed
                    CTDMFileHandler.UpgradeDictionaryEncryption(_TransClientUser.EmailAddress);

                    // create USD if it is not there
                    CTDMFileHandler.CreateUSD(_TransClientUser.EmailAddress, _TransClientUser.SourceLanguageForOutlook);

                    // Set the default profile to the first available profile instead of none or the standard profile.
                    if (_TransClientUser.DictionaryProfileForOutlook.Length == 0)
                    {
                        // An empty profile and "STANDARD" (in any case) are both replaced by the
                        // first profile row's P_GUID. If there are no rows, the setting stays as
                        // it was.
                        CDictionaryProfile dictionaryProfile = new CDictionaryProfile();
                        DataSet dsProfiles = dictionaryProfile.GetProfiles(_TransClientUser.EmailAddress);

                        // This assumes GetProfiles always returns a "Profile" table. A missing
                        // table throws here and aborts the rest of startup through the catch.
                        if (dsProfiles.Tables["Profile"].Rows.Count > 0)
                        {
                            _TransClientUser.DictionaryProfileForOutlook = dsProfiles.Tables["Profile"].Rows[0]["P_GUID"].ToString();
                        }
                    }
                    else if (_TransClientUser.DictionaryProfileForOutlook.ToUpper() == "STANDARD")
                    {
                        CDictionaryProfile dictionaryProfile = new CDictionaryProfile();
                        DataSet dsProfiles = dictionaryProfile.GetProfiles(_TransClientUser.EmailAddress);

                        if (dsProfiles.Tables["Profile"].Rows.Count > 0)
                        {
                            _TransClientUser.DictionaryProfileForOutlook = dsProfiles.Tables["Profile"].Rows[0]["P_GUID"].ToString();
                        }
                    }

                    CTransLocalization objCTransLocalization = null;

                    //Localize user interface messages/resources
                    objCTransLocalization = new CTransLocalization();
                    objCTransLocalization.SetLocalizationLanguage(_TransClientUser.LocalisationLanguageId);

                    objCTransLocalization.LoadResourceStrings("Talnolia.TransClient.Addin.Outlook.TransOutlookAddInResources");

                    if (_TransClientUser.IsCorpUser)
                    {
                        _TransOutlookAddin = new CTransOutlookAddin(this, strProgID);
                    }
                    else
                    {
                        _TransOutlookAddin = new CTransOutlookAddin(this, strProgID);
                    }

                    // This second Initialize overload gives the utilities the user and the
                    // localized strings. It runs after localization is loaded and before event
                    // sinking starts, so handlers raised by _Application.Initialize can use
                    // localized text.
                    CTransOutlookUtils.Initialize(_TransClientUser, objCTransLocalization);

                    //Create OutlookApplication object which can sink Outlook object events.
                    _Application.Initialize();

                    // Prompt the user to select an editor the first time.
                    if ((int)_TransOutlookAddin.OutlookVersion <= 9 && _TransOutlookAddin.Options.EditorType == CTransOutlookOptions.EEditorType.EDITOR_TYPE_WORD && !_TransClientUser.OutlookEditorDialogDisplayed)
                    {
                        // This runs only for host version 9 or lower with the Word editor
                        // selected, and only until the user's flag records that the dialog was
                        // shown. ShowDialog is modal and blocks startup until it closes.
                        OutlookInternalEditor outlookInternalEditor = new OutlookInternalEditor( _TransOutlookAddin.OutlookVersion, _TransOutlookAddin.Options.EditorPreference );
                        outlookInternalEditor.ShowDialog();
                    }

                    // Clean-up
                    if (objCTransLocalization != null)
                    {
                        objCTransLocalization = null;
                    }
                }

            }
            catch (Exception ex)
            {
                // Any startup failure is logged and swallowed, so the host keeps running. The
                // fields set before the failure remain, and the fields after it stay null for the
                // property getters and for shutdown.
                CTransEvents.Log(this, EventLogEntryType.Error, ex);
            }

            CTransTrace.WriteLine(this, "Function exit");

		}

		/// <summary>
		///     Implements the OnBeginShutdown method of the IDTExtensibility2 interface.
		///     Receives notification that the host application is being unloaded.
		/// </summary>
		/// <param name='custom'>
		///      Array of parameters that are host application specific.
		/// </param>
		/// <seealso class='IDTExtensibility2' />
        public void OnBeginShutdown(ref System.Array Custom)
		{
            CTransTrace.WriteLine(this, "Function entry");

            try
            {
                // Teardown order is MAPI utilities, then the user, then the add-in, then the
                // event-sinking application. Each object is nulled after release so that the
                // finally block and repeated calls skip it.
                if (_MAPIUtils != null)
                {
                    _MAPIUtils.Cleanup();
                    _MAPIUtils = null;
                }

                _TransClientUser = null;

                if (_TransOutlookAddin != null)
                {
                    _TransOutlookAddin.Uninitialize();
                    _TransOutlookAddin = null;
                }

                if (_Application != null)
                {
                    _Application.Uninitialize();
                    _Application = null;
                }
            }
            catch (Exception ex)
            {
                CTransEvents.Log(this, EventLogEntryType.Error, ex);
            }
            finally
            {
                // The finally block repeats the teardown for anything the try block left non-null
                // because an earlier step threw. Each step nulls its field once done, so nothing
                // is released twice. The block has its own catch so that a failure here is logged
                // and never escapes to the host.
                try
                {
                    if (_MAPIUtils != null)
                    {
                        _MAPIUtils.Cleanup();
                        _MAPIUtils = null;
                    }

                    if (_TransClientUser != null)
                    {
                        _TransClientUser = null;
                    }

                    if (_TransOutlookAddin != null)
                    {
                        _TransOutlookAddin.Uninitialize();
                        _TransOutlookAddin = null;
                    }

                    if (_Application != null)
                    {
                        _Application.Uninitialize();
                        _Application = null;
                    }
                }
                catch (Exception ex)
                {
                    CTransEvents.Log(this, EventLogEntryType.Error, ex);
                }
            }


		    CTransTrace.WriteLine(this, "Function exit");
		}

		/// <summary>
		///     Implements the OnDisconnection method of the IDTExtensibility interface.
		///     Receives notification that the Add-in is being unloaded.
		/// </summary>
		/// <param name='disconnectMode'>
		///      Describes how the Add-in is being unloaded.
		/// </param>
		/// <param name='custom'>
		///      Array of parameters that are host application specific.
		/// </param>
		/// <seealso class='IDTExtensibility2' />
        public void OnDisconnection(ext_DisconnectMode DisconnectMode, ref System.Array Custom)
        {
            CTransTrace.WriteLine(this, "Function entry");
            try
            {
                // On host shutdown Outlook has already called OnBeginShutdown, so it runs here
                // only when the add-in is unloaded while Outlook keeps running. Without this call,
                // MAPI utilities, event sinks and the add-in object would stay alive.
                if (DisconnectMode != ext_DisconnectMode.ext_dm_HostShutdown)
                {
                    OnBeginShutdown(ref Custom);
                }

                if (_OfficeApplication != null && Marshal.IsComObject(_OfficeApplication))
                {
                    // Release the host and add-in instance wrappers that were received in
                    // OnConnection, so Outlook can exit without lingering references.
                    Marshal.ReleaseComObject(_OfficeApplication);
                }
                _OfficeApplication = null;

                if (_OfficeAddinModule != null && Marshal.IsComObject(_OfficeAddinModule))
                {
                    Marshal.ReleaseComObject(_OfficeAddinModule);
                }
                _OfficeAddinModule = null;

                _Addin = null;
                // Run two collect-and-wait passes. The first pass queues finalizers for runtime
                // wrappers that are no longer reachable. The second pass collects objects those
                // finalizers freed, so COM references into Outlook are dropped before the host
                // unloads.
                GC.Collect();
                GC.WaitForPendingFinalizers();
                GC.Collect();
                GC.WaitForPendingFinalizers();
            }
            catch (Exception ex)
            {
                CTransEvents.Log(this, EventLogEntryType.Error, ex);
            }
            finally
            {
                try
                {
                    if (_OfficeApplication != null && Marshal.IsComObject(_OfficeApplication))
                    {
                        Marshal.ReleaseComObject(_OfficeApplication);
                    }
                    _OfficeApplication = null;

                    if (_OfficeAddinModule != null && Marshal.IsComObject(_OfficeAddinModule))
                    {
                        Marshal.ReleaseComObject(_OfficeAddinModule);
                    }
                    _OfficeAddinModule = null;

                    if (_Addin != null)
                    {
                        _Addin = null;
                    }

                    GC.Collect();
                    GC.WaitForPendingFinalizers();
                    GC.Collect();
                    GC.WaitForPendingFinalizers();
                }
                catch (Exception ex)
                {
                    CTransEvents.Log(this, EventLogEntryType.Error, ex);
                }
            }

		    CTransTrace.WriteLine(this, "Function exit");
		}
		
		/// <summary>
		///		Implements the OnAddInsUpdate method of the IDTExtensibility2 interface.
		///		Receives notification that the collection of Add-ins has changed.
		/// </summary>
		/// <param name='custom'>
		///		Array of parameters that are host application specific.
		///	</param>
		/// <seealso class='IDTExtensibility' />		
        public void OnAddInsUpdate(ref System.Array Custom)
		{
			
		}

		/// <summary>
		/// This is null before OnConnection and after OnDisconnection.
		/// </summary>
		public static Connect Addin
		{
			get
            {
                return _Addin;
            }
		}

		public CApplication Application
		{
			get
            {
                return _Application;
            }
		}

		public CTransClientUser TransClientUser
		{
			get
            {
                return _TransClientUser;
            }
		}

		public CTransOutlookAddin TransOutlookAddin
		{
			get
            {
                return _TransOutlookAddin;
            }
		}

		public MAPIUtils MAPIUtils
		{
			get
            {
                return _MAPIUtils;
            }
		}

		public string CurrentUserEmailAddress
		{
			get
            {
                return _CurrentUserEmailAddress;
            }
		}

        /// <summary>
        /// This always builds a fresh CTransClientUser, replacing the cached one, so settings are
        /// reread. If no user exists yet, the address is queried through CTransOutlookUtils again.
        /// </summary>
        public CTransClientUser GetTransClientUser()
		{
            if (_TransClientUser == null)
            {
                _CurrentUserEmailAddress = CTransOutlookUtils.GetCurrentUserEmailAddress();
            }
            else
            {
                _CurrentUserEmailAddress = _TransClientUser.EmailAddress;
            }

            // The property getters return this replacement instance from now on.
            _TransClientUser = new CTransClientUser(_CurrentUserEmailAddress);

            return _TransClientUser;
		}
    }
}
