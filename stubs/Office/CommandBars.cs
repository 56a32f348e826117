// Stand-in for the Office core library's command bars (office.dll, Microsoft.Office.Core): the menus and
// toolbars of an Office host, which add-ins fill with popups and buttons. The bars, popups and buttons
// are plain objects here; a host stand-in (stubs/WordHost) shows them as real menus and tool strips,
// follows CommandBars.Changed and calls CommandBarButton.Execute when the user clicks. Only the members
// the add-ins call; every type is partial so each host's team can add what its add-in calls.
using System;
using System.Collections;
using System.Collections.Generic;

namespace Microsoft.Office.Core
{
	public enum MsoControlType
	{
		msoControlButton = 1,
		msoControlPopup = 10
	}

	public enum MsoButtonStyle
	{
		msoButtonIcon = 1,
		msoButtonIconAndCaption = 3
	}

	public enum MsoButtonState
	{
		msoButtonUp = 0,
		msoButtonDown = -1
	}

	public enum MsoBarPosition
	{
		msoBarTop = 1
	}

	public delegate void _CommandBarButtonEvents_ClickEventHandler(CommandBarButton Ctrl, ref bool CancelDefault);

	/// <summary>The command bars by name (the indexer the add-ins cast to).</summary>
	public partial interface _CommandBars : IEnumerable
	{
		CommandBar this[object Index] { get; }
	}

	/// <summary>
	/// The host's command bars. A new host has its "Menu Bar" with a Help popup (control id 30010, which the
	/// add-ins place their menu before). Changed is raised after any bar, popup or button is added, deleted or
	/// changed, so a host window can show them anew.
	/// </summary>
	public partial class CommandBars : _CommandBars
	{
		/// <summary>The id of the host's Help menu.</summary>
		public const int CONST_HELP_MENU_ID = 30010;
		private readonly List<CommandBar> _Bars = new List<CommandBar>();

		public CommandBars()
		{
			CommandBar menuBar = new CommandBar(this, "Menu Bar", true);
			_Bars.Add(menuBar);
			CommandBarPopup help = (CommandBarPopup)menuBar.Controls.Add(MsoControlType.msoControlPopup, Type.Missing, Type.Missing, Type.Missing, false);
			help.Id = CONST_HELP_MENU_ID;
			help.Caption = "&Help";
		}

		public event EventHandler Changed;

		/// <summary>The bar of that name (case-insensitive), or at that position counted from 1; throws when there is none.</summary>
		public CommandBar this[object Index]
		{
			get
			{
				CommandBar bar = null;
				if (Index is int)
				{
					int position = (int)Index;
					if (position >= 1 && position <= _Bars.Count)
					{
						bar = _Bars[position - 1];
					}
				}
				else
				{
					bar = _Bars.Find(b => string.Equals(b.Name, Convert.ToString(Index), StringComparison.OrdinalIgnoreCase));
				}
				if (bar == null)
				{
					throw new ArgumentException("There is no command bar " + Index + ".");
				}
				return bar;
			}
		}

		/// <summary>Adds a toolbar (a menu bar when MenuBar is true); a name already taken throws, as in Office.</summary>
		public CommandBar Add(object Name, object Position, object MenuBar, object Temporary)
		{
			string name = Name == null || Name == Type.Missing ? "Custom " + (_Bars.Count + 1) : Convert.ToString(Name);
			if (_Bars.Exists(b => string.Equals(b.Name, name, StringComparison.OrdinalIgnoreCase)))
			{
				throw new ArgumentException("A command bar named " + name + " already exists.");
			}
			CommandBar bar = new CommandBar(this, name, MenuBar is bool && (bool)MenuBar);
			if (Position is MsoBarPosition)
			{
				bar.Position = (MsoBarPosition)Position;
			}
			_Bars.Add(bar);
			OnChanged();
			return bar;
		}

		public IEnumerator GetEnumerator()
		{
			return _Bars.ToArray().GetEnumerator();
		}

		internal void Remove(CommandBar pBar)
		{
			_Bars.Remove(pBar);
			OnChanged();
		}

		internal void OnChanged()
		{
			EventHandler changed = Changed;
			if (changed != null)
			{
				changed(this, EventArgs.Empty);
			}
		}

		/// <summary>Raised after a button's click was handled, so the window takes in what the add-in changed.</summary>
		public event EventHandler Executed;

