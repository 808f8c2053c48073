using System;
using System.Windows.Forms;
using System.ComponentModel;
using System.Drawing;

using M3XmlDataManager;

namespace M3CustomControls
{
    /// <summary>
    /// Class used to manage user control that allows to display and edit a color value
    /// </summary>
    public class ColorCtrl : UserControl
    {
        #region Private fields

        /// <summary>
        /// Holds the colour as shown in the text box; the picker reads the text box text, not this
        /// field, when choosing the starting colour.
        /// </summary>
        private int m_ColorValue;
        /// <summary>
        /// Shadows the base Enabled state, so the text box itself is never disabled, only the
        /// button and the colouring follow this flag.
        /// </summary>
        private bool m_IsEnabled;
        /// <summary>
        /// Set back to false when the user picks a colour, and then written to the IsNullValue
        /// binding if one exists.
        /// </summary>
        private bool m_IsNullValue;

        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.Button btnColor;
        private XmlTextBox txtColor;
        
        #endregion

        #region Public properties

        /// <summary>
        /// Gets o sets control color value (in RGB (hexadecimal) value)
        /// </summary>
        public int ColorValue
        {
            get { return m_ColorValue; }
            set { m_ColorValue = value; }
        }

        /// <summary>
        /// Gets or sets if control is enabled, modifying the control behaviour
        /// </summary>
        public new bool Enabled
        {
            get { return m_IsEnabled; }
            // Recolours at once so a disabled control shows white instead of the stored colour.
            set { m_IsEnabled = value; SetControlProperties(); }
        }

        /// <summary>
        /// Gets or sets is value is null
        /// </summary>
        public bool IsNullValue
        {
            get { return m_IsNullValue; }
            set { m_IsNullValue = value; }
        }

        #endregion

        #region Public methods

        /// <summary>
        /// Class constructor
        /// </summary>
        public ColorCtrl()
        {
            InitializeComponent();
            this.m_ColorValue = 0;
            this.m_IsNullValue = false;
        }

        /// <summary>
        /// Fills control with specific values, and with an associated label
        /// </summary>
        /// <param name="dataValue">Control color value int hexadecimal</param>
        /// <param name="linkedLabel">Associated label control to control visibility</param>
        /// <returns>False if exception is raised. True otherwise.</returns>
        public bool InitControl(IntegerData dataValue, Label linkedLabel)
        {
            bool res = true;
            try
            {
                // Set before the text box is filled so SetControlProperties paints the new value
                // rather than white.
                this.m_IsEnabled = true;

                // XML data
                res = this.txtColor.InitControl(dataValue, linkedLabel, null);
                // Colour and label are left unchanged when the text box rejects the data.
                if (res)
                {
                    this.m_ColorValue = dataValue.CurrentValue;
                    // Must run after the text box holds the value, because the painted colour is
                    // parsed from its text.
                    this.SetControlProperties();

                    // Label
                    if (linkedLabel != null)
                    {
                        // The label follows the data's visibility so a hidden field leaves no
                        // caption behind.
                        linkedLabel.Visible = dataValue.IsVisible;
                    }
                }
            }
            catch (Exception)
            {
                res = false;
            }

            return res;
        }

        /// <summary>
        /// Fills control with specific value
        /// </summary>
        /// <param name="dataValue">Control color value int hexadecimal</param>
        /// <returns>False if exception is raised. True otherwise.</returns>
        public bool InitControl(IntegerData dataValue)
        {
            // Same as the two-argument form with no label; the label visibility step is skipped.
            return (this.InitControl(dataValue, null));
        }

        /// <summary>
        /// Associates data to control
        /// </summary>
        /// <param name="dataValue">Control color value int hexadecimal</param>
        /// <returns>False if exception is raised. True otherwise.</returns>
        public bool AddDefaultDataBindings(object dataValue)
        {
            bool res = true;
            try
            {
                // Any other type returns false without binding, so the caller can tell the data
                // was not usable.
                res = (dataValue is IntegerData);
                // The null check makes repeated calls harmless; adding a second binding for the
                // same property would throw.
                if (res && (this.DataBindings["ColorValue"] == null))
                {
                    this.DataBindings.Add("ColorValue", dataValue, "CurrentValue");
                }
            }
            catch (Exception)
            {
                res = false;
            }

            return res;
        }

