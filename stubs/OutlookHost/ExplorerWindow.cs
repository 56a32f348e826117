// Part of the Outlook host stand-in (OUTLOOK.exe, see Program.cs): the main window over an explorer of the Outlook
// stand-in: the folders, the current folder's items, a reading pane, and the explorer's command bars (with the
// add-ins' menus and toolbars). The user's folder switch, selection and activation go to the explorer, so its
// events reach the add-ins; opening an item displays it (its inspector opens an item window).
using System;
using System.Drawing;
using System.Windows.Forms;
using Microsoft.Office.Interop.Outlook;
using Application = Microsoft.Office.Interop.Outlook.Application;

namespace OutlookHost
{
	/// <summary>
	/// A Windows Forms main window that drives the Explorer object: picking a folder name sets the
	/// explorer's CurrentFolder, and the list goes back to the old name if BeforeFolderSwitch
	/// cancels. The folder's items are listed newest first and rebuilt whenever the folder adds or
	/// removes an item. List selection and window activation are passed on to the explorer. A
	/// single selected mail fills the reading pane and is marked read. Every inspector that is
	/// displayed gets its own InspectorWindow. A timer polls the MailTransport every five seconds
	/// and stops after the first failure, showing its message.
	/// </summary>
	public class ExplorerWindow : Form
	{
		private readonly Explorer _Explorer;
		private readonly MailTransport _Transport;
		private readonly ListBox _Folders = new ListBox { Dock = DockStyle.Left, Width = 150, IntegralHeight = false };
		private readonly ListView _Items = new ListView { Dock = DockStyle.Fill, View = View.Details, FullRowSelect = true, HideSelection = false };
		private readonly TextBox _Preview = new TextBox { Dock = DockStyle.Bottom, Height = 220, Multiline = true, ReadOnly = true, ScrollBars = ScrollBars.Both, WordWrap = true };
		private readonly Timer _ReceiveTimer = new Timer { Interval = 5000 };
		private readonly CommandBarView _CommandBars;
		private Items _ShownItems;
		private bool _Closing;
		private MailItem _Previewed;

