// The install step's part for Outlook (what Outlook's own installer and the Outlook add-in's installer did): the
// Outlook host stand-in (stubs/OutlookHost, OUTLOOK.exe) and the Outlook add-in (008) go into the install folder's
// OFFICE11/ (Outlook's folder: the App Paths key TCCUser.IsOutlookInstalled reads, whose Path CTransOffice reads the
// Office version from), and the host also into TCC/, where the wizard's bare "OUTLOOK.exe" start finds it under Mono
// (in its working folder). The add-in is registered as a COM-visible .NET class with its code base (HKCR ProgId ->
// CLSID -> InprocServer32) and as an Outlook add-in loaded at start-up (HKLM Software\Microsoft\Office\Outlook\Addins\
// <ProgId>, LoadBehavior 3), where the host stand-in looks for it. Outlook's editor preference (HKCU, Office 11) is the
// Outlook editor with HTML unless already set (the host's Tools menu can choose Word, bit 0).
using System.IO;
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
			if (OfficeAddInInstall.Copy(Path.Combine(pRepo, CONST_HOST), folder) && OfficeAddInInstall.Copy(Path.Combine(pRepo, CONST_HOST), Path.Combine(pInstall, "TCC")))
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
			if (OfficeAddInInstall.Copy(Path.Combine(pRepo, CONST_ADDIN), folder))
			{
				OfficeAddInInstall.Register(Path.Combine(folder, CONST_ADDIN_FILE), CONST_ADDINS_KEY);
			}
		}
	}
}
