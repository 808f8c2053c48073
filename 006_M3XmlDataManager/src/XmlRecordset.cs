using System;
using System.Xml;
using System.Collections;
using System.Collections.Generic;

namespace M3XmlDataManager
{
    /// <summary>
    /// This class represents a set of records as contained in an XML file.
    /// This class provides methods to retrieve and modify Xml records.
    /// </summary>
    public class XmlRecordset
    { 
        #region Class Member Declarations

        /// <summary>
        /// The list of the records in the recordset.
        /// </summary>
        private List<XmlRecord> m_RecordSetList;
        /// <summary>
        /// XmlNode pointing to the recordset root node.
        /// </summary>
        private XmlNode m_RecordSetNode;
        /// <summary>
        /// Xml Element Name, which serves as the Key for each Xml record.
        /// </summary>
        private String m_KeyName;
        /// <summary>
        /// Xml Element Name, which describes each record.
        /// </summary>
        private String m_RecordName;
        /// <summary>
        /// The current record being processed.
        /// </summary>
        private XmlRecord m_CurrentRecord;

        #endregion 

        #region Constructors

        /// <summary>
        /// Default Constructor overload.
        /// Initiates an empty recordset object.
        /// </summary>
        public XmlRecordset()
        {
            m_RecordSetList = new List<XmlRecord>();
            m_RecordSetNode = null;
            m_RecordName = "";
            m_KeyName = "";
            m_CurrentRecord = new XmlRecord();
        }

        /// <summary>
        /// Constructor overload.
        /// Initiates and loads recordset object.
        /// </summary>
        public XmlRecordset(XmlNode recordSetNode, String recordName, String keyName)
        {
            m_RecordSetList = new List<XmlRecord>();
            m_RecordSetNode = recordSetNode;
            m_RecordName = recordName;
            m_KeyName = keyName;
            m_CurrentRecord = new XmlRecord();
        }

        #endregion

        #region Access Methods

        /// <summary>
        /// This method Gets/Sets the parent XML record set node.
        /// </summary>
        public XmlNode RecordSetNode
        {
            get
            {
                return m_RecordSetNode;
            }

            set
            {
                m_RecordSetNode = value;
            }
        }        

        /// <summary>
        /// This method Gets/Sets the Xml Key Name, the xml element/attribute
        /// which determines a unique ID for each record in the recordset.
        /// </summary>
        public String KeyName
        {
            get
            {
                return m_KeyName;
            }

            set
            {
                m_KeyName = value;
            }
        }

        /// <summary>
        /// This method Gets/Sets the Xml Record Name, the xml element which
        /// describes a collection of fields.
        /// </summary>
        public String RecordName
        {
            get
            {
                return m_RecordName;
            }

            set
            {
                m_RecordName = value;
            }
        }

        /// <summary>
        /// This method Gets the current record in the recordset.
        /// </summary>
        public XmlRecord CurrentRecord
        {
            get
            {
                return m_CurrentRecord;
            }
        }

        /// <summary>
        /// This method Gets if recordset is Empty or Not.
        /// </summary>
        public Boolean IsEmpty
        {
            get
            {
                return m_RecordSetList.Count == 0;
            }
        }

        /// <summary>
        /// This method Gets the total number of records in the recordset.
        /// </summary>
        public int RecordCount
        {
            get
            {
                return m_RecordSetList.Count;
            }
        }

        /// <summary>
        /// This method Gets the current record position in the recordset.
        /// </summary>
        public int RecordPosition
        {
            get
            {
                // Returns -1 when there is no current record, such as after a failed search or a
                // delete.
                return m_RecordSetList.IndexOf(m_CurrentRecord);
            }
        }

        #endregion

        #region Member Methods

