/*
 * Holds one configurable field. The base class keeps the field name, the language, the control
 * kind and the mandatory, enabled, visible, used and null flags, and each subclass adds a current
 * value and a default value of one type: bool, date text, double or int. LoadDefaultData runs
 * first against a defaults record; it sets the control kind and flags, reads the default and
 * copies it into the current value. LoadData then reads the current value from a data record and
 * falls back to the default when that value is missing or out of range, and SaveData writes it
 * back. Copy and Clone duplicate a field, and the FieldName-suffixed properties give the record
 * keys the loaders look up.
 */
using System;
using System.Linq;

namespace M3XmlDataManager
{
	public class FieldData : ICloneable
	{
		#region Costanti
		private const string CONTROL_TYPE_FIELD_NAME = "CtrlType";
		private const string DEFAULT_FIELD_NAME = "Default";
		private const string MIN_FIELD_NAME = "Min";
		private const string MAX_FIELD_NAME = "Max";
		private const string INCREMENT_FIELD_NAME = "Incr";
		private const string COMBO_FIELD_NAME = "Combo";
		private const string COMBO_SEPARATOR_FIELD_NAME = "ComboSeparator";
		private const string DECPLACES_FIELD_NAME = "DecPlaces";

		private const string ISMANDATORY_FIELD_NAME = "IsMandatory";
		private const string ISENABLED_FIELD_NAME = "IsEnabled";
		private const string ISVISIBLE_FIELD_NAME = "IsVisible";
		#endregion

		#region Variabili membro
		private string m_CurrentLanguage = null;
		private string m_FieldName = null;
		/// <summary>
		/// Set only by LoadDefaultData or Copy, since CtrlType has no setter; the subclasses use it
		/// to decide whether range keys are read and checked.
		/// </summary>
		private CustomControlType m_CtrlType;
		private bool m_IsMandatory;
		private bool m_IsEnabled;
		private bool m_IsVisible;
		private bool m_IsUsed;
		private bool m_IsNull;
		#endregion

		#region Proprietà
		public string CurrentLanguage { get { return m_CurrentLanguage; } set { m_CurrentLanguage = value; } }
		public string FieldName { get { return m_FieldName; } set { m_FieldName = value; } }
		public CustomControlType CtrlType { get { return m_CtrlType; } }
		public bool IsMandatory { get { return m_IsMandatory; } set { m_IsMandatory = value; } }
		public bool IsEnabled { get { return m_IsEnabled; } set { m_IsEnabled = value; } }
		public bool IsVisible { get { return m_IsVisible; } set { m_IsVisible = value; } }
		/// <summary>
		/// Setting IsUsed also sets IsVisible to the same value, so assign IsVisible afterwards if
		/// it must differ. While IsUsed is false, the subclass LoadData, SaveData and
		/// LoadDefaultData return true without touching any record.
		/// </summary>
		public bool IsUsed { get { return m_IsUsed; } set { m_IsUsed = value; m_IsVisible = m_IsUsed; } }
		/// <summary>
		/// Marking a field null clears IsMandatory, and clearing IsNull afterwards does not restore
		/// it.
		/// </summary>
		public bool IsNull { get { return m_IsNull; } set { m_IsNull = value; if (m_IsNull) m_IsMandatory = false; } }

		public string ControlTypeFieldName { get { return CONTROL_TYPE_FIELD_NAME; } }
		public string DefaultFieldName { get { return DEFAULT_FIELD_NAME; } }
		/// <summary>
		/// With CurrentLanguage "Italian" this returns "Combo_Italian"; with a null or empty
		/// language it returns plain "Combo".
		/// </summary>
		public string ComboFieldName
		{
			get
			{
				string comboFieldName = COMBO_FIELD_NAME;
				if (!string.IsNullOrEmpty(m_CurrentLanguage))
					comboFieldName += "_" + m_CurrentLanguage;
				return comboFieldName;
			}
		}
		public string ComboSeparatorFieldName { get { return COMBO_SEPARATOR_FIELD_NAME; } }
		public string MinFieldName { get { return MIN_FIELD_NAME; } }
		public string MaxFieldName { get { return MAX_FIELD_NAME; } }
		public string IncrementFieldName { get { return INCREMENT_FIELD_NAME; } }
		public string DecPlacesFieldName { get { return DECPLACES_FIELD_NAME; } }
		public string IsMandatoryFieldName { get { return ISMANDATORY_FIELD_NAME; } }
		public string IsEnabledFieldName { get { return ISENABLED_FIELD_NAME; } }
		public string IsVisibleFieldName { get { return ISVISIBLE_FIELD_NAME; } }
		#endregion