		internal void OnExecuted(CommandBarButton pButton)
		{
			EventHandler executed = Executed;
			if (executed != null)
			{
				executed(pButton, EventArgs.Empty);
			}
		}
	}

	/// <summary>A menu bar or toolbar. A new toolbar is hidden and enabled, as in Office.</summary>
	public partial class CommandBar
	{
		private readonly CommandBars _Owner;
		private readonly CommandBarControls _Controls;
		private bool _Visible;
		private bool _Enabled = true;
		private MsoBarPosition _Position = MsoBarPosition.msoBarTop;

		internal CommandBar(CommandBars pOwner, string pName, bool pMenuBar)
		{
			_Owner = pOwner;
			Name = pName;
			IsMenuBar = pMenuBar;
			_Visible = pMenuBar;
			_Controls = new CommandBarControls(pOwner);
		}

		public string Name { get; set; }

		/// <summary>True for a menu bar (its popups are menus), false for a toolbar.</summary>
		public bool IsMenuBar { get; private set; }

		public CommandBarControls Controls
		{
			get { return _Controls; }
		}

		public MsoBarPosition Position
		{
			get { return _Position; }
			set { _Position = value; _Owner.OnChanged(); }
		}

		public bool Visible
		{
			get { return _Visible; }
			set { _Visible = value; _Owner.OnChanged(); }
		}

		public bool Enabled
		{
			get { return _Enabled; }
			set { _Enabled = value; _Owner.OnChanged(); }
		}

		/// <summary>
		/// The first control of that type, id and tag (each given as Type.Missing matches any), among the bar's
		/// own controls or, when Recursive is true, also inside its popups; null when there is none.
		/// </summary>
		public CommandBarControl FindControl(object Type, object Id, object Tag, object Visible, object Recursive)
		{
			return _Controls.Find(Type, Id, Tag, Visible, Recursive is bool && (bool)Recursive);
		}

		public void Delete()
		{
			_Owner.Remove(this);
		}
	}

	/// <summary>The controls of a bar or popup, in order.</summary>
	public partial class CommandBarControls : IEnumerable
	{
		private readonly CommandBars _Owner;
		private readonly List<CommandBarControl> _Items = new List<CommandBarControl>();

		internal CommandBarControls(CommandBars pOwner)
		{
			_Owner = pOwner;
		}

		public int Count
		{
			get { return _Items.Count; }
		}

		/// <summary>Adds a button or popup at the end, or before the control at position Before (counted from 1).</summary>
		public CommandBarControl Add(object Type, object Id, object Parameter, object Before, object Temporary)
		{
			CommandBarControl control;
			if (Type is MsoControlType && (MsoControlType)Type == MsoControlType.msoControlPopup)
			{
				control = new CommandBarPopup(_Owner);
			}
			else
			{
				control = new CommandBarButton(_Owner);
			}
			control.Parent = this;
			if (Id is int)
			{
				control.Id = (int)Id;
			}
			if (Parameter is string)
			{
				control.Parameter = (string)Parameter;
			}
			if (Before is int && (int)Before >= 1 && (int)Before <= _Items.Count)
			{
				_Items.Insert((int)Before - 1, control);
			}
			else
			{
				_Items.Add(control);
			}
			_Owner.OnChanged();
			return control;
		}

		/// <summary>The control at position Index, counted from 1.</summary>
		public CommandBarControl this[object Index]
		{
			get { return _Items[(int)Index - 1]; }
		}

		public IEnumerator GetEnumerator()
		{
			return _Items.ToArray().GetEnumerator();
		}

		internal int IndexOf(CommandBarControl pControl)
		{
			return _Items.IndexOf(pControl) + 1;
		}

		internal void Remove(CommandBarControl pControl)
		{
			_Items.Remove(pControl);
			_Owner.OnChanged();
		}

		internal CommandBarControl Find(object pType, object pId, object pTag, object pVisible, bool pRecursive)
		{
			foreach (CommandBarControl control in _Items)
			{
				if ((!(pType is MsoControlType) || control.Type == (MsoControlType)pType)
					&& (!(pId is int) || control.Id == (int)pId)
					&& (!(pTag is string) || control.Tag == (string)pTag)
					&& (!(pVisible is bool) || !(bool)pVisible || control.Visible))
				{
					return control;
				}
			}
			if (pRecursive)
			{
				foreach (CommandBarControl control in _Items)
				{
					CommandBarPopup popup = control as CommandBarPopup;
					if (popup != null)
					{
						CommandBarControl found = popup.Controls.Find(pType, pId, pTag, pVisible, true);
						if (found != null)
						{
							return found;
						}
					}
				}
			}
			return null;
		}
	}

