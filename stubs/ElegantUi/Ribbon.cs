// Stand-in for part of the Elegant.Ui WinForms ribbon library (third-party, served by no registry):
// the ribbon, its tab pages and groups. Written from the calls that 017_EvvaRio and 016_CAESApp make.
using System;
using System.Collections;
using System.Drawing;
using System.Windows.Forms;

namespace Elegant.Ui
{
    /// <summary>
    /// Rows from the top: quick access toolbar, then the application button and the tab headers,
    /// then the current tab page (hidden while Minimized). Two other controls added to it sit at the
    /// right end of the two top rows.
    /// </summary>
    public class Ribbon : Control
    {
        internal const int BarHeight = 24, PageHeight = 92, AppButtonWidth = 50;
        private RibbonTabPage current;
        private bool minimized;

        public Ribbon()
        {
            TabPages = new RibbonTabPageCollection(this);
            QuickAccessToolbarControls = new QuickAccessToolbarControlCollection(this);
            PersistentStateManager.Ribbons.Add(new WeakReference(this));
        }

        public RibbonTabPageCollection TabPages { get; }
        public QuickAccessToolbarControlCollection QuickAccessToolbarControls { get; }

        /// <summary>The menu the application button opens.</summary>
        public PopupMenu ApplicationButtonPopup { get; set; }

        public event EventHandler CurrentTabPageChanged;
        public event EventHandler MinimizedChanged;

        public RibbonTabPage CurrentTabPage
        {
            get { return current; }
            set
            {
                if (current == value)
                    return;
                current = value;
                foreach (RibbonTabPage p in TabPages)
                    p.Visible = p == current && !minimized;
                Invalidate();
                if (CurrentTabPageChanged != null)
                    CurrentTabPageChanged(this, EventArgs.Empty);
            }
        }

        public bool Minimized
        {
            get { return minimized; }
            set
            {
                if (minimized == value)
                    return;
                minimized = value;
                if (current != null)
                    current.Visible = !minimized;
                PerformLayout();
                if (MinimizedChanged != null)
                    MinimizedChanged(this, EventArgs.Empty);
            }
        }

        public override Size GetPreferredSize(Size proposedSize)
        {
            return new Size(proposedSize.Width, 2 * BarHeight + (minimized ? 0 : PageHeight));
        }

        protected override void OnLayout(LayoutEventArgs levent)
        {
            if (TabPages == null)
                return;
            int height = GetPreferredSize(Size.Empty).Height;
            MinimumSize = new Size(0, height);
            if (Dock == DockStyle.None || Height != height)
                Height = height;
            int x = 4;
            foreach (System.Windows.Forms.Control c in QuickAccessToolbarControls)
            {
                Size s = c.GetPreferredSize(Size.Empty);
                c.SetBounds(x, 1, s.Width, s.Height);
                x += s.Width;
            }
            // Other controls: the first at the right of the tab headers, the second above it.
            int row = 1, right = Width;
            foreach (System.Windows.Forms.Control c in Controls)
            {
                if (c is RibbonTabPage)
                    c.SetBounds(0, 2 * BarHeight, Width, PageHeight);
                else if (!QuickAccessToolbarControls.Contains(c) && row >= 0)
                {
                    Size s = c.GetPreferredSize(Size.Empty);
                    c.SetBounds(right - s.Width - 4, row * BarHeight + 1, s.Width, s.Height);
                    row--;
                }
            }
        }

        private Rectangle HeaderBounds(int index)
        {
            int x = AppButtonWidth + 4;
            for (int i = 0; i < index; i++)
                x += HeaderWidth(TabPages[i]);
            return new Rectangle(x, BarHeight, HeaderWidth(TabPages[index]), BarHeight);
        }

        private int HeaderWidth(RibbonTabPage page)
        {
            return TextRenderer.MeasureText(page.Text ?? "", Font).Width + 16;
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            Graphics g = e.Graphics;
            Rectangle app = new Rectangle(0, BarHeight, AppButtonWidth, BarHeight - 1);
            g.FillRectangle(SystemBrushes.Highlight, app);
            TextRenderer.DrawText(g, "File", Font, app, SystemColors.HighlightText, TextFormatFlags.HorizontalCenter | TextFormatFlags.VerticalCenter);
            for (int i = 0; i < TabPages.Count; i++)
            {
                Rectangle r = HeaderBounds(i);
                if (TabPages[i] == current)
                {
                    using (Brush b = new SolidBrush(SkinManager.Face))
                        g.FillRectangle(b, r);
                    g.DrawRectangle(SystemPens.ControlDark, r.X, r.Y, r.Width - 1, r.Height);
                }
                TextRenderer.DrawText(g, TabPages[i].Text, Font, r, SkinManager.Fore, TextFormatFlags.HorizontalCenter | TextFormatFlags.VerticalCenter);
            }
        }

