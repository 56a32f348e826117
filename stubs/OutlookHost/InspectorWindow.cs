// Part of the Outlook host stand-in (OUTLOOK.exe, see Program.cs): the window of one inspector of the Outlook
// stand-in. A mail not yet sent is composed (To, Cc, Bcc, subject, plain or HTML body, attachments from files; Send,
// Save); a sent or received mail is read (Reply, Reply to All, Forward, attachments saved to files); a contact or a
// distribution list is edited. The inspector's command bars show the add-ins' menus and toolbars. What the user
// types is handed to the item before every command; what the item changes (an add-in's doing) is shown anew.
using System;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using Microsoft.Office.Interop.Outlook;

namespace OutlookHost
{
	public class InspectorWindow : Form
	{
		private readonly Inspector _Inspector;
		private readonly ItemBase _Item;
		private readonly MailItem _Mail;
		private readonly bool _Compose;
		private readonly TableLayoutPanel _Fields = new TableLayoutPanel { Dock = DockStyle.Top, AutoSize = true, ColumnCount = 2 };
		private readonly TextBox _Body = new TextBox { Dock = DockStyle.Fill, Multiline = true, ScrollBars = ScrollBars.Both, AcceptsReturn = true, AcceptsTab = true };
		private readonly ListBox _Attachments = new ListBox { Height = 48, Dock = DockStyle.Fill, IntegralHeight = false };
		private readonly ComboBox _Format = new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList, Width = 140 };
		private TextBox _To, _Cc, _Bcc, _Subject, _Name, _Address, _Company, _Member;
		private Label _From;
		private ListBox _Members;
		private string _ShownBody = "";
		private bool _Pushing, _PullPending, _Closing;