	/// <summary>What buttons and popups share. A new control is visible and enabled.</summary>
	public partial class CommandBarControl
	{
		private readonly CommandBars _Owner;
		private string _Caption = "";
		private string _Tag = "";
		private bool _Visible = true;
		private bool _Enabled = true;
		private bool _BeginGroup;

		internal CommandBarControl(CommandBars pOwner, MsoControlType pType)
		{
			_Owner = pOwner;
			Type = pType;
		}

		internal CommandBars Owner
		{
			get { return _Owner; }
		}

		internal CommandBarControls Parent { get; set; }

		public MsoControlType Type { get; private set; }

		/// <summary>The built-in control id (1 for the add-ins' own controls).</summary>
		public int Id { get; internal set; } = 1;

		/// <summary>The position of the control in its bar or popup, counted from 1.</summary>
		public int Index
		{
			get { return Parent.IndexOf(this); }
		}

		public string Parameter { get; set; }

		public string Caption
		{
			get { return _Caption; }
			set { _Caption = value ?? ""; OnChanged(); }
		}

		public string Tag
		{
			get { return _Tag; }
			set { _Tag = value ?? ""; }
		}

		public string TooltipText { get; set; }

		public string DescriptionText { get; set; }

		public bool Visible
		{
			get { return _Visible; }
			set { _Visible = value; OnChanged(); }
		}

		public bool Enabled
		{
			get { return _Enabled; }
			set { _Enabled = value; OnChanged(); }
		}

		public bool BeginGroup
		{
			get { return _BeginGroup; }
			set { _BeginGroup = value; OnChanged(); }
		}

		/// <summary>Takes the control off its bar or popup.</summary>
		public void Delete(object Temporary)
		{
			if (Parent != null)
			{
				Parent.Remove(this);
				Parent = null;
			}
		}

		internal void OnChanged()
		{
			_Owner.OnChanged();
		}
	}

	/// <summary>A popup (a menu or submenu) holding controls of its own.</summary>
	public partial class CommandBarPopup : CommandBarControl
	{
		private readonly CommandBarControls _Controls;

		internal CommandBarPopup(CommandBars pOwner) : base(pOwner, MsoControlType.msoControlPopup)
		{
			_Controls = new CommandBarControls(pOwner);
		}

		public CommandBarControls Controls
		{
			get { return _Controls; }
		}

		/// <summary>See CommandBar.FindControl.</summary>
		public CommandBarControl FindControl(object Type, object Id, object Tag, object Visible, object Recursive)
		{
			return _Controls.Find(Type, Id, Tag, Visible, Recursive is bool && (bool)Recursive);
		}
	}

	/// <summary>A button; Execute (the user's click) raises Click.</summary>
	public partial class CommandBarButton : CommandBarControl
	{
		private int _FaceId;
		private MsoButtonState _State = MsoButtonState.msoButtonUp;
		private MsoButtonStyle _Style = MsoButtonStyle.msoButtonIcon;

		internal CommandBarButton(CommandBars pOwner) : base(pOwner, MsoControlType.msoControlButton)
		{
		}

		public event _CommandBarButtonEvents_ClickEventHandler Click;

		public int FaceId
		{
			get { return _FaceId; }
			set { _FaceId = value; OnChanged(); }
		}

		public MsoButtonState State
		{
			get { return _State; }
			set { _State = value; OnChanged(); }
		}

		public MsoButtonStyle Style
		{
			get { return _Style; }
			set { _Style = value; OnChanged(); }
		}

		/// <summary>Clicks the button: raises Click when it is enabled.</summary>
		public void Execute()
		{
			_CommandBarButtonEvents_ClickEventHandler click = Click;
			if (Enabled && click != null)
			{
				bool cancelDefault = false;
				try
				{
					click(this, ref cancelDefault);
				}
				finally
				{
					Owner.OnExecuted(this);
				}
			}
		}
	}
}
