/*
 * Pairs a data file with a defaults file, each held as an XmlDataFile, plus the language used to
 * read them. The constructors and the Init overloads build both files from property objects. The
 * one-argument forms give only the defaults file properties and leave the data file as a bare
 * instance. LoadData and SaveData act on the data file only and are virtual so derived types can
 * extend them.
 */
using System;

namespace FocusXmlDataManager
{
    public class SourceData
    {
        private String m_CurrentLanguage;
        private XmlDataFile m_DataFile;
        private XmlDataFile m_DefaultFile;


        public String CurrentLanguage
        {
            get { return m_CurrentLanguage; }
            set { m_CurrentLanguage = value; }
        }

        public XmlDataFile DataFile
        {
            get { return m_DataFile; }
            set { m_DataFile = value; }
        }

        public XmlDataFile DefaultFile
        {
            get { return m_DefaultFile; }
            set { m_DefaultFile = value; }
        }

        /// <summary>
        /// Reflects only the data file, not the defaults file.
        /// </summary>
        public Boolean IsEmptyData 
        {
            get { return m_DataFile.IsEmpty; }
        }


        public SourceData()
        {
            m_CurrentLanguage = "";
            m_DataFile = new XmlDataFile();
            m_DefaultFile = new XmlDataFile();
        }

        /// <summary>
        /// Only the defaults file gets properties here, and the data file is created empty.
        /// </summary>
        public SourceData(XmlFileProperties defaultFileProperties, String currentLanguage)
        {
            m_CurrentLanguage = currentLanguage;
            Init(defaultFileProperties, currentLanguage);
        }

        public SourceData(XmlFileProperties defaultFileProperties)
            : this(defaultFileProperties, "")
        {
        }

        public SourceData(XmlFileProperties dataFileProperties, XmlFileProperties defaultFileProperties, String currentLanguage)
        {
            m_CurrentLanguage = currentLanguage;
            Init(dataFileProperties, defaultFileProperties, currentLanguage);
        }
       
        public SourceData(XmlFileProperties dataFileProperties, XmlFileProperties defaultFileProperties)
            : this(dataFileProperties, defaultFileProperties, "")
        {
        }
        
        public void Init(XmlFileProperties defaultFileProperties, String currentLanguage)
        {
            m_CurrentLanguage = currentLanguage;
            m_DataFile = new XmlDataFile();
            m_DefaultFile = new XmlDataFile(defaultFileProperties);
        }
        
        /// <summary>
        /// Falls back to "English", whereas the constructors without a language pass "".
        /// </summary>
        public void Init(XmlFileProperties defaultFileProperties)
        {
            Init(defaultFileProperties, "English");
        }
        
        public void Init(XmlFileProperties dataFileProperties, XmlFileProperties defaultFileProperties, String currentLanguage)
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
        /// The defaults file is never loaded or saved by these two methods.
        /// </summary>
        public virtual Boolean LoadData()
        {
            return m_DataFile.LoadData();
        }


        public virtual Boolean SaveData()
        {
            return m_DataFile.SaveData();
        }  
    }
}
