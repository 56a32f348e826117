// Stand-in for the Word program (WINWORD.exe): its start. Word starts, loads its custom dictionaries and
// the add-ins registered for it (WordAddIns.cs), opens the document named on the command line (or a new
// blank one), tells the add-ins it has started and shows its window (WordWindow.cs); at exit the window
// closes the documents, quits and shuts the add-ins down.
//   mono WINWORD.exe [document]
// Custom dictionaries: each *.dic file in <ApplicationData>/Microsoft/Proof (Word's folder for them; under
// Mono ~/.config/Microsoft/Proof), one word a line; a first line "#LID <number>" gives its language.
using System;
using System.IO;
using System.Windows.Forms;
using Word = Microsoft.Office.Interop.Word;

namespace Talnolia.Stubs.WordHost
{
	public static class Program
	{
		[STAThread]
		public static int Main(string[] pArgs)
		{
			System.Windows.Forms.Application.EnableVisualStyles();
			Word.Application word = new Word.Application();
			LoadCustomDictionaries(word);
			WordAddIns addins = new WordAddIns();
			addins.Failed += (progId, exception) => MessageBox.Show("The add-in " + progId + " could not be loaded or failed:\n" + exception, "Word stand-in");
			addins.Connect(word);
			if (pArgs.Length > 0 && File.Exists(pArgs[0]))
			{
				WordWindow.Open(word, pArgs[0]);
			}
			else
			{
				if (pArgs.Length > 0)
				{
					MessageBox.Show("The file " + pArgs[0] + " could not be found.", "Word stand-in");
				}
				object missing = Type.Missing;
				object visible = true;
				word.Documents.Add(ref missing, ref missing, ref missing, ref visible);
			}
			addins.StartupComplete();
			System.Windows.Forms.Application.Run(new WordWindow(word, addins));
			return 0;
		}

		/// <summary>Adds each *.dic file of Word's custom dictionary folder, in the language its "#LID" line names.</summary>
		public static void LoadCustomDictionaries(Word.Application pWord)
		{
			string folder = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "Microsoft", "Proof");
			if (!Directory.Exists(folder))
			{
				return;
			}
			foreach (string file in Directory.GetFiles(folder, "*.dic"))
			{
				Word.Dictionary dictionary = pWord.CustomDictionaries.Add(file);
				string[] lines = File.ReadAllLines(file);
				string first = lines.Length > 0 ? lines[0] : "";
				int language;
				if (first.StartsWith("#LID") && int.TryParse(first.Substring(4).Trim(), out language))
				{
					dictionary.LanguageID = (Word.WdLanguageID)language;
				}
			}
		}
	}
}
