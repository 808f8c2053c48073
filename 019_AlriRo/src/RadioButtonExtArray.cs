/*
 * Keeps a list of image tiles hosted in one control and makes them act as a single-choice group
 * laid out in a grid. Add builds each tile, copies the array's colours and visibility onto it,
 * places it on the host, stores its position in Tag and subscribes to its change notice.
 * Checked_Changed reads that Tag to uncheck the old choice, check the new one and raise
 * RadioButton_Click. Tiles are only positioned when Resize is called. Resize fits RowCtrlNumber
 * columns into the host area left after docked tool strips.
 */
using System;
using System.Drawing;
using System.Collections;
using System.Windows.Forms;

namespace AlriRo
{
    public class RadioButtonExtArray : System.Collections.CollectionBase
    {
        public delegate void NotifyHandler();
        /// <summary>
        /// Raised on every click whose tag is in range, even when the clicked tile was already the
        /// selected one.
        /// </summary>
        public event NotifyHandler RadioButton_Click;

        /// <summary>
        /// The colour settings only reach tiles added after they are set, because Add copies them
        /// and the setters touch no existing tile.
        /// </summary>
        private Color m_UncheckedColor = Color.FromKnownColor(KnownColor.Control);   //未选中时的背景色
        public Color UncheckedColor
        {
            get { return m_UncheckedColor; }
            set { this.m_UncheckedColor = value; }
        }

        private Color m_CheckedColor = Color.SteelBlue;   //选中时的背景色
        public Color CheckedColor
        {
            get { return m_CheckedColor; }
            set { this.m_CheckedColor = value; }
        }

        private Color m_LabelBackColor = Color.White;
        public Color LabelBackColor
        {
            get { return m_LabelBackColor; }
            set { this.m_LabelBackColor = value; }
        }

        private Color m_LabelForeColor = Color.Black;
        public Color LabelForeColor
        {
            get { return m_LabelForeColor; }
            set { this.m_LabelForeColor = value; }
        }

        /// <summary>
        /// Tiles become children of this control, and Resize reads its size and its docked tool
        /// strips.
        /// </summary>
        private readonly Control m_HostControl;
        /// <summary>
        /// Tiles per row; Resize divides by it to get the tile width and the row count.
        /// </summary>
        private int m_RowCtrlNumber;
        public int RowCtrlNumber
        {
            get { return m_RowCtrlNumber; }
            set { this.m_RowCtrlNumber = value; }
        }

        /// <summary>
        /// Gap in pixels that Resize reserves before, between and after tiles, in both directions.
        /// </summary>
        private int m_MinCtrlDistance = 10;
        public int MinCtrlDistance
        {
            get { return m_MinCtrlDistance; }
            set { this.m_MinCtrlDistance = value; }
        }

        /// <summary>
        /// -1 means no choice; only Checked_Changed and RemoveAtIndex change it.
        /// </summary>
        private int m_SelectedIndex = -1;
        public int SelectedIndex { get { return m_SelectedIndex; } }

        public RadioButtonExt this[int Index] { get { return ((RadioButtonExt)List[Index]); } }

        public RadioButtonExtArray(Control host, int rowCtrlNumber, int minCtrlDistance)
        {
            m_HostControl = host;
            m_RowCtrlNumber = rowCtrlNumber;
            m_MinCtrlDistance = minCtrlDistance;
        }
        public RadioButtonExtArray(Control host, int rowCtrlNumber)
            : this(host, rowCtrlNumber, 10)
        {

        }

        /// <summary>
        /// Adds ctrlNumber blank tiles; zero or a negative count adds none.
        /// </summary>
        public void Add(int ctrlNumber)
        {
            for (int i = 0; i < ctrlNumber; i++)
            {
                this.Add();
            }
        }

        private bool m_IsVisible = true;
        public bool IsVisible
        {
            get { return m_IsVisible; }
            // Applies to every current tile; Add gives later tiles the same value.
            set
            {
                m_IsVisible = value;
                for (int i = 0; i < Count; i++)
                {
                    this[i].Visible = m_IsVisible;
                }
            }
        }
        public RadioButtonExt Add(Image img, String fileName, String filePath)
        {
            RadioButtonExt Item = new RadioButtonExt(img, fileName, filePath);

            // Added to the list first so that Count - 1 below is this tile's own position.
            List.Add(Item);

            Item.CheckedColor = m_CheckedColor;
            Item.UncheckedColor = m_UncheckedColor;
            Item.LabelBackColor = m_LabelBackColor;
            Item.LabelForeColor = m_LabelForeColor;
            Item.Visible = m_IsVisible;

            m_HostControl.Controls.Add(Item);

            // The tag holds the list position that Checked_Changed reads back as the index.
            // Removing from the middle renumbers later tags to keep them in step with their positions.
            Item.Tag = Count - 1;
            Item.Checked_Changed += Checked_Changed;

            return Item;
        }

        public RadioButtonExt Add(Image img, String fileName)
        {
            return Add(img, fileName, "");
        }
        /// <summary>
        /// A blank tile with no image and empty name and path.
        /// </summary>
        public RadioButtonExt Add()
        {
            return Add((Image)null, "", "");
        }

