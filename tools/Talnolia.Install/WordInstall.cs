// The install step's part for Word (what Word's own installer and the Word add-in's installer did): the Word host
// stand-in (stubs/WordHost, WINWORD.exe) goes into the install folder's TCC/, where TCC and the wizard start it by
// its bare name (Mono starts a bare "WINWORD.exe" from the working folder, which is TCC/ for both), with the
// App Paths key that TCCUser.IsWordInstalled reads; the Word add-in (009) goes beside it and is registered as a
// COM-visible .NET class with its code base (HKCR ProgId -> CLSID -> InprocServer32) and as a Word add-in
// loaded at start-up (HKLM Software\Microsoft\Office\Word\Addins\<ProgId>, LoadBehavior 3), which is where the
// host stand-in looks for it.
using System;
using System.IO;
using System.Reflection;
using System.Runtime.InteropServices;
using Microsoft.Win32;

namespace Talnolia.Install
{
	public static class WordInstall
	{
		private const string CONST_HOST = "stubs/WordHost";
		private const string CONST_ADDIN = "009_TalnoliaTransClientAddinWord";
		private const string CONST_ADDIN_FILE = "Talnolia.TransClient.Addin.Word.dll";
		private const string CONST_FOLDER = "TCC";
		private const string CONST_APP_PATH_KEY = @"SOFTWARE\Microsoft\Windows\CurrentVersion\App Paths\Winword.exe";
		private const string CONST_ADDINS_KEY = @"Software\Microsoft\Office\Word\Addins";

		/// <summary>Installs and registers the host and the add-in; each is skipped when it is not built.</summary>
		public static void Install(string pRepo, string pInstall)
		{
			string folder = Path.Combine(pInstall, CONST_FOLDER);
			if (_Copy(Path.Combine(pRepo, CONST_HOST), folder))
			{
				using (RegistryKey key = Registry.LocalMachine.CreateSubKey(CONST_APP_PATH_KEY))
				{
					key.SetValue("", Path.Combine(folder, "WINWORD.exe"));
					key.SetValue("Path", folder + Path.DirectorySeparatorChar);
				}
			}
			if (_Copy(Path.Combine(pRepo, CONST_ADDIN), folder))
			{
				_Register(Path.Combine(folder, CONST_ADDIN_FILE));
			}
		}

		private static bool _Copy(string pProject, string pTarget)
		{
			string built = Path.Combine(pProject, "bin", "Debug");
			if (!Directory.Exists(built))
			{
				return false;
			}
			Directory.CreateDirectory(pTarget);
			foreach (string file in Directory.GetFiles(built))
			{
				File.Copy(file, Path.Combine(pTarget, Path.GetFileName(file)), true);
			}
			return true;
		}

		/// <summary>Registers each class of the add-in that names its ProgId and Guid, as registering it for COM with its code base does.</summary>
		private static void _Register(string pAssembly)
		{
			Assembly assembly = Assembly.LoadFrom(pAssembly);
			Type[] types;
			try
			{
				types = assembly.GetTypes();
			}
			catch (ReflectionTypeLoadException exception)
			{
				types = exception.Types;
			}
			foreach (Type type in types)
			{
				ProgIdAttribute progId = type == null ? null : (ProgIdAttribute)Attribute.GetCustomAttribute(type, typeof(ProgIdAttribute));
				GuidAttribute guid = type == null ? null : (GuidAttribute)Attribute.GetCustomAttribute(type, typeof(GuidAttribute));
				if (progId == null || guid == null)
				{
					continue;
				}
				string clsid = "{" + new Guid(guid.Value).ToString().ToUpperInvariant() + "}";
				using (RegistryKey key = Registry.ClassesRoot.CreateSubKey(progId.Value))
				{
					key.SetValue("", type.FullName);
					using (RegistryKey id = key.CreateSubKey("CLSID"))
					{
						id.SetValue("", clsid);
					}
				}
				using (RegistryKey key = Registry.ClassesRoot.CreateSubKey(@"CLSID\" + clsid))
				{
					key.SetValue("", type.FullName);
					using (RegistryKey id = key.CreateSubKey("ProgId"))
					{
						id.SetValue("", progId.Value);
					}
					using (RegistryKey server = key.CreateSubKey("InprocServer32"))
					{
						server.SetValue("", "mscoree.dll");
						server.SetValue("ThreadingModel", "Both");
						server.SetValue("Class", type.FullName);
						server.SetValue("Assembly", assembly.FullName);
						server.SetValue("RuntimeVersion", assembly.ImageRuntimeVersion);
						server.SetValue("CodeBase", new Uri(pAssembly).AbsoluteUri);
					}
				}
				using (RegistryKey key = Registry.LocalMachine.CreateSubKey(CONST_ADDINS_KEY + @"\" + progId.Value))
				{
					key.SetValue("FriendlyName", type.FullName);
					key.SetValue("LoadBehavior", 3);
				}
			}
		}
	}
}