        /// <summary>
        /// This method performs the task of loading the recordset object.
        /// </summary>
        /// <returns>True if load operation succeeds</returns>
        public Boolean Load()
        {
            Boolean bResult = true;

            try
            {
                // Only direct children whose name matches the record name, ignoring case, become
                // records; other child nodes are skipped.
                XmlNodeList nodeList = m_RecordSetNode.ChildNodes;
                XmlRecord record;

                // Records are appended without clearing the list, so calling Load twice gives
                // every record twice.
                foreach (XmlNode node in nodeList)
                {
                    if (String.Compare(node.Name, m_RecordName, true) == 0)
                    {
                        record = new XmlRecord(node);
                        AddRecord(record);
                    }
                }

                // An empty load still succeeds and keeps the current record set by the
                // constructor.
                if (m_RecordSetList.Count > 0)
                {
                    m_CurrentRecord = m_RecordSetList[0];
                }
            }
            catch (Exception)
            {
                // Any failure, such as a null recordset node, is reported as false; records read
                // before the failure stay in the list.
                bResult = false;
            }

            return bResult;
        }

        /// <summary>
        /// This method searches for a particular record having
        /// a field, represented by the keyValue parameter.
        /// </summary>
        /// <param name="keyValue">record field/attribute value to search for.</param>
        /// <returns>True if search succeeds</returns>
        public Boolean FindRecord(String keyValue)
        {
            Boolean bResult = false;

            try
            {
                String fieldValue;

                foreach (XmlRecord record in m_RecordSetList)
                {
                    fieldValue = "";

                    bResult = record.GetFieldValue(m_KeyName, ref fieldValue);
                    
                    if(bResult)
                    {
                        // Key values are compared ordinally and case-sensitively, unlike the
                        // attribute search, which ignores case.
                        bResult = fieldValue.CompareTo(keyValue) == 0;
                    }

                    if(bResult)
                    {
                        m_CurrentRecord = record;
                        break;
                    }
                }
            }
            catch (Exception)
            {
                bResult = false;
            }

            // Any failed search leaves no current record, so RecordPosition is then -1 and
            // MoveNext starts again at the first record.
            if (!bResult)
            {
                m_CurrentRecord = null;
            }

            return bResult;
        }

        /// <summary>
        /// This method searches for a particular record having
        /// the attribute values, represented by the attributeList parameter.
        /// </summary>
        /// <param name="attributeList">record attribute names and values to search for.</param>
        /// <returns>True if search succeeds</returns>
        public Boolean FindRecord(List<XmlAttribute> attributeList)
        {
            Boolean bResult = false;

            try
            {
                String attributeName, attributeValue;

                foreach (XmlRecord record in m_RecordSetList)
                {
                    // Every listed attribute must match for the record to match; with an empty
                    // list bResult stays false, so nothing is found.
                    foreach (XmlAttribute attributePair in attributeList)
                    {
                        attributeName = attributePair.Name;
                        attributeValue = attributePair.Value;

                        // A record that lacks one of the listed attributes does not match, and the
                        // search goes on with the next record.
                        XmlAttribute recordAttribute = record.Node.Attributes[attributeName];
                        bResult = recordAttribute != null && String.Compare(recordAttribute.Value, attributeValue, true) == 0;

                        if (!bResult)
                        {
                            break;
                        }
                    }

                    if(bResult)
                    {
                        m_CurrentRecord = record;
                        break;
                    }
                }
            }
            catch (Exception)
            {
                bResult = false;
            }

            if (!bResult)
            {
                m_CurrentRecord = null;
            }

            return bResult;
        }

        /// <summary>
        /// This method searches for a particular record
        /// at the specified position in the recordset.
        /// </summary>
        /// <param name="recordPosition">Record position to search for.</param>
        /// <returns>True if search succeeds</returns>
        public Boolean FindRecord(int recordPosition)
        {
            Boolean bResult = false;

            try
            {
                // Valid positions run from 0 to RecordCount - 1.
                bResult = (recordPosition >= 0) && (recordPosition < m_RecordSetList.Count);

                if (bResult)
                {
                    m_CurrentRecord = m_RecordSetList[recordPosition];
                }
            }
            catch (Exception)
            {
                bResult = false;
            }

            if (!bResult)
            {
                m_CurrentRecord = null;
            }

            return bResult;
        }

