// Stand-in for TD.SandBar, a commercial menu and toolbar library that cannot be had here: only the
// members that MainForm uses, drawn with WinForms MenuStrip and ToolStrip. A menu shows its text and
// icon, BeforePopup fires before its drop-down opens, Activate on a click or the shortcut key, and the
// toolbar raises ButtonClick with the clicked button.
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace TD.SandBar
{
	public class SandBarManager : Component
	{
		public ToolBarContainer TopContainer { get; set; }
		public ToolBarContainer BottomContainer { get; set; }
		public ToolBarContainer LeftContainer { get; set; }
		public ToolBarContainer RightContainer { get; set; }
		public Form OwnerForm { get; set; }
	}

	public class ToolBarContainer : Panel
	{
		public SandBarManager Manager { get; set; }
	}

	public class MenuPopupEventArgs : EventArgs { }

	public class ToolBarItemEventArgs : EventArgs
	{
		public ToolBarItemEventArgs(ToolbarItemBase item) { Item = item; }
		public ToolbarItemBase Item { get; private set; }
	}

	public abstract class ToolbarItemBase : Component
	{
		internal readonly ToolStripItem Item;

		protected ToolbarItemBase(ToolStripItem item)
		{
			Item = item;
		}

		public string Text { get { return Item.Text; } set { Item.Text = value; } }

		public Icon Icon { set { Item.Image = value == null ? null : value.ToBitmap(); } }
	}

	public class ButtonItem : ToolbarItemBase
	{
		public ButtonItem() : base(new ToolStripButton()) { }
		public object BuddyMenu { get; set; }
		public string ToolTipText { get { return Item.ToolTipText; } set { Item.ToolTipText = value; } }
	}

	public abstract class MenuItemBase : ToolbarItemBase
	{
		public delegate void BeforePopupEventHandler(object sender, MenuPopupEventArgs e);
		protected MenuItemBase() : base(new ToolStripMenuItem()) { }
		internal ToolStripMenuItem MenuItem { get { return (ToolStripMenuItem)Item; } }
	}

	public class MenuBarItem : MenuItemBase
	{
		public MenuBarItem()
		{
			MenuItems = new MenuButtonItemCollection(MenuItem);
			MenuItem.DropDownOpening += (sender, e) => { if (BeforePopup != null) BeforePopup(this, new MenuPopupEventArgs()); };
		}
		public MenuButtonItemCollection MenuItems { get; private set; }
		public event BeforePopupEventHandler BeforePopup;
	}

	public class MenuButtonItem : MenuItemBase
	{
		public delegate void ActivateEventHandler(object sender, EventArgs e);
		public MenuButtonItem()
		{
			MenuItem.Click += (sender, e) => { if (Activate != null) Activate(this, e); };
		}
		// Mono's menus answer a shortcut only of an item that had it when it was added to its menu,
		// and MainForm sets it after adding the item: the item is added again.
		public Shortcut Shortcut
		{
			get { return (Shortcut)MenuItem.ShortcutKeys; }
			set
			{
				ToolStrip owner = MenuItem.Owner;
				int index = owner == null ? -1 : owner.Items.IndexOf(MenuItem);
				if (index >= 0) owner.Items.RemoveAt(index);
				MenuItem.ShortcutKeys = (Keys)value;
				if (index >= 0) owner.Items.Insert(index, MenuItem);
			}
		}
		public event ActivateEventHandler Activate;
	}

	public class MenuButtonItemCollection
	{
		private readonly ToolStripMenuItem owner;
		internal MenuButtonItemCollection(ToolStripMenuItem owner) { this.owner = owner; }
		public void AddRange(MenuButtonItem[] items) { foreach (MenuButtonItem item in items) owner.DropDownItems.Add(item.Item); }
	}

	public class ToolbarItemBaseCollection
	{
		private readonly ToolStrip owner;
		internal ToolbarItemBaseCollection(ToolStrip owner) { this.owner = owner; }
		public void AddRange(ToolbarItemBase[] items)
		{
			foreach (ToolbarItemBase item in items)
			{
				owner.Items.Add(item.Item);
				ToolBar bar = owner as ToolBar;
				ToolbarItemBase clicked = item;
				if (bar != null) item.Item.Click += (sender, e) => bar.OnButtonClick(clicked);
			}
		}
	}

	public class ToolBar : ToolStrip
	{
		public delegate void ButtonClickEventHandler(object sender, ToolBarItemEventArgs e);
		public ToolBar()
		{
			Dock = DockStyle.None;
			Buttons = new ToolbarItemBaseCollection(this);
		}
		public ToolbarItemBaseCollection Buttons { get; private set; }
		public int DockLine { get; set; }
		public Guid Guid { get; set; }
		public event ButtonClickEventHandler ButtonClick;
		internal void OnButtonClick(ToolbarItemBase item) { if (ButtonClick != null) ButtonClick(this, new ToolBarItemEventArgs(item)); }
	}

	public class MenuBar : MenuStrip
	{
		public MenuBar()
		{
			Dock = DockStyle.None;
			Buttons = new ToolbarItemBaseCollection(this);
		}
		public ToolbarItemBaseCollection Buttons { get; private set; }
		public int DockLine { get; set; }
		public int DockPosition { get; set; }
		public int DockRow { get; set; }
		public Size FloatingSize { get; set; }
		public Guid Guid { get; set; }
	}
}
