// What the Office hosts' add-in installs share: copying a built project into the install folder, and registering an
// add-in as a COM-visible .NET class with its code base (HKCR ProgId -> CLSID -> InprocServer32) and as an add-in of
// the host loaded at start-up (HKLM <host's Addins key>\<ProgId>, LoadBehavior 3), where the host stand-ins look for it.
using System;
using System.IO;
using System.Reflection;
using System.Runtime.InteropServices;
using Microsoft.Win32;

namespace Talnolia.Install
{
	internal static class OfficeAddInInstall
	{
		internal static bool Copy(string pProject, string pTarget)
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
		internal static void Register(string pAssembly, string pAddInsKey)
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
				using (RegistryKey key = Registry.LocalMachine.CreateSubKey(pAddInsKey + @"\" + progId.Value))
				{
					key.SetValue("FriendlyName", type.FullName);
					key.SetValue("LoadBehavior", 3);
				}
			}
		}
	}
}
