// Stand-in for part of the Elegant.Ui WinForms ribbon library (third-party, served by no registry):
// the colour picker gallery. Written from the calls that 017_EvvaRio makes.
using System;
using System.Collections;
using System.Drawing;
using System.Windows.Forms;

namespace Elegant.Ui
{
    /// <summary>A colour swatch of a gallery, shown under the category whose Name is CategoryName.</summary>
    public class ColorItem
    {
        public ColorItem(Color color, string tooltipText, string categoryName)
        {
            Color = color;
            TooltipText = tooltipText;
            CategoryName = categoryName;
        }

        public Color Color { get; }
        public string TooltipText { get; set; }
        public string CategoryName { get; set; }
    }

    public class GalleryItemCategory
    {
        public GalleryItemCategory(string name, string caption) { Name = name; Caption = caption; }
        public string Name { get; set; }
        public string Caption { get; set; }
    }

    public class GalleryItemCategoryCollection : CollectionBase
    {
        public GalleryItemCategory this[int index] { get { return (GalleryItemCategory)List[index]; } }
        public int Add(GalleryItemCategory category) { return List.Add(category); }
    }

    public class GalleryItemCollection : CollectionBase
    {
        public object this[int index] { get { return List[index]; } }
        public int Add(object item) { return List.Add((ColorItem)item); }
        public void Remove(object item) { List.Remove(item); }
    }

    public class GallerySelectedItemChangedEventArgs : EventArgs
    {
        public GallerySelectedItemChangedEventArgs(ColorItem oldValue, ColorItem newValue) { OldValue = oldValue; NewValue = newValue; }
        public ColorItem OldValue { get; }
        public ColorItem NewValue { get; }
    }

    public class GalleryHoveredItemChangedEventArgs : EventArgs
    {
        public GalleryHoveredItemChangedEventArgs(ColorItem oldValue, ColorItem newValue) { OldValue = oldValue; NewValue = newValue; }
        public ColorItem OldValue { get; }
        public ColorItem NewValue { get; }
    }

    /// <summary>
    /// A button showing the selected colour and its text; it opens a gallery of its Items grouped
    /// by ItemCategories. Picking an item selects it; hovering one reports it.
    /// </summary>
    public class DropDownColorPicker : Control
    {
        private const int Swatch = 18;
        private ColorItem selected;
        private ColorItem hovered;

        public GalleryItemCollection Items { get; } = new GalleryItemCollection();
        public GalleryItemCategoryCollection ItemCategories { get; } = new GalleryItemCategoryCollection();
        public Color SelectedColor { get; set; }
        public Color RecentColor { get; set; }
        public int RecentColorCount { get; set; }

        public event EventHandler<GallerySelectedItemChangedEventArgs> SelectedItemChanged;
        public event EventHandler<GalleryHoveredItemChangedEventArgs> HoveredItemChanged;

        public ColorItem SelectedItem
        {
            get { return selected; }
            set
            {
                if (selected == value)
                    return;
                ColorItem old = selected;
                selected = value;
                if (value != null)
                    SelectedColor = value.Color;
                Invalidate();
                if (SelectedItemChanged != null)
                    SelectedItemChanged(this, new GallerySelectedItemChangedEventArgs(old, value));
            }
        }

        private void Hover(ColorItem item)
        {
            if (hovered == item)
                return;
            ColorItem old = hovered;
            hovered = item;
            if (HoveredItemChanged != null)
                HoveredItemChanged(this, new GalleryHoveredItemChangedEventArgs(old, item));
        }

        public override Size GetPreferredSize(Size proposedSize)
        {
            return new Size(base.GetPreferredSize(proposedSize).Width + Swatch + 16, RowHeight);
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            PaintFace(e.Graphics, false, Swatch + 6);
            using (Brush b = new SolidBrush(SelectedColor))
                e.Graphics.FillRectangle(b, 3, (Height - Swatch) / 2, Swatch, Swatch);
            e.Graphics.DrawRectangle(SystemPens.ControlDark, 3, (Height - Swatch) / 2, Swatch, Swatch);
            DropDown.PaintArrow(e.Graphics, this);
        }

        protected override void OnClick(EventArgs e)
        {
            base.OnClick(e);
            System.Windows.Forms.Panel content = new System.Windows.Forms.Panel { BackColor = SkinManager.Face };
            ToolStripDropDown dropDown = null;
            int y = 2, perRow = 10;
            foreach (GalleryItemCategory category in ItemCategories)
            {
                ArrayList items = new ArrayList();
                foreach (ColorItem item in Items)
                    if (item.CategoryName == category.Name)
                        items.Add(item);
                if (items.Count == 0)
                    continue;
                content.Controls.Add(new System.Windows.Forms.Label { Text = category.Caption, Bounds = new Rectangle(2, y, perRow * (Swatch + 2), 16) });
                y += 16;
                for (int i = 0; i < items.Count; i++)
                {
                    ColorItem item = (ColorItem)items[i];
                    System.Windows.Forms.Panel swatch = new System.Windows.Forms.Panel { BackColor = item.Color, BorderStyle = BorderStyle.FixedSingle,
                        Bounds = new Rectangle(2 + i % perRow * (Swatch + 2), y + i / perRow * (Swatch + 2), Swatch, Swatch) };
                    swatch.MouseEnter += delegate { Hover(item); };
                    swatch.Click += delegate { dropDown.Close(); SelectedItem = item; };
                    content.Controls.Add(swatch);
                }
                y += (items.Count + perRow - 1) / perRow * (Swatch + 2) + 2;
            }
            content.Size = new Size(perRow * (Swatch + 2) + 4, y + 2);
            dropDown = ShowPopup(this, content, new Point(0, Height), delegate { Hover(null); });
        }
    }
}
