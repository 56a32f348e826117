// The install step's part for the Internet Explorer toolbar (005): the browser stand-in (stubs/IEHost) in the TCC
// folder under the names the programs start it by, the About box's encrypted data files, and the toolbar's
// registration as regasm does it (the registration functions of the toolbar's classes write what the browser reads).
using System;
using System.IO;
using System.Reflection;
using System.Runtime.InteropServices;
using Talnolia.Common;

namespace Talnolia.Install
{
	internal static class IeToolbarInstall
	{
		/// <summary>
		/// The names TCC, the wizard (IEXPLORE.exe), the About box (IExplore.exe) and the Outlook add-in's alert dialogs
		/// ("iexplore", which Windows finds through App Paths; Mono looks for a bare name in the working folder, the TCC
		/// folder the programs and the Outlook host run from, then on PATH) start the browser by.
		/// </summary>
		private static readonly string[] _BrowserNames = { "IEXPLORE.exe", "IExplore.exe", "iexplore" };

		/// <summary>The About box's texts (AboutUS.FileString reads them decrypted from the install folder).</summary>
		private static readonly string[] _AboutFiles = { "TalnoliaAbout.txt", "Acknowledgements.txt" };

		public static void Install(string pRepo, string pInstall)
		{
			string tcc = Path.Combine(pInstall, "TCC");
			string toolbar = Path.Combine(tcc, "Talnolia.AddIn.IE.QualaVel.dll");
			string host = Path.Combine(pRepo, "stubs", "IEHost", "bin", "Debug");
			if (!File.Exists(toolbar) || !Directory.Exists(host))
			{
				return;
			}
			foreach (string file in Directory.GetFiles(host))
			{
				File.Copy(file, Path.Combine(tcc, Path.GetFileName(file)), true);
			}
			foreach (string name in _BrowserNames)
			{
				File.Copy(Path.Combine(host, "IEXPLORE.exe"), Path.Combine(tcc, name), true);
			}

			string data = Path.Combine(pRepo, "005_TalnoliaAddInIEQualaVel", "data");
			foreach (string name in _AboutFiles)
			{
				using (FileStream plain = File.OpenRead(Path.Combine(data, name)))
				{
					CTransEncryption.CreateEncryptedXMLFile(plain, Path.Combine(pInstall, name));
				}
			}

			foreach (Type type in Assembly.LoadFrom(toolbar).GetExportedTypes())
			{
				_Register(type);
			}
		}

		/// <summary>
		/// What regasm does for a class COM can create: calls the first [ComRegisterFunction] method found on the class
		/// or its base classes with the class.
		/// </summary>
		private static void _Register(Type pType)
		{
			if (!pType.IsClass || pType.IsAbstract || pType.GetConstructor(Type.EmptyTypes) == null)
			{
				return;
			}
			for (Type type = pType; type != null; type = type.BaseType)
			{
				foreach (MethodInfo method in type.GetMethods(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (method.IsDefined(typeof(ComRegisterFunctionAttribute), false))
					{
						method.Invoke(null, new object[] { pType });
						return;
					}
				}
			}
		}
	}
}
