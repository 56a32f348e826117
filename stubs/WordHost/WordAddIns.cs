// Stand-in for Word's loading of COM add-ins, part of the Word host stand-in (WINWORD.exe). Word finds its
// add-ins in the registry and calls each one's IDTExtensibility2 methods; this class does the same:
//   HKCU and HKLM Software\Microsoft\Office\Word\Addins\<ProgId>, LoadBehavior: bit 2 set (2 or 3) = load at start-up;
//   HKCR\<ProgId>\CLSID (default)    = the class id {guid};
//   HKCR\CLSID\{guid}\InprocServer32  Class = the .NET class, CodeBase = file URI of its assembly
//     (what registering a COM-visible .NET class with its code base writes).
// The class is created from its assembly in this process (Word would go through COM), then given
//   OnConnection(application, ext_cm_Startup, add-in record, custom) and OnAddInsUpdate at start,
//   OnStartupComplete once Word has started, and OnBeginShutdown and OnDisconnection(ext_dm_HostShutdown)
//   at exit. An add-in that throws is reported and left out, as Word leaves it unloaded.
using System;
using System.Collections.Generic;
using System.Reflection;
using Extensibility;
using Microsoft.Win32;

namespace Talnolia.Stubs.WordHost
{
	public class WordAddIns
	{
		public const string CONST_ADDINS_KEY = @"Software\Microsoft\Office\Word\Addins";
		public const int CONST_LOAD_AT_STARTUP = 2;

		private readonly List<KeyValuePair<string, IDTExtensibility2>> _Loaded = new List<KeyValuePair<string, IDTExtensibility2>>();

		/// <summary>Raised with the ProgId and the error when an add-in fails to load or throws from a call.</summary>
		public event Action<string, Exception> Failed;

		/// <summary>The connected add-ins, by ProgId.</summary>
		public IList<KeyValuePair<string, IDTExtensibility2>> Loaded
		{
			get { return _Loaded.AsReadOnly(); }
		}

		/// <summary>The ProgIds registered for Word to load at start-up (HKCU first, then HKLM, each once).</summary>
		public static List<string> Registered()
		{
			List<string> progIds = new List<string>();
			foreach (RegistryKey root in new RegistryKey[] { Registry.CurrentUser, Registry.LocalMachine })
			{
				using (RegistryKey addins = root.OpenSubKey(CONST_ADDINS_KEY))
				{
					if (addins == null)
					{
						continue;
					}
					foreach (string progId in addins.GetSubKeyNames())
					{
						using (RegistryKey addin = addins.OpenSubKey(progId))
						{
							object loadBehavior = addin.GetValue("LoadBehavior");
							if (!progIds.Exists(p => string.Equals(p, progId, StringComparison.OrdinalIgnoreCase))
								&& loadBehavior != null && (Convert.ToInt32(loadBehavior) & CONST_LOAD_AT_STARTUP) != 0)
							{
								progIds.Add(progId);
							}
						}
					}
				}
			}
			return progIds;
		}

		/// <summary>Creates the registered class of the ProgId (HKCR ProgId -> CLSID -> InprocServer32 Class and CodeBase).</summary>
		public static IDTExtensibility2 Create(string pProgId)
		{
			string clsid;
			using (RegistryKey key = Registry.ClassesRoot.OpenSubKey(pProgId + @"\CLSID"))
			{
				clsid = key == null ? null : key.GetValue("") as string;
			}
			if (clsid == null)
			{
				throw new InvalidOperationException("The add-in " + pProgId + " has no class id registered.");
			}
			string className;
			string codeBase;
			using (RegistryKey key = Registry.ClassesRoot.OpenSubKey(@"CLSID\" + clsid + @"\InprocServer32"))
			{
				if (key == null)
				{
					throw new InvalidOperationException("The class " + clsid + " of " + pProgId + " is not registered.");
				}
				className = key.GetValue("Class") as string;
				codeBase = key.GetValue("CodeBase") as string;
			}
			Assembly assembly = Assembly.LoadFrom(new Uri(codeBase).LocalPath);
			Type type = assembly.GetType(className, true);
			return (IDTExtensibility2)Activator.CreateInstance(type);
		}

		/// <summary>Creates and connects every add-in registered to load at start-up; returns how many connected.</summary>
		public int Connect(object pApplication)
		{
			foreach (string progId in Registered())
			{
				try
				{
					IDTExtensibility2 addin = Create(progId);
					Array custom = new object[0];
					addin.OnConnection(pApplication, ext_ConnectMode.ext_cm_Startup, progId, ref custom);
					_Loaded.Add(new KeyValuePair<string, IDTExtensibility2>(progId, addin));
				}
				catch (Exception exception)
				{
					_OnFailed(progId, exception);
				}
			}
			_CallAll(a => { Array custom = new object[0]; a.OnAddInsUpdate(ref custom); });
			return _Loaded.Count;
		}

		/// <summary>Tells every connected add-in that Word has started.</summary>
		public void StartupComplete()
		{
			_CallAll(a => { Array custom = new object[0]; a.OnStartupComplete(ref custom); });
		}

		/// <summary>Tells every connected add-in that Word is shutting down, then disconnects them.</summary>
		public void Shutdown()
		{
			_CallAll(a => { Array custom = new object[0]; a.OnBeginShutdown(ref custom); });
			_CallAll(a => { Array custom = new object[0]; a.OnDisconnection(ext_DisconnectMode.ext_dm_HostShutdown, ref custom); });
			_Loaded.Clear();
		}

		private void _CallAll(Action<IDTExtensibility2> pCall)
		{
			foreach (KeyValuePair<string, IDTExtensibility2> addin in _Loaded.ToArray())
			{
				try
				{
					pCall(addin.Value);
				}
				catch (Exception exception)
				{
					_OnFailed(addin.Key, exception);
				}
			}
		}

		private void _OnFailed(string pProgId, Exception pException)
		{
			Action<string, Exception> failed = Failed;
			if (failed != null)
			{
				failed(pProgId, pException);
			}
			else
			{
				Console.Error.WriteLine("Word stand-in: add-in " + pProgId + ": " + pException);
			}
		}
	}
}
