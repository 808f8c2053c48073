// Stand-in for part of the Elegant.Ui WinForms ribbon library (third-party, served by no registry):
// the numeric up-down box and the combo box. Written from the calls that 017_EvvaRio and 016_CAESApp make.
using System;
using System.Collections;
using System.Drawing;
using System.Windows.Forms;

namespace Elegant.Ui
{
    /// <summary>
    /// A number between Minimum and Maximum, changed by Increment with its arrows or the Up/Down keys, or typed
    /// (taken on Enter, an arrow or leaving the box).
    /// </summary>
    public class NumericUpDown : Control
    {
        private decimal value, minimum, maximum = 100;
        private string typed;

        public event EventHandler ValueChanged;

        public decimal Increment { get; set; } = 1;
        public decimal Minimum { get { return minimum; } set { minimum = value; if (this.value < value) Value = value; } }
        public decimal Maximum { get { return maximum; } set { maximum = value; if (this.value > value) Value = value; } }

        public decimal Value
        {
            get { return value; }
            set
            {
                if (value < minimum || value > maximum)
                    throw new ArgumentOutOfRangeException("Value", value, "Value must be between Minimum and Maximum.");
                if (this.value == value)
                    return;
                this.value = value;
                Invalidate();
                if (ValueChanged != null)
                    ValueChanged(this, EventArgs.Empty);
            }
        }

        /// <summary>Takes the typed number, if any, then steps by delta within Minimum and Maximum.</summary>
        private void Step(decimal delta)
        {
            decimal typedValue;
            if (typed != null && decimal.TryParse(typed, out typedValue))
                delta += typedValue - value;
            typed = null;
            Invalidate();
            Value = Math.Max(minimum, Math.Min(maximum, value + delta));
        }

        public override Size GetPreferredSize(Size proposedSize) { return new Size(70, RowHeight); }

        protected override void OnMouseClick(MouseEventArgs e)
        {
            base.OnMouseClick(e);
            if (e.X >= Width - 14)
                Step(e.Y < Height / 2 ? Increment : -Increment);
        }

        protected override bool IsInputKey(Keys keyData) { return keyData == Keys.Up || keyData == Keys.Down || keyData == Keys.Enter || base.IsInputKey(keyData); }

        protected override void OnKeyDown(KeyEventArgs e)
        {
            base.OnKeyDown(e);
            if (e.KeyCode == Keys.Up) Step(Increment);
            else if (e.KeyCode == Keys.Down) Step(-Increment);
            else if (e.KeyCode == Keys.Enter) Step(0);
        }

        protected override void OnKeyPress(KeyPressEventArgs e)
        {
            base.OnKeyPress(e);
            if (char.IsDigit(e.KeyChar) || e.KeyChar.ToString() == System.Globalization.NumberFormatInfo.CurrentInfo.NumberDecimalSeparator)
                typed += e.KeyChar;
            else if (e.KeyChar == '\b' && !string.IsNullOrEmpty(typed))
                typed = typed.Substring(0, typed.Length - 1);
            Invalidate();
        }

        protected override void OnLeave(EventArgs e)
        {
            base.OnLeave(e);
            Step(0);
        }

        protected override void OnMouseWheel(MouseEventArgs e)
        {
            base.OnMouseWheel(e);
            Step(e.Delta > 0 ? Increment : -Increment);
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            Graphics g = e.Graphics;
            g.FillRectangle(SystemBrushes.Window, 0, 0, Width - 1, Height - 1);
            g.DrawRectangle(SystemPens.ControlDark, 0, 0, Width - 1, Height - 1);
            TextRenderer.DrawText(g, typed ?? value.ToString(), Font, new Rectangle(2, 0, Width - 16, Height), Enabled ? SystemColors.WindowText : SystemColors.GrayText, TextFormatFlags.VerticalCenter | TextFormatFlags.Right);
            ControlPaint.DrawScrollButton(g, Width - 14, 1, 13, Height / 2 - 1, ScrollButton.Up, ButtonState.Flat);
            ControlPaint.DrawScrollButton(g, Width - 14, Height / 2, 13, Height / 2 - 1, ScrollButton.Down, ButtonState.Flat);
        }
    }

    /// <summary>Arguments of an owner-drawn combo box item.</summary>
    public class DrawComboBoxItemEventArgs : EventArgs
    {
    }

    /// <summary>
    /// A drop-down list with a label before it. Its rows are Items, or the DataSource list when one
    /// is set; a row shows its DisplayMember property and its ItemImagePropertyName image.
    /// </summary>
    public class ComboBox : Control
    {
        private object dataSource;
        private int selectedIndex = -1;