        protected override void OnMouseClick(MouseEventArgs e)
        {
            if (e.Y >= BarHeight && e.Y < 2 * BarHeight)
            {
                if (e.X < AppButtonWidth)
                {
                    if (ApplicationButtonPopup != null)
                        ApplicationButtonPopup.Show(this, new Point(0, 2 * BarHeight));
                }
                else
                    for (int i = 0; i < TabPages.Count; i++)
                        if (HeaderBounds(i).Contains(e.Location))
                            CurrentTabPage = TabPages[i];
            }
            base.OnMouseClick(e);
        }

        protected override void OnMouseDoubleClick(MouseEventArgs e)
        {
            if (e.Y >= BarHeight && e.Y < 2 * BarHeight && e.X >= AppButtonWidth)
                Minimized = !Minimized;
            base.OnMouseDoubleClick(e);
        }
    }

    public class RibbonTabPageCollection : CollectionBase
    {
        private readonly Ribbon owner;
        internal RibbonTabPageCollection(Ribbon owner) { this.owner = owner; }

        public RibbonTabPage this[int index] { get { return (RibbonTabPage)List[index]; } }
        public int Add(RibbonTabPage page) { return List.Add(page); }
        public void AddRange(RibbonTabPage[] pages) { foreach (RibbonTabPage p in pages) Add(p); }

        protected override void OnInsertComplete(int index, object value)
        {
            RibbonTabPage page = (RibbonTabPage)value;
            page.Visible = false;
            owner.Controls.Add(page);
            if (owner.CurrentTabPage == null)
                owner.CurrentTabPage = page;
            owner.Invalidate();
        }
    }

    /// <summary>The controls of the quick access toolbar; adding one puts it on the ribbon's top row.</summary>
    public class QuickAccessToolbarControlCollection : CollectionBase
    {
        private readonly Ribbon owner;
        internal QuickAccessToolbarControlCollection(Ribbon owner) { this.owner = owner; }

        public System.Windows.Forms.Control this[int index] { get { return (System.Windows.Forms.Control)List[index]; } }
        public int Add(System.Windows.Forms.Control control) { return List.Add(control); }
        public bool Contains(System.Windows.Forms.Control control) { return List.Contains(control); }

        protected override void OnInsertComplete(int index, object value)
        {
            owner.Controls.Add((System.Windows.Forms.Control)value);
            owner.PerformLayout();
        }
    }

    /// <summary>A ribbon tab: its groups stand side by side; while they are wider than the tab, a scroll bar at its bottom scrolls them.</summary>
    public class RibbonTabPage : Control
    {
        private readonly HScrollBar scroll = new HScrollBar { Visible = false };

        public RibbonTabPage()
        {
            scroll.ValueChanged += delegate { PerformLayout(); };
            Controls.Add(scroll);
        }

        protected override void OnLayout(LayoutEventArgs levent)
        {
            int width = LayoutRow(this, 2 - scroll.Value, 2).Width + scroll.Value;
            scroll.SetBounds(0, Height - scroll.Height, Width, scroll.Height);
            scroll.Maximum = width;
            scroll.LargeChange = Math.Max(Width, 1);
            scroll.Value = Math.Max(0, Math.Min(scroll.Value, width - Width));
            scroll.Visible = width > Width;
        }

        protected override void OnPaintBackground(PaintEventArgs e)
        {
            using (Brush b = new SolidBrush(SkinManager.Face))
                e.Graphics.FillRectangle(b, ClientRectangle);
        }
    }

    /// <summary>A captioned group on a tab page: its controls fill columns of three rows.</summary>
    public class RibbonGroup : Control
    {
        internal const int CaptionHeight = 16;

        public override Size GetPreferredSize(Size proposedSize)
        {
            return Arrange(false);
        }

        protected override void OnLayout(LayoutEventArgs levent)
        {
            Size = Arrange(true);
        }

        private Size Arrange(bool place)
        {
            int x = 4, y = 2, column = 0, rows = 0;
            foreach (System.Windows.Forms.Control c in Controls)
            {
                if (!IsShown(c))
                    continue;
                if (rows == 3)
                {
                    x += column + 2;
                    y = 2;
                    column = 0;
                    rows = 0;
                }
                Size s = c.GetPreferredSize(Size.Empty);
                if (place)
                    c.SetBounds(x, y, s.Width, s.Height);
                column = Math.Max(column, s.Width);
                y += RowHeight;
                rows++;
            }
            int width = Math.Max(x + column + 4, TextRenderer.MeasureText(Text ?? "", Font).Width + 8);
            return new Size(width, 3 * RowHeight + 4 + CaptionHeight);
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            e.Graphics.DrawRectangle(SystemPens.ControlDark, 0, 0, Width - 1, Height - 1);
            TextRenderer.DrawText(e.Graphics, Text, Font, new Rectangle(0, Height - CaptionHeight - 1, Width, CaptionHeight),
                SkinManager.Fore, TextFormatFlags.HorizontalCenter | TextFormatFlags.VerticalCenter);
        }
    }
}
