using System;
using M3XmlDataManager;

namespace M3PailletteForms
{
	/// <summary>
	/// Embroider data file with default values implicit constructor
	/// </summary>
	public class PaillettesListData: SourceData
	{
		/// <summary>
		/// Key field value for paillettes
		/// </summary>
		private const string KEY_FIELD_VALUE = "Deposit";
		/// <summary>
		/// The Paillette data record
		/// </summary>
		private XmlRecord m_PaillettesDataRecord;
		/// <summary>
		/// Total number of paillettes
		/// </summary>
		private IntegerData m_Count;
		/// <summary>
		/// Total number of paillettes
		/// </summary>
		public IntegerData Count
		{
			get
			{
				return m_Count;
			}
			set
			{
				m_Count = value;
			}
		}
		/// <summary>
		/// Duplication of current paillette item in list with data edit available
		/// </summary>
		private PailletteData m_CurrentPailletteData;
		/// <summary>
		/// Duplication of current paillette item in list with data edit available
		/// </summary>
		public PailletteData CurrentPailletteData
		{
			get
			{
				return m_CurrentPailletteData;
			}
			set
			{
				m_CurrentPailletteData = value;
			}
		}
		/// <summary>
		/// List of current paillettes
		/// </summary>
		private PaillettesList m_PaillettesList;
		/// <summary>
		/// List of paillettes
		/// </summary>
		public PaillettesList PaillettesList
		{
			get
			{
				return m_PaillettesList;
			}
			set
			{
				m_PaillettesList = value;
			}
		}

		/// <summary>
		/// The current paillette index
		/// </summary>
		public int CurrentPailletteIndex
		{
			get
			{
				return m_PaillettesList.CurrentIndex;
			}
			set
			{
				//validate
				int newIndex = value;
				// Any out-of-range value, including an empty list, is stored as -1 instead of
				// being rejected.
				if(newIndex < 0 || newIndex >= m_PaillettesList.Count)
				{
					newIndex = -1;
				}

				//apply
				m_PaillettesList.CurrentIndex = newIndex;
				// The editable copy is refreshed to match the new selection: defaults when nothing
				// is selected, otherwise a copy of the selected item.
				if(m_CurrentPailletteData != null)
				{
					if(m_PaillettesList.CurrentIndex == -1)
					{
						m_CurrentPailletteData.InitToDefault();
					}
					else
					{
						m_CurrentPailletteData.Copy(m_PaillettesList.CurrentPaillette);
					}
				}
			}
		}

