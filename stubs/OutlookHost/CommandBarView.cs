// Part of the Outlook host stand-in (OUTLOOK.exe, see Program.cs): shows a window's Office command bars
// (stubs/Office) as real controls. The "Menu Bar" becomes menus after the window's own, every other visible bar
// a tool strip; popups are menus, buttons menu items or tool buttons whose click runs the button's Execute (its
// Click event). Shown anew whenever the bars change.
using System;
using System.Windows.Forms;
using Microsoft.Office.Core;

namespace OutlookHost
{
	public class CommandBarView
	{
		private readonly CommandBars _Bars;
		private readonly MenuStrip _Menu;
		private readonly ToolStripItem[] _OwnMenus;
		private readonly FlowLayoutPanel _ToolBars;
		private readonly Action _Activate;
		private bool _Pending;

		/// <summary>pActivate makes the window the active one before a click is handed on (as a click in a window does).</summary>
		public CommandBarView(CommandBars pBars, MenuStrip pMenu, ToolStripItem[] pOwnMenus, FlowLayoutPanel pToolBars, Action pActivate)
		{
			_Activate = pActivate;
			_Bars = pBars;
			_Menu = pMenu;
			_OwnMenus = pOwnMenus;
			_ToolBars = pToolBars;
			_Bars.Changed += delegate { _Refresh(); };
			Show();
		}

		/// <summary>The changes of one click come together: the bars are shown once the window is idle.</summary>
		private void _Refresh()
		{
			if (_Pending || _Menu.IsDisposed)
			{
				return;
			}
			_Pending = true;
			if (_Menu.IsHandleCreated)
			{
				_Menu.BeginInvoke(new MethodInvoker(Show));
			}
			else
			{
				Show();
			}
		}

		public void Show()
		{
			_Pending = false;
			if (_Menu.IsDisposed)
			{
				return;
			}
			_Menu.SuspendLayout();
			_Menu.Items.Clear();
			_Menu.Items.AddRange(_OwnMenus);
			_ToolBars.SuspendLayout();
			_ToolBars.Controls.Clear();
			foreach (CommandBar pBar in _Bars)
			{
				if (pBar.IsMenuBar)
				{
					foreach (CommandBarControl pControl in pBar.Controls)
					{
						if (pControl.Visible && pControl.Id != CommandBars.CONST_HELP_MENU_ID)
						{
							_Menu.Items.Add(_MenuItem(pControl));
						}
					}
				}
				else if (pBar.Visible)
				{
					ToolStrip pStrip = new ToolStrip { Name = pBar.Name, GripStyle = ToolStripGripStyle.Hidden, Dock = DockStyle.None, AutoSize = true, Enabled = pBar.Enabled };
					foreach (CommandBarControl pControl in pBar.Controls)
					{
						if (pControl.Visible)
						{
							pStrip.Items.Add(_ToolItem(pControl));
						}
					}
					_ToolBars.Controls.Add(pStrip);
				}
			}
			_ToolBars.ResumeLayout();
			_Menu.ResumeLayout();
		}

		private ToolStripMenuItem _MenuItem(CommandBarControl pControl)
		{
			ToolStripMenuItem pItem = new ToolStripMenuItem(pControl.Caption) { Enabled = pControl.Enabled, ToolTipText = pControl.TooltipText, Tag = pControl };
			CommandBarPopup pPopup = pControl as CommandBarPopup;
			if (pPopup != null)
			{
				foreach (CommandBarControl pChild in pPopup.Controls)
				{
					if (pChild.Visible)
					{
						if (pChild.BeginGroup && pItem.DropDownItems.Count > 0)
						{
							pItem.DropDownItems.Add(new ToolStripSeparator());
						}
						pItem.DropDownItems.Add(_MenuItem(pChild));
					}
				}
			}
			else
			{
				CommandBarButton pButton = (CommandBarButton)pControl;
				pItem.Checked = pButton.State == MsoButtonState.msoButtonDown;
				pItem.Click += delegate { _Activate(); pButton.Execute(); };
			}
			return pItem;
		}

		private ToolStripItem _ToolItem(CommandBarControl pControl)
		{
			CommandBarPopup pPopup = pControl as CommandBarPopup;
			if (pPopup != null)
			{
				ToolStripDropDownButton pDrop = new ToolStripDropDownButton(pControl.Caption) { Enabled = pControl.Enabled, Tag = pControl };
				foreach (CommandBarControl pChild in pPopup.Controls)
				{
					if (pChild.Visible)
					{
						pDrop.DropDownItems.Add(_MenuItem(pChild));
					}
				}
				return pDrop;
			}
			CommandBarButton pButton = (CommandBarButton)pControl;
			ToolStripButton pItem = new ToolStripButton(pControl.Caption != "" ? pControl.Caption : pControl.TooltipText)
			{
				Enabled = pControl.Enabled, ToolTipText = pControl.TooltipText, Tag = pControl,
				Checked = pButton.State == MsoButtonState.msoButtonDown, DisplayStyle = ToolStripItemDisplayStyle.Text
			};
			pItem.Click += delegate { _Activate(); pButton.Execute(); };
			return pItem;
		}
	}
}
