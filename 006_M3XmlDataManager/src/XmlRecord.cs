/*
 * Wraps one XML node as a record whose child elements are its fields and whose attributes are its
 * attributes. Field names are XPath expressions relative to the node. Typed getters and setters
 * convert through the string versions: integers as text, booleans as "1"/"0", dates as eight
 * digits, and doubles with "." as the decimal mark whatever the current culture. Most methods
 * return false instead of throwing, and the getters leave the ref target unchanged when the field
 * is missing.
 */
using System;
using System.Collections;
using System.Xml;

namespace M3XmlDataManager
{
	 // contient un enregistement de donn嶪 XML
	public class XmlRecord : ICloneable
	{
		private XmlNode m_Node;

		public XmlNode Node
		{
			get { return m_Node; }
			set { m_Node = value; }
		}

		public bool IsEmpty
		{
			get { return m_Node == null; }
		}

		public XmlRecord()
		{
			m_Node = null;
		}
		public XmlRecord(XmlNode node)
		{
			m_Node = node;
		}

		public object Clone()
		{
			XmlRecord record = new XmlRecord();
			// XmlNode.Clone copies the node and its whole subtree; the copy has no parent, and a
			// record with no node throws here.
			record.Node = this.Node.Clone();
			
			return record;
		}
		public bool IsFound()
		{
			return m_Node != null;
		}

		public bool IsFoundField(string fieldName)
		{
			bool m_bResult = m_Node != null;
			if (m_bResult)
			{
				// Matches the first node the XPath selects, not only direct children.
				XmlNode nodeFound = m_Node.SelectSingleNode(fieldName);
				m_bResult = (nodeFound != null);
			}
			return m_bResult;
		}

		public ArrayList GetFieldNames()
		{
			ArrayList coll = new ArrayList();
			// ChildNodes includes text and comment nodes, whose names such as "#text" appear in
			// the list; a record with no node throws here uncaught.
			XmlNodeList allChildNode = m_Node.ChildNodes;
			foreach (XmlNode field in allChildNode)
			{
				coll.Add(field.Name);
			}
			return coll;
		}

		public bool GetFieldValue(string fieldName, ref string fieldValue)
		{
			bool m_bResult = true;
			try
			{
				XmlNode fieldNode = m_Node.SelectSingleNode(fieldName);
				m_bResult = (fieldNode != null);
				if (m_bResult)
				{
					// InnerText joins all descendant text; fieldValue is assigned only when the
					// node is found.
					fieldValue = fieldNode.InnerText;
				}
			}
			catch (Exception)
			{
				m_bResult = false;
			}
			return m_bResult;
		}

		public bool GetFieldValue(string fieldName, ref Int32 fieldValue)
		{
			bool m_bResult = true;
			try
			{
				string xmlFieldValue = "";
				m_bResult = GetFieldValue(fieldName, ref xmlFieldValue);
				if (m_bResult)
				{
					// Parsing uses the current culture; empty or non-numeric text throws, giving
					// false and leaving fieldValue unchanged.
					fieldValue = Convert.ToInt32(xmlFieldValue);
				}
			}
			catch (Exception)
			{
				m_bResult = false;
			}
			return m_bResult;
		}

		public bool GetFieldValue(string fieldName, ref bool fieldValue)
		{
			bool m_bResult = true;
			try
			{
				string xmlFieldValue = "";
				m_bResult = GetFieldValue(fieldName, ref xmlFieldValue);
				if (m_bResult)
				{
					// Only text exactly "0" gives false, so "", "1" and "false" all give true.
					fieldValue = (xmlFieldValue.CompareTo("0") != 0);
				}
			}
			catch (Exception)
			{
				m_bResult = false;
			}
			return m_bResult;
		}