        /// <summary>
        /// This method moves the recordset to the first record.
        /// If there are no records, a failure is returned.
        /// </summary>
        /// <returns>True if search succeeds</returns>
        public Boolean MoveFirst()
        {
            Boolean bResult = false;

            try
            {
                bResult = m_RecordSetList.Count > 0;

                if(bResult)
                {
                    m_CurrentRecord = m_RecordSetList[0];
                }
            }
            catch (Exception)
            {
                bResult = false;
            }

            return bResult;
        }

        /// <summary>
        /// This method moves the recordset to the last record.
        /// If there are no records, a failure is returned.
        /// </summary>
        /// <returns>True if search succeeds</returns>
        public Boolean MoveLast()
        {
            Boolean bResult = false;

            try
            {
                bResult = m_RecordSetList.Count > 0;

                if(bResult)
                {
                    m_CurrentRecord = m_RecordSetList[m_RecordSetList.Count - 1];
                }
            }
            catch (Exception)
            {
                bResult = false;
            }

            return bResult;
        }

        /// <summary>
        /// This method moves the recordset to the next record.
        /// If there are no records, a failure is returned.
        /// </summary>
        /// <returns>True if search succeeds</returns>
        public Boolean MoveNext()
        {
            Boolean bResult = false;

            try
            {
                bResult = m_RecordSetList.Count > 0;

                if(bResult)
                {
                    // IndexOf returns -1 when the current record is null or not in the list, so
                    // this step moves to position 0.
                    int currentPosition = m_RecordSetList.IndexOf(m_CurrentRecord) + 1;
                    bResult = currentPosition < m_RecordSetList.Count;

                    if(bResult)
                    {
                        m_CurrentRecord = m_RecordSetList[currentPosition];
                    }
                }
            }
            catch (Exception)
            {
                bResult = false;
            }

            return bResult;
        }

        /// <summary>
        /// This method moves the recordset to the previous record.
        /// If there are no records, a failure is returned.
        /// </summary>
        /// <returns>True if search succeeds</returns>
        public Boolean MovePrevious()
        {
            Boolean bResult = false;

            try
            {
                bResult = m_RecordSetList.Count > 0;

                if(bResult)
                {
                    // With no current record, IndexOf gives -1, the position becomes -2 and the
                    // move fails.
                    int currentPosition = m_RecordSetList.IndexOf(m_CurrentRecord) - 1;
                    bResult = currentPosition >= 0;

                    if(bResult)
                    {
                        m_CurrentRecord = m_RecordSetList[currentPosition];
                    }
                }
            }
            catch (Exception)
            {
                bResult = false;
            }

            return bResult;
        }

        /// <summary>
        /// This method adds an existing new record object 
        /// to the end of the record set list.
        /// </summary>
        /// <param name="recordToAdd">records to add to the record set list.</param>
        public void AddRecord(XmlRecord recordToAdd)
        {
            // No duplicate check is made and no XML is changed; Load uses this for nodes that are
            // already in the document.
            m_RecordSetList.Add(recordToAdd);
        }

        /// <summary>
        /// This method adds a new record to the recordset.
        /// </summary>
        /// <param name="keyValue">record field/attribute value to add.</param>
        /// <returns>True if search succeeds</returns>
        public Boolean AddRecord(String keyValue)
        {
            Boolean bResult = true;

            //See if record exists already.
            try
            {
                // Success means no record with this key was found, so a new element is created,
                // appended to the XML, and its key field is set.
                bResult = !FindRecord(keyValue);

                if (bResult)
                {
                    XmlElement newRecord = m_RecordSetNode.OwnerDocument.CreateElement(m_RecordName);

                    m_RecordSetNode.AppendChild(newRecord);
                    m_CurrentRecord = new XmlRecord(newRecord);
                    // If setting the key field fails, the element is already in the XML but is not
                    // added to the list.
                    bResult = m_CurrentRecord.SetFieldValue(m_KeyName, keyValue);
                }

                if(bResult)
                {
                    m_RecordSetList.Add(m_CurrentRecord);
                }
            }
            catch (Exception)
            {
                bResult = false;
            }

            return bResult;
        }

