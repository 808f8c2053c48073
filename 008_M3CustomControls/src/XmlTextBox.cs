/*
 * Shows and edits one value held in a StringData, IntegerData, DoubleData, BooleanData or
 * DateTimeData object inside a WinForms text box. InitControl copies the object's enabled,
 * visible, null, used and mandatory flags into the box and, if passed, into two labels.
 * AddDefaultDataBindings binds Text to the source's CurrentValue, and AddNullDataBindings binds
 * IsNullValue to IsNull. The null flag is shared state: while it is set, OnTextChanged raises no
 * TextChanged. Activate clears the flag on mouse down and writes it back to the source. When the
 * box is read-only, the focus and mouse overrides stop text selection and the caret.
 */
using System;
using System.Windows.Forms;
using System.ComponentModel;
using M3XmlDataManager;

namespace M3CustomControls
{
    public class XmlTextBox : TextBox
    {
        private Label m_LinkedLabel;
        private Label m_MeasureLabel;
        /// <summary>
        /// Filled by InitControl from the source's DefaultValue, turned into text for the integer,
        /// double and boolean types.
        /// </summary>
        private string m_DefaultValue;
        /// <summary>
        /// Ends up true only when InitControl finds the value non-null, used, visible and either
        /// enabled or button-editable, and the source's IsMandatory is true.
        /// </summary>
        private bool m_IsMandatory;
        /// <summary>
        /// Mirrors the source's IsNull. While it is true, OnTextChanged holds back the TextChanged
        /// event and skips its write-back. Activate clears it.
        /// </summary>
        private bool m_IsNullValue;
        /// <summary>
        /// Created in InitializeComponent and disposed in Dispose.
        /// </summary>
        private IContainer components;

        /// <summary>
        /// Also set by InitControl when a label is passed, and InitControl then gives the label the
        /// box's visibility.
        /// </summary>
        public Label LinkedLabel
        {
            get { return m_LinkedLabel; }
            set { m_LinkedLabel = value; }
        }

        public Label MeasureLabel
        {
            get { return m_MeasureLabel; }
            set { m_MeasureLabel = value; }
        }

        public string DefaultValue
        {
            get { return m_DefaultValue; }
            set { m_DefaultValue = value; }
        }

        public bool IsMandatory
        {
            get { return m_IsMandatory; }
            set { m_IsMandatory = value; }
        }

        public bool IsNullValue
        {
            get { return m_IsNullValue; }
            set { m_IsNullValue = value; }
        }

        /// <summary>
        /// InitializeComponent runs first, so components exists before Dispose can run. The box
        /// starts non-mandatory, non-null and with an empty default.
        /// </summary>
        public XmlTextBox()
            : base()
        {
            InitializeComponent();

            m_LinkedLabel = null;
            m_MeasureLabel = null;

            m_DefaultValue = "";

            m_IsMandatory = false;
            m_IsNullValue = false;
        }

