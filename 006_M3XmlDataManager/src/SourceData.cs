/*
 * Pairs a data file with a defaults file, both XmlDataFile, together with a language name. The
 * constructors and Init overloads replace both files at once. LoadData and SaveData act only on
 * the data file, and IsEmptyData reports whether it is empty.
 */
using System.Xml.XPath;

namespace M3XmlDataManager
{
	public class SourceData
	{
		#region Variabili membro
		private string m_CurrentLanguage;
		private XmlDataFile m_DataFile;
		private XmlDataFile m_DefaultFile;
		#endregion

		#region Metodi
		public string CurrentLanguage { get { return m_CurrentLanguage; } set { m_CurrentLanguage = value; } }
		public XmlDataFile DataFile { get { return m_DataFile; } set { m_DataFile = value; } }
		public XmlDataFile DefaultFile { get { return m_DefaultFile; } set { m_DefaultFile = value; } }
		/// <summary>
		/// Reads through DataFile, so it throws if DataFile has been set to null.
		/// </summary>
		public bool IsEmptyData { get { return m_DataFile.IsEmpty; } }
		#endregion

		#region Costruttori
		public SourceData()
		{
			m_CurrentLanguage = "";
			m_DataFile = new XmlDataFile();
			m_DefaultFile = new XmlDataFile();
		}
		public SourceData(XmlFileProperties defaultFileProperties, string currentLanguage)
		{
			m_CurrentLanguage = currentLanguage;
			Init(defaultFileProperties, currentLanguage);
		}
		public SourceData(XmlFileProperties defaultFileProperties)
			: this(defaultFileProperties, "")
		{ }
		public SourceData(XmlFileProperties dataFileProperties, XmlFileProperties defaultFileProperties, string currentLanguage)
		{
			m_CurrentLanguage = currentLanguage;
			Init(dataFileProperties, defaultFileProperties, currentLanguage);
		}
		public SourceData(XmlFileProperties dataFileProperties, XmlFileProperties defaultFileProperties)
			: this(dataFileProperties, defaultFileProperties, "")
		{ }
		#endregion

		#region Metodi

		/// <summary>
		/// The data file is created with no file properties, and only the defaults file receives
		/// the given ones.
		/// </summary>
		public void Init(XmlFileProperties defaultFileProperties, string currentLanguage)
		{
			m_CurrentLanguage = currentLanguage;
			m_DataFile = new XmlDataFile();
			m_DefaultFile = new XmlDataFile(defaultFileProperties);
		}
		/// <summary>
		/// The Init overloads without a language use "English", whereas the constructors without a
		/// language pass an empty string.
		/// </summary>
		public void Init(XmlFileProperties defaultFileProperties)
		{
			Init(defaultFileProperties, "English");
		}
		public void Init(XmlFileProperties dataFileProperties, XmlFileProperties defaultFileProperties, string currentLanguage)
		{
			m_CurrentLanguage = currentLanguage;
			m_DataFile = new XmlDataFile(dataFileProperties);
			m_DefaultFile = new XmlDataFile(defaultFileProperties);
		}
		public void Init(XmlFileProperties dataFileProperties, XmlFileProperties defaultFileProperties)
		{
			Init(dataFileProperties, defaultFileProperties, "English");
		}

		/// <summary>
		/// Only the data file is loaded, and its own result is returned; the defaults file is left
		/// as it is.
		/// </summary>
		public virtual bool LoadData()
		{
			return m_DataFile.LoadData();
		}
		public virtual bool SaveData()
		{
			return m_DataFile.SaveData();
		}
		#endregion
	}
}