		#region Costruttori
		/// <summary>
		/// A new field is enabled, visible and used, is neither mandatory nor null, and has
		/// NullControl until defaults are loaded.
		/// </summary>
		public FieldData(string fieldName, string currentLanguage)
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
		public FieldData(string fieldName) : this(fieldName, "") { }
		public FieldData() : this("") { }
		#endregion
		#region Interfaccia ICloneable
		/// <summary>
		/// MemberwiseClone copies every field of the runtime type, so cloning a DoubleData gives a
		/// DoubleData with the same values and range.
		/// </summary>
		public object Clone()
		{
			return MemberwiseClone();
		}
		#endregion

		#region Metodi pubblici
		/// <summary>
		/// Subclass Copy methods overload this one rather than override it, so a call through a
		/// FieldData-typed argument copies only these shared fields. A null source throws inside
		/// the try, and the method returns false.
		/// </summary>
		public bool Copy(FieldData sourceData)
		{
			bool bCreated = true;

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
				bCreated = false;
			}

			return bCreated;
		}
		/// <summary>
		/// Each read is combined with &amp;=, which still evaluates its right side, so every key is
		/// tried even after a failure, and the result is true only if all of them succeed. Any
		/// exception from the record gives false and keeps whatever was read before it.
		/// </summary>
		public virtual bool LoadDefaultData(XmlRecord defaultDataRecord)
		{
			bool dataLoaded = true;

			try
			{
				int ctrlType = -1;
				dataLoaded &= defaultDataRecord.GetFieldValue(ControlTypeFieldName, ref ctrlType);
				// Accepts only 0..5, the values of CustomControlType; any other number, or a
				// missing value left at -1, gives NullControl.
				dataLoaded &= Enum.IsDefined(typeof(M3XmlDataManager.FieldData.CustomControlType), ctrlType);
				if (dataLoaded)
					m_CtrlType = (FieldData.CustomControlType)ctrlType;
				else
					m_CtrlType = FieldData.CustomControlType.NullControl;

				// A CheckBox is forced mandatory, and its IsMandatory key is neither read nor
				// needed for success.
				if (m_CtrlType == FieldData.CustomControlType.CheckBox)
					m_IsMandatory = true;
				else
					dataLoaded &= defaultDataRecord.GetFieldValue(IsMandatoryFieldName, ref m_IsMandatory);

				dataLoaded &= defaultDataRecord.GetFieldValue(IsEnabledFieldName, ref m_IsEnabled);
				dataLoaded &= defaultDataRecord.GetFieldValue(IsVisibleFieldName, ref m_IsVisible);
			}
			catch (Exception)
			{
				dataLoaded = false;
			}

			return dataLoaded;
		}
		#endregion

