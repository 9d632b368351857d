// Stand-in for DevExpress (DevExpress.Utils.Menu: DX menus, shown through a WinForms ContextMenuStrip), written from the project's callers.
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace DevExpress.Utils.Menu
{
    /// <summary>A menu entry; Click is raised when the user picks it.</summary>
    public class DXMenuItem
    {
        public DXMenuItem(string caption, EventHandler click = null)
        {
            Caption = caption;
            if (click != null) Click += click;
        }

        internal string Caption { get; }

        public event EventHandler Click;

        internal void RaiseClick()
        {
            Click?.Invoke(this, EventArgs.Empty);
        }

        internal virtual ToolStripItem CreateToolStripItem()
        {
            var item = new ToolStripMenuItem(Caption);
            item.Click += (s, e) => RaiseClick();
            return item;
        }
    }

    public class DXMenuItemCollection : Collection<DXMenuItem>
    {
        public event CollectionChangeEventHandler CollectionChanged;

        protected override void InsertItem(int index, DXMenuItem item)
        {
            base.InsertItem(index, item);
            CollectionChanged?.Invoke(this, new CollectionChangeEventArgs(CollectionChangeAction.Add, item));
        }

        protected override void RemoveItem(int index)
        {
            var item = this[index];
            base.RemoveItem(index);
            CollectionChanged?.Invoke(this, new CollectionChangeEventArgs(CollectionChangeAction.Remove, item));
        }

        protected override void SetItem(int index, DXMenuItem item)
        {
            base.SetItem(index, item);
            CollectionChanged?.Invoke(this, new CollectionChangeEventArgs(CollectionChangeAction.Refresh, item));
        }

        protected override void ClearItems()
        {
            base.ClearItems();
            CollectionChanged?.Invoke(this, new CollectionChangeEventArgs(CollectionChangeAction.Refresh, null));
        }
    }

    /// <summary>A menu entry with sub-entries; BeforePopup is raised before they are shown.</summary>
    public class DXSubMenuItem : DXMenuItem
    {
        public DXSubMenuItem(string caption = null) : base(caption)
        {
        }

        public DXMenuItemCollection Items { get; } = new DXMenuItemCollection();

        public event EventHandler BeforePopup;

        internal void RaiseBeforePopup()
        {
            BeforePopup?.Invoke(this, EventArgs.Empty);
        }

        internal override ToolStripItem CreateToolStripItem()
        {
            var item = new ToolStripMenuItem(Caption);
            item.Click += (s, e) => RaiseClick();
            item.DropDownItems.Add(new ToolStripMenuItem());
            item.DropDownOpening += (s, e) =>
            {
                RaiseBeforePopup();
                item.DropDownItems.Clear();
                foreach (var child in Items) item.DropDownItems.Add(child.CreateToolStripItem());
            };
            return item;
        }
    }

    /// <summary>A context menu; shown as a ContextMenuStrip built from its items when it pops up.</summary>
    public class DXPopupMenu : DXSubMenuItem
    {
        public DXPopupMenu(string caption = null) : base(caption)
        {
        }

        /// <summary>Raises BeforePopup and shows the items at the point of the control; nothing is shown for an empty menu.</summary>
        internal void ShowPopup(Control control, Point location)
        {
            RaiseBeforePopup();
            if (Items.Count == 0) return;
            var strip = new ContextMenuStrip();
            foreach (var item in Items) strip.Items.Add(item.CreateToolStripItem());
            strip.Closed += (s, e) => control.BeginInvoke(new MethodInvoker(strip.Dispose));
            strip.Show(control, location);
        }
    }
}
