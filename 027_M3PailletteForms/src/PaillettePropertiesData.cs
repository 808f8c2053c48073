using System;
using M3XmlDataManager;

namespace M3PailletteForms
{
    /// <summary>
    /// Embroider data file with default values implicit constructor
    /// </summary>
    public class PaillettePropertiesData: SourceData
	{
		/// <summary>
		/// Properties that are defining if it's available to configure or it's configured, or it's both
		/// </summary>
		public enum PropertyName
		{
			General = 0,
			Deposit
		}

		/// <summary>
		/// Property indexed to check if it's available to configure or it's configured, or it's both
		/// </summary>
		private bool[] m_IsAvailableProperty;
		/// <summary>
		/// Property indexed to check if it's available to configure or it's configured, or it's both
		/// </summary>
		public bool[] IsAvailableProperty
		{
			get
			{
				return m_IsAvailableProperty;
			}
		}

		#region Deposit data

		/// <summary>
		/// The deposit data record
		/// </summary>
		private XmlRecord m_DepositDataRecord;
		/// <summary>
		/// The deposit type data
		/// </summary>
		private StringData m_DepositType;
		/// <summary>
		/// The deposit type data
		/// </summary>
		public StringData DepositTypeData
		{
			get
			{
				return m_DepositType;
			}
			set
			{
				m_DepositType = value;
			}
		}
		/// <summary>
		/// Number of paillette types data
		/// </summary>
		private IntegerData m_PailletteTypesNumber;
		/// <summary>
		/// Number of paillette types data
		/// </summary>
		public IntegerData PailletteTypesNumberData
		{
			get
			{
				return m_PailletteTypesNumber;
			}
			set
			{
				m_PailletteTypesNumber = value;
			}
		}
		/// <summary>
		/// Paillettes are one type (punctual / sequential) or sequence of types
		/// </summary>
		private PaillettesListData m_PaillettesListData;
		/// <summary>
		/// Paillettes are one type (punctual / sequential) or sequence of types
		/// </summary>
		public PaillettesListData PaillettesListData
		{
			get
			{
				return m_PaillettesListData;
			}
			set
			{
				m_PaillettesListData = value;
			}
		}
		/// <summary>
		/// Has overlapping sequences this info is in the only one paillette configuration thus it's here
		/// </summary>
		private BooleanData m_HasOverlappedPaillettes;
		/// <summary>
		/// Has overlapping sequences this info is in the only one paillette configuration thus it's here
		/// </summary>
		public BooleanData HasOverlappedPaillettesData
		{
			get
			{
				return m_HasOverlappedPaillettes;
			}
			set
			{
				m_HasOverlappedPaillettes = value;
			}
		}
		/// <summary>
		/// Tie in mode data
		/// </summary>
		private StringData m_TieInMode;
		/// <summary>
		/// Tie in mode data
		/// </summary>
		public StringData TieInModeData
		{
			get
			{
				return m_TieInMode;
			}
			set
			{
				m_TieInMode = value;
			}
		}
		/// <summary>
		/// Tie out mode data
		/// </summary>
		private StringData m_TieOutMode;
		/// <summary>
		/// Tie out mode data
		/// </summary>
		public StringData TieOutModeData
		{
			get
			{
				return m_TieOutMode;
			}
			set
			{
				m_TieOutMode = value;
			}
		}
		/// <summary>
		/// Tie-in, Tie-out stitch length data
		/// </summary>
		private DoubleData m_TieLength;
		/// <summary>
		/// Tie-in, Tie-out stitch length data
		/// </summary>
		public DoubleData TieLengthData
		{
			get
			{
				return m_TieLength;
			}
			set
			{
				m_TieLength = value;
			}
		}
		/// <summary>
		/// End entity trim mode data
		/// </summary>
		private StringData m_EndEntityTrimMode;
		/// <summary>
		/// End entity trim mode data
		/// </summary>
		public StringData EndEntityTrimModeData
		{
			get
			{
				return m_EndEntityTrimMode;
			}
			set
			{
				m_EndEntityTrimMode = value;
			}
		}
		/// <summary>
		/// Maximum stitch length data
		/// </summary>
		private DoubleData m_MaxStitchLength;
		/// <summary>
		/// Maximum stitch length data
		/// </summary>
		public DoubleData MaxStitchLengthData
		{
			get
			{
				return m_MaxStitchLength;
			}
			set
			{
				m_MaxStitchLength = value;
			}
		}
		/// <summary>
		/// Segmentation type data
		/// </summary>
		private StringData m_SegmentationType;
		/// <summary>
		/// Segmentation type data
		/// </summary>
		public StringData SegmentationTypeData
		{
			get
			{
				return m_SegmentationType;
			}
			set
			{
				m_SegmentationType = value;
			}
		}
		/// <summary>
		/// Regular deposit distance data
		/// </summary>
		private DoubleData m_RegularDepositDistance;
		/// <summary>
		/// Regular deposit distance data
		/// </summary>
		public DoubleData RegularDepositDistanceData
		{
			get
			{
				return m_RegularDepositDistance;
			}
			set
			{
				m_RegularDepositDistance = value;
			}
		}
		/// <summary>
		/// Random deposit distance data
		/// </summary>
		private DoubleData m_RandomDepositDistance;
		/// <summary>
		/// Random deposit distance data
		/// </summary>
		public DoubleData RandomDepositDistanceData
		{
			get
			{
				return m_RandomDepositDistance;
			}
			set
			{
				m_RandomDepositDistance = value;
			}
		}
		/// <summary>
		/// Random deposit variation percentage data
		/// </summary>
		private IntegerData m_RandomPercentage;
		/// <summary>
		/// Random deposit variation percentage data
		/// </summary>
		public IntegerData RandomPercentage
		{
			get
			{
				return m_RandomPercentage;
			}
			set
			{
				m_RandomPercentage = value;
			}
		}
		/// <summary>
		/// Parts number data
		/// </summary>
		private IntegerData m_PartsNumber;
		/// <summary>
		/// Parts number data
		/// </summary>
		public IntegerData PartsNumberData
		{
			get
			{
				return m_PartsNumber;
			}
			set
			{
				m_PartsNumber = value;
			}
		}
		/// <summary>
		/// Max stitch length of passages data
		/// </summary>
		private DoubleData m_PassagesStitchLength;
		/// <summary>
		/// Max stitch length of passages data
		/// </summary>
		public DoubleData PassagesStitchLengthData
		{
			get
			{
				return m_PassagesStitchLength;
			}
			set
			{
				m_PassagesStitchLength = value;
			}
		}
		/// <summary>
		/// Minimum distance between parts data
		/// </summary>
		private DoubleData m_PartDistance;
		/// <summary>
		/// Minimum distance between parts data
		/// </summary>
		public DoubleData PartDistanceData
		{
			get
			{
				return m_PartDistance;
			}
			set
			{
				m_PartDistance = value;
			}
		}
		#endregion