		public ExplorerWindow(Explorer pExplorer, MailTransport pTransport)
		{
			_Explorer = pExplorer;
			_Transport = pTransport;
			Text = pExplorer.Caption;
			Size = new Size(980, 680);
			Application pApplication = pExplorer.Application;

			MenuStrip pMenu = new MenuStrip();
			ToolStripMenuItem pFile = new ToolStripMenuItem("&File");
			pFile.DropDownItems.Add("New &Mail", null, delegate { _New(OlItemType.olMailItem); });
			pFile.DropDownItems.Add("New &Contact", null, delegate { _New(OlItemType.olContactItem); });
			pFile.DropDownItems.Add("New &Distribution List", null, delegate { _New(OlItemType.olDistributionListItem); });
			pFile.DropDownItems.Add(new ToolStripSeparator());
			pFile.DropDownItems.Add("Send/&Receive", null, delegate { _Receive(); });
			pFile.DropDownItems.Add(new ToolStripSeparator());
			pFile.DropDownItems.Add("E&xit", null, delegate { Close(); });
			ToolStripMenuItem pActions = new ToolStripMenuItem("&Actions");
			pActions.DropDownItems.Add("&Open", null, delegate { _Open(); });
			pActions.DropDownItems.Add("&Reply", null, delegate { _Respond("Reply"); });
			pActions.DropDownItems.Add("Reply to &All", null, delegate { _Respond("ReplyAll"); });
			pActions.DropDownItems.Add("&Forward", null, delegate { _Respond("Forward"); });
			pActions.DropDownItems.Add("&Delete", null, delegate { _Delete(); });
			ToolStripMenuItem pTools = new ToolStripMenuItem("&Tools");
			ToolStripMenuItem pWord = new ToolStripMenuItem("Use Microsoft &Word to edit e-mail messages (from the next start)") { Checked = WordMailEditor.IsChosen(), CheckOnClick = true };
			pWord.CheckedChanged += delegate { WordMailEditor.Choose(pWord.Checked); };
			pTools.DropDownItems.Add(pWord);
			FlowLayoutPanel pToolBars = new FlowLayoutPanel { Dock = DockStyle.Top, AutoSize = true, AutoSizeMode = AutoSizeMode.GrowAndShrink };
			ToolStrip pStandard = new ToolStrip { GripStyle = ToolStripGripStyle.Hidden, Dock = DockStyle.Top };
			pStandard.Items.Add(new ToolStripButton("New", null, delegate { _New(_Explorer.CurrentFolder.DefaultItemType); }));
			pStandard.Items.Add(new ToolStripButton("Reply", null, delegate { _Respond("Reply"); }));
			pStandard.Items.Add(new ToolStripButton("Reply to All", null, delegate { _Respond("ReplyAll"); }));
			pStandard.Items.Add(new ToolStripButton("Forward", null, delegate { _Respond("Forward"); }));
			pStandard.Items.Add(new ToolStripButton("Delete", null, delegate { _Delete(); }));
			pStandard.Items.Add(new ToolStripButton("Send/Receive", null, delegate { _Receive(); }));

			_Items.Columns.Add("From / To", 220);
			_Items.Columns.Add("Subject", 420);
			_Items.Columns.Add("Date", 150);
			Controls.Add(_Items);
			Controls.Add(new Splitter { Dock = DockStyle.Bottom });
			Controls.Add(_Preview);
			Controls.Add(new Splitter { Dock = DockStyle.Left });
			Controls.Add(_Folders);
			Controls.Add(pToolBars);
			Controls.Add(pStandard);
			Controls.Add(pMenu);
			MainMenuStrip = pMenu;
			_CommandBars = new CommandBarView(pExplorer.CommandBars, pMenu, new ToolStripItem[] { pFile, pActions, pTools }, pToolBars, pExplorer.Activate);

			foreach (MAPIFolder pFolder in pApplication.Session.Folders)
			{
				_Folders.Items.Add(pFolder.Name);
			}
			_Folders.SelectedIndexChanged += delegate { _SwitchFolder(); };
			_Items.SelectedIndexChanged += delegate { _SelectionChanged(); };
			_Items.DoubleClick += delegate { _Open(); };
			_Items.KeyDown += (s, e) => { if (e.KeyCode == Keys.Enter) { _Open(); } else if (e.KeyCode == Keys.Delete) { _Delete(); } };
			Activated += delegate { _Explorer.Activate(); };
			Deactivate += delegate { _Explorer.Deactivate(); };
			_Explorer.Closed += delegate { if (!_Closing && !IsDisposed) { Close(); } };
			pApplication.Inspectors.Displayed += pInspector => new InspectorWindow(pInspector).Show();
			_ReceiveTimer.Tick += delegate { _Receive(); };
			_ReceiveTimer.Start();
			_Folders.SelectedItem = _Explorer.CurrentFolder.Name;
		}

		private void _SwitchFolder()
		{
			MAPIFolder pFolder = _Explorer.Application.Session.Folders.Item(_Folders.SelectedItem);
			if (pFolder != _Explorer.CurrentFolder)
			{
				_Explorer.CurrentFolder = pFolder;
				if (_Explorer.CurrentFolder != pFolder)
				{
					_Folders.SelectedItem = _Explorer.CurrentFolder.Name;
					return;
				}
			}
			_ShowItems();
		}

		/// <summary>Lists the current folder's items (newest first) and follows its additions and removals.</summary>
		private void _ShowItems()
		{
			if (_ShownItems != _Explorer.CurrentFolder.Items)
			{
				if (_ShownItems != null)
				{
					_ShownItems.ItemAdd -= _ItemAdded;
					_ShownItems.ItemRemove -= _ShowItems;
				}
				_ShownItems = _Explorer.CurrentFolder.Items;
				_ShownItems.ItemAdd += _ItemAdded;
				_ShownItems.ItemRemove += _ShowItems;
			}
			Text = _Explorer.Caption;
			_Items.BeginUpdate();
			_Items.Items.Clear();
			foreach (ItemBase pItem in _ShownItems)
			{
				_Items.Items.Insert(0, _Row(pItem));
			}
			_Items.EndUpdate();
			_Preview.Text = "";
		}

