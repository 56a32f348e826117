// The install step's part for Word (what Word's own installer and the Word add-in's installer did): the Word host
// stand-in (stubs/WordHost, WINWORD.exe) goes into the install folder's TCC/, where TCC and the wizard start it by
// its bare name (Mono starts a bare "WINWORD.exe" from the working folder, which is TCC/ for both), with the
// App Paths key that TCCUser.IsWordInstalled reads; the Word add-in (009) goes beside it and is registered as a
// COM-visible .NET class and as a Word add-in loaded at start-up (OfficeAddInInstall), which is where the
// host stand-in looks for it.
using System.IO;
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
			if (OfficeAddInInstall.Copy(Path.Combine(pRepo, CONST_HOST), folder))
			{
				using (RegistryKey key = Registry.LocalMachine.CreateSubKey(CONST_APP_PATH_KEY))
				{
					key.SetValue("", Path.Combine(folder, "WINWORD.exe"));
					key.SetValue("Path", folder + Path.DirectorySeparatorChar);
				}
			}
			if (OfficeAddInInstall.Copy(Path.Combine(pRepo, CONST_ADDIN), folder))
			{
				OfficeAddInInstall.Register(Path.Combine(folder, CONST_ADDIN_FILE), CONST_ADDINS_KEY);
			}
		}
	}
}
