// The install step's part for Outlook (what Outlook's own installer and the Outlook add-in's installer did): the
// Outlook host stand-in (stubs/OutlookHost, OUTLOOK.exe) and the Outlook add-in (008) go into the install folder's
// OFFICE11/ (Outlook's folder: the App Paths key TCCUser.IsOutlookInstalled reads, whose Path CTransOffice reads the
// Office version from), and the host also into TCC/, where the wizard's bare "OUTLOOK.exe" start finds it under Mono
// (in its working folder). The add-in is registered as a COM-visible .NET class with its code base (HKCR ProgId ->
// CLSID -> InprocServer32) and as an Outlook add-in loaded at start-up (HKLM Software\Microsoft\Office\Outlook\Addins\
// <ProgId>, LoadBehavior 3), where the host stand-in looks for it. Outlook's editor preference (HKCU, Office 11) is the
// Outlook editor with HTML unless already set: the stand-in has no Word editor.
using System;
using System.IO;
using System.Reflection;
using System.Runtime.InteropServices;
using Microsoft.Win32;

namespace Talnolia.Install
{
	public static class OutlookInstall
	{
		private const string CONST_HOST = "stubs/OutlookHost";
		private const string CONST_ADDIN = "008_TalnoliaTransClientAddinOutlook";
		private const string CONST_ADDIN_FILE = "Talnolia.TransClient.Addin.Outlook.dll";
		private const string CONST_FOLDER = "OFFICE11";
		private const string CONST_APP_PATH_KEY = @"SOFTWARE\Microsoft\Windows\CurrentVersion\App Paths\OUTLOOK.exe";
		private const string CONST_ADDINS_KEY = @"Software\Microsoft\Office\Outlook\Addins";
		private const string CONST_EDITOR_KEY = @"Software\Microsoft\Office\11.0\Outlook\Options\Mail";

		/// <summary>Installs and registers the host and the add-in; each is skipped when it is not built.</summary>
		public static void Install(string pRepo, string pInstall)
		{
			string folder = Path.Combine(pInstall, CONST_FOLDER);
			if (_Copy(Path.Combine(pRepo, CONST_HOST), folder) && _Copy(Path.Combine(pRepo, CONST_HOST), Path.Combine(pInstall, "TCC")))
			{
				using (RegistryKey key = Registry.LocalMachine.CreateSubKey(CONST_APP_PATH_KEY))
				{
					key.SetValue("", Path.Combine(folder, "OUTLOOK.exe"));
					key.SetValue("Path", folder + Path.DirectorySeparatorChar);
				}
				using (RegistryKey key = Registry.CurrentUser.CreateSubKey(CONST_EDITOR_KEY))
				{
					if (key.GetValue("EditorPreference") == null)
					{
						key.SetValue("EditorPreference", 0x20000);
					}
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
				using (RegistryKey key = Registry.ClassesRoot.CreateSubKey(progId.Value + @"\CLSID"))
				{
					key.SetValue("", clsid);
				}
				using (RegistryKey server = Registry.ClassesRoot.CreateSubKey(@"CLSID\" + clsid + @"\InprocServer32"))
				{
					server.SetValue("", "mscoree.dll");
					server.SetValue("Class", type.FullName);
					server.SetValue("Assembly", assembly.FullName);
					server.SetValue("CodeBase", new Uri(pAssembly).AbsoluteUri);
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
