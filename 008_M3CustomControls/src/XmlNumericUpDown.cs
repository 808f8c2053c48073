namespace M3CustomControls
{
    using System;
    using System.ComponentModel;
    using System.Drawing;
    using System.Reflection;
    using System.Windows.Forms;
    using M3XmlDataManager;

    /// <summary>
    /// A NumericUpDown control bound to an Xml Data Manager integer or double field.
    /// </summary>
    public class XmlNumericUpDown : NumericUpDown
    {
        #region Constructors
        /// <summary>
        /// Initializes a new instance of the <see cref="XmlNumericUpDown"/> class.
        /// </summary>
        public XmlNumericUpDown()
        {
            // Required designer variable.
            this.InitializeComponent();

            // Get the TextBox.
            this.m_TextBox = this.GetTextBox();

            // Set the default properties.
            this.m_IsKeyPressEnabled = true;
            this.m_LinkedLabel = null;
            this.m_MeasureLabel = null;
            this.m_DefaultValue = 0;
            this.m_OldValue = 0;
            this.m_IsMandatory = false;
            this.m_IsNullValue = false;
        }
        #endregion

        #region Property & Data Variable
        /// <summary>
        /// Gets or sets the Xml Data Manager Label. 
        /// </summary>
        public Label LinkedLabel
        {
            get
            {
                return this.m_LinkedLabel;
            }

            set
            {
                this.m_LinkedLabel = value;
            }
        } private Label m_LinkedLabel;

        /// <summary>
        /// Gets or sets the Xml Data Manager Measure Label. 
        /// </summary>
        public Label MeasureLabel
        {
            get
            {
                return this.m_MeasureLabel;
            }

            set
            {
                this.m_MeasureLabel = value;
            }
        } private Label m_MeasureLabel;
        
        /// <summary>
        /// Gets or sets the default value. 
        /// </summary>
        public decimal DefaultValue
        {
            get
            {
                return this.m_DefaultValue;
            }

            set
            {
                this.m_DefaultValue = value;
            }
        } private decimal m_DefaultValue;
        
        /// <summary>
        /// Gets or sets the OldValue value. 
        /// </summary>
        public decimal OldValue
        {
            get
            {
                return this.m_OldValue;
            }

            set
            {
                this.m_OldValue = value;
            }
        } private decimal m_OldValue;

        /// <summary>
        /// Gets or sets a value indicating whether the control value is a mandatory value. 
        /// </summary>
        public bool IsMandatory
        {
            get
            {
                return this.m_IsMandatory;
            }

            set
            {
                this.m_IsMandatory = value;
            }
        } private bool m_IsMandatory;

        /// <summary>
        /// Gets or sets a value indicating whether the control value is a null value. 
        /// </summary>
        public bool IsNullValue
        {
            get
            {
                return this.m_IsNullValue;
            }

            set
            {
                this.m_IsNullValue = value;
                // A null value is hidden by painting the text in the back colour; the number stays
                // in Value and is not cleared.
                if (this.m_IsNullValue)
                {
                    this.ForeColor = this.BackColor;
                }
                else
                {
                    this.ForeColor = SystemColors.WindowText;
                }
            }
        } private bool m_IsNullValue;

        /// <summary>
        /// Gets the TextBoxBounds.
        /// </summary>
        public Rectangle TextBoxBounds
        {
            get
            {
                Rectangle bounds = this.m_TextBox.Bounds;
                // The width runs from the control's left edge to the right edge of the edit box,
                // leaving out the spin buttons; a box at X 2 and width 60 gives a width of 62.
                int width = bounds.X + this.m_TextBox.Bounds.Width;

                return new Rectangle(0, 0, width, this.Bounds.Height);
            }
        }

        /// <summary>
        /// The internal TextBox of the control.
        /// </summary>
        private TextBox m_TextBox;

        /// <summary>
        /// A value indicating whether the pending key press is accepted.
        /// </summary>
        private bool m_IsKeyPressEnabled;

        /// <summary>
        /// Required designer variable.
        /// </summary>
        private IContainer components;
        #endregion

        #region Data Binding Methods
        /// <summary>
        /// Initialize the NumericUpDown control with the indicated Integer or Double Data.
        /// </summary>
        /// <param name="dataValue">A object FieldData.</param>
        /// <param name="linkedLabel">A Linked Label.</param>
        /// <param name="measureLabel">A Measure Label.</param>
        /// <returns>A value, true if succeeded otherwise false.</returns>
        public bool InitControl(object dataValue, Label linkedLabel, Label measureLabel)
        {
            bool status = true;
            try
            {
                bool isEnabled = true;
                bool isVisible = true;
                bool isNullValue = true;
                bool isUsed = true;

                // Initialize single data: Integer data.
                if (dataValue is IntegerData)
                {
                    IntegerData singleData = (IntegerData)dataValue;
                    // Minimum and Maximum are set before Value, because NumericUpDown throws when
                    // Value lies outside the range; the catch then returns false.
                    this.DecimalPlaces = 0;
                    this.Minimum = Convert.ToDecimal(singleData.MinValue);
                    this.Maximum = Convert.ToDecimal(singleData.MaxValue);
                    this.Increment = Convert.ToDecimal(singleData.Increment);
                    this.m_DefaultValue = Convert.ToDecimal(singleData.DefaultValue);

                    isEnabled = singleData.IsEnabled;
                    isVisible = singleData.IsVisible;
                    isNullValue = singleData.IsNull;
                    isUsed = singleData.IsUsed;
                    // A null or unused field starts at its default and is not mandatory; OldValue
                    // becomes the value that a rejected entry is put back to.
                    if (isNullValue || !isUsed)
                    {
                        this.Value = this.m_DefaultValue;
                        this.m_OldValue = this.m_DefaultValue;
                        this.m_IsMandatory = false;
                    }
                    else
                    {
                        this.Value = Convert.ToDecimal(singleData.CurrentValue);
                        this.m_OldValue = Convert.ToDecimal(singleData.CurrentValue);
                        this.m_IsMandatory = singleData.IsMandatory;
                    }
                }

                // Initialize single data: Double data.
                else if (dataValue is DoubleData)
                {
                    DoubleData singleData = (DoubleData)dataValue;
                    // DecimalPlaces is set before the limits and value, so they are shown with the
                    // field's own precision.
                    this.DecimalPlaces = singleData.DecimalPlaces;
                    this.Minimum = Convert.ToDecimal(singleData.MinValue);
                    this.Maximum = Convert.ToDecimal(singleData.MaxValue);
                    this.Increment = Convert.ToDecimal(singleData.Increment);
                    this.m_DefaultValue = Convert.ToDecimal(singleData.DefaultValue);

                    isEnabled = singleData.IsEnabled;
                    isVisible = singleData.IsVisible;
                    isNullValue = singleData.IsNull;
                    isUsed = singleData.IsUsed;
                    if (isNullValue || !isUsed)
                    {
                        this.Value = this.m_DefaultValue;
                        this.m_OldValue = this.m_DefaultValue;
                        this.m_IsMandatory = false;
                    }
                    else
                    {
                        this.Value = Convert.ToDecimal(singleData.CurrentValue);
                        this.m_OldValue = Convert.ToDecimal(singleData.CurrentValue);
                        this.m_IsMandatory = singleData.IsMandatory;
                    }
                }

                // Set the Null value flag.
                this.IsNullValue = isNullValue;

                // Set if the control is to be enabled.
                this.Enabled = isEnabled;

                // Set if the control is to be visible.
                this.Visible = isVisible;

                // If this is a null, disabled or hidden data, it is not mandatory.
                if (isNullValue || !isEnabled || !isVisible)
                {
                    this.IsMandatory = false;
                }

                // Set Liked Labels.
                if (linkedLabel != null)
                {
                    this.m_LinkedLabel = linkedLabel;
                    this.m_LinkedLabel.Visible = isVisible;
                }

                // Set Measure Labels.
                if (measureLabel != null)
                {
                    this.m_MeasureLabel = measureLabel;
                    this.m_MeasureLabel.Visible = isVisible;
                }
            }
            catch (Exception)
            {
                status = false;
            }
            return status;
        }

        /// <summary>
        /// Initialize the NumericUpDown control with the indicated Integer or Double Data.
        /// </summary>
        /// <param name="dataValue">A Object FieldData.</param>
        /// <param name="linkedLabel">A Linked Label.</param>
        /// <returns>Returns true if succeeded.</returns>
        public bool InitControl(object dataValue, Label linkedLabel)
        {
            return this.InitControl(dataValue, linkedLabel, null);
        }

        /// <summary>
        /// Initialize the NumericUpDown control with the indicated Integer or Double Data.
        /// </summary>
        /// <param name="dataValue">A Object FieldData.</param>
        /// <returns>Returns true if succeeded.</returns>
        public bool InitControl(object dataValue)
        {
            return this.InitControl(dataValue, null, null);
        }

        /// <summary>
        /// Add Default Data Bindings.
        /// </summary>
        /// <param name="dataValue">A object FieldData.</param>
        /// <returns>Returns true if succeeded.</returns>
        public bool AddDefaultDataBindings(object dataValue)
        {
            bool status = true;
            try
            {
                // Only IntegerData and DoubleData can be bound; any other object gives false
                // without touching the bindings.
                status = dataValue is IntegerData || dataValue is DoubleData;
                if (status)
                {
                    if (this.DataBindings["Value"] == null)
                    {
                        this.DataBindings.Add("Value", dataValue, "CurrentValue");
                    }
                }
            }
            catch (Exception)
            {
                status = false;
            }
            return status; 
        }

        /// <summary>
        /// Add Null Data Bindings.
        /// </summary>
        /// <param name="dataValue">A object FieldData.</param>
        /// <returns>Returns true if succeeded.</returns>
        public bool AddNullDataBindings(object dataValue)
        {
            bool status = true;
            try
            {
                status = dataValue is IntegerData || dataValue is DoubleData;
                if (status)
                {
                    if (this.DataBindings["IsNullValue"] == null)
                    {
                        this.DataBindings.Add("IsNullValue", dataValue, "IsNull");
                    }
                }
            }
            catch (Exception)
            {
                status = false;
            }
            return status; 
        }

        /// <summary>
        /// <para>To activate an optional control.</para>
        /// </summary>
        public void Activate()
        {
            if (this.IsNullValue)
            {
                this.IsNullValue = false;
                if (this.DataBindings["IsNullValue"] != null)
                {
                    this.DataBindings["IsNullValue"].WriteValue();
                }
            }
        }

        /// <summary>
        /// Refresh All Values.
        /// </summary>
        /// <returns>Returns true if succeeded.</returns>
        public bool RefreshData()
        {
            bool status = true;
            try
            {
                foreach (Binding binding in this.DataBindings)
                {
                    binding.ReadValue();
                }
            }
            catch (Exception)
            {
                status = false;
            }
            return status;
        }

        /// <summary>
        /// <para>Refresh Values of Data Bindings</para>
        /// </summary>
        /// <returns>A value, true if succeeded.</returns>
        public bool RefreshDataBindings()
        {
            bool status = true;
            try
            {
                foreach (Binding binding in this.DataBindings)
                {
                    binding.WriteValue();
                }
            }
            catch (Exception)
            {
                status = false;
            }

            return status;
        }

        /// <summary>
        /// <para>Clear Data Bindings</para>
        /// </summary>
        /// <returns>Returns true if succeeded.</returns>
        public bool ClearDataBindings()
        {
            bool status = true;
            try
            {
                this.DataBindings.Clear();
            }
            catch (Exception)
            {
                status = false;
            }

            return status;
        }
        #endregion

        #region Overidden Methods
        /// <summary>
        /// Carry out pre-KeyEvent processing for the KeyDown message.
        /// </summary>
        /// <param name="e">A <see cref="KeyEventArgs"/> object that contains the event data.</param>
        protected override void OnKeyDown(KeyEventArgs e)
        {
            // A disabled control ignores keys, so it cannot be made active or edited from the
            // keyboard.
            if (this.Enabled == false)
            {
                return;
            }

            // Each key starts out accepted; the checks below may turn this off, and OnKeyPress
            // reads the result and then resets it.
            this.m_IsKeyPressEnabled = true;
            this.Activate();
            base.OnKeyDown(e);

            int position = this.m_TextBox.SelectionStart;
            int count = this.m_TextBox.SelectionLength;

            // newText is built as the text the key would leave behind: the selection removed first,
            // then the key's edit applied at the caret.
            string newText = this.m_TextBox.Text;
            if (count > 0)
            {
                newText = newText.Remove(position, count);
            }

            switch (e.KeyCode)
            {
                case Keys.Back:
                    // With a selection, Back only removes the selection, which was already taken
                    // out above.
                    if (count == 0 && position > 0)
                    {
                        // Delete previous character
                        newText = newText.Remove(position - 1, 1);
                    }

                    break;

                case Keys.Delete:
                    if (count == 0 && position < newText.Length)
                    {
                        // Delete next character
                        newText = newText.Remove(position, 1);
                    }

                    break;

                default:
                    string character = string.Empty;

                    if ((int)e.KeyCode >= (int)Keys.NumPad0 && (int)e.KeyCode <= (int)Keys.NumPad9)
                    {
                        int digit = (int)e.KeyCode - (int)Keys.NumPad0;
                        character = digit.ToString();
                    }
                    else if ((int)e.KeyCode >= (int)Keys.D0 && (int)e.KeyCode <= (int)Keys.D9)
                    {
                        int digit = (int)e.KeyCode - (int)Keys.D0;
                        character = digit.ToString();
                    }
                    else if (e.KeyCode == Keys.Subtract || e.KeyCode == Keys.OemMinus)
                    {
                        // A minus sign is accepted only when the range allows negative numbers.
                        this.m_IsKeyPressEnabled = this.Minimum < 0;
                        if (this.m_IsKeyPressEnabled)
                        {
                            character = "-";
                        }
                    }
                    else if (e.KeyCode == Keys.Oemcomma)
                    {
                        // Only the decimal separator of the current culture is accepted; the other
                        // one is turned down.
                        this.m_IsKeyPressEnabled = CtrlResourceManager.IsCommaDecimalSeparator();
                        if (this.m_IsKeyPressEnabled)
                        {
                            character = ",";
                        }
                    }
                    else if (e.KeyCode == Keys.OemPeriod || e.KeyCode == Keys.Decimal )
                    {
                        this.m_IsKeyPressEnabled = !CtrlResourceManager.IsCommaDecimalSeparator();
                        if (this.m_IsKeyPressEnabled)
                        {
                            character = ".";
                        }
                    }
                    else if (e.KeyCode == Keys.Return)
                    {
                       // Return adds nothing, so the check below only looks at the text as it
                       // stands.
                       character = string.Empty;
                    }
                    else
                    {
                        // Other keys are turned into a character straight from the key code, so
                        // letters make text that does not parse and are rejected.
                        character = ((char)e.KeyCode).ToString();
                    }

                    newText = newText.Insert(position, character);
                    break;
            }
            
            // A key already turned down is rejected again unless the text left behind is empty.
            if (this.m_IsKeyPressEnabled == true)
            {
                decimal newValue = 0;
                this.m_IsKeyPressEnabled = decimal.TryParse(newText, out newValue);

                if (this.m_IsKeyPressEnabled == true)
                {
                    string oldText = this.m_TextBox.Text;

                    decimal oldValue = 0;
                    if (decimal.TryParse(oldText, out oldValue) == true)
                    {
                        // When the old text already parsed and the key leaves the text unchanged,
                        // the key is rejected.
                        this.m_IsKeyPressEnabled = (string.Compare(oldText, newText) != 0);
                    }

                    if (this.m_IsKeyPressEnabled == true)
                    {
                        // A number outside Minimum to Maximum is rejected as it is typed; with a
                        // range of 0 to 100, typing 5 after 10 gives 105 and the key is dropped.
                        this.m_IsKeyPressEnabled = (newValue >= this.Minimum && newValue <= this.Maximum);
                    }
                }
                else
                {
                    // A text that does not parse is allowed only when it is a lone minus sign, so
                    // a negative number can be started.
                    this.m_IsKeyPressEnabled = (string.Compare(newText, "-") == 0);
                }
            }
            else if (string.IsNullOrEmpty(newText))
            {
                // Clearing all the text is always allowed, even after the checks above turn a key
                // down.
                this.m_IsKeyPressEnabled = true;
            }
        }

        /// <summary>
        /// Carry out pre-KeyEvent processing for the KeyPress message.
        /// </summary>
        /// <param name="e">A <see cref="KeyPressEventArgs"/> object that contains the event data.</param>
        protected override void OnKeyPress(KeyPressEventArgs e)
        {
            if (this.Enabled == false)
            {
                return;
            }

            if (this.m_IsKeyPressEnabled == true) 
            { 
                base.OnKeyPress(e); 
            }
            else
            {
                // Setting Handled stops the character reaching the edit box, which is how a key
                // turned down in OnKeyDown is blocked.
                e.Handled = true; 
            }

            // The flag is reset so a key that was turned down does not also block the next
            // ValueChanged or validation.
            this.m_IsKeyPressEnabled = true;
        }

        /// <summary>
        /// Carry out pre-ValidatingEvent processing for the Validating message.
        /// </summary>
        /// <param name="e">A <see cref="CancelEventArgs"/> object that contains the event data.</param>
        protected override void OnValidating(CancelEventArgs e)
        {
            string selectedField = this.m_TextBox.Text;

            decimal fieldValue = 0;

            // The text shown is always checked here, whatever the last key left in the flag.
            this.m_IsKeyPressEnabled = decimal.TryParse(selectedField, out fieldValue);
            if (this.m_IsKeyPressEnabled == true)
            {
                this.m_IsKeyPressEnabled = (fieldValue >= this.Minimum && fieldValue <= this.Maximum);
            }

            if (this.m_IsKeyPressEnabled == true)
            {
                base.OnValidating(e);
            }
            else
            {
                // Cancel keeps the focus in the control, and the text and Value are both put back
                // to OldValue, so a bad entry is never committed.
                e.Cancel = true;
                this.m_TextBox.Text = this.OldValue.ToString();
                this.Value = this.OldValue;
            }
        }

        /// <summary>
        /// Carry out pre-MouseEvent processing for the MouseDown message.
        /// </summary>
        /// <param name="e">A <see cref="MouseEventArgs"/> object that contains the event data.</param>
        protected override void OnMouseDown(MouseEventArgs e)
        {
            if (this.Enabled == false)
            {
                return;
            }

            this.Activate();
            base.OnMouseDown(e);
        }

        /// <summary>
        /// Carry out pre-ValueChangedEvent processing for the ValueChanged message.
        /// </summary>
        /// <param name="e">A <see cref="EventArgs"/> object that contains the event data.</param>
        protected override void OnValueChanged(EventArgs e)
        {
            // Raise the event if the user did not set an empty value
            if (this.IsNullValue == false && this.m_IsKeyPressEnabled == true)
            {
                base.OnValueChanged(e);
            }

            // Update the data value for the control.
            if (this.IsNullValue == false && this.Visible == false)
            {
                Binding dataBindind = this.DataBindings["Value"];
                if (dataBindind != null)
                {
                    if (dataBindind.DataSource is IntegerData)
                    {
                        IntegerData data = (IntegerData)dataBindind.DataSource;
                        // Convert.ToInt32 rounds to the nearest even number, so a value of 2.5 is
                        // stored as 2.
                        data.CurrentValue = Convert.ToInt32(this.Value);
                    }
                    else if (dataBindind.DataSource is DoubleData)
                    {
                        DoubleData data = (DoubleData)dataBindind.DataSource;
                        data.CurrentValue = (double)this.Value;
                    }
                }
            }

            this.m_IsKeyPressEnabled = true;
        }

        /// <summary>
        /// Carry out pre-EnterEvent processing for the Enter message.
        /// </summary>
        /// <param name="e">A <see cref="EventArgs"/> object that contains the event data.</param>
        protected override void OnEnter(EventArgs e)
        {
            if (this.Enabled == false)
            {
                return;
            }

            base.OnEnter(e);
            // The length covers the value plus the decimal places and a separator, so the whole
            // number shown is selected when the control gets the focus.
            this.Select(0, this.Value.ToString().Length + this.DecimalPlaces + 1);
        }

        /// <summary>
        /// Carry out pre-LeaveEvent processing for the Leave message.
        /// </summary>
        /// <param name="e">A <see cref="EventArgs"/> object that contains the event data.</param>
        protected override void OnLeave(EventArgs e)
        {
            // Mono parses the typed text only after Leave, and not at all once it has lost track
            // of a user edit: the text reaches Value here, before the Leave handlers run.
            this.ParseEditText();
            base.OnLeave(e);
        }

        /// <summary>
        /// Increments the value; the control takes the focus first, as a click on the spin buttons
        /// gives it (Mono's buttons do not).
        /// </summary>
        public override void UpButton()
        {
            this.Focus();
            base.UpButton();
        }

        /// <summary>
        /// Decrements the value; the control takes the focus first, as in UpButton.
        /// </summary>
        public override void DownButton()
        {
            this.Focus();
            base.DownButton();
        }
        #endregion

        #region Private Internal Methods
        /// <summary>
        /// To retrieve an internal TextBox reference.
        /// </summary>
        /// <returns>A TextBox object.</returns>
        private TextBox GetTextBox()
        {
            // Mono names the inner text box "txtView".
            return (this.GetPrivateFieldValue(this, "upDownEdit") ?? this.GetPrivateFieldValue(this, "txtView")) as TextBox;
        }

        /// <summary>
        /// To get the Object reference.
        /// </summary>
        /// <param name="obj">An object.</param>
        /// <param name="fieldName">A field name.</param>
        /// <returns>An object.</returns>
        private object GetPrivateFieldValue(object obj, string fieldName)
        {
            // The search walks up the base types, because the field is declared on a base class
            // and not on this one.
            for (Type type = obj.GetType(); type != null; type = type.BaseType)
            {
                FieldInfo[] fieldInfos = type.GetFields(BindingFlags.NonPublic | BindingFlags.Instance);
                if (fieldInfos != null)
                {
                    foreach (FieldInfo field in fieldInfos)
                    {
                        if (field.Name == fieldName)
                        {
                            return field.GetValue(obj);
                        }
                    }
                }
            }

            return null;
        }
        #endregion

        #region Overidden Methods
        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">The value true if managed resources should be disposed otherwise false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }

            base.Dispose(disposing);
        }
        #endregion

        #region Component Designer generated code
        /// <summary>
        /// Initialize the component.
        /// </summary>
        private void InitializeComponent()
        {
            ((System.ComponentModel.ISupportInitialize)(this)).BeginInit();
            this.SuspendLayout();
            // 
            // XmlNumericUpDown
            // 
            ((System.ComponentModel.ISupportInitialize)(this)).EndInit();
            this.ResumeLayout(false);
        }  
        #endregion
    }
}