        /// <summary>
        /// This method adds a new record to the recordset.
        /// </summary>
        /// <param name="attributeList">record attribute names and values to add.</param>
        /// <returns>True if search succeeds</returns>
        public Boolean AddRecord(List<XmlAttribute> attributeList)
        {
            Boolean bResult = true;

            //See if record exists already.
            try
            {
                // Attribute names are compared case-insensitively, so a record differing only in
                // the case of its attribute values counts as a duplicate.
                bResult = !FindRecord(attributeList);

                if (bResult)
                {
                    XmlElement newRecord = m_RecordSetNode.OwnerDocument.CreateElement(m_RecordName);

                    foreach (XmlAttribute attributePair in attributeList)
                    {
                        // The passed attribute objects are attached to the new element, so they
                        // must belong to the same document and not already belong to another
                        // element.
                        newRecord.Attributes.Append(attributePair);
                    }

                    m_RecordSetNode.AppendChild(newRecord);
                    m_CurrentRecord = new XmlRecord(newRecord);
                }

                if (bResult)
                {
                    m_RecordSetList.Add(m_CurrentRecord);
                }
            }
            catch (Exception)
            {
                bResult = false;
            }

            return bResult;
        }

        /// <summary>
        /// This method deletes the current record from the recordset.
        /// </summary>
        /// <returns>True if search succeeds</returns>
        public Boolean DeleteCurrentRecord()
        {
            Boolean bResult = true;

            try
            {                
                bResult = m_CurrentRecord != null;

                if(bResult)
                {
                    // The node is removed from the XML before the list entry, so a RemoveChild
                    // failure leaves the list unchanged.
                    m_RecordSetNode.RemoveChild(m_CurrentRecord.Node);
                    m_RecordSetList.Remove(m_CurrentRecord);
                }
            }
            catch (Exception)
            {
                bResult = false;
            }

            // The current record is always cleared, even on success, so navigation after a delete
            // restarts from the first record.
            m_CurrentRecord = null;

            return bResult;
        }

        /// <summary>
        /// This method deletes a specified record from the recordset.
        /// </summary>
        /// <param name="keyValue">record field/attribute value to delete.</param>
        /// <returns>True if search succeeds</returns>
        public Boolean DeleteRecord(String keyValue)
        {
            Boolean bResult = true;

            try
            {
                bResult = FindRecord(keyValue);

                if (bResult)
                {
                    bResult = DeleteCurrentRecord();                    
                }
            }
            catch (Exception)
            {
                bResult = false;
            }

            // DeleteCurrentRecord has already cleared this; it is repeated so that a failed search
            // also leaves no current record.
            m_CurrentRecord = null;

            return bResult;
        }

        /// <summary>
        /// This method deletes a specified record from the recordset.
        /// </summary>
        /// <param name="attributeList">record attribute values to delete.</param>
        /// <returns>True if search succeeds</returns>
        public Boolean DeleteRecord(List<XmlAttribute> attributeList)
        {
            Boolean bResult = true;

            try
            {
                bResult = FindRecord(attributeList);

                if (bResult)
                {
                    bResult = DeleteCurrentRecord();
                }
            }
            catch (Exception)
            {
                bResult = false;
            }

            m_CurrentRecord = null;

            return bResult;
        }

        /// <summary>
        /// This method deletes a specified record from the recordset.
        /// </summary>
        /// <param name="recordPosition">record position to delete.</param>
        /// <returns>True if search succeeds</returns>
        public Boolean DeleteRecord(int recordPosition)
        {
            Boolean bResult = true;

            try
            {
                bResult = FindRecord(recordPosition);

                if (bResult)
                {
                    bResult = DeleteCurrentRecord();                    
                }
            }
            catch (Exception)
            {
                bResult = false;
            }

            m_CurrentRecord = null;

            return bResult;
        }