        public event EventHandler SelectedIndexChanged;

        public ArrayList Items { get; } = new ArrayList();
        public string LabelText { get; set; }
        public string DisplayMember { get; set; }
        public string ItemImagePropertyName { get; set; }
        public int ItemHeight { get; set; } = 18;

        public object DataSource
        {
            get { return dataSource; }
            set
            {
                dataSource = value;
                SelectedIndex = Rows.Count > 0 ? 0 : -1;
                Invalidate();
            }
        }

        private IList Rows { get { return dataSource as IList ?? Items; } }

        public int SelectedIndex
        {
            get { return selectedIndex; }
            set
            {
                if (value < -1 || value >= Rows.Count)
                    throw new ArgumentOutOfRangeException("SelectedIndex");
                if (selectedIndex == value)
                    return;
                selectedIndex = value;
                Invalidate();
                if (SelectedIndexChanged != null)
                    SelectedIndexChanged(this, EventArgs.Empty);
            }
        }

        public object SelectedItem
        {
            get { return selectedIndex < 0 ? null : Rows[selectedIndex]; }
            set { SelectedIndex = Rows.IndexOf(value); }
        }

        private object Member(object row, string name)
        {
            if (row == null || string.IsNullOrEmpty(name))
                return row;
            System.Reflection.PropertyInfo p = row.GetType().GetProperty(name);
            return p == null ? null : p.GetValue(row, null);
        }

        private string RowText(object row) { object t = Member(row, DisplayMember); return t == null ? "" : t.ToString(); }
        private Image RowImage(object row) { return string.IsNullOrEmpty(ItemImagePropertyName) ? null : Member(row, ItemImagePropertyName) as Image; }

        private int LabelWidth { get { return string.IsNullOrEmpty(LabelText) ? 0 : TextRenderer.MeasureText(LabelText, Font).Width + 4; } }

        public override Size GetPreferredSize(Size proposedSize) { return new Size(LabelWidth + 120, RowHeight); }

        protected override void OnPaint(PaintEventArgs e)
        {
            Graphics g = e.Graphics;
            int x = LabelWidth;
            if (x > 0)
                TextRenderer.DrawText(g, LabelText, Font, new Rectangle(0, 0, x, Height), SkinManager.Fore, TextFormatFlags.VerticalCenter);
            Rectangle box = new Rectangle(x, 0, Width - x - 1, Height - 1);
            g.FillRectangle(SystemBrushes.Window, box);
            g.DrawRectangle(SystemPens.ControlDark, box);
            PaintRow(g, SelectedItem, new Rectangle(x + 2, 1, box.Width - 14, Height - 2), false);
            DropDown.PaintArrow(g, this);
        }

        private void PaintRow(Graphics g, object row, Rectangle r, bool selected)
        {
            if (row == null)
                return;
            if (selected)
                g.FillRectangle(SystemBrushes.Highlight, r);
            Image image = RowImage(row);
            int x = r.X;
            if (image != null)
            {
                int side = Math.Min(r.Height, image.Height);
                g.DrawImage(image, new Rectangle(x, r.Y + (r.Height - side) / 2, side, side));
                x += side + 2;
            }
            TextRenderer.DrawText(g, RowText(row), Font, new Rectangle(x, r.Y, r.Right - x, r.Height),
                selected ? SystemColors.HighlightText : SystemColors.WindowText, TextFormatFlags.VerticalCenter);
        }

        protected override void OnClick(EventArgs e)
        {
            base.OnClick(e);
            IList rows = Rows;
            if (rows.Count == 0)
                return;
            ListBox list = new ListBox { DrawMode = DrawMode.OwnerDrawFixed, ItemHeight = ItemHeight, IntegralHeight = false, BorderStyle = BorderStyle.None };
            foreach (object row in rows)
                list.Items.Add(row);
            list.Size = new Size(Width - LabelWidth, Math.Min(rows.Count, 8) * ItemHeight + 2);
            list.DrawItem += (s, a) => { a.DrawBackground(); if (a.Index >= 0) PaintRow(a.Graphics, list.Items[a.Index], a.Bounds, (a.State & DrawItemState.Selected) != 0); };
            ToolStripDropDown dropDown = null;
            list.MouseClick += delegate { int i = list.SelectedIndex; dropDown.Close(); if (i >= 0) SelectedIndex = i; };
            dropDown = ShowPopup(this, list, new Point(LabelWidth, Height), null);
        }
    }
}