        /// <summary>
        /// Takes tiles off the end one at a time, each also detached from the host.
        /// </summary>
        public void RemoveAll()
        {
            while (Count > 0)
            {
                Remove();
            }
        }
        public void Remove()
        {
            if (Count > 0)
            {
                m_HostControl.Controls.Remove(this[Count - 1]);
                List.RemoveAt(Count - 1);
            }
        }
        /// <summary>
        /// The Count check only guards an empty list; index must still be in range for the indexer.
        /// </summary>
        public void RemoveAtIndex(int index)
        {
            if (Count > 0)
            {
                m_HostControl.Controls.Remove(this[index]);
                List.RemoveAt(index);
                for (int i = index; i < Count; i++)
                {
                    this[i].Tag = i;
                }
                // Example: removing index 1 while 3 is selected shifts the choice to 2; removing
                // the selected tile clears it.
                if (m_SelectedIndex == index)
                {
                    m_SelectedIndex = -1;
                }
                else if (m_SelectedIndex > index)
                {
                    m_SelectedIndex--;
                }
            }
        }
        public void Resize()
        {
            if (Count == 0)
            {
                return;
            }

            int containerWidth, containerHeight;
            int leftstart, topstart;

            containerWidth = m_HostControl.Size.Width;
            containerHeight = m_HostControl.Size.Height;

            // A host with no area leaves the tiles where they are.
            if (containerWidth == 0
                || containerHeight == 0)
            {
                return;
            }

            // The start point is the host's own client origin, since tiles are children of the
            // host.
            topstart = 0;
            leftstart = 0;

            // Tool strips docked top or bottom shrink the height, and left or right the width;
            // those docked top or left also push the grid's start point past their far edge.
            foreach (Control ctrl in m_HostControl.Controls)
            {
                if (ctrl is ToolStrip
                    )
                {
                    switch (((ToolStrip)ctrl).Dock)
                    {
                        case DockStyle.Top:
                            containerHeight -= ctrl.Height;
                            if (topstart < ctrl.Top + ctrl.Height)
                            {
                                topstart = ctrl.Top + ctrl.Height;
                            }
                            break;
                        case DockStyle.Bottom:
                            containerHeight -= ctrl.Height;
                            break;
                        case DockStyle.Left:
                            containerWidth -= ctrl.Width;
                            if (leftstart < ctrl.Left + ctrl.Width)
                            {
                                leftstart = ctrl.Left + ctrl.Width;
                            }
                            break;
                        case DockStyle.Right:
                            containerWidth -= ctrl.Width;
                            break;
                    }
                }
            }

            // Example: width 500, 4 per row, gap 10 gives (500 - 50) / 4 = 112; 6 tiles make 2
            // rows; height 400 gives (400 - 30) / 2 = 185.
            int ctrlWidth = containerWidth - this.m_MinCtrlDistance * (this.m_RowCtrlNumber + 1);
            ctrlWidth /= this.m_RowCtrlNumber;
            int rows = System.Convert.ToInt32(Math.Ceiling((decimal)Count / (decimal)this.m_RowCtrlNumber));
            int ctrlHeight = containerHeight - this.m_MinCtrlDistance * (rows + 1);
            ctrlHeight /= rows;

            // The first tile's label height is used for every tile.
            int toplabel = this[0].Label.Height;
            // Keeps each tile a square image plus its label: with label 20, height 185 exceeds 112
            // + 20, so it becomes 132; otherwise the width shrinks to match the height.
            if (ctrlHeight > ctrlWidth + toplabel)
            {
                ctrlHeight = ctrlWidth + toplabel;
            }
            else
            {
                ctrlWidth = ctrlHeight - toplabel;
            }

            // Leftover space is split into equal gaps: (400 - 264) / 3 = 45 and (500 - 448) / 5 =
            // 10.
            int toppap = (containerHeight - ctrlHeight * rows) / (rows + 1);
            int leftpap = (containerWidth - ctrlWidth * this.m_RowCtrlNumber) / (this.m_RowCtrlNumber + 1);

            for (int i = 0; i < Count; i++)
            {
                this[i].Size = new Size(ctrlWidth, ctrlHeight);

                int r = i / this.m_RowCtrlNumber;
                int c = i % this.m_RowCtrlNumber;

                // Example: tile 5 is row 1, column 1, so top = 45 * 2 + 132 = 222 and left = 10 *
                // 2 + 112 = 132.
                int top = topstart + toppap * (r + 1) + ctrlHeight * r;
                int left = leftstart + leftpap * (c + 1) + ctrlWidth * c;

                this[i].Top = top;
                this[i].Left = left;
            }
        }

        public void Checked_Changed(Object sender)
        {
            // The sender must be a tile of this array; its Tag, set by Add and renumbered by
            // RemoveAtIndex, is its list position.
            int selectedIndex = System.Convert.ToInt32(((RadioButtonExt)sender).Tag);
            if (selectedIndex >= 0 &&
                selectedIndex < Count)
            {
                if (m_SelectedIndex != selectedIndex)
                {
                    // The Count check skips unchecking a stored choice that is past the end of the
                    // list.
                    if (m_SelectedIndex != -1 && m_SelectedIndex < Count)
                    {
                        this[m_SelectedIndex].IsChecked = false;
                    }
                    this[selectedIndex].IsChecked = true;
                    m_SelectedIndex = selectedIndex;
                }
                if (RadioButton_Click != null)
                {
                    RadioButton_Click();
                }
            }
        }
    }
}
