/*
 * Shows a fixed tool window without a control box that holds sixteen buttons (digits 0–9, point,
 * Del, Exit, +/- and two step buttons) and reports each press as an integer through NumPad_Click.
 * The constructor creates the buttons in index order, so a button's position in the list equals
 * its command value, and KeyPad_Click recovers that value with IndexOf. ReDrawControls places the
 * buttons on a four-column grid sized from the client area, on Load and on every Resize.
 * ChangeAlignmentPosition moves the window to the screen edge or centre chosen by Alignment.
 * Pressing Exit notifies subscribers first and then closes the form.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;

namespace AlriRo
{
    public class NumPadForm : Form
    {
        /// <summary>
        /// Receives 0–9 for a digit key, or the NUMPADEXT value of any other key, because that is
        /// the button's index in m_NumPadArray.
        /// </summary>
        public delegate	void	NotifyNumPadHandler(int cmdValue);

        /// <summary>
        /// Values continue after the digits (POINT = 10 up to DECREMENT = 15), so one integer range
        /// 0–15 identifies every button and doubles as its list index.
        /// </summary>
        public enum	NUMPADEXT : int
        {
            POINT = 10,
            DEL ,
            EXIT,
            PLUSMINUS,
            INCREMENT,
            DECREMENT,
        }

        private int m_KeyDistance = 5;
        private decimal m_Increment = 1;
        private ContentAlignment m_Alignment = ContentAlignment.MiddleRight;

        /// <summary>
        /// Backing delegate for NumPad_Click; KeyPad_Click checks it for null, so a form with no
        /// subscribers still handles Exit.
        /// </summary>
        private NotifyNumPadHandler notifyNumPadHandler;
        /// <summary>
        /// Index i holds the button whose command value is i; ReDrawControls and NumPadForm_Load
        /// depend on this ordering.
        /// </summary>
        private List<Button> m_NumPadArray;
        private float m_FontSize;
        private bool m_IsUsedIncrement;	// 本当だったら増減ボタンを表示する

        /// <summary>
        /// Custom accessors forward subscriptions to notifyNumPadHandler.
        /// </summary>
        public event NotifyNumPadHandler NumPad_Click
        {
            add { notifyNumPadHandler += value; }
            remove { notifyNumPadHandler -= value; }
        }

        public float FontSize
        {
            get
            {
                return m_FontSize;
            }
            // Rebuilds the font of every existing button at the new size, keeping each button's
            // font family; when the list is not yet built, only the value is stored.
            set
            {
                m_FontSize = value;

                if (m_NumPadArray == null)
                {
                    return;
                }

                for (int i = 0; i < m_NumPadArray.Count; ++i)
                {
                    m_NumPadArray[i].Font = new Font(m_NumPadArray[i].Font.FontFamily, m_FontSize);
                }
            }
        }

        public int KeyDistance
        {
            get
            {
                return m_KeyDistance;
            }
            set
            {
                m_KeyDistance = value;
            }
        }

        /// <summary>
        /// Changing this or Increment does not lay out the buttons again; the new value shows only
        /// when ReDrawControls next runs on Load or Resize.
        /// </summary>
        public bool IsUsedIncrement
        {
            get
            {
                return m_IsUsedIncrement;
            }
            set
            {
                m_IsUsedIncrement = value;
            }
        }

        public decimal Increment
        {
            get
            {
                return m_Increment;
            }
            set
            {
                m_Increment = value;
            }
        }

        public ContentAlignment Alignment
        {
            get
            {
                return m_Alignment;
            }
            // Repositions the window at once, and NumPadForm_Load positions it again after layout.
            set
            {
                m_Alignment = value;

                ChangeAlignmentPosition();
            }
        }

        /// <summary>
        /// The CenterScreen start position set here is replaced by the Manual position that
        /// ChangeAlignmentPosition sets during Load.
        /// </summary>
        public NumPadForm(int keyDistance, float	fontSize, double	opacity)
        {
            InitializeComponent();

            this.m_KeyDistance = keyDistance;

            // Assigned to the field rather than the property, because the button list does not
            // exist yet; each button receives this size as it is created below.
            m_FontSize = fontSize;
            this.Opacity = opacity;
            this.StartPosition = FormStartPosition.CenterScreen;

            ControlBox = false;
            FormBorderStyle = FormBorderStyle.FixedToolWindow;
            ShowInTaskbar = false;

            m_NumPadArray = new List<Button>();
            // The highest enum value sets the button count: DECREMENT = 15 gives buttons 0 to 15,
            // sixteen in all.
            int		maxBtnID = -1;
            foreach (NUMPADEXT	btnID in Enum.GetValues(typeof(NUMPADEXT)))
            {
                int	val_btnID = Convert.ToInt32(btnID);
                if (val_btnID > maxBtnID) maxBtnID = val_btnID;
            }
            for (int	i = 0; i <= maxBtnID; ++i)
            {
                Button	npb = new Button();
                npb.Font = new Font(npb.Font.FontFamily, m_FontSize);

                string	btnText = "";
                if (i >= 0 && i <= 9)
                {
                    btnText = i.ToString();
                }
                else if (i == Convert.ToInt32(NUMPADEXT.POINT))
                {
                    btnText = ".";
                }
                else if (i == Convert.ToInt32(NUMPADEXT.DEL))
                {
                    btnText = "Del";
                }
                else if (i == Convert.ToInt32(NUMPADEXT.EXIT))
                {
                    btnText = "Exit";
                }
                else if (i == Convert.ToInt32(NUMPADEXT.PLUSMINUS))
                {
                    btnText = "+/-";
                }
                else if (i == Convert.ToInt32(NUMPADEXT.INCREMENT))
                {
                    btnText = "Incr";
                }
                else if (i == Convert.ToInt32(NUMPADEXT.DECREMENT))
                {
                    btnText = "Decr";
                }
                npb.Text = btnText;

                // Every button shares one handler, which tells them apart by their position in
                // m_NumPadArray.
                npb.Click += new EventHandler(KeyPad_Click);

                m_NumPadArray.Add(npb);
                this.Controls.Add(npb);
            }
        }
        /// <summary>
        /// The remaining overloads fill in a key gap of 5, the font size of a newly made Button and
        /// full opacity.
        /// </summary>
        public NumPadForm(int keyDistance, float	fontSize) : this(keyDistance, fontSize, 1)
        { }
        public NumPadForm(double	opacity) : this(5, new Button().Font.Size, opacity)
        { }
        public NumPadForm() : this(5, new Button().Font.Size, 1)
        { }

        /// <summary>
        /// Layout runs before positioning, and focus goes to the Exit button, index 12.
        /// </summary>
        private void NumPadForm_Load(object sender, EventArgs e)
        {
            ReDrawControls();
            ChangeAlignmentPosition();

            int	exitBtnIndex = Convert.ToInt32(NUMPADEXT.EXIT);
            m_NumPadArray[exitBtnIndex].Focus();
        }

        private void NumPadForm_Resize(object sender, EventArgs e)
        {
            ReDrawControls();
        }

        /// <summary>
        /// Subscribers receive the index before Close runs, so they also see Exit (12) as it
        /// happens.
        /// </summary>
        private void KeyPad_Click(object sender, EventArgs e)
        {
            if (sender is Button)
            {
                Button pb = (Button)sender;
                int btnID = m_NumPadArray.IndexOf(pb);

                // これが 基本の処理
                if (notifyNumPadHandler != null)
                {
                    notifyNumPadHandler(btnID);
                }

                if (btnID == Convert.ToInt32(NUMPADEXT.EXIT))
                {
                    Close();
                }
            }
        }

        /// <summary>
        /// Lays the buttons out on a grid of four columns and five rows, or four rows when the step
        /// buttons are hidden; every other key then moves up one row. Here rowSpan widens a button
        /// across columns, lineSpan makes it taller across rows, btnLine is the 1-based column and
        /// btnRow the 1-based row.
        /// </summary>
        private void ReDrawControls()
        {
            if (m_NumPadArray == null) return;

            int		maxRow = 5;
            if (m_IsUsedIncrement == false) --maxRow;
            int		maxColumn = 4;

            // With the designer client size 292×266, a gap of 5 and four rows: width (292 − 25) /
            // 4 = 66 and height (266 − 25) / 4 = 60, using integer division.
            int		btnWidth = (ClientSize.Width - m_KeyDistance * (maxColumn + 1)) / maxColumn;
            int		btnHeight = (ClientSize.Height - m_KeyDistance * (maxRow + 1)) / maxRow;
            int		btnRow = 0, btnLine = 0;
            for (int	i=0; i<m_NumPadArray.Count; ++i)
            {
                Button	tempBtn = m_NumPadArray[i];
                int		rowSpan = 1;
                int		lineSpan = 1;
                // Zero fills the bottom row across columns 1 and 2, next to the point key in
                // column 3.
                if (i == 0)
                {
                    rowSpan = 2;
                    lineSpan = 1;

                    btnRow = 5;
                    btnLine = 1;
                    if (m_IsUsedIncrement == false) --btnRow;
                }
                else if (i >= 1 && i <= 9)
                {
                    rowSpan = 1;
                    lineSpan = 1;

                    switch (i)
                    {
                        case 7:	case 8:	case 9:
                            btnRow = 2;
                            break;
                        case 4:	case 5:	case 6:
                            btnRow = 3;
                            break;
                        case 1:	case 2:	case 3:
                            btnRow = 4;
                            break;
                    }

                    switch (i)
                    {
                        case 1:	case 4:	case 7:
                            btnLine = 1;
                            break;
                        case 2:	case 5:	case 8:
                            btnLine = 2;
                            break;
                        case 3:	case 6:	case 9:
                            btnLine = 3;
                            break;
                    }
                    // Example: key 5 sits at row 3, column 2, which becomes row 2 without step
                    // buttons, so x = 2·5 + 1·66 = 76 and y = 2·5 + 1·60 = 70.
                    if (m_IsUsedIncrement == false) --btnRow;
                }
                else if (i == Convert.ToInt32(NUMPADEXT.POINT))
                {
                    rowSpan = 1;
                    lineSpan = 1;

                    btnRow = 5;
                    btnLine = 3;

                    if (m_IsUsedIncrement == false) --btnRow;
                }
                else if (i == Convert.ToInt32(NUMPADEXT.DEL))
                {
                    rowSpan = 1;
                    lineSpan = 1;

                    btnRow = 2;
                    btnLine = 4;

                    if (m_IsUsedIncrement == false) --btnRow;
                }
                else if (i == Convert.ToInt32(NUMPADEXT.EXIT))
                {
                    // Exit is one column wide and two rows tall, filling column 4 of the bottom
                    // two rows.
                    rowSpan = 1;
                    lineSpan = 2;

                    btnRow = 4;
                    btnLine = 4;

                    if (m_IsUsedIncrement == false) --btnRow;
                }
                else if (i == Convert.ToInt32(NUMPADEXT.PLUSMINUS))
                {
                    rowSpan = 1;
                    lineSpan = 1;

                    btnRow = 3;
                    btnLine = 4;

                    if (m_IsUsedIncrement == false) --btnRow;
                }
                else if (i == Convert.ToInt32(NUMPADEXT.INCREMENT))
                {
                    rowSpan = 2;
                    lineSpan = 1;

                    btnRow = 1;
                    btnLine = 1;

                    tempBtn.Visible = m_IsUsedIncrement;
                    tempBtn.Text = "+" + m_Increment.ToString();
                }
                else if (i == Convert.ToInt32(NUMPADEXT.DECREMENT))
                {
                    rowSpan = 2;
                    lineSpan = 1;

                    btnRow = 1;
                    btnLine = 3;

                    tempBtn.Visible = m_IsUsedIncrement;
                    tempBtn.Text = "-" + m_Increment.ToString();
                }

                // A span of n cells also takes in the n − 1 gaps between them: a two-column button
                // is 66·2 + 5 = 137 wide.
                int		w = btnWidth * rowSpan + m_KeyDistance * (rowSpan - 1);
                int		h = btnHeight * lineSpan + m_KeyDistance * (lineSpan - 1);
                tempBtn.Size = new Size(w, h);

                int		x = btnLine * m_KeyDistance + (btnLine - 1) * btnWidth;
                int		y = btnRow * m_KeyDistance + (btnRow - 1) * btnHeight;
                tempBtn.Location = new Point(x, y);
            }
        }

        #region ウィンドウの表示位置を変える
        /// <summary>ウィンドウの表示位置を変える</summary>
        private void ChangeAlignmentPosition()
        {
            // スクリーンの幅(スペースを含まない)
            Size	screenRect = SystemInformation.PrimaryMonitorSize;
            // Uses the whole window size, frame included, and the full primary monitor size, so a
            // bottom alignment can place the window over a taskbar.
            Size	formRect = this.Size;

            int	posW = 0;
            int	posH = 0;
            // Manual is needed so that the Location set below is honoured.
            StartPosition = FormStartPosition.Manual;

            if (m_Alignment == ContentAlignment.BottomCenter)
            {
                posW = screenRect.Width / 2 - formRect.Width / 2;
                posH = screenRect.Height - formRect.Height;
            }
            else if (m_Alignment == ContentAlignment.BottomLeft)
            {
                posW = 0;
                posH = screenRect.Height - formRect.Height;
            }
            else if (m_Alignment == ContentAlignment.BottomRight)
            {
                posW = screenRect.Width - formRect.Width;
                posH = screenRect.Height - formRect.Height;
            }
            else if (m_Alignment == ContentAlignment.MiddleCenter)
            {
                posW = screenRect.Width / 2 - formRect.Width / 2;
                posH = screenRect.Height / 2 - formRect.Height / 2;
            }
            else if (m_Alignment == ContentAlignment.MiddleLeft)
            {
                posW = 0;
                posH = screenRect.Height / 2 - formRect.Height / 2;
            }
            else if (m_Alignment == ContentAlignment.MiddleRight)
            {
                // Example with a 1920×1080 monitor and a 300×300 window: x = 1620, y = 540 − 150 =
                // 390.
                posW = screenRect.Width - formRect.Width;
                posH = screenRect.Height / 2 - formRect.Height / 2;
            }
            else if (m_Alignment == ContentAlignment.TopCenter)
            {
                posW = screenRect.Width / 2 - formRect.Width / 2;
                posH = 0;
            }
            else if (m_Alignment == ContentAlignment.TopLeft)
            {
                posW = 0;
                posH = 0;
            }
            else if (m_Alignment == ContentAlignment.TopRight)
            {
                posW = screenRect.Width - formRect.Width;
                posH = 0;
            }
            // Values not matched above leave the window at the top-left corner, (0, 0).
            this.Location = new Point(posW, posH);
        }
        #endregion

        #region 自動生成のコード

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// 必要なデザイナ変数です。
        /// </summary>
        private System.ComponentModel.IContainer components;

        /// <summary>
        /// The 292×266 client size set here is the area that ReDrawControls divides up until the
        /// user resizes the form.
        /// </summary>
        private void InitializeComponent()
        {
            this.SuspendLayout();
            //
            // NumPadForm
            //
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(292, 266);
            this.Name = "NumPadForm";
            this.Text = "NumPad";
            this.Load += new System.EventHandler(this.NumPadForm_Load);
            this.Resize += new System.EventHandler(this.NumPadForm_Resize);
            this.ResumeLayout(false);
        }
        #endregion
    }
}
