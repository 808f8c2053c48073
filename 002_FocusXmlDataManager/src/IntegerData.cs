/*
 * Holds an integer field with bounds and a step for NumericUpDown controls. It can optionally
 * scale values by a factor between the stored unit and the in-memory unit. LoadDefaultData reads
 * the base metadata, then the default, then the bounds for NumericUpDown, and seeds the current
 * value. The LoadData and SaveData overloads that take a factor read and write the stored value as
 * a double, while the plain ones use int. Unlike the other typed fields, SaveData skips null
 * fields.
 */
using System;

namespace FocusXmlDataManager
{
    public class IntegerData : FieldData
    {
        private int m_CurrentValue;
        private int m_DefaultValue;
        private int m_MinValue;
        private int m_MaxValue;
        private int m_Increment;

        public int CurrentValue
        {
            get { return m_CurrentValue; }
            set { m_CurrentValue = value; }
        }

        public int DefaultValue
        {
            get { return m_DefaultValue; }
            set { m_DefaultValue = value; }
        }

        public int MinValue
        {
            get { return m_MinValue; }
            set { m_MinValue = value; }
        }
        
        public int MaxValue
        {
            get { return m_MaxValue; }
            set { m_MaxValue = value; }
        }
        
        public int Increment
        {
            get { return m_Increment; }
            set { m_Increment = value; }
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

        public IntegerData(String fieldName)
            : base(fieldName)
        {
            // All values start at int.MinValue and the bounds at the full int range until defaults
            // are loaded.
            m_CurrentValue = int.MinValue;
            m_DefaultValue = int.MinValue;
            m_MinValue = int.MinValue;
            m_MaxValue = int.MaxValue;
            m_Increment = 1;
        }

        public IntegerData() : this("")
        {
        }

        public void InitToDefault()
        {
            m_CurrentValue = m_DefaultValue;
        }

        public Boolean Copy(IntegerData sourceData)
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
                    // Only NumericUpDown fields are range-checked. A value outside Min..Max falls
                    // back to the default.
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

        /// <summary>
        /// Reads a double and multiplies it by conversionValue. Convert.ToInt32 rounds half to
        /// even: 0.25 with 1000 gives 250, while 2.5 gives 2 and 3.5 gives 4.
        /// </summary>
        public Boolean LoadData(XmlRecord dataRecord, Double conversionValue)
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
                    Double convValue = 0;
                    Boolean convResult = dataRecord.GetFieldValue(FieldName, ref convValue);
                    if (convResult)
                    {
                        m_CurrentValue = Convert.ToInt32(convValue * conversionValue);
                    }

                    // The bounds are checked against the scaled value, so they are expressed in
                    // the in-memory unit.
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

            // Null fields are not written at all, and the result stays true.
            bool isNull = IsNull;

            if (result && IsUsed && !isNull)
            {
                result = dataRecord.SetFieldValue(FieldName, m_CurrentValue);
            }

            return result;
        }

        /// <summary>
        /// Multiplies by the factor given here, so a value loaded with 1000 is stored back in its
        /// original unit by passing 0.001: 250 times 0.001 gives 0.25.
        /// </summary>
        public Boolean SaveData(XmlRecord dataRecord, Double conversionValue)
        {
            Boolean result = true;
            if (IsUsed)
            {
                result &= (dataRecord != null);
            }

            bool isNull = IsNull;

            if (result && IsUsed && !isNull)
            {  
                Double convValue = conversionValue * m_CurrentValue;
                result = dataRecord.SetFieldValue(FieldName, convValue);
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
                    result &= defaultDataRecord.GetFieldValue(MinFieldName, ref m_MinValue);
                    result &= defaultDataRecord.GetFieldValue(MaxFieldName, ref m_MaxValue);
                    result &= defaultDataRecord.GetFieldValue(IncrementFieldName, ref m_Increment);
                    // A default outside the bounds is replaced by the minimum. With Min 1, Max 5
                    // and Default 9, the default becomes 1.
                    if ((m_DefaultValue < m_MinValue) || (m_DefaultValue > m_MaxValue))
                    {
                        m_DefaultValue = m_MinValue;
                    }
                }          
                InitToDefault();
            }
            return result;
        }
    }
}
