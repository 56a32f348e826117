// Stand-in for the Outlook object model's command bars of its windows (Microsoft.Office.Interop.Outlook):
// each explorer and inspector has its own Office command bars (stubs/Office, starting with the "Menu Bar"),
// which the host stand-in shows as menus and tool strips.
using Microsoft.Office.Core;

namespace Microsoft.Office.Interop.Outlook
{
	public partial class Explorer
	{
		private readonly CommandBars _CommandBars = new CommandBars();

		public CommandBars CommandBars
		{
			get { return _CommandBars; }
		}
	}

	public partial class Inspector
	{
		private readonly CommandBars _CommandBars = new CommandBars();

		/// <summary>Word's command bars when Word edits the mail.</summary>
		public CommandBars CommandBars
		{
			get { return WordEditor != null ? ((Microsoft.Office.Interop.Word.Document)WordEditor).Application.CommandBars : _CommandBars; }
		}
	}
}
