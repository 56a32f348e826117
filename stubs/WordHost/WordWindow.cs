// Stand-in for the Word program (WINWORD.exe), which can't be had here: a plain window over the Word
// object model stand-in (stubs/Word). It opens and saves documents in that stand-in's own format or as
// plain text (see stubs/Word/Document.cs), shows the active document's text with its highlighting (as
// coloured text: Mono's RichTextBox draws no background colours), and
// hands what the user selects or types to the document (the selection is Word's Selection). It loads the
// add-ins registered for Word as Word does (WordAddIns.cs) and shows every command bar, popup and button
// they make as real menus and tool strips: a click raises the button's Click; Visible, Enabled, State
// and Caption changes show at once. Started as: mono WINWORD.exe [document]
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using Microsoft.Office.Core;
using Word = Microsoft.Office.Interop.Word;

namespace Talnolia.Stubs.WordHost
{
	public class WordWindow : Form
	{
		private const string CONST_TITLE = "Word stand-in";
		private readonly Word.Application _Word;
		private readonly WordAddIns _AddIns;
		private readonly MenuStrip _Menu = new MenuStrip();
		private readonly ToolStripMenuItem _WindowMenu = new ToolStripMenuItem("&Window");
		private readonly List<ToolStrip> _Toolbars = new List<ToolStrip>();
		private readonly RichTextBox _Text = new RichTextBox();
		private readonly List<ToolStripItem> _HostMenus = new List<ToolStripItem>();
		private Word.Document _Shown;
		private bool _Syncing;
		private bool _BarsPending;
		private bool _TextPending;
		private string _ShownHighlight = "";
		private bool _Quitting;

		public WordWindow(Word.Application pWord, WordAddIns pAddIns)
		{
			_Word = pWord;
			_AddIns = pAddIns;
			Text = CONST_TITLE;
			Size = new Size(1100, 700);

			Label about = new Label();
			about.Text = "Word stand-in: stands in for Microsoft Word, which can't be had here. Documents are kept in the stand-in's own format (or plain text).";
			about.Dock = DockStyle.Top;
			about.Height = 20;

			ToolStripMenuItem file = new ToolStripMenuItem("&File");
			file.DropDownItems.Add("&New", null, (s, e) => _New());
			file.DropDownItems.Add("&Open...", null, (s, e) => _Open());
			file.DropDownItems.Add("&Save", null, (s, e) => _Save(_Active, false));
			file.DropDownItems.Add("Save &As...", null, (s, e) => _Save(_Active, true));
			file.DropDownItems.Add("&Close", null, (s, e) => _Close(_Active));
			file.DropDownItems.Add(new ToolStripSeparator());
			file.DropDownItems.Add("E&xit", null, (s, e) => Close());
			ToolStripMenuItem edit = new ToolStripMenuItem("&Edit");
			edit.DropDownItems.Add("&Copy", null, (s, e) => { if (_Active != null) _Word.Selection.Copy(); });
			edit.DropDownItems.Add("&Paste", null, (s, e) => _Paste());
			_WindowMenu.DropDownOpening += (s, e) => _FillWindowMenu();
			_HostMenus.AddRange(new ToolStripItem[] { file, edit, _WindowMenu });

			_Text.Dock = DockStyle.Fill;
			_Text.HideSelection = false;
			_Text.Font = new Font(FontFamily.GenericSansSerif, 11);
			_Text.TextChanged += (s, e) => _TextEdited();
			_Text.SelectionChanged += (s, e) => _SelectionChanged();

			_Menu.Dock = DockStyle.Top;
			Controls.Add(_Text);
			Controls.Add(_Menu);
			Controls.Add(about);
			MainMenuStrip = _Menu;

			_Word.CommandBars.Changed += (s, e) => _Later(ref _BarsPending, _ShowBars);
			_Word.WindowActivate += (d, w) => _Later(ref _TextPending, _ShowDocument);
			_Word.DocumentBeforeClose += (Word.Document d, ref bool cancel) => _Later(ref _TextPending, _ShowDocument);
			_Word.Refresh += (s, e) => _Later(ref _TextPending, _ShowDocument);
			Shown += (s, e) => _Started();
			FormClosing += (s, e) => e.Cancel = !_Quit();
		}

