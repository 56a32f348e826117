// Part of the Internet Explorer stand-in (see Program.cs): finds and creates the toolbars the way the browser does,
// from the registry that registration (BandObject.Register, run by the install step as regasm would) writes.
using System;
using System.Collections.Generic;
using System.Reflection;
using Microsoft.Win32;
using BandObjectLib;

namespace IEHost
{
	public static class CTransBandLoader
	{
		/// <summary>
		/// One band for each class listed under HKLM\SOFTWARE\Microsoft\Internet Explorer\Toolbar, created from the
		/// assembly and class of its HKCR\CLSID\{guid}\InprocServer32 entry.
		/// </summary>
		public static BandObject[] CreateToolbars()
		{
			List<BandObject> bands = new List<BandObject>();
			using (RegistryKey toolbars = Registry.LocalMachine.OpenSubKey(BandObject.CONST_TOOLBAR_KEY))
			{
				if (toolbars == null)
				{
					return bands.ToArray();
				}
				foreach (string guid in toolbars.GetValueNames())
				{
					using (RegistryKey server = Registry.ClassesRoot.OpenSubKey(@"CLSID\" + guid + @"\InprocServer32"))
					{
						if (server == null)
						{
							continue;
						}
						Assembly assembly = Assembly.LoadFrom(new Uri((string)server.GetValue("CodeBase")).LocalPath);
						bands.Add((BandObject)Activator.CreateInstance(assembly.GetType((string)server.GetValue("Class"), true)));
					}
				}
			}
			return bands.ToArray();
		}
	}
}