		/// <summary>
		/// Constructor. Initialize all internal objects.
		/// </summary>
		/// <param name="pailletteFileProperties">Properties of the data file</param>
		/// <param name="currentLanguage">Language for current language</param>
		public PaillettePropertiesData(XmlFileProperties pailletteFileProperties, string currentLanguage)
		{
			#region default file

			// The default-values file path comes from configuration; a value starting with a
			// backslash is treated as relative and gets the application config data folder
			// prepended, anything else is used as it stands.
			RegistryManager rm = new RegistryManager();
			string dataPath = rm.GetConfiguration("DefaultDataPath");
			if(dataPath.StartsWith(@"\"))
			{
				dataPath = rm.GetApplicationConfigDataFolder() + dataPath;
			}
			XmlFileProperties defaultFileProperties = new XmlFileProperties();
			defaultFileProperties.DataFilePath = dataPath;
			// Defaults are looked up per field: each record under this path is found by its
			// KeyField value, which must match a data object's FieldName.
			defaultFileProperties.RecordXPath = @"DefaultData/PaillettePropertiesData/Record";
			defaultFileProperties.KeyName = "KeyField";

			// Init must run before any data object is created, because the load methods read
			// DefaultFile and DataFile, which Init sets up.
			Init(pailletteFileProperties, defaultFileProperties, currentLanguage);
			#endregion

			// One flag per PropertyName value, so adding an enum member grows the array on its
			// own. All start false until LoadData finds the matching record.
			m_IsAvailableProperty = new bool[Enum.GetValues(typeof(PropertyName)).Length];
			for(int i = 0; i < m_IsAvailableProperty.Length; i++)
			{
				m_IsAvailableProperty[i] = false;
			}

			#region Deposit data
			m_DepositDataRecord = new XmlRecord();

			m_DepositType = new StringData("DepositType", currentLanguage);
			// The field is stored under "FixNumb"; renaming it would stop existing files from
			// loading this value.
			m_PailletteTypesNumber = new IntegerData("FixNumb");//obsolete. old name ("PailletteTypesCount")
			m_PaillettesListData = new PaillettesListData(currentLanguage);
			m_HasOverlappedPaillettes = new BooleanData("OverlapSeq");
			m_TieInMode = new StringData("ModeTieIn", currentLanguage);
			m_TieOutMode = new StringData("ModeTieOff", currentLanguage);
			m_TieLength = new DoubleData("TieLen");
			m_EndEntityTrimMode = new StringData("ModeTrim", currentLanguage);
			m_MaxStitchLength = new DoubleData("MaxLen");
			m_SegmentationType = new StringData("SegmType", currentLanguage);
			m_RegularDepositDistance = new DoubleData("RegLen");
			m_RandomDepositDistance = new DoubleData("RandLen");
			m_RandomPercentage = new IntegerData("RandPerc");
			m_PartsNumber = new IntegerData("PartsNum");
			m_PassagesStitchLength = new DoubleData("PassStLen");
			m_PartDistance = new DoubleData("PartDist");
			#endregion
		}

		/// <summary>
		/// Constructor. Initialize all internal objects.
		/// </summary>
		/// <param name="pailletteFileProperties">Properties of the data file</param>
		public PaillettePropertiesData(XmlFileProperties pailletteFileProperties)
			:
			this(pailletteFileProperties, "English")
		{
		}

		/// <summary>
		/// Load all data from xml file. Use default values to record not found
		/// </summary>
		/// <returns>True if load is OK</returns>
		public bool Load()
		{
			// Defaults are loaded first so that LoadData can overwrite them with saved values;
			// fields missing from the data file keep their defaults. Both steps always run, and
			// the result is true only if both succeed.
			bool result = LoadDefaultData();
			result &= LoadData();

			return result;
		}

		/// <summary>
		/// Load default data from default xml file
		/// </summary>
		/// <returns>True if load is OK</returns>
		public bool LoadDefaultData()
		{
			XmlRecord currentRecord = new XmlRecord();

			// An unreadable or empty default file gives false and leaves every field untouched.
			bool result = DefaultFile.LoadData();
			if(result)
			{
				// An empty recordset counts as a failure even when the file itself loaded.
				result = !DefaultFile.Recordset.IsEmpty;
			}
			if(result)
			{
				XmlRecordset localRecordset = DefaultFile.Recordset;
				#region deposit data
				// Each field pulls its own record by FieldName. A single missing default clears
				// the overall result, but the remaining fields are still loaded.
				currentRecord = localRecordset.GetRecord(m_DepositType.FieldName);
				result &= m_DepositType.LoadDefaultData(currentRecord);

				currentRecord = localRecordset.GetRecord(m_PailletteTypesNumber.FieldName);
				result &= m_PailletteTypesNumber.LoadDefaultData(currentRecord);

				// The list object reads its defaults from its own default file path, so no record
				// is passed in.
				result &= m_PaillettesListData.LoadDefaultData();

				currentRecord = localRecordset.GetRecord(m_HasOverlappedPaillettes.FieldName);
				result &= m_HasOverlappedPaillettes.LoadDefaultData(currentRecord);

				currentRecord = localRecordset.GetRecord(m_TieInMode.FieldName);
				result &= m_TieInMode.LoadDefaultData(currentRecord);

				currentRecord = localRecordset.GetRecord(m_TieOutMode.FieldName);
				result &= m_TieOutMode.LoadDefaultData(currentRecord);

				currentRecord = localRecordset.GetRecord(m_TieLength.FieldName);
				result &= m_TieLength.LoadDefaultData(currentRecord);

				currentRecord = localRecordset.GetRecord(m_EndEntityTrimMode.FieldName);
				result &= m_EndEntityTrimMode.LoadDefaultData(currentRecord);

				currentRecord = localRecordset.GetRecord(m_MaxStitchLength.FieldName);
				result &= m_MaxStitchLength.LoadDefaultData(currentRecord);

				currentRecord = localRecordset.GetRecord(m_SegmentationType.FieldName);
				result &= m_SegmentationType.LoadDefaultData(currentRecord);

				currentRecord = localRecordset.GetRecord(m_RegularDepositDistance.FieldName);
				result &= m_RegularDepositDistance.LoadDefaultData(currentRecord);

				currentRecord = localRecordset.GetRecord(m_RandomDepositDistance.FieldName);
				result &= m_RandomDepositDistance.LoadDefaultData(currentRecord);

				currentRecord = localRecordset.GetRecord(m_RandomPercentage.FieldName);
				result &= m_RandomPercentage.LoadDefaultData(currentRecord);

				currentRecord = localRecordset.GetRecord(m_PartsNumber.FieldName);
				result &= m_PartsNumber.LoadDefaultData(currentRecord);

				currentRecord = localRecordset.GetRecord(m_PassagesStitchLength.FieldName);
				result &= m_PassagesStitchLength.LoadDefaultData(currentRecord);

				currentRecord = localRecordset.GetRecord(m_PartDistance.FieldName);
				result &= m_PartDistance.LoadDefaultData(currentRecord);
				#endregion
			}

			return result;
		}

		/// <summary>
		/// Load all data from xml file. Use default values to record not found
		/// </summary>
		/// <returns>True if load is OK</returns>
		public override bool LoadData()
		{
			bool result = base.LoadData();
			if(result)
			{
				// A data file that loads but has no records gives false and leaves the Deposit
				// flag unchanged from its earlier value.
				result = !DataFile.Recordset.IsEmpty;
			}
			if(result)
			{
				XmlRecordset localRecordset = DataFile.Recordset;
				#region deposit data
				m_DepositDataRecord = localRecordset.GetRecord("Deposit");
				// A missing "Deposit" record is not an error here: it only marks the property as
				// unavailable, and that flag then becomes IsUsed on every field below.
				m_IsAvailableProperty[(int)PropertyName.Deposit] = !(m_DepositDataRecord == null);

				m_DepositType.IsUsed = m_IsAvailableProperty[(int)PropertyName.Deposit];
				// Each field's IsUsed is set before its LoadData so the load can act on whether
				// the record exists; the record passed may be null.
				result &= m_DepositType.LoadData(m_DepositDataRecord);

				m_PailletteTypesNumber.IsUsed = m_IsAvailableProperty[(int)PropertyName.Deposit];
				result &= m_PailletteTypesNumber.LoadData(m_DepositDataRecord);

				result &= m_PaillettesListData.LoadData(m_DepositDataRecord);
				// The first item becomes current only when the list loaded without error and is
				// not empty. Otherwise the current index keeps its previous value while that is still
				// inside the reloaded list, else none is current.
				if(result)
				{//set first index as current paillette
					if(m_PaillettesListData.Count.CurrentValue > 0)
					{
						m_PaillettesListData.CurrentPailletteIndex = 0;
					}
				}

				m_HasOverlappedPaillettes.IsUsed = m_IsAvailableProperty[(int)PropertyName.Deposit];
				result &= m_HasOverlappedPaillettes.LoadData(m_DepositDataRecord);

				m_TieInMode.IsUsed = m_IsAvailableProperty[(int)PropertyName.Deposit];
				result &= m_TieInMode.LoadData(m_DepositDataRecord);

				m_TieOutMode.IsUsed = m_IsAvailableProperty[(int)PropertyName.Deposit];
				result &= m_TieOutMode.LoadData(m_DepositDataRecord);

				m_TieLength.IsUsed = m_IsAvailableProperty[(int)PropertyName.Deposit];
				result &= m_TieLength.LoadData(m_DepositDataRecord);

				m_EndEntityTrimMode.IsUsed = m_IsAvailableProperty[(int)PropertyName.Deposit];
				result &= m_EndEntityTrimMode.LoadData(m_DepositDataRecord);

				m_MaxStitchLength.IsUsed = m_IsAvailableProperty[(int)PropertyName.Deposit];
				result &= m_MaxStitchLength.LoadData(m_DepositDataRecord);

				m_SegmentationType.IsUsed = m_IsAvailableProperty[(int)PropertyName.Deposit];
				result &= m_SegmentationType.LoadData(m_DepositDataRecord);
				// The file stores segmentation type codes 4, 2 and 6, which map to UI indexes 0, 1
				// and 2. Save applies the reverse mapping, so the two switches must stay in step.
				// Any other stored index is kept as it is.
				switch(m_SegmentationType.CurrentIndex)
				{
					case 4:
						m_SegmentationType.CurrentIndex = 0;
						break;
					case 2:
						m_SegmentationType.CurrentIndex = 1;
						break;
					case 6:
						m_SegmentationType.CurrentIndex = 2;
						break;
				}

				m_RegularDepositDistance.IsUsed = m_IsAvailableProperty[(int)PropertyName.Deposit];
				result &= m_RegularDepositDistance.LoadData(m_DepositDataRecord);

				m_RandomDepositDistance.IsUsed = m_IsAvailableProperty[(int)PropertyName.Deposit];
				result &= m_RandomDepositDistance.LoadData(m_DepositDataRecord);

				m_RandomPercentage.IsUsed = m_IsAvailableProperty[(int)PropertyName.Deposit];
				result &= m_RandomPercentage.LoadData(m_DepositDataRecord);

				m_PartsNumber.IsUsed = m_IsAvailableProperty[(int)PropertyName.Deposit];
				result &= m_PartsNumber.LoadData(m_DepositDataRecord);

				m_PassagesStitchLength.IsUsed = m_IsAvailableProperty[(int)PropertyName.Deposit];
				result &= m_PassagesStitchLength.LoadData(m_DepositDataRecord);

				m_PartDistance.IsUsed = m_IsAvailableProperty[(int)PropertyName.Deposit];
				result &= m_PartDistance.LoadData(m_DepositDataRecord);
				#endregion
			}

			return result;
		}

		/// <summary>
		/// Save all data to xml file
		/// </summary>
		/// <returns>True if save is OK</returns>
		public bool Save()
		{
			// Saving reports failure when IsEmptyData is set, but base.SaveData still runs.
			bool result = !IsEmptyData;

			// Fields are written only when the Deposit record was found at load time; otherwise
			// only the base data is saved.
			if(m_IsAvailableProperty[(int)PropertyName.Deposit])
			{
				result &= m_DepositType.SaveData(m_DepositDataRecord);

				result &= m_PailletteTypesNumber.SaveData(m_DepositDataRecord);

				result &= m_PaillettesListData.SaveData(m_DepositDataRecord);

				result &= m_HasOverlappedPaillettes.SaveData(m_DepositDataRecord);

				result &= m_TieInMode.SaveData(m_DepositDataRecord);

				result &= m_TieOutMode.SaveData(m_DepositDataRecord);

				result &= m_TieLength.SaveData(m_DepositDataRecord);

				result &= m_EndEntityTrimMode.SaveData(m_DepositDataRecord);

				result &= m_MaxStitchLength.SaveData(m_DepositDataRecord);

				// The index is converted to its stored code only for the write and then restored,
				// so the in-memory value stays a UI index. For example, UI index 1 is written as 2
				// and then set back to 1.
				int tmpIndex = m_SegmentationType.CurrentIndex;
				switch(m_SegmentationType.CurrentIndex)
				{
					case 0:
						m_SegmentationType.CurrentIndex = 4;
						break;
					case 1:
						m_SegmentationType.CurrentIndex = 2;
						break;
					case 2:
						m_SegmentationType.CurrentIndex = 6;
						break;
				}
				result &= m_SegmentationType.SaveData(m_DepositDataRecord);
				m_SegmentationType.CurrentIndex = tmpIndex;

				result &= m_RegularDepositDistance.SaveData(m_DepositDataRecord);

				result &= m_RandomDepositDistance.SaveData(m_DepositDataRecord);

				result &= m_RandomPercentage.SaveData(m_DepositDataRecord);

				result &= m_PartsNumber.SaveData(m_DepositDataRecord);

				result &= m_PassagesStitchLength.SaveData(m_DepositDataRecord);

				result &= m_PartDistance.SaveData(m_DepositDataRecord);
			}

			// The file-level save runs last, after every field has written into the record.
			result &= base.SaveData();

			return result;
		}
    }
}