		private Word.Document _Active
		{
			get { return _Word.Documents.Count == 0 ? null : _Word.ActiveDocument; }
		}

		/// <summary>The window is up: the active document's window is activated (WindowActivate to the add-ins).</summary>
		private void _Started()
		{
			_ShowBars();
			_ShowDocument();
			if (_Active != null)
			{
				_Active.ActiveWindow.Activate();
			}
		}

		/// <summary>Runs pShow once after the current event, however often it is asked for meanwhile.</summary>
		private void _Later(ref bool pPending, Action pShow)
		{
			if (pPending || !IsHandleCreated || _Quitting)
			{
				return;
			}
			pPending = true;
			BeginInvoke(pShow);
		}

		#region Command bars

		/// <summary>Shows the menu bar's popups and buttons after the host's own menus, and each visible toolbar as a tool strip.</summary>
		private void _ShowBars()
		{
			_BarsPending = false;
			_Menu.SuspendLayout();
			_Menu.Items.Clear();
			_Menu.Items.AddRange(_HostMenus.ToArray());
			SuspendLayout();
			foreach (ToolStrip old in _Toolbars)
			{
				Controls.Remove(old);
				old.Dispose();
			}
			_Toolbars.Clear();
			foreach (CommandBar bar in _Word.CommandBars)
			{
				if (bar.IsMenuBar)
				{
					_AddControls(_Menu.Items, bar.Controls, true);
				}
				else if (bar.Visible)
				{
					ToolStrip strip = new ToolStrip();
					strip.Dock = DockStyle.Top;
					strip.Name = bar.Name;
					strip.Enabled = bar.Enabled;
					strip.Items.Add(new ToolStripLabel(bar.Name + ":"));
					_AddControls(strip.Items, bar.Controls, false);
					// Below the menu and the toolbars before it, above the text.
					Controls.Add(strip);
					Controls.SetChildIndex(strip, 1);
					_Toolbars.Add(strip);
				}
			}
			_Menu.ResumeLayout();
			ResumeLayout();
		}

		private void _AddControls(ToolStripItemCollection pItems, CommandBarControls pControls, bool pMenu)
		{
			foreach (CommandBarControl control in pControls)
			{
				if (control.BeginGroup && pItems.Count > 0)
				{
					pItems.Add(new ToolStripSeparator { Available = control.Visible });
				}
				pItems.Add(_Item(control, pMenu));
			}
		}

		private ToolStripItem _Item(CommandBarControl pControl, bool pMenu)
		{
			string caption = pControl.Caption.Length > 0 ? pControl.Caption : pControl.Tag;
			ToolStripItem item;
			CommandBarPopup popup = pControl as CommandBarPopup;
			CommandBarButton button = pControl as CommandBarButton;
			if (popup != null)
			{
				ToolStripDropDownItem dropDown = pMenu ? (ToolStripDropDownItem)new ToolStripMenuItem(caption) : new ToolStripDropDownButton(caption);
				_AddControls(dropDown.DropDownItems, popup.Controls, true);
				item = dropDown;
			}
			else if (pMenu)
			{
				ToolStripMenuItem menuItem = new ToolStripMenuItem(caption);
				menuItem.Checked = button.State == MsoButtonState.msoButtonDown;
				item = menuItem;
			}
			else
			{
				ToolStripButton toolButton = new ToolStripButton(caption);
				toolButton.DisplayStyle = ToolStripItemDisplayStyle.Text;
				toolButton.Checked = button.State == MsoButtonState.msoButtonDown;
				item = toolButton;
			}
			if (button != null)
			{
				item.Click += (s, e) => BeginInvoke(new Action(() => _Execute(button)));
			}
			item.Tag = pControl.Tag;
			item.ToolTipText = button != null && !string.IsNullOrEmpty(button.TooltipText) ? button.TooltipText : pControl.DescriptionText;
			item.Enabled = pControl.Enabled;
			item.Available = pControl.Visible;
			return item;
		}