		/// <summary>
		/// Base and main constructor
		/// </summary>
		/// <param name="currentLanguage">Current language used for string based data</param>
		public PaillettesListData(string currentLanguage)
		{
			#region default file

			RegistryManager rm = new RegistryManager();
			string dataPath = rm.GetConfiguration("DefaultDataPath");
			// A path starting with a backslash is taken as relative to the application config data
			// folder.
			if(dataPath.StartsWith(@"\"))
			{
				dataPath = rm.GetApplicationConfigDataFolder() + dataPath;
			}
			XmlFileProperties defaultFileProperties = new XmlFileProperties();
			defaultFileProperties.DataFilePath = dataPath;
			defaultFileProperties.RecordXPath = @"DefaultData/PailletteData/Record";
			defaultFileProperties.KeyName = "KeyField";

			Init(defaultFileProperties, currentLanguage);
			#endregion

			m_PaillettesDataRecord = new XmlRecord();

			// "FixNumb" is the stored field name for the count; the same name is also used by the
			// owning properties data.
			m_Count = new IntegerData("FixNumb");//obsolete. old name PailletteCount

			m_CurrentPailletteData = new PailletteData();

			m_PaillettesList = new PaillettesList(); 
		}

		/// <summary>
		/// Constructor. Initialize all internal objects.
		/// </summary>
		public PaillettesListData()
			:
			this(string.Empty)
		{
		}

		/// <summary>
		/// Constructor. Initialize all internal objects.
		/// </summary>
		/// <param name="dataFileProperties">Properties of the data file</param>
		/// <param name="currentLanguage">Current language used for string based data</param>
		public PaillettesListData(XmlFileProperties dataFileProperties, string currentLanguage)
		{
			#region default file
			RegistryManager rm = new RegistryManager();
			string dataPath = rm.GetConfiguration("DefaultDataPath");
			if(dataPath.StartsWith(@"\"))
			{
				dataPath = rm.GetApplicationConfigDataFolder() + dataPath;
			}
			XmlFileProperties defaultFileProperties = new XmlFileProperties();
			defaultFileProperties.DataFilePath = dataPath;
			defaultFileProperties.RecordXPath = @"DefaultData/PailletteData/Record";
			defaultFileProperties.KeyName = "KeyField";

			Init(dataFileProperties, defaultFileProperties, currentLanguage);
			#endregion

			m_PaillettesDataRecord = new XmlRecord();

			m_Count = new IntegerData("FixNumb");//obsolete. old name ("PailletteCount")

			m_CurrentPailletteData = new PailletteData();

			m_PaillettesList = new PaillettesList(); 
		}

		/// <summary>
		/// Constructor. Initialize all internal objects.
		/// </summary>
		/// <param name="dataFileProperties">Properties of the data file</param>
		public PaillettesListData(XmlFileProperties dataFileProperties)
			:
			this(dataFileProperties, string.Empty)
		{
		}
		/// <summary>
		/// Load all data from xml file. Use default values to record not found
		/// </summary>
		/// <returns>True if load is OK</returns>
		public bool Load()
		{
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

			bool result = DefaultFile.LoadData();
			if(result)
			{
				result = !DefaultFile.Recordset.IsEmpty;
			}
			if(result)
			{
				XmlRecordset localRecordset = DefaultFile.Recordset;

				#region CurrentPailletteData
				currentRecord = localRecordset.GetRecord(m_CurrentPailletteData.FixingPathData.FieldName);
				result &= m_CurrentPailletteData.FixingPathData.LoadDefaultData(currentRecord);

				currentRecord = localRecordset.GetRecord(m_CurrentPailletteData.TypeData.FieldName);
				result &= m_CurrentPailletteData.TypeData.LoadDefaultData(currentRecord);

				currentRecord = localRecordset.GetRecord(m_CurrentPailletteData.DimensionData.FieldName);
				result &= m_CurrentPailletteData.DimensionData.LoadDefaultData(currentRecord);

				currentRecord = localRecordset.GetRecord(m_CurrentPailletteData.ColorData.FieldName);
				result &= m_CurrentPailletteData.ColorData.LoadDefaultData(currentRecord);

				currentRecord = localRecordset.GetRecord(m_CurrentPailletteData.OutdentData.FieldName);
				result &= m_CurrentPailletteData.OutdentData.LoadDefaultData(currentRecord);

				currentRecord = localRecordset.GetRecord(m_CurrentPailletteData.IsEccentricPaillettesData.FieldName);
				result &= m_CurrentPailletteData.IsEccentricPaillettesData.LoadDefaultData(currentRecord);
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
			bool result = true;//default NON si vuol caricare il default perchè non li ha

			result = base.LoadData();

			if(result)
			{
				//Prerequisiti xml per caricare dati elemento attivo

				//carico l'elemento di paillette 
				m_PaillettesDataRecord = DataFile.Recordset.GetRecord(KEY_FIELD_VALUE);
				// Without the "Deposit" record the list is not rebuilt, and the method returns
				// false.
				result = !(m_PaillettesDataRecord == null);
				if(result)
				{
					result = LoadData(m_PaillettesDataRecord);
				}
			}

			return result;
		}
		/// <summary>
		/// Load data from a xml record
		/// </summary>
		/// <param name="dataRecord">Xml record to load from</param>
		/// <returns></returns>
		public bool LoadData(XmlRecord dataRecord)
		{
			bool result = true;

			result = m_Count.LoadData(dataRecord);

			//rebuild the paillettes list from the record
			m_PaillettesList.Clear();
			// The working item is seeded from the current editable item, so fields missing for an
			// index keep those values.
			PailletteData tmpPailletteData = new PailletteData();
			tmpPailletteData.Copy(m_CurrentPailletteData);
			for(int i = 0; i < m_Count.CurrentValue; i++)
			{
				// An item that fails to load or copy is skipped. The overall result becomes false,
				// but later indexes are still read.
				bool result2 = tmpPailletteData.LoadData(i, dataRecord);
				if(result2)
				{
					Paillette p = new Paillette();
					result2 = p.Copy(tmpPailletteData);
					if(result2)
					{
						m_PaillettesList.Add(p);
					}
				}
				result &= result2;
			}

			// The count is corrected to the number of items actually loaded, so that the next save
			// deletes and writes the right entries.
			if(m_Count.CurrentValue != m_PaillettesList.Count)
			{
				m_Count.CurrentValue = m_PaillettesList.Count;
			}
			CurrentPailletteIndex = CurrentPailletteIndex;

			return result;
		}


		/// <summary>
		/// Save current data to xml file
		/// </summary>
		/// <returns>True if save is OK</returns>
		public bool Save()
		{
			bool result = !IsEmptyData;

			result &= SaveData(m_PaillettesDataRecord);
			result &= base.SaveData();

			return result;
		}
		/// <summary>
		/// Save the paillettes list to the record
		/// </summary>
		/// <param name="dataRecord">The record in which to save the paillettes list</param>
		/// <returns></returns>
		public bool SaveData(XmlRecord dataRecord)
		{
			// A null record gives false. This happens when Save is called before a successful
			// LoadData.
			bool result = (dataRecord != null);
			if(result)
			{
				//Save data count
				int previousValue = m_Count.CurrentValue;
				m_Count.CurrentValue = m_PaillettesList.Count;
				result = m_Count.SaveData(dataRecord);

				if(result)
				{
					//delete from previous count to 0
					for(int i = 0; result && i < previousValue; result &= PailletteData.DeleteData(i, dataRecord), i++) ;

					if(result)
					{
						//save to current data element count
						PailletteData tmpPailletteData = new PailletteData();
						tmpPailletteData.Copy(m_CurrentPailletteData);
						// Writing stops at the first failure, so the record may then hold fewer
						// entries than the saved count.
						for(int i = 0; result && i < m_Count.CurrentValue; i++)
						{
							result = tmpPailletteData.Copy(m_PaillettesList[i]);
							if(result)
							{
								result = tmpPailletteData.SaveData(i, dataRecord);
							}
						}
					}
				}
			}
			return result;
		}

		/// <summary>
		/// Copy the passed paillettes list into this paillettesListData
		/// </summary>
		/// <param name="paillettesListToCopy">The paillettes list to copy</param>
		/// <returns></returns>
		public bool CopyPaillettesList(PaillettesList paillettesListToCopy)
		{
			bool result = (paillettesListToCopy != null);
			if(result)
			{
				result = m_PaillettesList.Copy(paillettesListToCopy);
			}

			return result;
		}

		/// <summary>
		/// Add one paillette with default values
		/// </summary>
		/// <returns></returns>
		public bool Add()
		{
			bool result = true;
			try
			{
				Paillette p = new Paillette();
				m_PaillettesList.Add(p);
			}
			catch(Exception)
			{
				result = false;
			}

			return result;
		}

		/// <summary>
		/// Insert one paillette with default values
		/// </summary>
		/// <returns></returns>
		public bool Insert(int index)
		{
			bool result = true;
			try
			{
				Paillette p = new Paillette();
				// The index must be between 0 and Count inclusive; any other value is caught and
				// gives false. The current index is not adjusted after an insert.
				m_PaillettesList.Insert(index, p);
			}
			catch(Exception)
			{
				result = false;
			}

			return result;
		}

		/// <summary>
		/// Delete a paillette
		/// </summary>
		/// <param name="index">The index of the paillette list</param>
		/// <returns></returns>
		public bool Delete(int index)
		{
			bool result = true;
			try
			{
				// Removing an item does not shift the current index, which can then point to a
				// different item; an index left past the end of the list is cleared.
				m_PaillettesList.RemoveAt(index);
				CurrentPailletteIndex = CurrentPailletteIndex;
			}
			catch(Exception)
			{
				result = false;
			}

			return result;
		}

		/// <summary>
		/// Swap two paillettes
		/// </summary>
		/// <param name="firstIndex">First index to swap</param>
		/// <param name="secondIndex">Second index to swap</param>
		/// <returns></returns>
		public bool Swap(int firstIndex, int secondIndex)
		{
			bool result = true;
			try
			{
				// Any index out of range makes the method return false. If the lists are swapped
				// only in part, the current index is left unchanged.
				Paillette tmpPaillette = m_PaillettesList[firstIndex];
				m_PaillettesList[firstIndex] = m_PaillettesList[secondIndex];
				m_PaillettesList[secondIndex] = tmpPaillette;
			}
			catch(Exception)
			{
				result = false;
			}

			return result;
		}
	}
}