        /// <summary>
        /// Picks a branch by the runtime type of dataValue. Any other type leaves the locals at
        /// enabled, visible, null and used, so the box becomes editable and visible, keeps its
        /// text, is marked null and is not mandatory. An exception returns false and leaves
        /// whatever was already applied. Example: IntegerData with CurrentValue 42, IsNull false,
        /// IsUsed true, IsMandatory true, IsEnabled false, and isButtonEditable false gives Text
        /// "42" and ReadOnly true, and the disabled check then clears mandatory.
        /// </summary>
        public bool InitControl(Object dataValue, bool isButtonEditable, Label linkedLabel, Label measureLabel)
        {
            bool result = true;
            try
            {
                bool isEnabled = true;
                bool isVisible = true;
                bool isNull = true;
                bool isUsed = true;

                // Each branch copies the default and the four flags, then sets the text and the
                // mandatory flag.
                if (dataValue is StringData)
                {
                    StringData data = (StringData)dataValue;
                    // Set control "declarated" variables
                    m_DefaultValue = data.DefaultValue;

                    // Get values from corresponding type data
                    isEnabled = data.IsEnabled;
                    isVisible = data.IsVisible;
                    isNull = data.IsNull;
                    isUsed = data.IsUsed;

                    // Set control current values
                    if (isNull || (!isUsed))
                    {
                        // A null or unused value shows empty text and is never mandatory.
                        this.Text = "";
                        m_IsMandatory = false;
                    }
                    else
                    {
                        this.Text = data.CurrentValue;
                        m_IsMandatory = data.IsMandatory;
                    }
                }
                else if (dataValue is IntegerData)
                {
                    IntegerData data = (IntegerData)dataValue;
                    // Set control "declarated" variables
                    m_DefaultValue = data.DefaultValue.ToString();

                    // Get values from corresponding type data
                    isEnabled = data.IsEnabled;
                    isVisible = data.IsVisible;
                    isNull = data.IsNull;
                    isUsed = data.IsUsed;
                    // Here the null flag is set before Text is assigned, so OnTextChanged already
                    // sees the new state. The StringData and DateTimeData branches leave it to the
                    // assignment after the type checks.
                    m_IsNullValue = isNull;

                    // Set control current values
                    if (isNull || (!isUsed))
                    {
                        this.Text = "";
                        m_IsMandatory = false;
                    }
                    else
                    {
                        this.Text = data.CurrentValue.ToString();
                        m_IsMandatory = data.IsMandatory;
                    }
                }
                else if (dataValue is DoubleData)
                {
                    DoubleData data = (DoubleData)dataValue;
                    // Set control "declarated" variables
                    m_DefaultValue = data.DefaultValue.ToString();

                    // Get values from corresponding type data
                    isEnabled = data.IsEnabled;
                    isVisible = data.IsVisible;
                    isNull = data.IsNull;
                    isUsed = data.IsUsed;
                    m_IsNullValue = isNull;

                    // Set control current values
                    if (isNull || (!isUsed))
                    {
                        this.Text = "";
                        m_IsMandatory = false;
                    }
                    else
                    {
                        this.Text = data.CurrentValue.ToString();
                        m_IsMandatory = data.IsMandatory;
                    }
                }
                else if (dataValue is BooleanData)
                {
                    BooleanData data = (BooleanData)dataValue;
                    // Set control "declarated" variables
                    m_DefaultValue = data.DefaultValue.ToString();

                    // Get values from corresponding type data
                    isEnabled = data.IsEnabled;
                    isVisible = data.IsVisible;
                    isNull = data.IsNull;
                    isUsed = data.IsUsed;
                    m_IsNullValue = isNull;

                    // Set control current values
                    if (isNull || (!isUsed))
                    {
                        this.Text = "";
                        m_IsMandatory = false;
                    }
                    else
                    {
                        this.Text = data.CurrentValue.ToString();
                        m_IsMandatory = data.IsMandatory;
                    }
                }
                else if (dataValue is DateTimeData)
                {
                    DateTimeData data = (DateTimeData)dataValue;
                    // Set control "declarated" variables
                    m_DefaultValue = data.DefaultValue;

                    // Get values from corresponding type data
                    isEnabled = data.IsEnabled;
                    isVisible = data.IsVisible;
                    isNull = data.IsNull;
                    isUsed = data.IsUsed;

                    // Set control current values
                    if (isNull || (!isUsed))
                    {
                        this.Text = "";
                        m_IsMandatory = false;
                    }
                    else
                    {
                        this.Text = data.CurrentValue;
                        m_IsMandatory = data.IsMandatory;
                    }
                }

                // Covers every branch, including an unrecognised type, where isNull stays true.
                m_IsNullValue = isNull;

                // Set control properties
                this.ReadOnly = !isEnabled;
                // Disabled data makes the box ReadOnly, not Enabled false, so the focus and mouse
                // overrides below take over for it.
                this.Visible = isVisible;

                // Hidden or null fields never count as mandatory.
                if (isNull || (!isVisible))
                {
                    m_IsMandatory = false;
                }

                // A disabled field stays mandatory only when isButtonEditable says it can still be
                // changed another way.
                if ((!isEnabled) && (!isButtonEditable))
                {
                    m_IsMandatory = false;
                }

                // A label is replaced only when one is passed. A null argument keeps any earlier
                // label and leaves its visibility as it was.
                if (linkedLabel != null)
                {
                    m_LinkedLabel = linkedLabel;
                    m_LinkedLabel.Visible = isVisible;
                }

                if (measureLabel != null)
                {
                    m_MeasureLabel = measureLabel;
                    m_MeasureLabel.Visible = isVisible;
                }
            }
            catch (Exception)
            {
                result = false;
            }
            return result;
        }

