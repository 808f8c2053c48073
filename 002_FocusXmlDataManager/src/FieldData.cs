/*
 * Base type for the typed fields. It holds the field name, the language, the control type and the
 * mandatory, enabled, visible, used and null flags. It also supplies the attribute names under
 * which defaults are stored. Subclasses call LoadDefaultData first in their own overrides to read
 * the control type and flags, then read their typed defaults. Copy transfers every flag, and
 * subclasses chain to it before copying their own values.
 */
using System;

namespace FocusXmlDataManager
{
    public class FieldData : ICloneable
    {
        /// <summary>
        /// Order matters: LoadDefaultData maps the stored integer to this enum by position, from 0
        /// for NullControl to 5 for NumericUpDown.
        /// </summary>
        public enum CustomControlType
        {
            NullControl,
            TextBox,
            CheckBox,
            ComboBoxIndex,
            ComboBoxValue,
            NumericUpDown
        }

        private const String CONTROL_TYPE_FIELD_NAME        = "CtrlType";
        private const String DEFAULT_FIELD_NAME             = "Default";
        private const String MIN_FIELD_NAME                 = "Min";
        private const String MAX_FIELD_NAME                 = "Max";
        private const String INCREMENT_FIELD_NAME           = "Incr";
        private const String COMBO_FIELD_NAME               = "Combo";
        private const String COMBO_SEPARATOR_FIELD_NAME     = "ComboSeparator";
        private const String DECPLACES_FIELD_NAME           = "DecPlaces";
        private const String ISMANDATORY_FIELD_NAME         = "IsMandatory";
        private const String ISENABLED_FIELD_NAME           = "IsEnabled";
        private const String ISVISIBLE_FIELD_NAME           = "IsVisible";

        private String m_CurrentLanguage;
        private String m_FieldName;
        private CustomControlType m_CtrlType;
        private Boolean m_IsMandatory;
        private Boolean m_IsEnabled;
        private Boolean m_IsVisible;
        private Boolean m_IsUsed;
        private Boolean m_IsNull;

        public String CurrentLanguage
        {
            get { return m_CurrentLanguage; }
            set { m_CurrentLanguage = value; }
        }

        public String FieldName
        {
            get { return m_FieldName; }
            set { m_FieldName = value; }
        }

        /// <summary>
        /// Read-only; only LoadDefaultData and Copy assign it.
        /// </summary>
        public CustomControlType CtrlType
        {
            get { return m_CtrlType; }
        }

        public Boolean IsMandatory
        {
            get { return m_IsMandatory; }
            set { m_IsMandatory = value; }
        }

        public Boolean IsEnabled
        {
            get { return m_IsEnabled; }
            set { m_IsEnabled = value; }
        }

        public Boolean IsVisible
        {
            get { return m_IsVisible; }
            set { m_IsVisible = value; }
        }

        /// <summary>
        /// Setting IsUsed also overwrites IsVisible, so any visibility choice must be made after
        /// IsUsed is set.
        /// </summary>
        public Boolean IsUsed
        {
            get { return m_IsUsed; }
            set
            {
                m_IsUsed = value;
                m_IsVisible = m_IsUsed;
            }
        }

        /// <summary>
        /// A null field cannot stay mandatory. Setting this back to false does not restore the
        /// earlier IsMandatory value.
        /// </summary>
        public Boolean IsNull
        {
            get { return m_IsNull; }
            set
            {
                m_IsNull = value;
                if (m_IsNull)
                {
                    m_IsMandatory = false;
                }
	        }
        }

        public String ControlTypeFieldName
        {
            get { return CONTROL_TYPE_FIELD_NAME; }
        }

        public String DefaultFieldName
        {
            get { return DEFAULT_FIELD_NAME; }
        }
      
        /// <summary>
        /// Appends the language when one is set: "Combo_Italian" for Italian, or plain "Combo" for
        /// an empty language.
        /// </summary>
        public String ComboFieldName
        {
            get
            {
                String value = COMBO_FIELD_NAME;
                if (!String.IsNullOrEmpty(m_CurrentLanguage))
                {
                    value += ("_" + m_CurrentLanguage);
                }
                return value;
            }
        }
  