		/// <summary>The user clicked a button: its Click handlers run; an error they let out is shown.</summary>
		private void _Execute(CommandBarButton pButton)
		{
			try
			{
				pButton.Execute();
			}
			catch (Exception exception)
			{
				MessageBox.Show(this, exception.ToString(), CONST_TITLE);
			}
			_ShowDocument();
		}

		#endregion

		#region The document

		/// <summary>Shows the active document: its text, highlighting and selection (the text only when it changed).</summary>
		private void _ShowDocument()
		{
			_TextPending = false;
			if (!_Word.ScreenUpdating)
			{
				return;
			}
			Word.Document doc = _Active;
			if (doc != _Shown)
			{
				if (_Shown != null)
				{
					_Shown.Changed -= _DocumentChanged;
				}
				_Shown = doc;
				_ShownHighlight = "";
				if (doc != null)
				{
					doc.Changed += _DocumentChanged;
				}
			}
			Text = doc == null ? CONST_TITLE : doc.Name + (doc.Saved ? "" : " *") + " - " + CONST_TITLE;
			_Syncing = true;
			try
			{
				_Text.Enabled = doc != null;
				string text = doc == null ? "" : BoxText(doc);
				if (_Text.Text != text)
				{
					_Text.Text = text;
					_ShownHighlight = "";
				}
				if (doc == null)
				{
					return;
				}
				_ShowHighlight(doc, text.Length);
				Word.Selection selection = _Word.Selection;
				int start = Math.Min(selection.Start, text.Length);
				int length = Math.Min(selection.End, text.Length) - start;
				if (_Text.SelectionStart != start || _Text.SelectedText.Length != length)
				{
					_Text.Select(start, length);
				}
			}
			finally
			{
				_Syncing = false;
			}
		}

		/// <summary>The document's text as a box shows it: paragraph marks as new lines, without the last one.</summary>
		public static string BoxText(Word.Document pDocument)
		{
			string text = pDocument.Content.Text;
			return text.Substring(0, text.Length - 1).Replace('\r', '\n');
		}

		/// <summary>
		/// The user typed in a box showing the document: the changed part of its text (the box's text pNow against the
		/// document's) is replaced in the document (bookmarks after it move).
		/// </summary>
		public static void ApplyEdit(Word.Document pDocument, string pNow)
		{
			string pOld = BoxText(pDocument);
			int prefix = 0;
			while (prefix < pOld.Length && prefix < pNow.Length && pOld[prefix] == pNow[prefix])
			{
				prefix++;
			}
			int suffix = 0;
			while (suffix < pOld.Length - prefix && suffix < pNow.Length - prefix && pOld[pOld.Length - 1 - suffix] == pNow[pNow.Length - 1 - suffix])
			{
				suffix++;
			}
			object start = prefix;
			object end = pOld.Length - suffix;
			pDocument.Range(ref start, ref end).Text = pNow.Substring(prefix, pNow.Length - suffix - prefix).Replace('\n', '\r');
		}

		private void _ShowHighlight(Word.Document pDocument, int pLength)
		{
			char[] colors = new char[pLength];
			for (int i = 0; i < pLength; i++)
			{
				colors[i] = (char)('A' + (int)pDocument.GetHighlight(i));
			}
			string highlight = new string(colors);
			if (highlight == _ShownHighlight)
			{
				return;
			}
			_ShownHighlight = highlight;
			int selectionStart = _Text.SelectionStart;
			int selectionLength = _Text.SelectedText.Length;
			ShowHighlight(_Text, pDocument, pLength);
			_Text.Select(selectionStart, selectionLength);
		}