		public bool GetFieldValue(string fieldName, ref DateTime fieldValue)
		{
			bool m_bResult = true;
			try
			{
				string xmlFieldValue = "";
				fieldValue = DateTime.MinValue;
				m_bResult = GetFieldValue(fieldName, ref xmlFieldValue);
				if (m_bResult)
				{
					// Eight characters are read as a four-digit year, then a two-digit month, then
					// a two-digit day.
					if (xmlFieldValue.Length == 8)
					{
						Int32 year = Convert.ToInt32(xmlFieldValue.Substring(0,4));
						Int32 month = Convert.ToInt32(xmlFieldValue.Substring(4, 2));
						Int32 day = Convert.ToInt32(xmlFieldValue.Substring(6, 2));
						fieldValue = new DateTime(year,month,day);

					}
					else
					{
						// Any other length, including the empty text written for
						// DateTime.MinValue, gives MinValue while the result stays true.
						fieldValue = DateTime.MinValue;
					}
				}
			}
			catch (Exception)
			{
				m_bResult = false;
				fieldValue = DateTime.MinValue;
			}
			return m_bResult;
		}
		public bool GetFieldValue(string fieldName, ref double fieldValue)
		{
			bool m_bResult = true;
			try
			{
				string xmlFieldValue = "";
				m_bResult = GetFieldValue(fieldName, ref xmlFieldValue);
				if (m_bResult)
				{
					// Unparsable text yields double.MaxValue, not a failure result.
					fieldValue = GetDoubleFromXmlValue(xmlFieldValue);
				}
			}
			catch (Exception)
			{
				m_bResult = false;
			}
			return m_bResult;
		}

		public bool SetFieldValue(string fieldName, string fieldValue)
		{
			bool m_bResult = m_Node != null;
			try
			{
				if (m_bResult)
				{
					// Lookup uses XPath, but AddField creates an element from fieldName itself, so
					// a missing field can only be added when fieldName is a plain element name.
					if (IsFoundField(fieldName))
					{
						m_bResult = ModifyField(fieldName, fieldValue);
					}
					else
					{
						m_bResult = AddField(fieldName, fieldValue);
					}
				}
			}
			catch (Exception)
			{
				m_bResult = false;
			}
			return m_bResult;
		}

		public bool SetFieldValue(string fieldName, Int32 fieldValue)
		{
			bool m_bResult = true;
			try
			{
				string xmlFieldValue = fieldValue.ToString();
				m_bResult = SetFieldValue(fieldName, xmlFieldValue);
			}
			catch (Exception)
			{
				m_bResult = false;
			}
			return m_bResult;
		}

		public bool SetFieldValue(string fieldName, bool fieldValue)
		{
			// true becomes "1" and false becomes "0", which the reader above turns back.
			bool m_bResult = SetFieldValue(fieldName, Convert.ToInt32(fieldValue));
			return m_bResult;
		}

		public bool SetFieldValue(string fieldName, DateTime fieldValue)
		{
			bool m_bResult = true;
			string xmlFieldValue = "";
			// MinValue is written as empty text, which the date reader turns back into MinValue.
			if (fieldValue != DateTime.MinValue)
			{
				xmlFieldValue = string.Format("{0:0000}{1:00}{2:00}", fieldValue.Year, fieldValue.Month, fieldValue.Day);
			}
			m_bResult = SetFieldValue(fieldName, xmlFieldValue);
			return m_bResult;
		}

		public bool SetFieldValue(string fieldName, double fieldValue)
		{
			bool m_bResult = true;
			try
			{
				string xmlFieldValue = GetXmlValueFromDouble(fieldValue);
				m_bResult = SetFieldValue(fieldName, xmlFieldValue);
			}
			catch (Exception)
			{
				m_bResult = false;
			}
			return m_bResult;
		}

		public bool GetAttributeValue(string attributeName, ref string attributeValue)
		{
			bool m_bResult = true;
			try
			{

				// The indexer matches the name case-sensitively; a missing attribute returns null,
				// so the exception path returns false with an empty value.
				attributeValue = m_Node.Attributes[attributeName].Value;
			}
			catch (Exception)
			{
				m_bResult = false;
				attributeValue = "";
			}
			return m_bResult;
		}

