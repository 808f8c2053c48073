/*
 * Holds a double field together with the bounds, step and decimal places used when the control
 * type is NumericUpDown. LoadDefaultData reads the base metadata first, then the default, and for
 * NumericUpDown also the bounds, increment and decimal places. It then forces the default into
 * range before copying it to the current value. LoadData range-checks the read value only for
 * NumericUpDown, and SaveData writes the current value unchanged.
 */
using System;

namespace FocusXmlDataManager
{
    public class DoubleData : FieldData
    {
        private Double m_CurrentValue;
        private Double m_DefaultValue;
        private Double m_MinValue;
        private Double m_MaxValue;
        private Double m_Increment;
        private int m_DecimalPlaces;

        public Double CurrentValue
        {
            get { return m_CurrentValue; }
            set { m_CurrentValue = value; }
        }

        public Double DefaultValue
        {
            get { return m_DefaultValue; }
            set { m_DefaultValue = value; }
        }

        public Double MinValue
        {
            get { return m_MinValue; }
            set { m_MinValue = value; }
        }
        
        public Double MaxValue
        {
            get { return m_MaxValue; }
            set { m_MaxValue = value; }
        }
        
        public Double Increment
        {
            get { return m_Increment; }
            set { m_Increment = value; }
        }

        public int DecimalPlaces
        {
            get { return m_DecimalPlaces; }
            set { m_DecimalPlaces = value; }
        }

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

        public DoubleData(String fieldName)
            : base(fieldName)
        {
            // The current and default values start at Double.MinValue and the bounds at the full
            // double range until defaults are loaded.
            m_CurrentValue = Double.MinValue;
            m_DefaultValue = Double.MinValue;
            m_MinValue = Double.MinValue;
            m_MaxValue = Double.MaxValue;
            m_Increment = 1;
            m_DecimalPlaces = 0;
        }

        /// <summary>
        /// Chains to the named constructor, so a parameterless instance gets the same initial
        /// values and bounds.
        /// </summary>
        public DoubleData() : this("")
        {
        }

        public void InitToDefault()
        {
            m_CurrentValue = m_DefaultValue;
        }

        public Boolean Copy(DoubleData sourceData)
        {
            Boolean result = true;
            try
            {
                result = base.Copy(sourceData);
                if (result)
                {
                    m_CurrentValue = sourceData.CurrentValue;
                    m_DefaultValue = sourceData.DefaultValue;
                    m_MinValue = sourceData.MinValue;
                    m_MaxValue = sourceData.MaxValue;
                    m_Increment = sourceData.Increment;
                    m_DecimalPlaces = sourceData.DecimalPlaces;
                }
            }
            catch (Exception)
            {
                result = false;
            }
            return result;
        }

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
                    // Only NumericUpDown fields are range-checked. With Min 0 and Max 10, a stored
                    // 12 fails here and the field takes the default. Other control types accept
                    // any value that was read.
                    if (convResult && CtrlType == CustomControlType.NumericUpDown)
                    {
                        convResult = (m_CurrentValue >= m_MinValue) && (m_CurrentValue <= m_MaxValue);
                    }
                    if (!convResult)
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
                result = dataRecord.SetFieldValue(FieldName, m_CurrentValue);
            }

            return result;
        }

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
                if (CtrlType == CustomControlType.NumericUpDown)
                {
                    Double convMin = Double.MinValue;
                    result &= defaultDataRecord.GetFieldValue(MinFieldName, ref convMin);
                    // Clamps the bounds to what Decimal can represent. A Min of -1e30 becomes
                    // about -7.9e28, and a Max of 1e30 becomes about 7.9e28.
                    m_MinValue = Math.Max(convMin, Convert.ToDouble(Decimal.MinValue));
                    
                    Double convMax = Double.MaxValue;
                    result &= defaultDataRecord.GetFieldValue(MaxFieldName, ref convMax);
                    m_MaxValue = Math.Min(convMax, Convert.ToDouble(Decimal.MaxValue));
                    
                    result &= defaultDataRecord.GetFieldValue(IncrementFieldName, ref m_Increment);
                    result &= defaultDataRecord.GetFieldValue(DecPlacesFieldName, ref m_DecimalPlaces);
                    // A default outside the bounds is replaced by the minimum. With Min 0, Max 10
                    // and Default 15, the default becomes 0.
                    if ((m_DefaultValue < m_MinValue) || (m_DefaultValue > m_MaxValue))
                    {
                        m_DefaultValue = m_MinValue;
                    }
                }
                // Runs after all the bound adjustments, so the current value starts from the
                // corrected default.
                InitToDefault();
            }
            return result;
        }
    }
}