		/// <summary>A box showing the document's first pLength characters draws their highlighting (its selection moves).</summary>
		public static void ShowHighlight(RichTextBox pBox, Word.Document pDocument, int pLength)
		{
			pBox.SelectAll();
			pBox.SelectionColor = pBox.ForeColor;
			for (int i = 0; i < pLength; )
			{
				int start = i;
				Word.WdColorIndex color = pDocument.GetHighlight(start);
				while (i < pLength && pDocument.GetHighlight(i) == color)
				{
					i++;
				}
				if (color != Word.WdColorIndex.wdNoHighlight)
				{
					// Mono's RichTextBox draws no background colours: highlighted text is drawn in the
					// highlight colour.
					pBox.Select(start, i - start);
					pBox.SelectionColor = _Color(color);
				}
			}
		}

		private static Color _Color(Word.WdColorIndex pColor)
		{
			switch (pColor)
			{
				case Word.WdColorIndex.wdBlack: return Color.Black;
				case Word.WdColorIndex.wdBlue: return Color.Blue;
				case Word.WdColorIndex.wdTurquoise: return Color.Turquoise;
				case Word.WdColorIndex.wdBrightGreen: return Color.LimeGreen;
				case Word.WdColorIndex.wdPink: return Color.Pink;
				case Word.WdColorIndex.wdRed: return Color.Red;
				case Word.WdColorIndex.wdWhite: return Color.Silver;
				case Word.WdColorIndex.wdDarkBlue: return Color.DarkBlue;
				case Word.WdColorIndex.wdTeal: return Color.Teal;
				case Word.WdColorIndex.wdGreen: return Color.Green;
				case Word.WdColorIndex.wdViolet: return Color.Violet;
				case Word.WdColorIndex.wdDarkRed: return Color.DarkRed;
				case Word.WdColorIndex.wdDarkYellow: return Color.Olive;
				case Word.WdColorIndex.wdGray50: return Color.Gray;
				case Word.WdColorIndex.wdGray25: return Color.LightGray;
				default: return Color.DarkGoldenrod;
			}
		}

		private void _DocumentChanged(object sender, EventArgs e)
		{
			if (!_Syncing)
			{
				_Later(ref _TextPending, _ShowDocument);
			}
		}

		/// <summary>The user typed: the changed part of the text is replaced in the document (bookmarks after it move).</summary>
		private void _TextEdited()
		{
			Word.Document doc = _Active;
			if (_Syncing || doc == null)
			{
				return;
			}
			_Syncing = true;
			try
			{
				ApplyEdit(doc, _Text.Text);
				_Word.Selection.SetRange(_Text.SelectionStart, _Text.SelectionStart + _Text.SelectedText.Length);
			}
			finally
			{
				_Syncing = false;
			}
			// The typed text takes the highlighting before it.
			_Later(ref _TextPending, _ShowDocument);
		}

		/// <summary>
		/// The user selected text: it becomes the document's selection. (The box's length is that of its SelectedText:
		/// Mono's SelectionLength counts each line break in the selection twice.)
		/// </summary>
		private void _SelectionChanged()
		{
			if (_Active == null || _Syncing)
			{
				return;
			}
			_Syncing = true;
			try
			{
				_Word.Selection.SetRange(_Text.SelectionStart, _Text.SelectionStart + _Text.SelectedText.Length);
			}
			finally
			{
				_Syncing = false;
			}
		}

		private void _Paste()
		{
			if (_Active == null)
			{
				return;
			}
			try
			{
				_Word.Selection.Paste();
			}
			catch (InvalidOperationException exception)
			{
				MessageBox.Show(this, exception.Message, CONST_TITLE);
			}
			_ShowDocument();
		}

		#endregion

		#region Files and windows

		private void _New()
		{
			object missing = Type.Missing;
			object visible = true;
			_Word.Documents.Add(ref missing, ref missing, ref missing, ref visible);
			_ShowDocument();
		}

		private void _Open()
		{
			using (OpenFileDialog dialog = new OpenFileDialog())
			{
				dialog.Filter = "Documents (*.doc;*.docx;*.rtf;*.txt)|*.doc;*.docx;*.rtf;*.txt|All files (*.*)|*.*";
				if (dialog.ShowDialog(this) == DialogResult.OK)
				{
					Open(_Word, dialog.FileName);
					_ShowDocument();
				}
			}
		}