        /// <summary>
        /// Associates null indicator value to control
        /// </summary>
        /// <param name="dataValue">Control color value int hexadecimal</param>
        /// <returns>False if exception is raised. True otherwise.</returns>
        public bool AddNullDataBindings(object dataValue)
        {
            bool res = true;
            try
            {
                res = (dataValue is IntegerData);
                // As with ColorValue, only one IsNullValue binding is ever added.
                if (res && (this.DataBindings["IsNullValue"] == null))
                {
                    this.DataBindings.Add("IsNullValue", dataValue, "IsNull");
                }
            }
            catch (Exception)
            {
                res = false;
            }

            return res;
        }

        #endregion

        #region Events

        /// <summary>
        /// Opens dialog form to modify control color
        /// </summary>
        /// <param name="sender">Object that raises event</param>
        /// <param name="e">Event parameters</param>
        private void btnColor_Click(object sender, EventArgs e)
        {
            this.ChangeColor();
        }

        /// <summary>
        /// Eliminates text box selection when mouse is down
        /// </summary>
        /// <param name="sender">Object that raises event</param>
        /// <param name="e">Event parameters</param>
        private void txtColor_MouseDown(object sender, MouseEventArgs e)
        {
            // Clearing the selection on every press and move keeps the colour-filled box from
            // showing highlighted text.
            this.txtColor.Select(0, 0);
        }

        /// <summary>
        /// Opens dialog form to modify control color on MouseDoubleClick
        /// </summary>
        /// <param name="sender">Object that raises event</param>
        /// <param name="e">Event parameters</param>
        private void txtColor_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            // The button is disabled when the control is disabled, but the text box still gets
            // double clicks, so the check is needed here.
            if (this.m_IsEnabled)
            {
                this.ChangeColor();
            }
        }

        /// <summary>
        /// Eliminates text box selection when mouse is moved
        /// </summary>
        /// <param name="sender">Object that raises event</param>
        /// <param name="e">Event parameters</param>
        private void txtColor_MouseMove(object sender, MouseEventArgs e)
        {
            this.txtColor.Select(0, 0);
        }

        /// <summary>
        /// Marks event as handled
        /// </summary>
        /// <param name="sender">Object that raises event</param>
        /// <param name="e">Event parameters</param>
        private void txtColor_KeyDown(object sender, KeyEventArgs e)
        {
            // Swallows key presses so the value can only change through the colour picker.
            e.Handled = true;
            e.SuppressKeyPress = true;
        }

        /// <summary>
        /// Removes focus from textbox
        /// </summary>
        /// <param name="sender">Object that raises event</param>
        /// <param name="e">Event parameters</param>
        private void txtColor_GotFocus(object sender, EventArgs e)
        {
            // Hides the caret so the focused box looks like a colour swatch, not an editable
            // field.
            CtrlManager.HideCaret(this.txtColor.Handle);
            this.txtColor.Select(0, 0);
        }

        #endregion

        #region Private methods

