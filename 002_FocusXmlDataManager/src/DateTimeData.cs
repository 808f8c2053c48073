/*
 * Keeps a date field as text in memory, while the XML records carry it as a DateTime. LoadData
 * turns a read date into a short date string in the current culture. SaveData parses that text
 * back with Convert.ToDateTime, so both directions depend on the same culture settings. The
 * default is read straight as a string from the defaults record and copied into the current value.
 * Null fields, unreadable values and minimum dates all fall back to the default text.
 */
using System;

namespace FocusXmlDataManager
{
    public class DateTimeData : FieldData
    {
        private String m_CurrentValue;
        private String m_DefaultValue;

        public String CurrentValue
        {
            get { return m_CurrentValue; }
            set { m_CurrentValue = value; }
        }

        public String DefaultValue
        {
            get { return m_DefaultValue; }
            set { m_DefaultValue = value; }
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

        public DateTimeData(String fieldName)
            : base(fieldName)
        {
            m_CurrentValue = "";
            m_DefaultValue = "";
        }

        /// <summary>
        /// Unlike the named constructor, this leaves both strings null. SaveData treats null the
        /// same as empty text.
        /// </summary>
        public DateTimeData()
            : base("") 
        {
        }

        public void InitToDefault()
        {
            m_CurrentValue = m_DefaultValue;
        }

        public Boolean Copy(DateTimeData sourceData)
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
                    // DateTime.MinValue works as the "no date" marker. A read that yields it
                    // counts as failed even when GetFieldValue reports success.
                    DateTime dateTime = DateTime.MinValue;
                    Boolean convResult = dataRecord.GetFieldValue(FieldName, ref dateTime);
                    if (convResult)
                    {
                        convResult = (dateTime != DateTime.MinValue);
                    }
                    if (convResult)
                    {
                        // The short date format keeps only the date part, so any time of day in
                        // the record is dropped.
                        m_CurrentValue = dateTime.ToShortDateString();
                    }
                    else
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
                DateTime dt = new DateTime();
                try
                {
                    // Empty or null text writes nothing and leaves the result true.
                    if (!String.IsNullOrEmpty(m_CurrentValue))
                    {
                        dt = Convert.ToDateTime(m_CurrentValue);
                        result = dataRecord.SetFieldValue(FieldName, dt);
                    }
                }

                catch (FormatException)
                {
                    // Text that does not parse as a date is not written, and the result keeps the
                    // value it had before the parse.
                    dt = DateTime.MinValue;
                }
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
                // The default is read as plain text and is not checked to be a valid date.
                result &= defaultDataRecord.GetFieldValue(DefaultFieldName, ref m_DefaultValue);
                InitToDefault();
            }
            return result;
        }
    }
}