		/// <summary>Opens the file as a visible document (Documents.Open, which raises DocumentOpen and WindowActivate).</summary>
		public static Word.Document Open(Word.Application pWord, string pFileName)
		{
			object file = Path.GetFullPath(pFileName);
			object missing = Type.Missing;
			object visible = true;
			return pWord.Documents.Open(ref file, ref missing, ref missing, ref missing, ref missing, ref missing, ref missing,
				ref missing, ref missing, ref missing, ref missing, ref visible, ref missing, ref missing, ref missing, ref missing);
		}

		/// <summary>Saves the document (asking for a file name when it has none yet or when asked to); false when the user cancelled.</summary>
		private bool _Save(Word.Document pDocument, bool pAskName)
		{
			if (pDocument == null)
			{
				return true;
			}
			try
			{
				if (pAskName || pDocument.Path.Length == 0)
				{
					using (SaveFileDialog dialog = new SaveFileDialog())
					{
						dialog.Filter = "Word stand-in document (*.doc)|*.doc|Plain text (*.txt)|*.txt|All files (*.*)|*.*";
						dialog.FileName = pDocument.Name;
						if (dialog.ShowDialog(this) != DialogResult.OK)
						{
							return false;
						}
						object file = dialog.FileName;
						object missing = Type.Missing;
						pDocument.SaveAs(ref file, ref missing, ref missing, ref missing, ref missing, ref missing, ref missing, ref missing,
							ref missing, ref missing, ref missing, ref missing, ref missing, ref missing, ref missing, ref missing);
					}
				}
				else
				{
					pDocument.Save();
				}
			}
			catch (Exception exception)
			{
				MessageBox.Show(this, exception.Message, CONST_TITLE);
				return false;
			}
			_ShowDocument();
			return true;
		}

		/// <summary>Closes the document, asking to save changes first; false when the user or an add-in cancelled.</summary>
		private bool _Close(Word.Document pDocument)
		{
			if (pDocument == null)
			{
				return true;
			}
			if (!pDocument.Saved && pDocument.ActiveWindow.Visible)
			{
				DialogResult answer = MessageBox.Show(this, "Do you want to save the changes to " + pDocument.Name + "?", CONST_TITLE, MessageBoxButtons.YesNoCancel);
				if (answer == DialogResult.Cancel || (answer == DialogResult.Yes && !_Save(pDocument, false)))
				{
					return false;
				}
			}
			object saveChanges = false;
			object missing = Type.Missing;
			pDocument.Close(ref saveChanges, ref missing, ref missing);
			foreach (Word.Document open in _Word.Documents)
			{
				if (open == pDocument)
				{
					return false;
				}
			}
			_ShowDocument();
			return true;
		}

		private void _FillWindowMenu()
		{
			_WindowMenu.DropDownItems.Clear();
			foreach (Word.Document doc in _Word.Documents)
			{
				if (doc.ActiveWindow.Visible)
				{
					Word.Document target = doc;
					ToolStripMenuItem item = new ToolStripMenuItem(doc.Name, null, (s, e) => target.ActiveWindow.Activate());
					item.Checked = doc == _Active;
					_WindowMenu.DropDownItems.Add(item);
				}
			}
		}

		/// <summary>Word is closing: each document is closed (asking to save), then Quit, then the add-ins shut down.</summary>
		private bool _Quit()
		{
			foreach (Word.Document doc in _Word.Documents)
			{
				if (!_Close(doc))
				{
					return false;
				}
			}
			_Quitting = true;
			object missing = Type.Missing;
			object saveChanges = Word.WdSaveOptions.wdDoNotSaveChanges;
			_Word.Quit(ref saveChanges, ref missing, ref missing);
			_AddIns.Shutdown();
			return true;
		}

		#endregion
	}
}
