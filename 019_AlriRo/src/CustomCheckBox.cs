/*
 * A user control that pairs a picture with a text label and flips a checked flag when either one
 * is clicked, showing a green image when checked and a red one when not. A click runs the
 * IsChecked setter, which swaps the image, and then raises IsCheckedChanged with the new value.
 * Setting IsChecked from code swaps the image but raises no event. LabelText re-centres the label
 * vertically and resizes the control to end at the label's right edge. InitializeComponent has to
 * run before any property setter, because the setters write straight into the child controls.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace AlriRo {
    public class CustomCheckBox : UserControl {
        #region "Variables"
        private string m_LabelText = "Text";
        private Color _LabelTextColor = SystemColors.ControlText;
        private Font m_LabelFont = SystemFonts.DefaultFont;
        private bool m_IsChecked;
        private IContainer components;
        private PictureBox pctIsChecked;
        private Label lblText;
        #endregion

        #region "Declarations"
        /// <summary>
        /// Raised only by the two click handlers, after IsChecked already holds the new value; the
        /// argument is that new value.
        /// </summary>
        public event IsCheckedChangedHandler IsCheckedChanged;
        public delegate void IsCheckedChangedHandler(bool isChecked);
        #endregion

        #region "Properties"
        public string LabelText {
            get { return m_LabelText; }
            set {
                m_LabelText = value;
                lblText.Text = m_LabelText;
                // Places the label so the measured text height sits centred in the control: with
                // Height 52 and a text height of 37, integer division gives y = 26 - 18 = 8.
                Size p = System.Windows.Forms.TextRenderer.MeasureText(m_LabelText, lblText.Font);
                int y = this.Height / 2 - p.Height / 2;
                lblText.Location = new Point(lblText.Location.X, y);
                // Stretches the control to end at the label's right edge; the MinimumSize set in
                // InitializeComponent still keeps it at least 150 wide.
                this.Width = lblText.Location.X + lblText.Width;
            }
        }

        public Color LabelTextColor {
            get { return _LabelTextColor; }
            set {
                _LabelTextColor = value;
                lblText.ForeColor = _LabelTextColor;
            }
        }

        public Font LabelFont {
            get {
                // Falls back to the label's current font if the stored font has been set to null.
                if (m_LabelFont == null)
                    m_LabelFont = lblText.Font;
                return m_LabelFont;
            }
            set {
                m_LabelFont = value;
                lblText.Font = m_LabelFont;
            }
        }

        public bool IsChecked {
            get { return m_IsChecked; }
            set {
                m_IsChecked = value;
                // Only swaps the image here; listeners hear about changes solely through the click
                // handlers.
                if (m_IsChecked)
                    pctIsChecked.Image = Properties.Resources.GreenLight64;
                else
                    pctIsChecked.Image = Properties.Resources.RedLight64;
            }
        }
        #endregion

        public CustomCheckBox() {
            InitializeComponent();
            LabelText = "Text";
            LabelTextColor = SystemColors.ControlText;
            // Runs the setter so the picture matches the starting checked state.
            IsChecked = true;
            SetStyle(ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint | ControlStyles.DoubleBuffer, true); //Reduce flicker
        }

        #region "Events"
        private void pctIsChecked_Click(object sender, EventArgs e) {
            bool b = !IsChecked;
            IsChecked = b;
            if (IsCheckedChanged != null) {
                IsCheckedChanged(b);
            }
        }

        private void lblText_Click(object sender, EventArgs e) {
            bool b = !IsChecked;
            IsChecked = b;
            if (IsCheckedChanged != null) {
                IsCheckedChanged(b);
            }
        }
        #endregion

        protected override void Dispose(bool disposing) {
            if (disposing && components != null) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent() {
            this.lblText = new Label();
            this.pctIsChecked = new PictureBox();
            ((ISupportInitialize)this.pctIsChecked).BeginInit();
            this.SuspendLayout();
            //
            // lblText
            //
            this.lblText.Anchor = AnchorStyles.Left | AnchorStyles.Right;
            this.lblText.AutoSize = true;
            this.lblText.Font = new Font("Microsoft Sans Serif", 24F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            this.lblText.Location = new Point(56, 8);
            this.lblText.Name = "lblText";
            this.lblText.Size = new Size(82, 37);
            this.lblText.TabIndex = 1;
            this.lblText.Text = "Text";
            this.lblText.TextAlign = ContentAlignment.MiddleLeft;
            this.lblText.Click += new EventHandler(this.lblText_Click);
            //
            // pctIsChecked
            //
            this.pctIsChecked.Anchor = AnchorStyles.Left;
            this.pctIsChecked.Image = Properties.Resources.GreenLight64;
            this.pctIsChecked.Location = new Point(0, 1);
            this.pctIsChecked.Name = "pctIsChecked";
            this.pctIsChecked.Size = new Size(50, 50);
            this.pctIsChecked.SizeMode = PictureBoxSizeMode.StretchImage;
            this.pctIsChecked.TabIndex = 0;
            this.pctIsChecked.TabStop = false;
            this.pctIsChecked.Click += new EventHandler(this.pctIsChecked_Click);
            //
            // CustomCheckBox
            //
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Controls.Add(this.lblText);
            this.Controls.Add(this.pctIsChecked);
            this.MinimumSize = new Size(150, 50);
            this.Name = "CustomCheckBox";
            this.Size = new Size(152, 52);
            ((ISupportInitialize)this.pctIsChecked).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
