// Part of the Outlook host stand-in (OUTLOOK.exe, see Program.cs): the loading of COM add-ins as Outlook does it.
// The add-ins are the keys under Software\Microsoft\Office\Outlook\Addins (HKCU, then HKLM) named by ProgId whose
// LoadBehavior asks for a load at start-up (bit 1); the ProgId leads to the class through the registration of a
// .NET COM class (HKCR\<ProgId>\CLSID -> HKCR\CLSID\{clsid}\InprocServer32: Class and CodeBase). Each is made and
// called through IDTExtensibility2: OnConnection (ext_cm_Startup) and OnStartupComplete at start, OnBeginShutdown
// and OnDisconnection (ext_dm_HostShutdown) at exit.
using System;
using System.Collections.Generic;
using System.Reflection;
using Extensibility;
using Microsoft.Win32;

namespace OutlookHost
{
	/// <summary>What Outlook hands an add-in as its own object (the add-in reads its ProgID from it).</summary>
	public class COMAddIn
	{
		public COMAddIn(string pProgId, string pDescription)
		{
			ProgID = pProgId;
			Description = pDescription;
		}

		public string ProgID { get; private set; }
		public string Description { get; private set; }
		public bool Connect { get; set; }
		public object Object { get; set; }
	}

	public class OutlookAddIns
	{
		private const string CONST_ADDINS_KEY = @"Software\Microsoft\Office\Outlook\Addins";
		private readonly object _Application;
		private readonly List<KeyValuePair<COMAddIn, IDTExtensibility2>> _Loaded = new List<KeyValuePair<COMAddIn, IDTExtensibility2>>();

		public OutlookAddIns(object pApplication)
		{
			_Application = pApplication;
		}

		/// <summary>The add-ins loaded (their connection objects).</summary>
		public List<object> Loaded
		{
			get { return _Loaded.ConvertAll(p => (object)p.Value); }
		}

		/// <summary>Problems met while loading (shown by the host, as Outlook lists add-ins it could not load).</summary>
		public readonly List<string> Errors = new List<string>();

		/// <summary>The ProgIds registered for Outlook to load at start-up.</summary>
		public static List<string> GetRegistered()
		{
			List<string> pProgIds = new List<string>();
			foreach (RegistryKey pRoot in new RegistryKey[] { Registry.CurrentUser, Registry.LocalMachine })
			{
				using (RegistryKey pAddIns = pRoot.OpenSubKey(CONST_ADDINS_KEY))
				{
					if (pAddIns == null)
					{
						continue;
					}
					foreach (string pProgId in pAddIns.GetSubKeyNames())
					{
						using (RegistryKey pKey = pAddIns.OpenSubKey(pProgId))
						{
							if ((Convert.ToInt32(pKey.GetValue("LoadBehavior", 0)) & 1) == 1 && !pProgIds.Contains(pProgId))
							{
								pProgIds.Add(pProgId);
							}
						}
					}
				}
			}
			return pProgIds;
		}

		/// <summary>Makes the object of a registered COM class: ProgId -> CLSID -> InprocServer32's code base and class.</summary>
		public static object Create(string pProgId)
		{
			string pClsid;
			using (RegistryKey pKey = Registry.ClassesRoot.OpenSubKey(pProgId + @"\CLSID"))
			{
				if (pKey == null)
				{
					throw new InvalidOperationException("The add-in " + pProgId + " is not registered (no CLSID).");
				}
				pClsid = Convert.ToString(pKey.GetValue(""));
			}
			using (RegistryKey pServer = Registry.ClassesRoot.OpenSubKey(@"CLSID\" + pClsid + @"\InprocServer32"))
			{
				if (pServer == null)
				{
					throw new InvalidOperationException("The add-in " + pProgId + " has no InprocServer32 for " + pClsid + ".");
				}
				string pCodeBase = Convert.ToString(pServer.GetValue("CodeBase"));
				Assembly pAssembly = Assembly.LoadFrom(new Uri(pCodeBase).LocalPath);
				return pAssembly.CreateInstance(Convert.ToString(pServer.GetValue("Class")), false);
			}
		}

		/// <summary>Loads each registered add-in and calls its OnConnection; one that fails is left out (see Errors).</summary>
		public void Connect()
		{
			foreach (string pProgId in GetRegistered())
			{
				try
				{
					IDTExtensibility2 pAddIn = (IDTExtensibility2)Create(pProgId);
					COMAddIn pComAddIn = new COMAddIn(pProgId, pProgId);
					pComAddIn.Object = pAddIn;
					Array pCustom = new object[0];
					pAddIn.OnConnection(_Application, ext_ConnectMode.ext_cm_Startup, pComAddIn, ref pCustom);
					pComAddIn.Connect = true;
					_Loaded.Add(new KeyValuePair<COMAddIn, IDTExtensibility2>(pComAddIn, pAddIn));
				}
				catch (Exception e)
				{
					Errors.Add(pProgId + ": " + (e.InnerException ?? e).Message);
				}
			}
		}

		/// <summary>Tells the loaded add-ins that the start is complete (the explorer is open).</summary>
		public void StartupComplete()
		{
			foreach (KeyValuePair<COMAddIn, IDTExtensibility2> p in _Loaded)
			{
				Array pCustom = new object[0];
				p.Value.OnStartupComplete(ref pCustom);
			}
		}

		/// <summary>OnBeginShutdown, then OnDisconnection, for each loaded add-in.</summary>
		public void Shutdown()
		{
			foreach (KeyValuePair<COMAddIn, IDTExtensibility2> p in _Loaded)
			{
				Array pCustom = new object[0];
				p.Value.OnBeginShutdown(ref pCustom);
			}
			foreach (KeyValuePair<COMAddIn, IDTExtensibility2> p in _Loaded)
			{
				Array pCustom = new object[0];
				p.Value.OnDisconnection(ext_DisconnectMode.ext_dm_HostShutdown, ref pCustom);
				p.Key.Connect = false;
			}
			_Loaded.Clear();
		}
	}
}