		#region Enumerativo
		public enum CustomControlType
		{
			NullControl,
			TextBox,
			CheckBox,
			ComboBoxIndex,
			ComboBoxValue,
			NumericUpDown,
			// The name XmlComboBox uses for an index-bound pick-list.
			ComboList = ComboBoxIndex
		}
		#endregion
	}
	#region Sub-Classi
	public class BooleanData : FieldData
	{
		#region Variabili membro
		private bool m_CurrentValue;
		private bool m_DefaultValue;
		#endregion

		#region Proprietà pubbliche
		public bool CurrentValue { get { return m_CurrentValue; } set { m_CurrentValue = value; } }
		public bool DefaultValue { get { return m_DefaultValue; } set { m_DefaultValue = value; } }
		/// <summary>
		/// This hides FieldData.IsNull rather than overriding it, so the reset to the default
		/// happens only when the setter is called through a BooleanData reference. Through a
		/// FieldData reference, only the base effect on IsMandatory applies.
		/// </summary>
		public new bool IsNull
		{
			get { return base.IsNull; }
			set
			{
				base.IsNull = value;
				if (base.IsNull)
					InitToDefault();
			}
		}
		#endregion

		#region Costruttori
		public BooleanData(string fieldName) : base(fieldName)
		{
			m_CurrentValue = false;
			m_DefaultValue = false;
		}
		public BooleanData() : base("") { }
		#endregion

		#region Metodi pubblici
		/// <summary>
		/// For the result to be the loaded default, this must run after DefaultValue is set.
		/// </summary>
		public void InitToDefault()
		{
			m_CurrentValue = m_DefaultValue;
		}
		/// <summary>
		/// The base part is copied first, and the value fields are copied only if that succeeded.
		/// </summary>
		public bool Copy(BooleanData sourceData)
		{
			bool bCreated = true;

			try
			{
				bCreated = base.Copy(sourceData);
				if (bCreated)
				{
					m_CurrentValue = sourceData.CurrentValue;
					m_DefaultValue = sourceData.DefaultValue;
				}
			}
			catch (Exception)
			{
				bCreated = false;
			}

			return bCreated;
		}
		public bool LoadData(XmlRecord dataRecord)
		{
			bool dataLoaded = true;

			// When the field is unused, the record may be null and the result is true. When it is
			// used, a null record returns false and leaves the value unchanged.
			if (IsUsed) dataLoaded = (dataRecord != null);
			if (dataLoaded && IsUsed)
			{
				if (base.IsNull)
				{
					InitToDefault();
				}
				else
				{
					// The read writes straight into m_CurrentValue; if it fails, InitToDefault
					// overwrites whatever was left there.
					bool valueRead = dataRecord.GetFieldValue(FieldName, ref m_CurrentValue);
					if (!valueRead)
						InitToDefault();
				}
			}

			return dataLoaded;
		}
		/// <summary>
		/// The current value is written even when IsNull is set, unlike IntegerData.SaveData.
		/// </summary>
		public bool SaveData(XmlRecord dataRecord)
		{
			bool dataSaved = true;

			if (IsUsed) dataSaved = (dataRecord != null);
			if (dataSaved && IsUsed)
			{
				dataSaved = dataRecord.SetFieldValue(FieldName, m_CurrentValue);
			}

			return dataSaved;
		}
		/// <summary>
		/// The base reads the control type and flags, then the Default key is read, and only then
		/// is the default copied into the current value. A failed Default read still runs
		/// InitToDefault with the previous default.
		/// </summary>
		public override bool LoadDefaultData(XmlRecord defaultDataRecord)
		{
			bool dataLoaded = true;

			if (IsUsed) dataLoaded = (defaultDataRecord != null);
			if (dataLoaded && IsUsed)
			{
				dataLoaded &= base.LoadDefaultData(defaultDataRecord);
				dataLoaded &= defaultDataRecord.GetFieldValue(DefaultFieldName, ref m_DefaultValue);
				InitToDefault();
			}

			return dataLoaded;
		}
		#endregion

	}
	/// <summary>
	/// A date field kept as text in the current culture's short-date form rather than as a
	/// DateTime.
	/// </summary>
	public class DateTimeData : FieldData
	{
		#region Variabili membro
		private string m_CurrentValue;
		private string m_DefaultValue;
		#endregion

		#region Proprietà pubbliche
		public string CurrentValue { get { return m_CurrentValue; } set { m_CurrentValue = value; } }
		public string DefaultValue { get { return m_DefaultValue; } set { m_DefaultValue = value; } }
		/// <summary>
		/// As in BooleanData, setting true through this type resets CurrentValue to the default
		/// text.
		/// </summary>
		public new bool IsNull
		{
			get { return base.IsNull; }
			set
			{
				base.IsNull = value;
				if (base.IsNull)
					InitToDefault();
			}
		}
		#endregion

		#region Costruttori
		public DateTimeData(string fieldName) : base(fieldName)
		{
			m_CurrentValue = "";
			m_DefaultValue = "";
		}
		public DateTimeData() : base("") { }
		#endregion

		#region Metodi pubblici
		public void InitToDefault()
		{
			m_CurrentValue = m_DefaultValue;
		}
		public bool Copy(DateTimeData sourceData)
		{
			bool bCreated = true;

			try
			{
				bCreated = base.Copy(sourceData);
				if (bCreated)
				{
					m_CurrentValue = sourceData.CurrentValue;
					m_DefaultValue = sourceData.DefaultValue;
				}
			}
			catch (Exception)
			{
				bCreated = false;
			}

			return bCreated;
		}
		public bool LoadData(XmlRecord dataRecord)
		{
			bool dataLoaded = true;

			if (IsUsed) dataLoaded = (dataRecord != null);
			if (dataLoaded && IsUsed)
			{
				if (base.IsNull)
				{
					InitToDefault();
				}
				else
				{
					DateTime dateTime = DateTime.MinValue;
					bool valueRead = dataRecord.GetFieldValue(FieldName, ref dateTime);
					// DateTime.MinValue serves as the not-read marker, so a stored MinValue is
					// handled like a missing value and replaced by the default.
					if (valueRead)
						valueRead = (dateTime != DateTime.MinValue);
					// ToShortDateString uses the current culture and drops the time of day, so
					// SaveData's Convert.ToDateTime parses the text back only under a matching
					// culture.
					if (valueRead)
						m_CurrentValue = dateTime.ToShortDateString();
					else
						InitToDefault();
				}
			}

			return dataLoaded;
		}
		public bool SaveData(XmlRecord dataRecord)
		{
			bool dataSaved = true;

			if (IsUsed) dataSaved = (dataRecord != null);
			if (dataSaved && IsUsed)
			{
				DateTime saveDateTime = new DateTime();
				try
				{
					// An empty or null current value writes nothing and returns true. Text that
					// Convert.ToDateTime cannot parse raises a FormatException, which is caught,
					// so the field again stays unwritten and the result stays true.
					if (!string.IsNullOrEmpty(m_CurrentValue))
					{
						saveDateTime = Convert.ToDateTime(m_CurrentValue);
						dataSaved = dataRecord.SetFieldValue(FieldName, saveDateTime);
					}
				}
				catch (FormatException)
				{
					saveDateTime = DateTime.MinValue;
				}
			}

			return dataSaved;
		}
		public override bool LoadDefaultData(XmlRecord defaultDataRecord)
		{
			bool dataLoaded = true;

			if (IsUsed) dataLoaded = (defaultDataRecord != null);
			if (dataLoaded && IsUsed)
			{
				dataLoaded &= base.LoadDefaultData(defaultDataRecord);
				// The default is read as raw text and is not parsed, so CurrentValue receives it
				// in whatever form the defaults record holds.
				dataLoaded &= defaultDataRecord.GetFieldValue(DefaultFieldName, ref m_DefaultValue);
				InitToDefault();
			}

			return dataLoaded;
		}
		#endregion

	}
	/// <summary>
	/// A double field whose range, step and decimal places apply only when the control is
	/// NumericUpDown.
	/// </summary>
	public class DoubleData : FieldData
	{
		#region Variabili membro
		private double m_CurrentValue;
		private double m_DefaultValue;
		private double m_MinValue;
		private double m_MaxValue;
		private double m_Increment;
		private int m_DecimalPlaces;

		#endregion

		#region Proprietà pubbliche
		public double CurrentValue { get { return m_CurrentValue; } set { m_CurrentValue = value; } }
		public double DefaultValue { get { return m_DefaultValue; } set { m_DefaultValue = value; } }
		public double MinValue { get { return m_MinValue; } set { m_MinValue = value; } }
		public double MaxValue { get { return m_MaxValue; } set { m_MaxValue = value; } }
		public double Increment { get { return m_Increment; } set { m_Increment = value; } }
		public int DecimalPlaces { get { return m_DecimalPlaces; } set { m_DecimalPlaces = value; } }
		public new bool IsNull
		{
			get { return base.IsNull; }
			set
			{
				base.IsNull = value;
				if (base.IsNull)
					InitToDefault();
			}
		}
		#endregion

		#region Costruttori
		public DoubleData(string fieldName) : base(fieldName)
		{
			// double.MinValue marks an unset value. The range starts as the full double span, with
			// step 1 and no decimal places.
			m_CurrentValue = double.MinValue;
			m_DefaultValue = double.MinValue;
			m_MinValue = double.MinValue;
			m_MaxValue = Double.MaxValue;
			m_Increment = 1.0;
			m_DecimalPlaces = 0;
		}
		/// <summary>
		/// Chains to this("") so the parameterless form gets the same sentinels and range.
		/// </summary>
		public DoubleData() : this("") { }
		#endregion

		#region Metodi pubblici
		public void InitToDefault()
		{
			m_CurrentValue = m_DefaultValue;
		}
		public bool Copy(DoubleData sourceData)
		{
			bool bCreated = true;

			try
			{
				bCreated = base.Copy(sourceData);
				if (bCreated)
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
				bCreated = false;
			}

			return bCreated;
		}
		public bool LoadData(XmlRecord dataRecord)
		{
			bool dataLoaded = true;

			if (IsUsed) dataLoaded = (dataRecord != null);
			if (dataLoaded && IsUsed)
			{
				if (base.IsNull)
				{
					InitToDefault();
				}
				else
				{
					bool valueRead = dataRecord.GetFieldValue(FieldName, ref m_CurrentValue);
					// With Min 0 and Max 10, a stored 12 is rejected and the default is used;
					// other controls accept any readable number.
					if (valueRead && CtrlType == FieldData.CustomControlType.NumericUpDown)
						valueRead = ((m_CurrentValue >= m_MinValue) && (m_CurrentValue <= m_MaxValue));
					if (!valueRead)
						InitToDefault();
				}
			}

			return dataLoaded;
		}
		public bool SaveData(XmlRecord dataRecord)
		{
			bool dataSaved = true;
			if (IsUsed) dataSaved = (dataRecord != null);
			if (dataSaved && IsUsed)
			{
				dataSaved = dataRecord.SetFieldValue(FieldName, m_CurrentValue);
			}
			return dataSaved;
		}
		public override bool LoadDefaultData(XmlRecord defaultDataRecord)
		{
			bool dataLoaded = true;

			if (IsUsed) dataLoaded = (defaultDataRecord != null);
			if (dataLoaded && IsUsed)
			{
				dataLoaded &= base.LoadDefaultData(defaultDataRecord);
				dataLoaded &= defaultDataRecord.GetFieldValue(DefaultFieldName, ref m_DefaultValue);

				// Min, Max, Incr and DecPlaces are read only for NumericUpDown. For other
				// controls, the range stays as constructed or as last assigned.
				if (CtrlType == FieldData.CustomControlType.NumericUpDown)
				{
					double defaultMinValue = Double.MinValue;
					dataLoaded &= defaultDataRecord.GetFieldValue(MinFieldName, ref defaultMinValue);
					// The bounds are clamped into the decimal range of about ±7.92e28, so a Min of
					// -1e30 becomes about -7.92e28 and a Max of 1e30 becomes about 7.92e28.
					m_MinValue = Math.Max(defaultMinValue, (double)Decimal.MinValue);

					double defaultMaxValue = Double.MaxValue;
					dataLoaded &= defaultDataRecord.GetFieldValue(MaxFieldName, ref defaultMaxValue);
					m_MaxValue = Math.Min(defaultMaxValue, (double)Decimal.MaxValue);

					dataLoaded &= defaultDataRecord.GetFieldValue(IncrementFieldName, ref m_Increment);
					dataLoaded &= defaultDataRecord.GetFieldValue(DecPlacesFieldName, ref m_DecimalPlaces);

					// This must run after Min and Max are known. With Min 0, Max 10 and Default
					// 15, the default becomes 0, which InitToDefault then copies into
					// CurrentValue.
					if (m_DefaultValue < m_MinValue || m_DefaultValue > m_MaxValue)
						m_DefaultValue = m_MinValue;
				}
				InitToDefault();
			}

			return dataLoaded;
		}
		#endregion

	}
	/// <summary>
	/// An integer field, optionally scaled by a conversion factor when the record stores the value
	/// as a double.
	/// </summary>
	public class IntegerData : FieldData
	{
		#region Variabili membro
		private int m_CurrentValue;
		private int m_DefaultValue;
		private int m_MinValue;
		private int m_MaxValue;
		private int m_Increment;

		#endregion

		#region Proprietà pubbliche
		public int CurrentValue { get { return m_CurrentValue; } set { m_CurrentValue = value; } }
		public int DefaultValue { get { return m_DefaultValue; } set { m_DefaultValue = value; } }
		public int MinValue { get { return m_MinValue; } set { m_MinValue = value; } }
		public int MaxValue { get { return m_MaxValue; } set { m_MaxValue = value; } }
		public int Increment { get { return m_Increment; } set { m_Increment = value; } }
		public new bool IsNull
		{
			get { return base.IsNull; }
			set
			{
				base.IsNull = value;
				if (base.IsNull)
					InitToDefault();
			}
		}
		#endregion

		#region Costruttori
		public IntegerData(string fieldName) : base(fieldName)
		{
			// int.MinValue marks an unset value, and the range starts as the full int span with
			// step 1.
			m_CurrentValue = int.MinValue;
			m_DefaultValue = int.MinValue;
			m_MinValue = int.MinValue;
			m_MaxValue = Int32.MaxValue;
			m_Increment = 1;
		}
		public IntegerData() : this("") { }
		#endregion

		#region Metodi pubblici
		public void InitToDefault()
		{
			m_CurrentValue = m_DefaultValue;
		}
		public bool Copy(IntegerData sourceData)
		{
			bool bCreated = true;

			try
			{
				bCreated = base.Copy(sourceData);
				if (bCreated)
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
				bCreated = false;
			}

			return bCreated;
		}
		public bool LoadData(XmlRecord dataRecord)
		{
			bool dataLoaded = true;
			if (IsUsed) dataLoaded = (dataRecord != null);
			if (dataLoaded && IsUsed)
			{
				if (base.IsNull)
				{
					InitToDefault();
				}
				else
				{
					bool valueRead = dataRecord.GetFieldValue(FieldName, ref m_CurrentValue);
					if (valueRead && CtrlType == FieldData.CustomControlType.NumericUpDown)
						valueRead = ((m_CurrentValue >= m_MinValue) && (m_CurrentValue <= m_MaxValue));

					if (!valueRead)
						InitToDefault();
				}
			}
			return dataLoaded;
		}
		/// <summary>
		/// Reads a double, multiplies it by the factor and rounds to int, so a stored 1.5 with
		/// factor 1000 gives 1500. Convert.ToInt32 rounds halves to the even neighbour: with factor
		/// 1, 2.5 gives 2 and 3.5 gives 4. A product outside the int range throws an
		/// OverflowException, which is not caught here.
		/// </summary>
		public bool LoadData(XmlRecord dataRecord, double conversionValue)
		{
			bool dataLoaded = true;
			if (IsUsed) dataLoaded = (dataRecord != null);
			if (dataLoaded && IsUsed)
			{
				if (base.IsNull)
				{
					InitToDefault();
				}
				else
				{
					double tempValue = 0;
					bool valueRead = dataRecord.GetFieldValue(FieldName, ref tempValue);
					if (valueRead)
					{
						m_CurrentValue = Convert.ToInt32(tempValue * conversionValue);
					}

					// The range check applies to the scaled value, so Min and Max are in the unit
					// after conversion.
					if (valueRead && CtrlType == FieldData.CustomControlType.NumericUpDown)
						valueRead = ((m_CurrentValue >= m_MinValue) && (m_CurrentValue <= m_MaxValue));

					if (!valueRead)
						InitToDefault();
				}
			}
			return dataLoaded;
		}
		public bool SaveData(XmlRecord dataRecord)
		{
			bool dataSaved = true;
			if (IsUsed) dataSaved = (dataRecord != null);
			// A null field writes nothing and returns true, so the record keeps its previous
			// value.
			if (dataSaved && IsUsed && !base.IsNull)
			{
				dataSaved = dataRecord.SetFieldValue(FieldName, m_CurrentValue);
			}
			return dataSaved;
		}
		/// <summary>
		/// With the reciprocal factor this mirrors the scaled LoadData: CurrentValue 1500 with
		/// factor 0.001 writes 1.5 as a double.
		/// </summary>
		public bool SaveData(XmlRecord dataRecord, double conversionValue)
		{
			bool dataSaved = true;
			if (IsUsed) dataSaved = (dataRecord != null);
			if (dataSaved && IsUsed && !base.IsNull)
			{
				double result = conversionValue * m_CurrentValue;
				dataSaved = dataRecord.SetFieldValue(FieldName, result);
			}
			return dataSaved;
		}
		public override bool LoadDefaultData(XmlRecord defaultDataRecord)
		{
			bool dataLoaded = true;

			if (IsUsed) dataLoaded = (defaultDataRecord != null);
			if (dataLoaded && IsUsed)
			{
				dataLoaded &= base.LoadDefaultData(defaultDataRecord);
				dataLoaded &= defaultDataRecord.GetFieldValue(DefaultFieldName, ref m_DefaultValue);
				// Unlike DoubleData, Min and Max are used as read, with no clamping, and no
				// decimal places are loaded.
				if (CtrlType == FieldData.CustomControlType.NumericUpDown)
				{
					dataLoaded &= defaultDataRecord.GetFieldValue(MinFieldName, ref m_MinValue);
					dataLoaded &= defaultDataRecord.GetFieldValue(MaxFieldName, ref m_MaxValue);
					dataLoaded &= defaultDataRecord.GetFieldValue(IncrementFieldName, ref m_Increment);
					if (m_DefaultValue < m_MinValue || m_DefaultValue > m_MaxValue)
						m_DefaultValue = m_MinValue;
				}
				InitToDefault();
			}

			return dataLoaded;
		}
		#endregion

	}
	#endregion
}
