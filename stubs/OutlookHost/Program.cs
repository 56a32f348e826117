// Stand-in for Outlook itself (OUTLOOK.exe), which can't be had here: a plain mail window over the Outlook object
// model stand-in (stubs/Outlook) for the current Talnolia user (HKCU\Software\Talnolia@EMailAddress, or the address
// given as the first argument). Its mail store is kept in Outlook's own folder (mail/<address>/ in the App Paths
// folder, see stubs/Outlook/Store.cs); its transport (MailTransport.cs) hands mail for the central site to the translation
// server stand-in and takes the server's mail into the Inbox. At start it opens an explorer on the Inbox and loads the
// add-ins registered for Outlook as Outlook does (OutlookAddIns.cs); at exit it unloads them.
//   mono OUTLOOK.exe [address [server URL, default HKLM\SOFTWARE\Talnolia\WS's]]
using System;
using System.IO;
using System.Windows.Forms;
using Microsoft.Office.Interop.Outlook;
using Microsoft.Win32;

namespace OutlookHost
{
	internal static class Program
	{
		[STAThread]
		private static void Main(string[] args)
		{
			System.Windows.Forms.Application.EnableVisualStyles();
			string pAddress = args.Length > 0 ? args[0] : null;
			if (pAddress == null)
			{
				using (RegistryKey pKey = Registry.CurrentUser.OpenSubKey(@"Software\Talnolia"))
				{
					pAddress = pKey == null ? null : pKey.GetValue("EMailAddress") as string;
				}
			}
			if (string.IsNullOrEmpty(pAddress))
			{
				MessageBox.Show("There is no Talnolia user on this computer (HKCU\\Software\\Talnolia@EMailAddress); start Outlook with the user's e-mail address.", "Outlook");
				return;
			}
			string pInstall = AppDomain.CurrentDomain.BaseDirectory;
			using (RegistryKey pKey = Registry.LocalMachine.OpenSubKey(@"SOFTWARE\Talnolia\TalnoliaDirectory"))
			{
				if (pKey != null && pKey.GetValue("TalnoliaDirectory") != null)
				{
					pInstall = pKey.GetValue("TalnoliaDirectory").ToString();
				}
			}
			// The store is in Outlook's own folder (App Paths), whichever copy runs (the install puts one in TCC/ too).
			string pFolder = AppDomain.CurrentDomain.BaseDirectory;
			using (RegistryKey pKey = Registry.LocalMachine.OpenSubKey(@"SOFTWARE\Microsoft\Windows\CurrentVersion\App Paths\OUTLOOK.exe"))
			{
				if (pKey != null && pKey.GetValue("Path") != null)
				{
					pFolder = pKey.GetValue("Path").ToString();
				}
			}
			string pData = Path.Combine(Path.Combine(pFolder, "mail"), pAddress.ToLowerInvariant());
			Directory.CreateDirectory(pData);

			Microsoft.Office.Interop.Outlook.Application pOutlook = new Microsoft.Office.Interop.Outlook.Application(pData, pAddress, pAddress.Split('@')[0]);
			MailTransport pTransport = MailTransport.ForInstall(pOutlook, pInstall, pData, args.Length > 1 ? args[1] : null);
			Explorer pExplorer = pOutlook.Explorers.Add(pOutlook.Session.GetDefaultFolder(OlDefaultFolders.olFolderInbox), null);
			ExplorerWindow pWindow = new ExplorerWindow(pExplorer, pTransport);
			WordMailEditor pWordMail = WordMailEditor.IsChosen() ? new WordMailEditor(pOutlook) : null;
			OutlookAddIns pAddIns = new OutlookAddIns(pOutlook);
			pAddIns.Connect();
			pAddIns.StartupComplete();
			pWindow.Shown += delegate
			{
				pExplorer.Activate();
				if (pAddIns.Errors.Count > 0)
				{
					MessageBox.Show(pWindow, "These add-ins could not be loaded:\r\n" + string.Join("\r\n", pAddIns.Errors.ToArray()), "Outlook");
				}
			};
			// As Outlook exits: its windows close first (the add-ins see the explorer's and inspectors' Close events), then
			// the add-ins are unloaded.
			pWindow.FormClosing += delegate
			{
				pOutlook.Quit();
				if (pWordMail != null)
				{
					pWordMail.Shutdown();
				}
				pAddIns.Shutdown();
			};
			System.Windows.Forms.Application.Run(pWindow);
		}
	}
}