        /// <summary>
        /// Opens dialog form to modify and edit control color value
        /// </summary>
        private void ChangeColor()
        {
            try
            {
                ColorDialog colorDialog = new ColorDialog();

                // show last used colors in dialog
                int[] customColors = ColorManager.GetCustomColors();
                if (customColors != null)
                {
                    colorDialog.CustomColors = customColors;
                }

                // select current color in dialog
                int colorValue = 0;
                // Text that is empty or not an integer opens the picker on colour value 0.
                bool res = int.TryParse(this.txtColor.Text, out colorValue);
                if (!res)
                {
                    colorValue = 0;
                }
                colorDialog.Color = ColorManager.ColorFromVcRgb(colorValue);

                if (colorDialog.ShowDialog() == DialogResult.OK)
                {
                    // Clears the null flag before the new value is stored, so the field is no
                    // longer treated as null once a colour is chosen.
                    this.Activate();
                    Color color = colorDialog.Color;
                    this.ColorValue = ColorManager.VcRgbFromColor(color);
                    // The text must be updated before SetControlProperties, which takes the
                    // display colour from this text.
                    this.txtColor.Text = this.ColorValue.ToString();
                    this.SetControlProperties();
                }

                // Saved even when the dialog is cancelled, so custom colours edited in the dialog
                // are kept for the next time it opens.
                customColors = colorDialog.CustomColors;
                ColorManager.SetCustomColors(customColors);
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Sets control properties, modifying color, visibility and state
        /// </summary>
        private void SetControlProperties()
        {
            // The button follows the flag; the text box stays enabled so its double-click check
            // decides.
            this.btnColor.Enabled = this.m_IsEnabled;

            int colorValue = 0;
            bool res = int.TryParse(this.txtColor.Text, out colorValue);
            // Fore and back colours match so the number is invisible and the box shows only the
            // colour; white marks disabled or unparsable text.
            if (res && this.m_IsEnabled)
            {
                this.txtColor.ForeColor = ColorManager.ColorFromVcRgb(colorValue);
                this.txtColor.BackColor = ColorManager.ColorFromVcRgb(colorValue);
            }
            else
            {
                this.txtColor.ForeColor = Color.White;
                this.txtColor.BackColor = Color.White;
            }
        }

        /// <summary>
        /// Activates control option of null value
        /// </summary>
        private void Activate()
        {
            // Does nothing when the value is not null, so the binding is only written on the
            // change from null to set.
            if (this.IsNullValue)
            {
                this.IsNullValue = false;
                if (this.DataBindings["IsNullValue"] != null)
                {
                    // Pushes the cleared flag to the data source at once instead of waiting for
                    // validation.
                    this.DataBindings["IsNullValue"].WriteValue();
                }
            }
        }

        #endregion

        #region Component Designer generated code

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Required method for Designer support
        /// </summary>
        private void InitializeComponent()
        {
            this.btnColor = new System.Windows.Forms.Button();
            this.txtColor = new XmlTextBox();
            this.SuspendLayout();
            // 
            // btnColor
            // 
            this.btnColor.Location = new System.Drawing.Point(45, 0);
            this.btnColor.Name = "btnColor";
            this.btnColor.Size = new System.Drawing.Size(27, 20);
            this.btnColor.TabIndex = 1;
            this.btnColor.Text = "...";
            this.btnColor.UseVisualStyleBackColor = true;
            this.btnColor.Click += new System.EventHandler(this.btnColor_Click);
            // 
            // txtColor
            // 
            this.txtColor.Cursor = System.Windows.Forms.Cursors.Default;
            this.txtColor.DefaultValue = "";
            this.txtColor.IsMandatory = false;
            this.txtColor.IsNullValue = false;
            this.txtColor.LinkedLabel = null;
            this.txtColor.Location = new System.Drawing.Point(0, 0);
            this.txtColor.MeasureLabel = null;
            this.txtColor.Name = "txtColor";
            this.txtColor.Size = new System.Drawing.Size(44, 20);
            this.txtColor.TabIndex = 0;
            this.txtColor.MouseDown += new System.Windows.Forms.MouseEventHandler(this.txtColor_MouseDown);
            this.txtColor.MouseMove += new System.Windows.Forms.MouseEventHandler(this.txtColor_MouseMove);
            this.txtColor.GotFocus += new System.EventHandler(this.txtColor_GotFocus);
            this.txtColor.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.txtColor_MouseDoubleClick);
            this.txtColor.KeyDown += new System.Windows.Forms.KeyEventHandler(this.txtColor_KeyDown);
            // 
            // ColorCtrl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.btnColor);
            this.Controls.Add(this.txtColor);
            this.Name = "ColorCtrl";
            this.Size = new System.Drawing.Size(73, 20);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion
    }
}