		private void _ItemAdded(object pItem)
		{
			_ShowItems();
		}

		private static ListViewItem _Row(ItemBase pItem)
		{
			MailItem pMail = pItem as MailItem;
			string pWho = pMail == null ? "" : pMail.Sent && pMail.Parent != null && pMail.Parent.Name != "Sent Items" ? pMail.SenderName : pMail.To;
			string pDate = pMail == null ? "" : (pMail.Sent ? pMail.ReceivedTime.Year < 4000 ? pMail.ReceivedTime : pMail.SentOn : pItem.CreationTime).ToString("g");
			ListViewItem pRow = new ListViewItem(new string[] { pWho, pItem.Subject, pDate }) { Tag = pItem };
			if (pMail != null && pMail.UnRead)
			{
				pRow.Font = new Font(SystemFonts.DefaultFont, FontStyle.Bold);
			}
			return pRow;
		}

		private object[] _Selected()
		{
			object[] pItems = new object[_Items.SelectedItems.Count];
			for (int i = 0; i < pItems.Length; i++)
			{
				pItems[i] = _Items.SelectedItems[i].Tag;
			}
			return pItems;
		}

		/// <summary>The selection goes to the explorer (SelectionChange); a single mail is shown in the reading pane and read.</summary>
		private void _SelectionChanged()
		{
			object[] pItems = _Selected();
			_Explorer.Select(pItems);
			MailItem pMail = pItems.Length == 1 ? pItems[0] as MailItem : null;
			ItemBase pItem = pItems.Length == 1 ? (ItemBase)pItems[0] : null;
			if (_Previewed != null)
			{
				_Previewed.Changed -= _PreviewChanged;
			}
			_Previewed = pMail;
			if (pMail != null)
			{
				pMail.Changed += _PreviewChanged;
			}
			_Preview.Text = pMail != null ? InspectorWindow.Describe(pMail) : pItem != null ? pItem.Subject : "";
			if (pMail != null && pMail.UnRead)
			{
				pMail.RaiseRead();
				pMail.UnRead = false;
				_Items.SelectedItems[0].Font = SystemFonts.DefaultFont;
			}
		}

		/// <summary>The reading pane follows what is done to the mail it shows (an add-in's view of the translation).</summary>
		private void _PreviewChanged(object sender, EventArgs e)
		{
			if (!IsDisposed && sender == _Previewed)
			{
				_Preview.Text = InspectorWindow.Describe(_Previewed);
			}
		}

		private void _New(OlItemType pType)
		{
			((ItemBase)_Explorer.Application.CreateItem(pType)).Display(false);
		}

		private void _Open()
		{
			foreach (ItemBase pItem in _Selected())
			{
				pItem.Display(false);
			}
		}

		private void _Respond(string pAction)
		{
			object[] pItems = _Selected();
			if (pItems.Length == 1 && pItems[0] is MailItem)
			{
				((MailItem)pItems[0]).UserRespond(pAction);
			}
		}

		private void _Delete()
		{
			foreach (ItemBase pItem in _Selected())
			{
				pItem.Delete();
			}
		}

		private void _Receive()
		{
			try
			{
				_Transport.Receive();
			}
			catch (System.Exception e)
			{
				_ReceiveTimer.Stop();
				MessageBox.Show(this, "Send/Receive failed: " + e.Message, "Outlook");
			}
		}

		protected override void OnFormClosing(FormClosingEventArgs e)
		{
			_Closing = true;
			base.OnFormClosing(e);
		}

		protected override void OnFormClosed(FormClosedEventArgs e)
		{
			_ReceiveTimer.Stop();
			base.OnFormClosed(e);
		}
	}
}