        public String ComboSeparatorFieldName
        {
            get { return COMBO_SEPARATOR_FIELD_NAME; }
        }

        public String MinFieldName
        {
            get { return MIN_FIELD_NAME; }
        }
        
        public String MaxFieldName
        {
            get { return MAX_FIELD_NAME; }
        }
        
        public String IncrementFieldName
        {
            get { return INCREMENT_FIELD_NAME; }
        }

        public String DecPlacesFieldName
        {
            get { return DECPLACES_FIELD_NAME; }
        }

        public String IsMandatoryFieldName
        {
            get { return ISMANDATORY_FIELD_NAME; }
        }

        public String IsEnabledFieldName
        {
            get { return ISENABLED_FIELD_NAME; }
        }

        public String IsVisibleFieldName
        {
            get { return ISVISIBLE_FIELD_NAME; }
        }
        
        public FieldData(String fieldName, String currentLanguage)
        {
            m_FieldName = fieldName;
            m_CurrentLanguage = currentLanguage;
            m_CtrlType = CustomControlType.NullControl;
            m_IsMandatory = false;
            m_IsEnabled = true;
            m_IsVisible = true;
            m_IsUsed = true;
            m_IsNull = false;
        }

        public FieldData(String fieldName)
            : this(fieldName, "")
        {
        }

        public FieldData()
            : this("")
        {
        }

        /// <summary>
        /// MemberwiseClone keeps the runtime type, so cloning a subclass instance yields that
        /// subclass with its fields shallow-copied.
        /// </summary>
        public Object Clone()
        {
            return this.MemberwiseClone();
        }

        /// <summary>
        /// A null source throws on the first property read, which is caught and returns false
        /// before any field is assigned. Backing fields are set directly, so the IsUsed and IsNull
        /// setter side effects are not applied.
        /// </summary>
        public Boolean Copy(FieldData sourceData)
        {
            Boolean result = true;
            try
            {
                m_FieldName = sourceData.FieldName;
                m_CurrentLanguage = sourceData.CurrentLanguage;
                m_CtrlType = sourceData.CtrlType;
                m_IsMandatory = sourceData.IsMandatory;
                m_IsEnabled = sourceData.IsEnabled;
                m_IsVisible = sourceData.IsVisible;
                m_IsUsed = sourceData.IsUsed;
                m_IsNull = sourceData.IsNull;
            }
            catch (Exception)
            {
                result = false;
            }

            return result;
        }

        public virtual Boolean LoadDefaultData(XmlRecord defaultDataRecord)
        {
            Boolean result = true;
            try
            {
                int value = -1;
                result &= defaultDataRecord.GetFieldValue(ControlTypeFieldName, ref value);
                // Accepts only positions of existing members, 0 through 5 for the six members. A
                // stored 6 or -1 sets NullControl and makes the result false.
                result &= ((value < Enum.GetValues(typeof(CustomControlType)).Length) && (value >= 0));
                if (result)
                {
                    m_CtrlType = (CustomControlType)value;
                }
                else 
                {
                    m_CtrlType = CustomControlType.NullControl;
                }

                // CheckBox fields are always mandatory, and their IsMandatory attribute is not
                // read.
                if (m_CtrlType == CustomControlType.CheckBox)
                {
                    m_IsMandatory = true;
                }
                else
                {
                    result &= defaultDataRecord.GetFieldValue(IsMandatoryFieldName, ref m_IsMandatory);
                }
                
                // Reads continue after an earlier failure, so the flags still load. The result
                // only reports whether every read succeeded.
                result &= defaultDataRecord.GetFieldValue(IsEnabledFieldName, ref m_IsEnabled);
                result &= defaultDataRecord.GetFieldValue(IsVisibleFieldName, ref m_IsVisible);
            }
            catch (Exception)
            {
                // An exception, such as from a null record, makes the whole load report false.
                result = false;
            }
            return result;
        }
    }
}
