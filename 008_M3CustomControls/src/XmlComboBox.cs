namespace M3CustomControls
{
    using System;
    using System.ComponentModel;
    using System.Windows.Forms;
    using M3XmlDataManager;

    /// <summary>
    /// A ComboBox control bound to an Xml Data Manager string field.
    /// </summary>
    public class XmlComboBox : ComboBox
    {
        #region Constructors
        /// <summary>
        /// Initializes a new instance of the <see cref="XmlComboBox"/> class.
        /// </summary>
        public XmlComboBox()
        {
            // Required designer variable.
            this.InitializeComponent();

            // Set the default property values.
            this.DropDownStyle = ComboBoxStyle.DropDownList;
            this.m_LinkedLabel = null;
            this.m_MeasureLabel = null;
            this.m_DefaultIndex = -1;
            this.m_DefaultValue = string.Empty;
            this.m_IsMandatory = false;
            this.m_IsNullValue = false;
            this.m_CtrlType = FieldData.CustomControlType.ComboList;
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
        /// Gets or sets the default value index. 
        /// </summary>
        public int DefaultIndex
        {
            get
            {
                return this.m_DefaultIndex;
            }

            set
            {
                this.m_DefaultIndex = value;
            }
        } private int m_DefaultIndex;

        /// <summary>
        /// Gets or sets the default value text. 
        /// </summary>
        public string DefaultValue
        {
            get
            {
                return this.m_DefaultValue;
            }

            set
            {
                this.m_DefaultValue = value;
            }
        } private string m_DefaultValue;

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
                if (this.m_IsNullValue)
                {
                    // Clearing the selection shows an empty box for a null value; clearing the
                    // flag never restores an item, so the caller must set one afterwards.
                    this.SelectedIndex = -1;
                }
            }
        } private bool m_IsNullValue;

        /// <summary>
        /// The control type of the bound data.
        /// </summary>
        private FieldData.CustomControlType m_CtrlType;

        /// <summary>
        /// Required designer variable.
        /// </summary>
        private IContainer components;
        #endregion
        #region Data Binding Methods
        /// <summary>
        /// Initialize the ComboBox control with the indicated String Data.
        /// </summary>
        /// <param name="dataValue">A StringData object.</param>
        /// <param name="linkedLabel">A Linked Label.</param>
        /// <param name="measureLabel">A Measure Label.</param>
        /// <returns>The value true if succeeded, otherwise false.</returns>
        public bool InitControl(StringData dataValue, Label linkedLabel, Label measureLabel)
        {
            bool status = true;
            try
            {
                // Set Items.
                this.Items.Clear();
                if (dataValue.Items != null)
                {
                    this.Items.AddRange(dataValue.Items);
                }

                bool isNullValue = dataValue.IsNull;
                bool isUsed = dataValue.IsUsed;

                // Set the control type.
                this.m_CtrlType = dataValue.CtrlType;
                if (this.m_CtrlType == FieldData.CustomControlType.ComboList)
                {
                    // For a ComboList field the value is the item index; every other control type
                    // binds by text, which is why DefaultValue and DefaultIndex are kept apart.
                    this.m_DefaultIndex = dataValue.DefaultIndex;

                    // A null or unused field shows its default and cannot be mandatory, since the
                    // user has nothing of their own to fill in yet.
                    if (isNullValue || !isUsed)
                    {
                        // Setting SelectedIndex raises TextChanged, and IsNullValue still holds
                        // its old state here, so whether that event is raised follows the previous
                        // field.
                        this.SelectedIndex = this.m_DefaultIndex;
                        this.m_IsMandatory = false;
                    }
                    else
                    {
                        // CurrentIndex must lie between -1 and Items.Count - 1; any other index
                        // throws, and the catch below turns that into a false return.
                        this.SelectedIndex = dataValue.CurrentIndex;  
                        this.m_IsMandatory = dataValue.IsMandatory;
                    }
                }
                else
                {
                    this.m_DefaultValue = dataValue.DefaultValue;
                    if (isNullValue || !isUsed)
                    {
                        this.Text = this.m_DefaultValue;
                        this.m_IsMandatory = false;
                    }
                    else
                    {
                        this.Text = dataValue.CurrentValue;
                        this.m_IsMandatory = dataValue.IsMandatory;
                    }
                }

                // Set the Null value flag.
                this.IsNullValue = isNullValue;

                // Set if the control is to be enabled.
                this.Enabled = dataValue.IsEnabled;

                // Set if the control is to be visible.
                this.Visible = dataValue.IsVisible;

                // If this is a null, disabled or hidden data, it is not mandatory.
                if (isNullValue || !dataValue.IsEnabled || !dataValue.IsVisible)
                {
                    this.IsMandatory = false;
                }

                // Set Liked Labels.
                if (linkedLabel != null)
                {
                    this.m_LinkedLabel = linkedLabel;
                    // The labels follow the field's visibility, so a hidden field leaves no
                    // caption or unit text on the form.
                    this.m_LinkedLabel.Visible = dataValue.IsVisible;
                }

                // Set Measure Labels.
                if (measureLabel != null)
                {
                    this.m_MeasureLabel = measureLabel;
                    this.m_MeasureLabel.Visible = dataValue.IsVisible;
                }
            }
            catch (Exception)
            {
                // Any failure, including a null dataValue or an index out of range, only gives
                // false; whatever steps ran before it stay applied.
                status = false;
            }
            return status;
        }

        /// <summary>
        /// Initialize the ComboBox control with the indicated String Data.
        /// </summary>
        /// <param name="dataValue">A StringData object.</param>
        /// <param name="linkedLabel">A Linked Label.</param>
        /// <returns>Returns true if succeeded.</returns>
        public bool InitControl(StringData dataValue, Label linkedLabel)
        {
            return this.InitControl(dataValue, linkedLabel, null);
        }

        /// <summary>
        /// Initialize the ComboBox control with the indicated String Data.
        /// </summary>
        /// <param name="dataValue">A StringData object.</param>
        /// <returns>Returns true if succeeded.</returns>
        public bool InitControl(StringData dataValue)
        {
            return this.InitControl(dataValue, null, null);
        }

        /// <summary>
        /// Add Default Data Bindings.
        /// </summary>
        /// <param name="dataValue">A StringData object.</param>
        /// <returns>Returns true if succeeded.</returns>
        public bool AddDefaultDataBindings(StringData dataValue)
        {
            bool status = true;
            try
            {
                if (dataValue.CtrlType == FieldData.CustomControlType.ComboList)
                {
                    // Each bound property is added only once, so calling this again for the same
                    // control does not throw for a duplicate binding.
                    if (this.DataBindings["SelectedIndex"] == null)
                    {
                        this.DataBindings.Add("SelectedIndex", dataValue, "CurrentIndex");
                    }
                }
                else
                {
                    if (this.DataBindings["Text"] == null)
                    {
                        this.DataBindings.Add("Text", dataValue, "CurrentValue");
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
        /// <param name="dataValue">A StringData object.</param>
        /// <returns>Returns true if succeeded.</returns>
        public bool AddNullDataBindings(StringData dataValue)
        {
            bool status = true;
            try
            {
                if (this.DataBindings["IsNullValue"] == null)
                {
                    // Binding IsNullValue to IsNull lets the null state flow both ways; Activate
                    // writes it back through this binding.
                    this.DataBindings.Add("IsNullValue", dataValue, "IsNull");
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
            // A null control becomes a real value the first time the user touches it, and the
            // field's IsNull is updated to match straight away.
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
                // ReadValue pulls field values into the control, while RefreshDataBindings below
                // pushes control values out to the field.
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
        /// Carry out pre-MouseEvent processing for the MouseDown message.
        /// </summary>
        /// <param name="e">A <see cref="MouseEventArgs"/> object that contains the event data.</param>
        protected override void OnMouseDown(MouseEventArgs e)
        {
            // Activate runs before the base handler, so the drop-down opens on a control that is
            // no longer null.
            this.Activate();
            base.OnMouseDown(e);
        }

        /// <summary>
        /// Carry out pre-SelectedIndexChangedEvent processing for the SelectedIndexChanged message.
        /// </summary>
        /// <param name="e">A <see cref="EventArgs"/> object that contains the event data.</param>
        protected override void OnSelectedIndexChanged(EventArgs e)
        {
            // Mono's drop-down list raises no TextChanged when a selection changes the text shown:
            // it is raised here, before SelectedIndexChanged, as Windows does.
            this.OnTextChanged(e);
            base.OnSelectedIndexChanged(e);
        }

        /// <summary>
        /// Carry out pre-TextChanged processing for the TextChanged message.
        /// </summary>
        /// <param name="e">A <see cref="EventArgs"/> object that contains the event data.</param>
        protected override void OnTextChanged(EventArgs e)
        {
            // Raise the event if the user did not set an empty value
            if (this.IsNullValue == false)
            {
                base.OnTextChanged(e);
            }

            // Update the data value for the control.
            if (this.IsNullValue == false && this.Visible == false)
            {
                if (this.m_CtrlType == FieldData.CustomControlType.ComboList)
                {
                    // The binding is looked up by the same property name AddDefaultDataBindings
                    // used; with no binding, nothing is written.
                    Binding dataBindind = this.DataBindings["SelectedIndex"];
                    if (dataBindind != null && dataBindind.DataSource is StringData)
                    {
                        StringData data = (StringData)dataBindind.DataSource;
                        data.CurrentIndex = this.SelectedIndex;
                    }
                }
                else
                {
                    Binding dataBindind = this.DataBindings["Text"];
                    if (dataBindind != null && dataBindind.DataSource is StringData)
                    {
                        StringData data = (StringData)dataBindind.DataSource;
                        data.CurrentValue = this.Text;
                    }
                }
            }
        }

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
            this.SuspendLayout();
            
            this.ResumeLayout(false);
        }  
        #endregion
    }
}