        /// <summary>
        /// These overloads fill the omitted arguments with false and null labels.
        /// </summary>
        public bool InitControl(Object dataValue, Label linkedLabel, Label measureLabel)
        {
            return InitControl(dataValue, false, linkedLabel, measureLabel);
        }

        public bool InitControl(Object dataValue, bool isButtonEditable, Label linkedLabel)
        {
            return InitControl(dataValue, isButtonEditable, linkedLabel, (Label)null);
        }

        public bool InitControl(Object dataValue, Label linkedLabel)
        {
            return InitControl(dataValue, false, linkedLabel, (Label)null);
        }

        public bool InitControl(Object dataValue, bool isButtonEditable)
        {
            return InitControl(dataValue, isButtonEditable, (Label)null, (Label)null);
        }

        public bool InitControl(Object dataValue)
        {
            return InitControl(dataValue, false, (Label)null, (Label)null);
        }

        /// <summary>
        /// Binds only for the five known types and returns false for anything else. If Text is
        /// already bound, no second binding is added and true is still returned.
        /// </summary>
        public bool AddDefaultDataBindings(Object dataValue)
        {
            bool result = true;
            try
            {
                result = (dataValue is StringData) || (dataValue is IntegerData) || 
                    (dataValue is DoubleData) || (dataValue is BooleanData) || (dataValue is DateTimeData);
                if (result && (this.DataBindings["Text"] == null))
                {
                    this.DataBindings.Add("Text", dataValue, "CurrentValue");
                }
            }
            catch (Exception)
            {
                result = false;
            }
            return result;
        }

        /// <summary>
        /// Binds the IsNullValue property to the source's IsNull, so Activate can push a cleared
        /// flag back through it.
        /// </summary>
        public bool AddNullDataBindings(Object dataValue)
        {
            bool result = true;
            try
            {
                result = (dataValue is StringData) || (dataValue is IntegerData) || 
                    (dataValue is DoubleData) || (dataValue is BooleanData) || (dataValue is DateTimeData);
                if (result && (this.DataBindings["IsNullValue"] == null))
                {
                    this.DataBindings.Add("IsNullValue", dataValue, "IsNull");
                }
            }
            catch (Exception)
            {
                result = false;
            }
            return result;
        }

        /// <summary>
        /// Acts only while the null flag is set. It clears the flag and writes it through the
        /// IsNullValue binding, if there is one. It is called first in OnMouseDown, so clicking a
        /// null field makes it non-null even when the box is read-only.
        /// </summary>
        public void Activate()
        {
            if (m_IsNullValue)
            {
                m_IsNullValue = false;
                if (this.DataBindings["IsNullValue"] != null)
                {
                    this.DataBindings["IsNullValue"].WriteValue();
                }
            }
        }

        /// <summary>
        /// Pulls each bound source value into the control with ReadValue. It stops at the first
        /// exception and returns false, and bindings already read stay refreshed.
        /// </summary>
        public bool RefreshData()
        {
            bool result = true;
            try
            {
                foreach (Binding dataBinding in this.DataBindings)
                {
                    dataBinding.ReadValue();
                }
            }
            catch (Exception)
            {
                result = false;
            }
            return result;
        }