		public InspectorWindow(Inspector pInspector)
		{
			_Inspector = pInspector;
			_Item = (ItemBase)pInspector.CurrentItem;
			_Mail = _Item as MailItem;
			_Compose = _Mail != null && !_Mail.Sent;
			Size = new Size(760, 600);
			Text = pInspector.Caption;

			MenuStrip pMenu = new MenuStrip();
			ToolStripMenuItem pFile = new ToolStripMenuItem("&File");
			pFile.DropDownItems.Add("&Save", null, delegate { _Run(delegate { _Push(); _Item.Save(); }); });
			pFile.DropDownItems.Add("&Close", null, delegate { Close(); });
			ToolStrip pStandard = new ToolStrip { GripStyle = ToolStripGripStyle.Hidden };
			FlowLayoutPanel pToolBars = new FlowLayoutPanel { Dock = DockStyle.Top, AutoSize = true, AutoSizeMode = AutoSizeMode.GrowAndShrink };
			_Fields.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 90));
			_Fields.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100));

			if (_Mail != null && _Compose)
			{
				pStandard.Items.Add(new ToolStripButton("Send", null, delegate { _Run(_Send); }));
				pStandard.Items.Add(new ToolStripButton("Save", null, delegate { _Run(delegate { _Push(); _Item.Save(); }); }));
				pStandard.Items.Add(new ToolStripButton("Attach File...", null, delegate { _Run(_Attach); }));
				_To = _AddField("To...");
				_Cc = _AddField("Cc...");
				_Bcc = _AddField("Bcc...");
				_Subject = _AddField("Subject:");
				_Format.Items.AddRange(new object[] { "Plain Text", "HTML" });
				_AddRow("Format:", _Format);
				_AddRow("Attachments:", _Attachments);
				_Format.SelectedIndexChanged += delegate { _Run(_FormatChanged); };
			}
			else if (_Mail != null)
			{
				pStandard.Items.Add(new ToolStripButton("Reply", null, delegate { _Run(delegate { _Mail.UserRespond("Reply"); }); }));
				pStandard.Items.Add(new ToolStripButton("Reply to All", null, delegate { _Run(delegate { _Mail.UserRespond("ReplyAll"); }); }));
				pStandard.Items.Add(new ToolStripButton("Forward", null, delegate { _Run(delegate { _Mail.UserRespond("Forward"); }); }));
				pStandard.Items.Add(new ToolStripButton("Save Attachment...", null, delegate { _Run(_SaveAttachment); }));
				pStandard.Items.Add(new ToolStripButton("Delete", null, delegate { _Run(delegate { _Item.Delete(); Close(); }); }));
				_From = new Label { AutoSize = true };
				_AddRow("From:", _From);
				_To = _AddField("To:");
				_Cc = _AddField("Cc:");
				_Subject = _AddField("Subject:");
				_AddRow("Attachments:", _Attachments);
				_To.ReadOnly = _Cc.ReadOnly = _Subject.ReadOnly = _Body.ReadOnly = true;
			}
			else if (_Item is ContactItem)
			{
				pStandard.Items.Add(new ToolStripButton("Save and Close", null, delegate { _Run(delegate { _Push(); _Item.Save(); Close(); }); }));
				_Name = _AddField("Full Name:");
				_Address = _AddField("E-mail:");
				_Company = _AddField("Company:");
				_Body.ReadOnly = false;
			}
			else if (_Item is DistListItem)
			{
				pStandard.Items.Add(new ToolStripButton("Save and Close", null, delegate { _Run(delegate { _Push(); _Item.Save(); Close(); }); }));
				pStandard.Items.Add(new ToolStripButton("Remove Member", null, delegate { _Run(_RemoveMember); }));
				_Name = _AddField("Name:");
				_Member = _AddField("Add member:");
				_Member.KeyDown += (s, e) => { if (e.KeyCode == Keys.Enter) { _Run(_AddMember); e.SuppressKeyPress = true; } };
				_Members = new ListBox { Dock = DockStyle.Fill, IntegralHeight = false };
			}
			Controls.Add(_Members ?? WordEditorBox.For(pInspector) ?? _Body);
			Controls.Add(_Fields);
			Controls.Add(pToolBars);
			Controls.Add(pStandard);
			Controls.Add(pMenu);
			MainMenuStrip = pMenu;
			_Fields.TabIndex = 0;
			(_Members ?? (Control)_Body).TabIndex = 1;
			Shown += delegate { if (_Fields.Controls.Count > 1) { _Fields.Controls[1].Select(); } };
			// An add-in's command, as any other, first gets what the user typed into the item.
			new CommandBarView(pInspector.CommandBars, pMenu, new ToolStripItem[] { pFile }, pToolBars, delegate { _Run(_Push); pInspector.Activate(); });

			_Pull();
			pInspector.SelectionSource = () => _Body.SelectedText;
			pInspector.EditorSelection = _SelectInEditor;
			_Item.Changed += _ItemChanged;
			pInspector.Closed += delegate { if (!_Closing && !IsDisposed) { _Closing = true; Close(); } };
			Activated += delegate { _Inspector.Activate(); };
			Deactivate += delegate { _Inspector.Deactivate(); };
		}

		/// <summary>What the reading pane shows of a mail.</summary>
		public static string Describe(MailItem pMail)
		{
			StringBuilder pText = new StringBuilder();
			pText.Append("From: " + pMail.SenderName + (pMail.SenderEmailAddress != "" && pMail.SenderEmailAddress != pMail.SenderName ? " <" + pMail.SenderEmailAddress + ">" : "") + "\r\n");
			pText.Append("To: " + pMail.To + "\r\n");
			if (pMail.CC != "")
			{
				pText.Append("Cc: " + pMail.CC + "\r\n");
			}
			pText.Append("Subject: " + pMail.Subject + "\r\n");
			if (pMail.Attachments.Count > 0)
			{
				pText.Append("Attachments: " + _AttachmentNames(pMail) + "\r\n");
			}
			// The reading pane text here is always plain: an HTML body goes through
			// HtmlText.ToText, whereas Outlook's reading pane renders the HTML.
			return pText.Append("\r\n" + _BodyText(pMail).Replace("\r\n", "\n").Replace("\n", "\r\n")).ToString();
		}

		private static string _BodyText(MailItem pMail)
		{
			return pMail.BodyFormat == OlBodyFormat.olFormatHTML ? HtmlText.ToText(pMail.HTMLBody) : pMail.Body;
		}

		private static string _AttachmentNames(MailItem pMail)
		{
			StringBuilder pNames = new StringBuilder();
			foreach (Attachment p in pMail.Attachments)
			{
				pNames.Append((pNames.Length > 0 ? "; " : "") + p.FileName + " (" + p.Size + " bytes)");
			}
			return pNames.ToString();
		}

		private TextBox _AddField(string pLabel)
		{
			TextBox pBox = new TextBox { Dock = DockStyle.Fill };
			_AddRow(pLabel, pBox);
			return pBox;
		}

		private void _AddRow(string pLabel, Control pControl)
		{
			_Fields.Controls.Add(new Label { Text = pLabel, AutoSize = true, Anchor = AnchorStyles.Left });
			_Fields.Controls.Add(pControl);
		}

		/// <summary>Runs a user's command; an error (an add-in's too) is shown, not fatal.</summary>
		private void _Run(MethodInvoker pCommand)
		{
			try
			{
				pCommand();
			}
			catch (System.Exception e)
			{
				MessageBox.Show(this, (e.InnerException ?? e).Message, "Outlook", MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
		}

		/// <summary>Shows the item's state (later, when the item changed during a command).</summary>
		private void _ItemChanged(object sender, EventArgs e)
		{
			if (_Pushing || _PullPending || IsDisposed)
			{
				return;
			}
			_PullPending = true;
			if (IsHandleCreated)
			{
				BeginInvoke(new MethodInvoker(_Pull));
			}
			else
			{
				_Pull();
			}
		}

		private void _Pull()
		{
			_PullPending = false;
			if (IsDisposed)
			{
				return;
			}
			Text = _Inspector.Caption;
			if (_Mail != null)
			{
				_To.Text = _Mail.To;
				_Cc.Text = _Mail.CC;
				if (_Bcc != null)
				{
					_Bcc.Text = _Mail.BCC;
				}
				_Subject.Text = _Mail.Subject;
				if (_From != null)
				{
					_From.Text = _Mail.SenderName + (_Mail.SenderEmailAddress != "" ? " <" + _Mail.SenderEmailAddress + ">" : "");
				}
				if (_Compose)
				{
					// The format box is the compose window's only (a read window's is empty).
					_Pushing = true;
					_Format.SelectedIndex = _Mail.BodyFormat == OlBodyFormat.olFormatHTML ? 1 : 0;
					_Pushing = false;
				}
				_ShownBody = _BodyText(_Mail).Replace("\r\n", "\n").Replace("\n", "\r\n");
				_Body.Text = _ShownBody;
				_Attachments.Items.Clear();
				foreach (Attachment p in _Mail.Attachments)
				{
					_Attachments.Items.Add(p.FileName + " (" + p.Size + " bytes)");
				}
			}
			else if (_Item is ContactItem)
			{
				ContactItem pContact = (ContactItem)_Item;
				_Name.Text = pContact.FullName;
				_Address.Text = pContact.Email1Address;
				_Company.Text = pContact.CompanyName;
				_Body.Text = pContact.Body;
			}
			else if (_Item is DistListItem)
			{
				DistListItem pList = (DistListItem)_Item;
				_Name.Text = pList.DLName;
				_Members.Items.Clear();
				for (int i = 1; i <= pList.MemberCount; i++)
				{
					Recipient pMember = pList.GetMember(i);
					_Members.Items.Add(pMember.Name + (pMember.Address != "" && pMember.Address != pMember.Name ? " <" + pMember.Address + ">" : ""));
				}
			}
			else
			{
				_Body.Text = _Item.Body;
				_Body.ReadOnly = true;
			}
		}

		/// <summary>
		/// Puts the selection of the shown body into the HTML editor's document: the shown text and the document's
		/// text differ only in white space, so the ends are found by the count of other characters before them.
		/// </summary>
		private void _SelectInEditor(mshtml.HTMLDocumentClass pDocument)
		{
			mshtml.IHTMLTxtRange pRange = ((mshtml.IHTMLBodyElement)pDocument.body).createTextRange();
			string pText = pRange.text;
			int pStart = _TextOffset(pText, _NonSpaces(_Body.Text, _Body.SelectionStart), true);
			int pEnd = Math.Max(pStart, _TextOffset(pText, _NonSpaces(_Body.Text, _Body.SelectionStart + _Body.SelectionLength), false));
			pRange.moveStart("character", pStart);
			pRange.moveEnd("character", pEnd - pText.Length);
			pRange.select();
		}

		private static int _NonSpaces(string pText, int pLength)
		{
			int pCount = 0;
			for (int i = 0; i < pLength && i < pText.Length; i++)
			{
				if (!char.IsWhiteSpace(pText[i]))
				{
					pCount++;
				}
			}
			return pCount;
		}

		/// <summary>Where pCount other characters lie before (a start skips the white space after them).</summary>
		private static int _TextOffset(string pText, int pCount, bool pStart)
		{
			int i = 0;
			for (int pSeen = 0; i < pText.Length && (pSeen < pCount || (pStart && char.IsWhiteSpace(pText[i]))); i++)
			{
				if (!char.IsWhiteSpace(pText[i]))
				{
					pSeen++;
				}
			}
			return i;
		}

		/// <summary>Hands what the user typed to the item (only what changed).</summary>
		private void _Push()
		{
			_Pushing = true;
			try
			{
				if (_Mail != null && _Compose)
				{
					_Set(_To.Text, _Mail.To, v => _Mail.To = v);
					_Set(_Cc.Text, _Mail.CC, v => _Mail.CC = v);
					_Set(_Bcc.Text, _Mail.BCC, v => _Mail.BCC = v);
					_Set(_Subject.Text, _Mail.Subject, v => _Mail.Subject = v);
					if (_Body.Text != _ShownBody)
					{
						if (_Mail.BodyFormat == OlBodyFormat.olFormatHTML)
						{
							// An edit of an HTML body replaces the whole HTML with the typed text,
							// HTML-encoded and with line breaks as <br>, so any markup the body
							// had is lost; Outlook's own editor keeps the formatting.
							_Mail.HTMLBody = "<html><body>" + System.Net.WebUtility.HtmlEncode(_Body.Text).Replace("\r\n", "\n").Replace("\n", "<br>\r\n") + "</body></html>";
						}
						else
						{
							_Mail.Body = _Body.Text;
						}
						_ShownBody = _Body.Text;
					}
				}
				else if (_Item is ContactItem)
				{
					ContactItem pContact = (ContactItem)_Item;
					_Set(_Name.Text, pContact.FullName, v => pContact.FullName = v);
					_Set(_Address.Text, pContact.Email1Address, v => pContact.Email1Address = v);
					_Set(_Company.Text, pContact.CompanyName, v => pContact.CompanyName = v);
					_Set(_Body.Text, pContact.Body, v => pContact.Body = v);
				}
				else if (_Item is DistListItem)
				{
					_Set(_Name.Text, ((DistListItem)_Item).DLName, v => ((DistListItem)_Item).DLName = v);
				}
			}
			finally
			{
				_Pushing = false;
			}
		}

		private static void _Set(string pShown, string pValue, Action<string> pSet)
		{
			if (pShown != pValue)
			{
				pSet(pShown);
			}
		}

		private void _Send()
		{
			_Push();
			if (_Mail.Recipients.Count == 0)
			{
				MessageBox.Show(this, "There must be at least one name in the To, Cc, or Bcc box.", "Outlook");
				return;
			}
			foreach (Recipient p in _Mail.Recipients)
			{
				if (!p.Resolve())
				{
					MessageBox.Show(this, "Outlook does not recognize one or more names: " + p.Name, "Outlook");
					return;
				}
			}
			_Mail.Send();
		}

		private void _FormatChanged()
		{
			if (_Pushing)
			{
				return;
			}
			_Push();
			_Mail.BodyFormat = _Format.SelectedIndex == 1 ? OlBodyFormat.olFormatHTML : OlBodyFormat.olFormatPlain;
		}

		private void _Attach()
		{
			using (OpenFileDialog pDialog = new OpenFileDialog { Title = "Insert File" })
			{
				if (pDialog.ShowDialog(this) == DialogResult.OK)
				{
					_Push();
					_Mail.Attachments.Add(pDialog.FileName, null, null, null);
				}
			}
		}

		private void _SaveAttachment()
		{
			if (_Attachments.SelectedIndex < 0)
			{
				MessageBox.Show(this, "Select an attachment first.", "Outlook");
				return;
			}
			Attachment pAttachment = _Mail.Attachments.Item(_Attachments.SelectedIndex + 1);
			using (SaveFileDialog pDialog = new SaveFileDialog { FileName = pAttachment.FileName })
			{
				if (pDialog.ShowDialog(this) == DialogResult.OK)
				{
					pAttachment.SaveAsFile(pDialog.FileName);
				}
			}
		}

		private void _AddMember()
		{
			if (_Member.Text.Trim() == "")
			{
				return;
			}
			DistListItem pList = (DistListItem)_Item;
			Recipient pMember = _Item.Application.Session.CreateRecipient(_Member.Text.Trim());
			if (!pMember.Resolve())
			{
				MessageBox.Show(this, "No contact, list or e-mail address matches " + _Member.Text + ".", "Outlook");
				return;
			}
			pList.AddMember(pMember);
			_Member.Text = "";
		}

		private void _RemoveMember()
		{
			DistListItem pList = (DistListItem)_Item;
			if (_Members.SelectedIndex >= 0)
			{
				pList.RemoveMember(pList.GetMember(_Members.SelectedIndex + 1));
			}
		}

		/// <summary>Closing asks whether to keep changes; the inspector is then closed (its Close events).</summary>
		protected override void OnFormClosing(FormClosingEventArgs e)
		{
			if (!_Closing)
			{
				_Run(_Push);
				OlInspectorClose pMode = OlInspectorClose.olDiscard;
				if (!_Item.Saved && (_Compose || _Mail == null))
				{
					DialogResult pAnswer = MessageBox.Show(this, "Do you want to save changes?", "Outlook", MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question);
					if (pAnswer == DialogResult.Cancel)
					{
						e.Cancel = true;
						return;
					}
					pMode = pAnswer == DialogResult.Yes ? OlInspectorClose.olSave : OlInspectorClose.olDiscard;
				}
				_Closing = true;
				_Run(delegate { _Inspector.Close(pMode); });
				foreach (Inspector p in _Item.Application.Inspectors)
				{
					if (p == _Inspector)
					{
						_Closing = false;
						e.Cancel = true;
						return;
					}
				}
			}
			_Item.Changed -= _ItemChanged;
			base.OnFormClosing(e);
		}
	}
}