        /// <summary>
        /// This method deletes all records in the recordset list.
        /// If there are no records, a failure is returned.
        /// </summary>
        /// <returns>True if search succeeds</returns>
        public Boolean DeleteAllRecords()
        {
            Boolean bResult = true;

            try
            {
                // Nodes are removed from the XML before the list is cleared, so every record's
                // node must still be a child of the recordset node or the loop throws part way
                // through.
                for (int index = 0; index < m_RecordSetList.Count; ++index)
                {
                    m_RecordSetNode.RemoveChild(m_RecordSetList[index].Node);
                }

                m_RecordSetList.Clear();
            }
            catch (Exception)
            {
                bResult = false;
            }

            m_CurrentRecord = null;

            return bResult;
        }

        /// <summary>
        /// This method returns a specified XML Record.
        /// </summary>
        /// <param name="keyValue">The record key value.</param>
        /// <returns>True if search succeeds</returns>
        public XmlRecord GetRecord(String keyValue)
        {
            XmlRecord rec = null;
            Boolean bResult = false;

            try
            {
                String fieldValue;

                foreach (XmlRecord record in m_RecordSetList)
                {
                    fieldValue = "";

                    bResult = record.GetFieldValue(m_KeyName, ref fieldValue);

                    if (bResult)
                    {
                        bResult = fieldValue.CompareTo(keyValue) == 0;
                    }

                    if (bResult)
                    {
                        rec = record;
                        break;
                    }
                }
            }
            catch (Exception)
            {
                bResult = false;
            }


            // A record whose key field cannot be read is skipped, and null is returned when
            // nothing matches.
            if (bResult)
            {
                return rec;
            }

            return null;
        }

        /// <summary>
        /// This method returns a specified XML Record.
        /// </summary>
        /// <param name="recordPosition">The record position.</param>
        /// <returns>True if search succeeds</returns>
        public XmlRecord GetRecord(int recordPosition)
        {
            XmlRecord rec = null;
            Boolean bResult = false;

            try
            {
                // Out-of-range positions return null instead of throwing; the current record is
                // not changed.
                bResult = (recordPosition >= 0) && (recordPosition < m_RecordSetList.Count);

                if (bResult)
                {
                    rec = m_RecordSetList[recordPosition];
                }
            }
            catch (Exception)
            {
                bResult = false;
            }

            if (bResult)
            {
                return rec;
            }

            return null;
        }

        /// <summary>
        /// This method returns an array list containing all record
        /// field attribute values, specified as the Key field attribute.
        /// </summary>
        /// <returns>An array list containing the records.</returns>
        public ArrayList GetKeyValues()
        {
            ArrayList keyValues = new ArrayList();

            String fieldValue;

            foreach (XmlRecord record in m_RecordSetList)
            {
                fieldValue = "";

                // Records with no readable key field are left out, so the list can be shorter than
                // RecordCount.
                if (record.GetFieldValue(m_KeyName, ref fieldValue))
                {
                    keyValues.Add(fieldValue);
                }
            }

            return keyValues;
        }

        /// <summary>
        /// This method returns an array list containing the value
        /// of the specified attribute for each record.
        /// </summary>
        /// <param name="attributeName">record attribute name to retrieve.</param>
        /// <returns>An array list containing the records.</returns>
        public ArrayList GetAttributeValues(String attributeName)
        {
            ArrayList attributeValues = new ArrayList();

            Boolean bResult;

            foreach (XmlRecord record in m_RecordSetList)
            {
                bResult = false;

                foreach (XmlAttribute attributePair in record.Node.Attributes)
                {
                    // Attribute names are matched ignoring case; records without the attribute add
                    // nothing, so positions need not match record positions.
                    bResult = String.Compare(attributePair.Name, attributeName, true) == 0;

                    if (bResult)
                    {
                        attributeValues.Add(attributePair.Value);
                        break;
                    }
                }
            }

            return attributeValues;
        }

        #endregion
    }

    /// <summary>
    /// This structure maintains all the information data needed
    /// to initialize an Xml recordset
    /// </summary>
    public struct XmlFileProperties
    {
         /// <summary>
         /// Data file path.
         /// </summary>
         public String DataFilePath;
         /// <summary>
         /// XPath to the xml record.
         /// </summary>
         public String RecordXPath;
         /// <summary>
         /// name of the key.
         /// </summary>
         public String KeyName;
    };  
}