        /// <summary>
        /// The opposite direction: WriteValue pushes each control property into its source, with
        /// the same stop-at-first-failure behaviour.
        /// </summary>
        public bool RefreshDataBindings()
        {
            bool result = true;
            try
            {
                foreach (Binding dataBinding in this.DataBindings)
                {
                    dataBinding.WriteValue();
                }
            }
            catch (Exception)
            {
                result = false;
            }
            return result;
        }

        /// <summary>
        /// After this, Activate and OnTextChanged find no bindings, so neither writes to a source.
        /// </summary>
        public bool ClearDataBindings()
        {
            bool result = true;
            try
            {
                this.DataBindings.Clear();
            }
            catch (Exception)
            {
                result = false;
            }
            return result;
        }

        /// <summary>
        /// A read-only box collapses the selection to the start. It skips the base call, so Enter
        /// handlers are not invoked.
        /// </summary>
        protected override void OnEnter(EventArgs e)
        {
            if (this.ReadOnly)
            {
                this.Select(0, 0);
            }
            else
            {
                base.OnEnter(e);
            }
        }

        /// <summary>
        /// Hides the caret of a read-only box through CtrlManager. It skips the base call, so
        /// GotFocus handlers are not invoked.
        /// </summary>
        protected override void OnGotFocus(EventArgs e)
        {
            if (this.ReadOnly)
            {
                CtrlManager.HideCaret(this.Handle);
            }
            else
            {
                base.OnGotFocus(e);
            }
        }

        /// <summary>
        /// Activate runs before the read-only check, so a click always clears the null flag.
        /// </summary>
        protected override void OnMouseDown(MouseEventArgs e)
        {
            Activate();
            if (this.ReadOnly)
            {
                this.Select(0, 0);
            }
            else
            {
                base.OnMouseDown(e);
            }
        }

        /// <summary>
        /// Resets the selection on every move, so dragging cannot select text in a read-only box.
        /// </summary>
        protected override void OnMouseMove(MouseEventArgs e)
        {
            if (this.ReadOnly)
            {
                this.Select(0, 0);
            }
            else
            {
                base.OnMouseMove(e);
            }
        }

        /// <summary>
        /// Handlers see no TextChanged while the value is null.
        /// </summary>
        protected override void OnTextChanged(EventArgs e)
        {
            if (!m_IsNullValue)
            {
                base.OnTextChanged(e);
            }

            // While the box is hidden, the text is written straight into the Text binding's source
            // object. Numbers and booleans are parsed with Convert. For example, "True" becomes
            // true for BooleanData, and "12" becomes 12 for IntegerData.
            if (!m_IsNullValue && !this.Visible)
            {
                // Get binding data source
                Binding dataBinding = this.DataBindings["Text"];
                if (dataBinding != null)
                {
                    if (dataBinding.DataSource is StringData)
                    {
                        StringData data = (StringData)dataBinding.DataSource;
                        data.CurrentValue = this.Text;
                    }
                    else if (dataBinding.DataSource is IntegerData)
                    {
                        IntegerData data = (IntegerData)dataBinding.DataSource;
                        data.CurrentValue = Convert.ToInt32(this.Text);
                    }
                    else if (dataBinding.DataSource is DoubleData)
                    {
                        DoubleData data = (DoubleData)dataBinding.DataSource;
                        data.CurrentValue = Convert.ToDouble(this.Text);
                    }
                    else if (dataBinding.DataSource is BooleanData)
                    {
                        BooleanData data = (BooleanData)dataBinding.DataSource;
                        data.CurrentValue = Convert.ToBoolean(this.Text);
                    }
                    else if (dataBinding.DataSource is DateTimeData)
                    {
                        DateTimeData data = (DateTimeData)dataBinding.DataSource;
                        data.CurrentValue = this.Text;
                    }
                }
            }
        }

        /// <summary>
        /// Disposes the container from InitializeComponent before the base TextBox cleanup.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Only creates the component container. It sets no other properties.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
        }
    }
}
