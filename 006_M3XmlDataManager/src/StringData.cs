/*
 * Holds one string field's current and default values, plus a choice list for combo controls, and
 * moves them to and from an XmlRecord. LoadDefaultData reads the defaults, the item list and the
 * separator from a defaults record, then copies the defaults into the current values. LoadData and
 * SaveData then read or write the record's field under FieldName. With CtrlType ComboBoxIndex that
 * field holds an integer index; with any other type it holds text. A field that is not in use is
 * skipped, and those methods return true without touching the record.
 */
using System;

namespace M3XmlDataManager
{
	public class StringData : FieldData
	{
		private string m_CurrentValue;
		private string m_DefaultValue;
		/// <summary>
		/// All choice items are kept as one string joined by m_ComboSeparator; the Items property
		/// only splits or joins this string.
		/// </summary>
		private string m_ItemsListWithSeparator;
		private string m_ComboSeparator;
		/// <summary>
		/// Starts at -1 and changes only through a load, a copy, the setter or InitToDefault.
		/// </summary>
		private int m_CurrentIndex;

		private int m_DefaultIndex;

		public string CurrentValue
		{
			get { return m_CurrentValue; }
			set { m_CurrentValue = value; }
		}

		public string DefaultValue
		{
			get { return m_DefaultValue; }
			set { m_DefaultValue = value; }
		}

		public string ItemsListWithSeparator
		{
			get { return m_ItemsListWithSeparator; }
			set { m_ItemsListWithSeparator = value; }
		}

		public string[] Items
		{
			// le tableau est construit  partir de la liste m_sItemsList; il est recr 
			// chaque fois que la liste de chaine est acc饌e en lecture
			// la s幝aration peut tre chang幦 dans le code
			get
			{
				// An empty or null list gives null rather than an empty array.
				if (string.IsNullOrEmpty(m_ItemsListWithSeparator)) return null;
				// Each character of the separator is its own split point, so a separator ";,"
				// splits at either character, while the setter joins with the whole string; with
				// "|" the list "a|b|c" gives {"a","b","c"}.
				char[] sepArray = m_ComboSeparator.ToCharArray();
				return m_ItemsListWithSeparator.Split(sepArray);
			}

			// on met  jour l'attribut m_sItemsList  chaque acc饌 en criture
			set
			{
				string[] sArray = value;
				// A null array leaves an empty list, which the getter then reports as null.
				m_ItemsListWithSeparator = "";
				if (sArray != null)
				{
					for (int i = 0; i < sArray.Length; i++)
					{
						string sComboString = sArray[i];
						// The separator goes before every item but the first: {"a","b"} with "|"
						// gives "a|b".
						if (i > 0) sComboString = m_ComboSeparator + sComboString;
						m_ItemsListWithSeparator += sComboString;
					}
				}
			}
		}

		public string ComboSeparator
		{
			get { return m_ComboSeparator; }
			set { m_ComboSeparator = value; }
		}

		public int CurrentIndex
		{
			get { return m_CurrentIndex; }
			set { m_CurrentIndex = value; }
		}

		public int DefaultIndex
		{
			get { return m_DefaultIndex; }
			set { m_DefaultIndex = value; }
		}

		/// <summary>
		/// Declared with new, so only a call through a StringData reference runs the reset; a call
		/// through a FieldData reference reaches only the base property.
		/// </summary>
		public new bool IsNull
		{
			get { return base.IsNull; }
			set
			{
				base.IsNull = value;
				// Marking the field null copies the defaults into the current value and index.
				if (base.IsNull) InitToDefault(); ;
			}
		}

		public StringData(string fieldName, string currentLanguage) :
			base(fieldName, currentLanguage)
		{
			m_CurrentValue = "";
			m_DefaultValue = "";
			m_ItemsListWithSeparator = "";
			m_ComboSeparator = "|";
			m_CurrentIndex = -1;
			m_DefaultIndex = -1;
		}

		public StringData(string fieldName) :
			this(fieldName, "")
		{
		}

		public StringData() :
			this("")
		{
		}

