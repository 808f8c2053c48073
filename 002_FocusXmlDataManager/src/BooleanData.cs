/*
 * Holds one boolean field's current and default values and moves them between XML records and
 * memory. LoadDefaultData runs first: it reads the FieldData metadata, then the typed default, and
 * seeds the current value from it. LoadData then replaces the current value from the data record,
 * and SaveData writes it back. Every step is skipped, returning true, while IsUsed is false.
 */
using System;

namespace FocusXmlDataManager
{
    public class BooleanData : FieldData
    {
        private bool m_CurrentValue;
        private bool m_DefaultValue;

        public bool CurrentValue
        {
            get { return m_CurrentValue; }
            set { m_CurrentValue = value; }
        }

        public bool DefaultValue
        {
            get { return m_DefaultValue; }
            set { m_DefaultValue = value; }
        }

        /// <summary>
        /// Hides the base property, so setting it through a FieldData reference does not reset the
        /// value. Through this type, setting true also restores the current value from the default.
        /// </summary>
        public new bool IsNull
        {
            get { return base.IsNull; }
            set
            {
                base.IsNull = value;
                if (base.IsNull)
                {
                    InitToDefault();
                }
            }
        }

        public BooleanData(String fieldName)
            : base(fieldName)
        {
            m_CurrentValue = false;
            m_DefaultValue = false;
        }

        public BooleanData()
            : base("")
        {
        }

        public void InitToDefault()
        {
            m_CurrentValue = m_DefaultValue;
        }

        /// <summary>
        /// Returns false without touching the values when base.Copy fails, for example with a null
        /// source. The base copies m_IsNull into its backing field, so the reset in IsNull is not
        /// triggered.
        /// </summary>
        public Boolean Copy(BooleanData sourceData)
        {
            Boolean result = true;

            try
            {
                result = base.Copy(sourceData);
                if (result)
                {
                    m_CurrentValue = sourceData.CurrentValue;
                    m_DefaultValue = sourceData.DefaultValue;
                }
            }
            catch (Exception)
            {
                result = false;
            }
            return result;
        }

        /// <summary>
        /// Returns false only for a used field with no record. A null field, or a value that cannot
        /// be read, falls back to the default and still returns true.
        /// </summary>
        public Boolean LoadData(XmlRecord dataRecord)
        {
            Boolean result = true;
            if (IsUsed)
            {
                result &= (dataRecord != null);
            }
            
            if (result && IsUsed)
            {
                if (IsNull == true)
                {
                    InitToDefault();
                }
                else
                {
                    Boolean convResult = dataRecord.GetFieldValue(FieldName, ref m_CurrentValue);
                    if (convResult == false)
                    {
                        InitToDefault();
                    }
                }
            }

            return result;
        }

        public Boolean SaveData(XmlRecord dataRecord)
        {
            Boolean result = true;
            if (IsUsed)
            {
                result &= (dataRecord != null);
            }

            if (result && IsUsed)
            {
                // Writes even when the field is null; only IntegerData skips null fields on save.
                result = dataRecord.SetFieldValue(FieldName, m_CurrentValue);
            }

            return result;
        }

        /// <summary>
        /// The default is read before InitToDefault so that the current value starts from the
        /// freshly loaded default rather than the old one.
        /// </summary>
        public override Boolean LoadDefaultData(XmlRecord defaultDataRecord)
        {
            Boolean result = true;
            if (IsUsed)
            {
                result &= (defaultDataRecord != null);
            }

            if (result && IsUsed)
            {
                result &= base.LoadDefaultData(defaultDataRecord);
                result &= defaultDataRecord.GetFieldValue(DefaultFieldName, ref m_DefaultValue);
                InitToDefault();
            }
            return result;
        }
    }
}
