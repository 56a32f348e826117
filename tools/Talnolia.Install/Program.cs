// The install step, in place of the product's installer: lays out the install folder with the built programs,
// writes the encrypted data files from their plain sources in the repo, and sets the registry values the code
// reads (under Mono the registry is kept in files: HKLM under /etc/mono/registry). Run by install.sh as
//   mono Talnolia.Install.exe <repo> <install folder>
// It can be run again at any time: each run writes the same result.
using System;
using System.IO;
using Microsoft.Win32;
using Talnolia.Common;
using Talnolia.TransClient.Common;

namespace Talnolia.Install
{
	public static class Program
	{
		/// <summary>The translation server stand-in; every URL of Config.xml and the web-service URL lie below it.</summary>
		public const string CONST_SERVER_URL = "http://127.0.0.1:8417/";

		private const string CONST_TALNOLIA_KEY = @"SOFTWARE\Talnolia";

		/// <summary>
		/// The built programs: the repo folder whose bin/Debug output is copied, and the install subfolder it goes to
		/// ("" for the install folder itself). A row whose program is not built is skipped.
		/// </summary>
		private static readonly string[][] _Programs =
		{
			new string[] { "012_TalnoliaTransClientTCC", "TCC" },
			new string[] { "013_TalnoliaTransClientTCCCB", "TCC" },
			new string[] { "015_TalnoliaTransClientTCCDP", "TCC" },
			new string[] { "016_TalnoliaTransClientTCCWizard", "TCC" },
			new string[] { "017_TalnoliaTransClientTSE", "TCC" },
			// The wizard starts the add-in help stand-in by its bare name from its own folder.
			new string[] { "stubs/TCCAddInHelp", "TCC" },
			new string[] { "001_DictionaryManager", "DM" },
		};

		/// <summary>The install subfolders that receive 003's data files: the programs open them by relative path.</summary>
		private static readonly string[] _TDMDataFolders = { "", "TCC", "DM" };

		/// <summary>The folders below "&lt;user data root&gt;/Talnolia" that the programs read and write.</summary>
		private static readonly string[] _UserFolders = { "Request", "Response", "Uploaded", "Download", "Compilation", "Temp" };

		public static int Main(string[] pArgs)
		{
			if (pArgs.Length != 2)
			{
				Console.Error.WriteLine("usage: mono Talnolia.Install.exe <repo> <install folder>");
				return 2;
			}
			string repo = Path.GetFullPath(pArgs[0]);
			string install = Path.GetFullPath(pArgs[1]);
			Directory.CreateDirectory(install);

			foreach (string[] program in _Programs)
			{
				_InstallProgram(repo, install, program[0], program[1]);
			}
			_WriteDataFiles(repo, install);
			OutlookInstall.Install(repo, install);
			_SetRegistry(install);
			IeToolbarInstall.Install(repo, install);
			WordInstall.Install(repo, install);

			string userData = Path.Combine(CTransRegistry.GetFolderPath(), "Talnolia");
			foreach (string folder in _UserFolders)
			{
				Directory.CreateDirectory(Path.Combine(userData, folder));
			}
			Console.WriteLine("Talnolia installed in " + install + ", user data in " + userData);
			return 0;
		}

		private static void _InstallProgram(string pRepo, string pInstall, string pProject, string pSubfolder)
		{
			string built = Path.Combine(pRepo, pProject, "bin", "Debug");
			if (!Directory.Exists(built))
			{
				return;
			}
			_CopyFolder(built, Path.Combine(pInstall, pSubfolder));
		}

		private static void _WriteDataFiles(string pRepo, string pInstall)
		{
			string data = Path.Combine(pRepo, "011_TalnoliaTransClientCommon", "data");
			_Encrypt(Path.Combine(data, "Config.xml"), Path.Combine(pInstall, "Config.xml"));
			_Encrypt(Path.Combine(data, "Languages.xml"), Path.Combine(pInstall, "Languages.dat"));

			string tdmData = Path.Combine(pRepo, "003_TalnoliaTransClientTDM", "data");
			if (Directory.Exists(tdmData))
			{
				foreach (string folder in _TDMDataFolders)
				{
					_CopyFolder(tdmData, Path.Combine(pInstall, folder));
				}
			}

			Directory.CreateDirectory(Path.Combine(pInstall, "ALI"));
			string samples = Path.Combine(pRepo, "010_TalnoliaTransClientALI", "data", "samples");
			AliModelBuilder.Build(samples, _AliModel(pInstall, false), false);
			AliModelBuilder.Build(samples, _AliModel(pInstall, true), true);
		}

		private static string _AliModel(string pInstall, bool pIsWeb)
		{
			return Path.Combine(pInstall, "ALI", pIsWeb ? "ALIWeb.xml" : "ALIDoc.xml");
		}

		/// <summary>Encrypts a plain file in the byte format CTransEncryption.DecryptAndLoadFileToStream reads.</summary>
		private static void _Encrypt(string pPlainFile, string pEncryptedFile)
		{
			using (FileStream plain = File.OpenRead(pPlainFile))
			{
				CTransEncryption.CreateEncryptedXMLFile(plain, pEncryptedFile);
			}
		}

		private static void _SetRegistry(string pInstall)
		{
			using (RegistryKey key = Registry.LocalMachine.CreateSubKey(CONST_TALNOLIA_KEY + @"\TalnoliaDirectory"))
			{
				key.SetValue("TalnoliaDirectory", pInstall);
				// The user interface language is left as the user set it.
				if (key.GetValue("LocalizationID") == null)
				{
					key.SetValue("LocalizationID", "0x0809");
				}
			}
			using (RegistryKey key = Registry.LocalMachine.CreateSubKey(CONST_TALNOLIA_KEY + @"\ALI"))
			{
				key.SetValue("ALIDocXMLPath", _AliModel(pInstall, false));
				key.SetValue("ALIWebXMLPath", _AliModel(pInstall, true));
			}
			using (RegistryKey key = Registry.LocalMachine.CreateSubKey(CONST_TALNOLIA_KEY + @"\WS"))
			{
				key.SetValue("URL", CONST_SERVER_URL + "WS");
			}
		}

		private static void _CopyFolder(string pSource, string pTarget)
		{
			Directory.CreateDirectory(pTarget);
			foreach (string file in Directory.GetFiles(pSource))
			{
				File.Copy(file, Path.Combine(pTarget, Path.GetFileName(file)), true);
			}
			foreach (string folder in Directory.GetDirectories(pSource))
			{
				_CopyFolder(folder, Path.Combine(pTarget, Path.GetFileName(folder)));
			}
		}
	}
}
