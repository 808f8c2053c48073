// Stand-in for part of the Elegant.Ui WinForms ribbon library (third-party, served by no registry):
// pop-up menus, the application menu and its recent documents list. Written from the calls that
// 017_EvvaRio and 016_CAESApp make.
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Elegant.Ui
{
    public class PopupMenuItemCollection : CollectionBase
    {
        public System.Windows.Forms.Control this[int index] { get { return (System.Windows.Forms.Control)List[index]; } }
        public int Add(System.Windows.Forms.Control item) { return List.Add(item); }
        public void AddRange(System.Windows.Forms.Control[] items) { foreach (System.Windows.Forms.Control c in items) Add(c); }
        public void Remove(System.Windows.Forms.Control item) { List.Remove(item); }
        public bool Contains(System.Windows.Forms.Control item) { return List.Contains(item); }
    }

    /// <summary>A menu of controls, one under another, shown in a drop-down window.</summary>
    public class PopupMenu : Component
    {
        private ToolStripDropDown dropDown;

        public PopupMenu(IContainer container) { container.Add(this); }

        public PopupMenuItemCollection Items { get; } = new PopupMenuItemCollection();

        /// <summary>True while the menu is shown.</summary>
        public bool Visible { get { return dropDown != null && dropDown.Visible; } }

        /// <summary>Raised before the menu opens.</summary>
        public event EventHandler Showing;

        internal System.Windows.Forms.Control Owner;

        public void Show(System.Windows.Forms.Control owner, Point location)
        {
            Owner = owner;
            if (Showing != null)
                Showing(this, EventArgs.Empty);
            System.Windows.Forms.Panel content = new System.Windows.Forms.Panel { BackColor = SkinManager.Face, Font = owner.Font };
            content.Size = FillContent(content);
            foreach (System.Windows.Forms.Control c in Items)
                c.Click += CloseOnClick;
            dropDown = Control.ShowPopup(owner, content, location, delegate
            {
                foreach (System.Windows.Forms.Control c in Items)
                    c.Click -= CloseOnClick;
                // The items and the right pane belong to the menu, not to the window that showed them.
                while (content.Controls.Count > 0)
                {
                    System.Windows.Forms.Control c = content.Controls[0];
                    content.Controls.RemoveAt(0);
                    if (c is Button && !Items.Contains(c) && c != owner)
                        c.Dispose();
                }
            });
        }

        private void CloseOnClick(object sender, EventArgs e)
        {
            if (!(sender is DropDown) && dropDown != null)
                dropDown.Close();
        }

        /// <summary>Puts the items into the window's content, returns its size.</summary>
        internal virtual Size FillContent(System.Windows.Forms.Control content)
        {
            return Stack(content, Items, 0);
        }

        internal static Size Stack(System.Windows.Forms.Control content, IEnumerable items, int x)
        {
            int y = 2, width = 120;
            foreach (System.Windows.Forms.Control c in items)
                width = Math.Max(width, c.GetPreferredSize(Size.Empty).Width);
            foreach (System.Windows.Forms.Control c in items)
            {
                content.Controls.Add(c);
                int h = c.GetPreferredSize(Size.Empty).Height;
                c.SetBounds(x + 2, y, width, h);
                y += h;
            }
            return new Size(x + width + 4, y + 2);
        }
    }

    /// <summary>The application button's menu: its items on the left, RightPaneControl on the right, an exit button below.</summary>
    public class ApplicationMenu : PopupMenu
    {
        public ApplicationMenu(IContainer container) : base(container) { }

        public System.Windows.Forms.Control RightPaneControl { get; set; }
        public string ExitButtonText { get; set; } = "Exit";

        internal override Size FillContent(System.Windows.Forms.Control content)
        {
            Size left = Stack(content, Items, 0);
            int height = left.Height;
            int width = left.Width;
            if (RightPaneControl != null)
            {
                content.Controls.Add(RightPaneControl);
                RightPaneControl.SetBounds(width + 4, 2, 240, Math.Max(height - 4, 150));
                width += 248;
                height = Math.Max(height, 154);
            }
            Button exit = new Button { Text = ExitButtonText };
            exit.Click += delegate { Form form = Owner == null ? null : Owner.FindForm(); if (form != null) form.Close(); };
            Size s = exit.GetPreferredSize(Size.Empty);
            content.Controls.Add(exit);
            exit.SetBounds(width - s.Width - 4, height, s.Width, s.Height);
            return new Size(width, height + s.Height + 2);
        }
    }

    public class RecentDocumentsControlItemClickEventArgs : EventArgs
    {
        public RecentDocumentsControlItemClickEventArgs(object item, int index) { Item = item; Index = index; }
        public object Item { get; }
        public int Index { get; }
    }

    public class RecentDocumentsItemCollection : CollectionBase
    {
        private readonly RecentDocumentsControl owner;
        internal RecentDocumentsItemCollection(RecentDocumentsControl owner) { this.owner = owner; }

        public object this[int index] { get { return List[index]; } }
        public int Add(object item) { return List.Add(item); }
        protected override void OnInsertComplete(int index, object value) { owner.Invalidate(); }
        protected override void OnRemoveComplete(int index, object value) { owner.Invalidate(); }
    }

    /// <summary>A captioned list of recent documents; clicking one raises ItemClick.</summary>
    public class RecentDocumentsControl : Control
    {
        public RecentDocumentsControl() { Items = new RecentDocumentsItemCollection(this); }

        public RecentDocumentsItemCollection Items { get; }
        public string Caption { get; set; } = "Recent Documents";

        public event EventHandler<RecentDocumentsControlItemClickEventArgs> ItemClick;

        protected override void OnPaint(PaintEventArgs e)
        {
            TextRenderer.DrawText(e.Graphics, Caption, new Font(Font, FontStyle.Bold), new Rectangle(4, 0, Width, RowHeight), SkinManager.Fore, TextFormatFlags.VerticalCenter);
            for (int i = 0; i < Items.Count; i++)
                TextRenderer.DrawText(e.Graphics, (i + 1) + "  " + Items[i], Font, new Rectangle(4, (i + 1) * RowHeight, Width, RowHeight), SkinManager.Fore, TextFormatFlags.VerticalCenter);
        }

        protected override void OnMouseClick(MouseEventArgs e)
        {
            base.OnMouseClick(e);
            int index = e.Y / RowHeight - 1;
            if (index >= 0 && index < Items.Count && ItemClick != null)
                ItemClick(this, new RecentDocumentsControlItemClickEventArgs(Items[index], index));
        }
    }
}
