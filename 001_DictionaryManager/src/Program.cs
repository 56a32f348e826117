using System;
using System.IO;
using System.Windows.Forms;

namespace DictionaryManager
{
	static class Program
	{
		/// <summary>
		/// The start of DictionaryManager.exe (installed in &lt;install&gt;\DM). The working directory is the
		/// program's folder, since the XSLT files and NewDictionaryEntry.xml are opened by relative path.
		/// </summary>
		[STAThread]
		static void Main()
		{
			Environment.CurrentDirectory = Path.GetDirectoryName(typeof(Program).Assembly.Location);
			Application.EnableVisualStyles();
			Application.Run(new frmDM());
		}
	}
}
