/*
 * One selectable tile, made of a zoomed picture below a fixed-height label. A padding frame around
 * them shows the control's BackColor. Clicks on the picture, the label or the frame all go to
 * Tile_Click, which raises Checked_Changed with the tile as sender. The tile never checks itself.
 * Setting IsChecked or either colour recolours the frame through ShowState.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace AlriRo
{
    /// <summary>
    /// One tile of a RadioButtonExtArray: a square picture under a label with the file name, framed in
    /// CheckedColor while checked and UncheckedColor otherwise. A click on any part raises Checked_Changed;
    /// the array then checks it and unchecks the others.
    /// </summary>
    public class RadioButtonExt : UserControl
    {
        public delegate void CheckedChangedHandler(Object sender);
        public event CheckedChangedHandler Checked_Changed;

        private const int FRAME = 4;
        private readonly Label m_Label;
        private readonly PictureBox m_Picture;
        private bool m_IsChecked;
        private Color m_CheckedColor = Color.SteelBlue;
        private Color m_UncheckedColor = Color.FromKnownColor(KnownColor.Control);

        public string FileName { get; private set; }
        public string FilePath { get; private set; }

        public Label Label
        {
            get { return m_Label; }
        }

        public Color CheckedColor
        {
            get { return m_CheckedColor; }
            set { m_CheckedColor = value; ShowState(); }
        }

        public Color UncheckedColor
        {
            get { return m_UncheckedColor; }
            set { m_UncheckedColor = value; ShowState(); }
        }

        public Color LabelBackColor
        {
            get { return m_Label.BackColor; }
            set { m_Label.BackColor = value; }
        }

        public Color LabelForeColor
        {
            get { return m_Label.ForeColor; }
            set { m_Label.ForeColor = value; }
        }

        public bool IsChecked
        {
            get { return m_IsChecked; }
            set { m_IsChecked = value; ShowState(); }
        }

        public RadioButtonExt(Image img, String fileName, String filePath)
        {
            FileName = fileName;
            FilePath = filePath;
            // The padding leaves a FRAME-pixel margin around the docked children, and the
            // control's back colour shows through it as the frame.
            Padding = new Padding(FRAME);
            m_Picture = new PictureBox { Dock = DockStyle.Fill, Image = img, SizeMode = PictureBoxSizeMode.Zoom };
            m_Label = new Label { Dock = DockStyle.Top, Height = 20, Text = fileName, TextAlign = ContentAlignment.MiddleCenter, AutoEllipsis = true };
            // The fill-docked picture is added before the top-docked label. Docking handles the
            // later-added label first, so the label takes the top 20 pixels and the picture fills
            // the rest.
            Controls.Add(m_Picture);
            Controls.Add(m_Label);
            m_Picture.Click += Tile_Click;
            m_Label.Click += Tile_Click;
            Click += Tile_Click;
            ShowState();
        }

        /// <summary>
        /// This only notifies: IsChecked is not changed here, and with no subscriber a click has no
        /// effect.
        /// </summary>
        private void Tile_Click(object sender, EventArgs e)
        {
            if (Checked_Changed != null)
            {
                Checked_Changed(this);
            }
        }

        private void ShowState()
        {
            // The checked state shows only as the back colour in the padding frame.
            BackColor = m_IsChecked ? m_CheckedColor : m_UncheckedColor;
        }
    }
}
