/*
 * A CheckBox that takes its check state, enabled flag and visibility from an
 * M3XmlDataManager.BooleanData value, shows or hides up to two labels with it, and keeps itself in
 * step with the data through WinForms bindings. Call InitControl first, then the Add*DataBindings
 * methods; RefreshData pulls bound values into the control and RefreshDataBindings pushes them
 * back. IsNullValue is the shared state that ties it together: while it is set, CheckedChanged is
 * not raised, and the first mouse press clears it and writes the cleared flag to the data.
 */
using System;
using System.Windows.Forms;
using M3XmlDataManager;

namespace M3CustomControls
{
    public class XmlCheckBox : CheckBox
    {
        // Variables membres ---------------------------------------------------
        private Label m_LinkedLabel;
        private Label m_MeasureLabel;

        // valeur par défaut
        private bool m_DefaultChecked;
        /// <summary>
        /// True while the bound value counts as null; OnCheckedChanged checks it before raising the
        /// event or writing to the data.
        /// </summary>
        private bool m_IsNullValue;

        private System.ComponentModel.IContainer components;

        // Accesseurs ----------------------------------------------------------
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
        public bool DefaultChecked
        {
            get { return m_DefaultChecked; }
            set { m_DefaultChecked = value; }
        }
        public bool IsNullValue
        {
            get { return m_IsNullValue; }
            set { m_IsNullValue = value; }
        }

        // Constructeurs -------------------------------------------------------
        public XmlCheckBox()
        {
            InitializeComponent();
            m_LinkedLabel = null;
            m_MeasureLabel = null;
            m_DefaultChecked = false;
            m_IsNullValue = false;
        }

        // Initialisation des données ------------------------------------------
        public bool InitControl(M3XmlDataManager.BooleanData dataValue, Label linkedLabel, Label measureLabel)
        {
            bool ret = true;
            try
            {
                bool isNull = dataValue.IsNull;
                bool isUsed = dataValue.IsUsed;
                m_DefaultChecked = dataValue.DefaultValue;
                Enabled = dataValue.IsEnabled;
                Visible = dataValue.IsVisible;

                // A null or unused value shows as Indeterminate when the box is visible and as
                // unchecked when it is hidden; otherwise the box copies CurrentValue.
                if (isNull || (!isUsed))
                {
                    if (Visible)
                    {
                        CheckState = CheckState.Indeterminate;
                    }
                    else
                    {
                        Checked = false;
                    }
                }
                else
                {
                    Checked = dataValue.CurrentValue;
                }

                // Set only after the check state, so an OnCheckedChanged raised above still sees
                // the previous flag.
                IsNullValue = isNull;

                // A label is stored only when one is given, so a null argument keeps any label
                // stored by an earlier call.
                if (linkedLabel != null)
                {
                    m_LinkedLabel = linkedLabel;
                    m_LinkedLabel.Visible = dataValue.IsVisible;
                }

                if (measureLabel != null)
                {
                    m_MeasureLabel = measureLabel;
                    m_MeasureLabel.Visible = dataValue.IsVisible;
                }
            }
            catch (Exception)
            {
                // Any exception, including the one from a null dataValue, comes back as false
                // instead of being thrown.
                ret = false;
            }
            return ret;
        }
        public bool InitControl(M3XmlDataManager.BooleanData dataValue, Label linkedLabel)
        {
            return InitControl(dataValue, linkedLabel, null);
        }
        public bool InitControl(M3XmlDataManager.BooleanData dataValue)
        {
            return InitControl(dataValue, null, null);
        }

        // Liaison des données -------------------------------------------------
        public bool AddDefaultDataBindings(M3XmlDataManager.BooleanData dataValue)
        {
            bool ret = true;
            try
            {
                // Adds the binding only when none exists for Checked, because adding a second
                // binding for the same property throws.
                if (DataBindings["Checked"] == null)
                {
                    //activé
                    DataBindings.Add("Checked", dataValue, "CurrentValue");
                }
            }
            catch (Exception)
            {
                ret = false;
            }
            return ret;
        }
        public bool AddNullDataBindings(M3XmlDataManager.BooleanData dataValue)
        {
            bool ret = true;
            try
            {
                // Binds the IsNullValue property to the data's IsNull, which lets Activate write
                // the cleared flag back to the data.
                if (DataBindings["IsNullValue"] == null)
                {
                    //activé
                    DataBindings.Add("IsNullValue", dataValue, "IsNull");
                }
            }
            catch (Exception)
            {
                ret = false;
            }
            return ret;
        }

        // fonctions ------------------------------------------------------------
        public void Activate()
        {
            // FIX BUG M3Editor - Visible mais non Enabled, Modifcation via Slider
            if (IsNullValue)
            {
                // Clearing the flag and writing it through the binding marks the data as no longer
                // null before the press is handled.
                IsNullValue = false;
                if (DataBindings["IsNullValue"] != null)
                {
                    DataBindings["IsNullValue"].WriteValue();
                }
            }
        }

        public bool RefreshData()
        {
            bool ret = true;
            try
            {
                // ReadValue copies each bound data value into the control's property.
                foreach (Binding db in DataBindings)
                {
                    db.ReadValue();
                }
            }
            catch (Exception)
            {
                ret = false;
            }
            return ret;
        }
        public bool RefreshDataBindings()
        {
            bool ret = true;
            try
            {
                // WriteValue copies each bound control property back into its data object.
                foreach (Binding db in DataBindings)
                {
                    db.WriteValue();
                }
            }
            catch (Exception)
            {
                ret = false;
            }
            return ret;
        }
        public bool ClearDataBindings()
        {
            bool ret = true;
            try
            {
                DataBindings.Clear();
            }
            catch (Exception)
            {
                ret = false;
            }
            return ret;
        }

        /// <summary>
        /// Changement des événements
        /// </summary>

        // [START] CheckBox -----------------------------------------
        protected override void OnMouseDown(MouseEventArgs mevent)
        {
            // Runs before the base handler, so the null flag is already cleared for the press and
            // the click that follows it.
            Activate();
            base.OnMouseDown(mevent);
        }
        protected override void OnCheckedChanged(EventArgs e)
        {
            // While the value is null, a state change does not raise CheckedChanged.
            if (!IsNullValue)
            {
                base.OnCheckedChanged(e);
            }
            //FIX BUG M3Editor - Visible mais non Enabled, Modifcation via Slider
            if (!IsNullValue && !Visible)
            {
                // A hidden box writes its new state straight into the bound BooleanData's
                // CurrentValue instead of waiting for the binding to push it.
                Binding checkedBinding = DataBindings["Checked"];
                if (checkedBinding != null && checkedBinding.DataSource is BooleanData)
                {
                    BooleanData dataValue = (BooleanData)checkedBinding.DataSource;
                    dataValue.CurrentValue = Checked;
                }

            }
        }


        // [END] CheckBox -------------------------------------------

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.SuspendLayout();
            this.ResumeLayout(false);
        }
    }
}
