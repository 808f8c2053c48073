/*
 * Wraps one XML data file: an XmlDocument loaded from the path in FileProperties, and an
 * XmlRecordset built over the nodes named by RecordXPath. Callers load first, either with LoadData
 * or with LoadFile followed by LoadRecordset. They then choose a record by key, attribute,
 * position or movement. Finally they read or write fields and attributes of the recordset's
 * current record and save the whole document back. Every public method turns exceptions into a
 * false, 0 or -1 result. The XPathWithAttribute methods take a path such as "/a/b/item[@id='3']",
 * rebuild the recordset from the part before "[", and match records on the bracketed attribute
 * tests.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Xml;

namespace M3XmlDataManager
{
	 // contient un fichier XML de donn嶪
	public class XmlDataFile
	{
		/// <summary>
		/// Created in each constructor and never replaced; LoadFile fills this same instance again.
		/// </summary>
		private XmlDocument m_Doc;
		private XmlFileProperties m_FileProperties;
		private XmlRecordset m_Recordset;

		public XmlDocument Doc
		{
			get { return m_Doc; }
		}

		public XmlFileProperties FileProperties
		{
			get { return m_FileProperties; }
		}

		public XmlRecordset Recordset
		{
			get { return m_Recordset; }
		}

		public bool IsEmpty
		{
			get { return m_Doc == null; }
		}

		public XmlDataFile():this("")
		{
		}

		public XmlDataFile(string filePath)
		{
			m_FileProperties.DataFilePath = filePath;
			m_FileProperties.RecordXPath = "";
			m_FileProperties.KeyName = "";
			m_Doc = new XmlDocument();
			m_Recordset = new XmlRecordset();
		}

		public XmlDataFile(XmlFileProperties fileProperties)
		{
			m_FileProperties = fileProperties;
			m_Doc = new XmlDocument();
			m_Recordset = new XmlRecordset();
		}

		public bool LoadData()
		{
			// The recordset is built from nodes of the loaded document, so it is only rebuilt when
			// the file loaded.
			bool m_bResult = LoadFile();
			if (m_bResult)
			{
				m_bResult = LoadRecordset();
			}
			return m_bResult;
		}

		public bool LoadData(XmlFileProperties fileProperties)
		{
			m_FileProperties = fileProperties;
			return LoadData();
		}
		
		public bool LoadFile()
		{
			bool m_bResult = true;
			try
			{
				// Load replaces any previous content; a missing file or malformed XML ends in the
				// catch and gives false.
				m_Doc.Load(m_FileProperties.DataFilePath);
			}
			catch (Exception)
			{
				m_bResult = false;
			}
			return m_bResult;
		}
		public bool LoadFile(string filePath)
		{
			m_FileProperties.DataFilePath = filePath;
			return LoadFile();
		}

		public bool SaveData()
		{
			bool m_bResult = true;
			try
			{
				// Writes the whole in-memory document, so edits made to its nodes reach disk only
				// through this call.
				m_Doc.Save(m_FileProperties.DataFilePath);
			}
			catch (Exception)
			{
				m_bResult = false;
			}
			return m_bResult;
		}

		public bool SaveData(string filePath)
		{
			m_FileProperties.DataFilePath = filePath;
			return SaveData();
		}

		public bool LoadRecordset()
		{
			bool m_bResult = true;
			try
			{
				// Splits at the last "/": "/root/items/item" gives the parent path "/root/items"
				// and the record name "item"; a path with no "/" fails.
				int nPos = m_FileProperties.RecordXPath.LastIndexOf('/');
				m_bResult = (nPos >= 0);
				if (m_bResult)
				{
					string recordsetParentXPath = m_FileProperties.RecordXPath.Substring(0,nPos);
					string recordsetName = m_FileProperties.RecordXPath.Substring(nPos + 1);
					// Only the first node matching the parent path is used, and records are taken
					// from its children.
					XmlNode nodeFound = this.Doc.SelectSingleNode(recordsetParentXPath);
					m_bResult = (nodeFound != null);
					if (m_bResult)
					{
						// The recordset is replaced only once the parent node is found, so on an
						// earlier failure the previous recordset stays in place.
						m_Recordset = new XmlRecordset(nodeFound,recordsetName,m_FileProperties.KeyName);
						m_bResult = m_Recordset.Load();
					}
				}
			}

			catch (Exception)
			{
				m_bResult = false;
			}
			return m_bResult;
		}

		public bool LoadRecordset(string xPath, string keyName)
		{
			m_FileProperties.RecordXPath = xPath;
			m_FileProperties.KeyName = keyName;
			return LoadRecordset();
		}

		public bool LoadRecordset(string xPath)
		{
			m_FileProperties.RecordXPath = xPath;
			// This overload clears KeyName, so records loaded through it have no key.
			m_FileProperties.KeyName = "";
			return LoadRecordset();
		}

		public int RecordsetCount()
		{
			int m_nResult = 0;
			try
			{
				// Any exception while reading the count gives 0.
				m_nResult = m_Recordset.RecordCount;
			}
			catch (Exception)
			{
				m_nResult = 0;
			}
			return m_nResult;
		}
		
		public int RecordsetPosition()
		{
			int m_nResult = -1;
			try
			{
				// Any exception while reading the position gives -1.
				m_nResult = m_Recordset.RecordPosition;
			}
			catch (Exception)
			{
				m_nResult = -1;
			}
			return m_nResult;
		}

		public bool LoadRecordByXPathWithAttribute(string xPath)
		{
			bool m_bResult = true;
			try
			{
				string recordsetXPath = xPath;
				string attributeExpression = "";
				// For "/root/items/item[@id='3']", this leaves "/root/items/item" as the recordset
				// path and "[@id='3']" as the expression; each step runs only if the one before it
				// succeeded.
				m_bResult = GetRecordAttributeExpression(ref recordsetXPath, ref attributeExpression);
				if (m_bResult) m_bResult = this.LoadRecordset(recordsetXPath);
				if (m_bResult) m_bResult = this.LoadRecordByAttribute(attributeExpression);
			}

			catch (Exception)
			{
				m_bResult = false;
			}
			return m_bResult;
		}

		public bool LoadRecordByKey(string keyValue)
		{
			bool m_bResult = true;
			try
			{
				m_bResult = m_Recordset.FindRecord(keyValue);
			}
			catch (Exception)
			{
				m_bResult = false;
			}
			return m_bResult;
		}

		public bool LoadRecordByAttribute(string attributeExpression)
		{
			bool m_bResult = true;
			try
			{
				List<XmlAttribute> attributeList = GetAttributeList(attributeExpression);
				// A malformed expression makes GetAttributeList return null, whose Count throws
				// inside this try and gives false; a well-formed expression that yields no
				// attributes is refused here as well.
				m_bResult = attributeList.Count > 0;
				if (m_bResult)
				{
					m_bResult = m_Recordset.FindRecord(attributeList);
				}
			}

			catch (Exception)
			{
				m_bResult = false;
			}
			return m_bResult;
		}

		public bool LoadRecord_i(int recordPosition)
		{
			bool m_bResult = true;
			try
			{
				// Selects by position, with the range decided by the recordset.
				m_bResult = m_Recordset.FindRecord(recordPosition);
			}
			catch (Exception)
			{
				m_bResult = false;
			}
			return m_bResult;
		}

		public bool MoveToFirstRecord()
		{
			bool m_bResult = true;
			try
			{
				m_bResult = m_Recordset.MoveFirst();
			}
			catch (Exception)
			{
				m_bResult = false;
			}
			return m_bResult;
		}

		public bool MoveToLastRecord()
		{
			bool m_bResult = true;
			try
			{
				m_bResult = m_Recordset.MoveLast();
			}
			catch (Exception)
			{
				m_bResult = false;
			}
			return m_bResult;
		}

		public bool MoveToNextRecord()
		{
			bool m_bResult = true;
			try
			{
				m_bResult = m_Recordset.MoveNext();
			}
			catch (Exception)
			{
				m_bResult = false;
			}
			return m_bResult;
		}

		public bool MoveToPreviousRecord()
		{
			bool m_bResult = true;
			try
			{
				m_bResult = m_Recordset.MovePrevious();
			}
			catch (Exception)
			{
				m_bResult = false;
			}
			return m_bResult;
		}
		public bool AddRecordByXPathWithAttribute(string xPath)
		{
			bool m_bResult = true;
			try
			{
				string recordsetXPath = xPath;
				string attributeExpression = "";
				m_bResult = GetRecordAttributeExpression(ref recordsetXPath, ref attributeExpression);
				// Passes an empty key explicitly, the same as the one-argument overload, before
				// adding a record with the parsed attributes.
				if (m_bResult) m_bResult = this.LoadRecordset(recordsetXPath,"");
				if (m_bResult) m_bResult = this.AddRecordByAttribute(attributeExpression);
			}

			catch (Exception)
			{
				m_bResult = false;
			}
			return m_bResult;
		}

		public bool AddRecordByKey(string keyValue)
		{
			bool m_bResult = true;
			try
			{
				m_bResult = m_Recordset.AddRecord(keyValue);
			}
			catch (Exception)
			{
				m_bResult = false;
			}
			return m_bResult;
		}

		public bool AddRecordByAttribute(string attributeExpression)
		{
			bool m_bResult = true;
			try
			{
				List<XmlAttribute> attributeList = GetAttributeList(attributeExpression);
				m_bResult = attributeList.Count > 0;
				if (m_bResult)
				{
					m_bResult = m_Recordset.AddRecord(attributeList);
				}
			}

			catch (Exception)
			{
				m_bResult = false;
			}
			return m_bResult;
		}

		public bool DeleteAllRecords()
		{
			bool m_bResult = true;
			try
			{
				// The four delete methods only forward to the recordset and turn exceptions into
				// false.
				m_bResult = m_Recordset.DeleteAllRecords();
			}
			catch (Exception)
			{
				m_bResult = false;
			}
			return m_bResult;
		}

		public bool DeleteCurrentRecord()
		{
			bool m_bResult = true;
			try
			{
				m_bResult = m_Recordset.DeleteCurrentRecord();
			}
			catch (Exception)
			{
				m_bResult = false;
			}
			return m_bResult;
		}

		public bool DeleteRecordByXPathWithAttribute(string xPath)
		{
			bool m_bResult = true;
			try
			{
				string recordsetXPath = xPath;
				string attributeExpression = "";
				m_bResult = GetRecordAttributeExpression(ref recordsetXPath, ref attributeExpression);
				// Like its load and add counterparts, this rebuilds the recordset from the path
				// before deleting, so any earlier record selection is discarded.
				if (m_bResult) m_bResult = this.LoadRecordset(recordsetXPath, "");
				if (m_bResult) m_bResult = this.DeleteRecordByAttribute(attributeExpression);
			}

			catch (Exception)
			{
				m_bResult = false;
			}
			return m_bResult;
		}

		public bool DeleteRecordByKey(string keyValue)
		{
			bool m_bResult = true;
			try
			{
				m_bResult = m_Recordset.DeleteRecord(keyValue);
			}
			catch (Exception)
			{
				m_bResult = false;
			}
			return m_bResult;
		}

		public bool DeleteRecordByAttribute(string attributeExpression)
		{
			bool m_bResult = true;
			try
			{
				List<XmlAttribute> attributeList = GetAttributeList(attributeExpression);
				m_bResult = attributeList.Count > 0;
				if (m_bResult)
				{
					m_bResult = m_Recordset.DeleteRecord(attributeList);
				}
			}

			catch (Exception)
			{
				m_bResult = false;
			}
			return m_bResult;
		}

		public bool DeleteRecord_i(int recordPosition)
		{
			bool m_bResult = true;
			try
			{
				m_bResult = m_Recordset.DeleteRecord(recordPosition);
			}
			catch (Exception)
			{
				m_bResult = false;
			}
			return m_bResult;
		}

		public bool GetRecordsetKeyValues(ref string[] keyValues)
		{
			bool m_bResult = true;
			try
			{
				// Each key is turned into text with ToString, and keyValues is replaced only when
				// the recordset returns its list without error.
				ArrayList keyList = m_Recordset.GetKeyValues();
				keyValues = new string[keyList.Count];
				for (int i = 0; i < keyList.Count; i++)
				{
					keyValues[i] = keyList[i].ToString();
				}
			}
			catch (Exception)
			{
				m_bResult = false;
			}
			return m_bResult;
		}
		public bool GetRecordsetAttributeValues(string attributeName, ref string[] attributeValues)
		{
			bool m_bResult = true;
			try
			{
				ArrayList attributeList = m_Recordset.GetAttributeValues(attributeName);
				attributeValues = new string[attributeList.Count];
				for (int i = 0; i < attributeList.Count; i++)
				{
					attributeValues[i] = attributeList[i].ToString();
				}
			}
			catch (Exception)
			{
				m_bResult = false;
			}
			return m_bResult;
		}

		public bool GetRecordAttributeValue(string attributeName, ref string attributeValue)
		{
			bool m_bResult = true;
			try
			{
				// This and the other record accessors below act on m_Recordset.CurrentRecord; any
				// exception, including a null current record, becomes false.
				m_bResult = m_Recordset.CurrentRecord.GetAttributeValue(attributeName, ref attributeValue);
			}
			catch (Exception)
			{
				m_bResult = false;
			}
			return m_bResult;
		}

		public bool SetRecordAttributeValue(string attributeName, string attributeValue)
		{
			bool m_bResult = true;
			try
			{
				m_bResult = m_Recordset.CurrentRecord.SetAttributeValue(attributeName, attributeValue);
			}
			catch (Exception)
			{
				m_bResult = false;
			}
			return m_bResult;
		}
		
		public bool GetRecordFieldNames(ref string[] fieldNames)
		{
			bool m_bResult = true;
			try
			{
				// The names come from every child node of the record, as listed by
				// XmlRecord.GetFieldNames.
				ArrayList attributeList = m_Recordset.CurrentRecord.GetFieldNames();
				fieldNames = new string[attributeList.Count];
				for (int i = 0; i < attributeList.Count; i++)
				{
					fieldNames[i] = attributeList[i].ToString();
				}
			}
			catch (Exception)
			{
				m_bResult = false;
			}
			return m_bResult;
		}

		public bool GetStringFieldValue(string fieldName, ref string fieldValue)
		{
			bool m_bResult = true;
			try
			{
				// When the field is missing, the record leaves fieldValue unchanged and returns
				// false.
				m_bResult = m_Recordset.CurrentRecord.GetFieldValue(fieldName,ref fieldValue);
			}
			catch (Exception)
			{
				m_bResult = false;
			}
			return m_bResult;
		}

		public bool GetIntegerFieldValue(string fieldName, ref int fieldValue)
		{
			bool m_bResult = true;
			try
			{
				// Text that is not an integer makes the record return false without assigning
				// fieldValue.
				m_bResult = m_Recordset.CurrentRecord.GetFieldValue(fieldName, ref fieldValue);
			}
			catch (Exception)
			{
				m_bResult = false;
			}
			return m_bResult;
		}
		public bool GetBooleanFieldValue(string fieldName, ref bool fieldValue)
		{
			bool m_bResult = true;
			try
			{
				m_bResult = m_Recordset.CurrentRecord.GetFieldValue(fieldName, ref fieldValue);
			}
			catch (Exception)
			{
				m_bResult = false;
			}
			return m_bResult;
		}

		public bool GetDoubleFieldValue(string fieldName, ref double fieldValue)
		{
			bool m_bResult = true;
			try
			{
				m_bResult = m_Recordset.CurrentRecord.GetFieldValue(fieldName, ref fieldValue);
			}
			catch (Exception)
			{
				m_bResult = false;
			}
			return m_bResult;
		}

		public bool SetStringFieldValue(string fieldName, string fieldValue)
		{
			bool m_bResult = true;
			try
			{
				// The record updates the field element if it exists and appends a new one if it
				// does not.
				m_bResult = m_Recordset.CurrentRecord.SetFieldValue(fieldName, fieldValue);
			}
			catch (Exception)
			{
				m_bResult = false;
			}
			return m_bResult;
		}

		public bool SetIntegerFieldValue(string fieldName, int fieldValue)
		{
			bool m_bResult = true;
			try
			{
				m_bResult = m_Recordset.CurrentRecord.SetFieldValue(fieldName, fieldValue);
			}
			catch (Exception)
			{
				m_bResult = false;
			}
			return m_bResult;
		}
		
		public bool SetBooleanFieldValue(string fieldName, bool fieldValue)
		{
			bool m_bResult = true;
			try
			{
				// Booleans are stored by the record as "1" or "0".
				m_bResult = m_Recordset.CurrentRecord.SetFieldValue(fieldName, fieldValue);
			}
			catch (Exception)
			{
				m_bResult = false;
			}
			return m_bResult;
		}

		public bool SetDoubleFieldValue(string fieldName, double fieldValue)
		{
			bool m_bResult = true;
			try
			{
				m_bResult = m_Recordset.CurrentRecord.SetFieldValue(fieldName, fieldValue);
			}
			catch (Exception)
			{
				m_bResult = false;
			}
			return m_bResult;
		}

		private bool GetRecordAttributeExpression(ref string xPath,ref string attributeExpression)
		{
			bool m_bResult = true;
			try
			{
				// The bracket must come after the last "/", that "/" must not be the first
				// character, and the path must end with "]": "/item[@a='1']" fails because its
				// last "/" is at index 0.
				int beginPos = xPath.LastIndexOf('/');
				int attributesPos = xPath.LastIndexOf('[');
				m_bResult = beginPos > 0 && attributesPos > 0;
				if (m_bResult)
				{
					m_bResult = beginPos < attributesPos;
				}
				if (m_bResult)
				{
					m_bResult = xPath[xPath.Length - 1] == ']';
				}
				if (m_bResult)
				{
					// Everything from the last "[" goes to the expression, and xPath is cut just
					// before it.
					attributeExpression = xPath.Substring(attributesPos);
					xPath = xPath.Remove(attributesPos);
				}

			}
			catch (Exception)
			{
				m_bResult = false;
			}
			return m_bResult;
		}

		private List<XmlAttribute> GetAttributeList(string attributeXPath)
		{
			bool m_bResult = true;
			List<XmlAttribute> attributesList = new List<XmlAttribute>();
			try
			{
				// The expected form is "[@name='value' and @other='x']": non-empty, starting with
				// "[" and ending with "]".
				m_bResult = attributeXPath.Length > 0;
				if (m_bResult) m_bResult = attributeXPath[0] == '[' && attributeXPath[attributeXPath.Length - 1] == ']';
				if (m_bResult)
				{
					string attributeListExpression = attributeXPath.Substring(1, attributeXPath.Length - 2);
						// " and " and " or " both serve only as separators, so the list keeps the
						// attribute tests but not which connective joined them.
						string[] attributeXPathArray = attributeListExpression.Split(new string[]{" and " , " or " },StringSplitOptions.RemoveEmptyEntries);
					foreach (string attributeXPathStr in attributeXPathArray)
					{
						// Each term must start with "@" and end with a quote, otherwise the whole
						// expression fails.
						m_bResult = (attributeXPathStr[0] == '@') && (attributeXPathStr[attributeXPathStr.Length - 1] == '\'');
						if (m_bResult)
						{
							// Splitting "@id='3'" on "@", "='" and "'" with empty parts removed
							// gives {"id","3"}; an empty value such as "@id=''" leaves one part
							// and fails.
							string[] configPath = attributeXPathStr.Split(new string[] { "@", "='", "'" }, StringSplitOptions.RemoveEmptyEntries);
							m_bResult = configPath.Length == 2;
							if (m_bResult)
							{
								// The attribute is created by this document with no namespace and
								// is not attached to any node; it only carries a name and a value
								// for matching or adding.
								XmlAttribute attribut = this.Doc.CreateAttribute(configPath[0], null);
								attribut.Value = configPath[1];
								attributesList.Add(attribut);
							}

						}
						if (!m_bResult) break;
					}
				}
				
			}
			catch (Exception)
			{
				m_bResult = false;
			}
		
			// Any failure returns null, never a partial list.
			if (m_bResult)
			{
				return attributesList;
			}
			else
			{
				return null;
			}
		}
	}
}