		public void InitToDefault()
		{
			m_CurrentValue = m_DefaultValue;
			m_CurrentIndex = m_DefaultIndex;
		}

		public bool Copy(StringData sourceData)
		{
			bool m_bResult = true;
			try
			{
				// The base part is copied first, and this class's fields are copied only if that
				// succeeds; any exception makes the result false.
				m_bResult = base.Copy(sourceData);
				if (m_bResult)
				{
					m_CurrentValue = sourceData.CurrentValue;
					m_DefaultValue = sourceData.DefaultValue;
					m_ItemsListWithSeparator = sourceData.ItemsListWithSeparator;
					m_ComboSeparator = sourceData.ComboSeparator;
					m_CurrentIndex = sourceData.CurrentIndex;
					m_DefaultIndex = sourceData.DefaultIndex;
				}
			}
			catch (Exception)
			{
				m_bResult = false;
			}
			return m_bResult;
		}
		public bool LoadData(XmlRecord dataRecord)
		{
			bool m_bResult = true;
			// An unused field succeeds without reading; a used field fails only on a null record.
			if (IsUsed) m_bResult = (dataRecord != null);
			if (m_bResult && IsUsed)
			{
				if (base.IsNull)
				{
					this.InitToDefault();
				}
				else
				{
					bool m_bFieldFound = true;
					if (CtrlType == CustomControlType.ComboBoxIndex)
					{
						// The record's GetFieldValue leaves the ref target unchanged when the
						// field is missing or the text is not an integer, so the old index stays
						// until the line below resets it.
						m_bFieldFound = dataRecord.GetFieldValue(FieldName,ref m_CurrentIndex);
					}
					else
					{
						m_bFieldFound = dataRecord.GetFieldValue(FieldName, ref m_CurrentValue);
					}
					// A missing field falls back to the defaults, and the method still returns
					// true.
					if (!m_bFieldFound) this.InitToDefault();
				}
			}
			return m_bResult;
		}

		public bool SaveData(XmlRecord dataRecord)
		{
			bool m_bResult = true;
			if (IsUsed) m_bResult = (dataRecord != null);
			if (m_bResult && IsUsed)
			{
				// Writes the index or the text matching CtrlType; unlike LoadData, it does not
				// check IsNull.
				if (CtrlType == CustomControlType.ComboBoxIndex)
				{
					m_bResult &= dataRecord.SetFieldValue(FieldName, m_CurrentIndex);
				}
				else
				{
					m_bResult &= dataRecord.SetFieldValue(FieldName, m_CurrentValue);
				}
			}
			return m_bResult;
		}

		public override bool LoadDefaultData(XmlRecord defaultDataRecord)
		{
			bool m_bResult = true;
			if (IsUsed) m_bResult = (defaultDataRecord != null);
			if (m_bResult && IsUsed)
			{
				// Results are combined with &=, so one missing entry makes the method return
				// false, but the later reads still run, and each missing entry leaves its field as
				// it was.
				m_bResult = base.LoadDefaultData(defaultDataRecord);
				if (CtrlType == CustomControlType.ComboBoxIndex || CtrlType == CustomControlType.ComboBoxValue)
				{
					if (CtrlType == CustomControlType.ComboBoxIndex)
					{
						m_bResult &= defaultDataRecord.GetFieldValue(DefaultFieldName, ref m_DefaultIndex);
					}
					else
					{
						m_bResult &= defaultDataRecord.GetFieldValue(DefaultFieldName, ref m_DefaultValue);
					}
					m_bResult &= defaultDataRecord.GetFieldValue(ComboFieldName, ref m_ItemsListWithSeparator);
					// The separator is read after the list, and both must be set before Items is
					// read.
					m_bResult &= defaultDataRecord.GetFieldValue(ComboSeparatorFieldName, ref m_ComboSeparator);
				}
				else if (CtrlType == CustomControlType.TextBox)
				{
					m_bResult &= defaultDataRecord.GetFieldValue(DefaultFieldName, ref m_DefaultValue);
				}
				// Runs even when some reads failed, so the current values always end up equal to
				// whatever defaults were obtained.
				InitToDefault();
			}
			return m_bResult;
		}
	}
}