		public bool SetAttributeValue(string attributeName, string attributeValue)
		{
			bool m_bResult = true;
			try
			{
				bool attributeFound = false;
				// check if attribute already exists
				foreach (XmlAttribute attri in m_Node.Attributes)
				{
					// Unlike GetAttributeValue, this lookup ignores case, so "ID" updates an
					// existing "id" attribute rather than adding a second one.
					attributeFound = (string.Compare(attri.Name,attributeName,true) == 0);
					if (attributeFound)
					{
						attri.Value = attributeValue;
						break;
					}
				}
				// if necessary, adds an attribute into the node attributes
				if (!attributeFound)
				{
					XmlAttribute attri = m_Node.OwnerDocument.CreateAttribute(attributeName, null);
					attri.Value = attributeValue;
					m_Node.Attributes.Append(attri);
				}
			}
			catch (Exception)
			{
				m_bResult = false;
			}
			return m_bResult;
		}


		public bool DeleteField(string fieldName)
		{
			bool m_bResult = true;
			try
			{
				XmlNode fieldNode = m_Node.SelectSingleNode(fieldName);
				m_bResult = (fieldNode != null);
				if (m_bResult)
				{
					// RemoveChild accepts only a direct child, so a deeper match throws and gives
					// false.
					m_Node.RemoveChild(fieldNode);
				}
			}
			catch (Exception)
			{
				m_bResult = false;
			}
			return m_bResult;
		}

		public bool Delete()
		{
			bool m_bResult = true;
			try
			{
				m_bResult = m_Node != null;
				if (m_bResult)
				{
					XmlNode parentNode = m_Node.ParentNode;
					m_bResult = parentNode != null;
					if (m_bResult)
					{
						// After removal, m_Node still refers to the detached node, so IsFound
						// stays true.
						parentNode.RemoveChild(m_Node);
					}
				}
			}
			catch (Exception)
			{
				m_bResult = false;
			}
			return m_bResult;
		}

		private bool AddField(string fieldName, string fieldValue)
		{
			bool m_bResult = true;
			try
			{
				XmlElement fieldNode = m_Node.OwnerDocument.CreateElement(fieldName);
				fieldNode.InnerText = fieldValue;
				m_Node.AppendChild(fieldNode);
			}
			catch (Exception)
			{
				m_bResult = false;
			}
			return m_bResult;
		}

		private bool ModifyField(string fieldName, string fieldValue)
		{
			bool m_bResult = true;
			try
			{
				XmlNode fieldNode = m_Node.SelectSingleNode(fieldName);
				fieldNode.InnerText = fieldValue;
			}
			catch (Exception)
			{
				m_bResult = false;
			}
			return m_bResult;
		}

		private string GetXmlValueFromDouble(double fieldValue)
		{
			string xmlValue = fieldValue.ToString();
			if (IsCommaSeparator())
			{
				// Under a comma culture 1.5 formats as "1,5": periods are dropped first, then the
				// comma becomes ".", giving "1.5".
				xmlValue = xmlValue.Replace(".", "");
				xmlValue = xmlValue.Replace(",", ".");
			}
			else
			{
				xmlValue = xmlValue.Replace(",", "");
			}
			return xmlValue;
		}

		private double GetDoubleFromXmlValue(string fieldValue)
		{
			double reel = double.MaxValue;
			try
			{
				string reelex = fieldValue;
				if (IsCommaSeparator())
				{
					reelex = reelex.Replace(".", ",");
				}
				reel = Convert.ToDouble(reelex);
			}
			catch (Exception)
			{
			}
			return reel;
		}

		private bool IsCommaSeparator()
		{
			// Formats 0.1 in the current culture to see whether its decimal mark is a comma.
			double floatNumber = 0.1;
			string reelStr = floatNumber.ToString();
			return reelStr.Contains(",");
		}
	}
}
