using System;
using System.Collections.Generic;
using System.Xml;

using System.Runtime.InteropServices;

namespace M3ComInterface
{
    /// <summary>
    /// COM-visible wrapper around one XmlDataFile at a time. Each wrapped public member catches
    /// every exception and reports it as a result code instead: 1 for success, 0 for failure, and
    /// -1 for a missing record position. Script callers therefore never receive a .NET exception
    /// from those members. UpdateReportFile_DoubleTable, SetWidthNoteColumnOpList and
    /// EnlargeColumnsOpList have no such catch. AutoDual builds a class interface from the public
    /// members in declaration order, so reordering them changes its layout for early-bound clients.
    /// </summary>
    [ComVisible(true),
    Guid("457F61D8-ABEF-4a6f-A1AA-8AF5E71160F9"),
    ClassInterface(ClassInterfaceType.AutoDual)]
    /// <summary>
    /// Class with function us to manipulate the file Xml of M3XmlDataManager
    /// </summary>
    public class M3ComXmlDataManager : IM3ComXmlDataManager
    {
        /// <summary>
        /// Null until LoadDataFile runs. Until then every wrapped member throws inside its try
        /// block and returns 0, or -1 for RecordsetPosition.
        /// </summary>
        [ComVisible(false)]
        private M3XmlDataManager.XmlDataFile m_XmlDataFile;

        /// <summary>
        /// COM activation needs a public parameterless constructor. Nothing is loaded here.
        /// </summary>
        public M3ComXmlDataManager()
        {
        }

        /// <summary>
        /// Open and load in memory a file with data
        /// </summary>
        /// <param name="filePath">Path+name of the file</param>
        /// <returns>Returns 1 if executed successfully, 0 otherwise</returns>
        public int LoadDataFile(string filePath)
        {
            // m_XmlDataFile is replaced before LoadFile runs. After a failed load it still refers
            // to the new, unloaded file, and the previously loaded data is no longer reachable
            // through this object.
            bool bReturn = true;
            try
            {
                // Get the instance associated with the class
                m_XmlDataFile = new M3XmlDataManager.XmlDataFile(filePath);

                // Charge in memory the file with data
                bReturn = m_XmlDataFile.LoadFile();
            }
            catch (Exception)
            {
                // Exception: error message
                bReturn = false;
            }
            // Convert.ToInt32 maps true to 1 and false to 0. Every wrapper below returns its
            // result this way.
            return (Convert.ToInt32(bReturn));
        }

        /// <summary>
        /// Save in the last file loaded the data that we modified in it
        /// </summary>
        /// <returns>Returns 1 if executed successfully, 0 otherwise</returns>
        public int SaveDataFile()
        {
            // Writes to the file named in the last LoadDataFile call. Returns 0 when no file was
            // loaded.
            bool bReturn = true;
            try
            {
                // Save in the last loaded file the data that we modified in it
                bReturn = m_XmlDataFile.SaveData();
            }
            catch (Exception)
            {
                // Exception: error message
                bReturn = false;
            }
            return (Convert.ToInt32(bReturn));
        }

        /// <summary>
        /// Load a recordset of the last loaded file
        /// </summary>
        /// <param name="xPath">Path in the XML file until the container tag of the recordset to load</param>
        /// <param name="keyName">Name of the node that is the key of each record of the recordset (can be blank)</param>
        /// <returns>Returns 1 if executed successfully, 0 otherwise</returns>
        public int LoadDataRecordset(string xPath, string keyName)
        {
            // Replaces the current recordset, so the current record and position refer to the new
            // one afterwards. keyName names the node used by the ByKey members and may be empty.
            bool bReturn = true;
            try
            {
                // Load recordset
                bReturn = m_XmlDataFile.LoadRecordset(xPath, keyName);
            }
            catch (Exception)
            {
                // Exception: error message
                bReturn = false;
            }
            return (Convert.ToInt32(bReturn));
        }

        /// <summary>
        /// number of records in the recordset
        /// </summary>
        /// <returns>Returns the number of records in the recordset, 0 otherwise</returns>
        public int RecordsetCount()
        {
            // 0 is returned both for an empty recordset and when no recordset is loaded, so the
            // two cannot be told apart here.
            int iReturn = 0;
            try
            {
                // Number of records
                iReturn = m_XmlDataFile.Recordset.RecordCount;
            }
            catch (Exception)
            {
                // Exception: error message
                iReturn = 0;
            }
            return (iReturn);
        }

        /// <summary>
        /// The position of the current record in the recordset
        /// </summary>
        /// <returns>The position of the current record in the recordset (which can range from 0 to n-1), -1 if there is not</returns>
        public int RecordsetPosition()
        {
            // -1 means no recordset is loaded or the call failed. Valid positions run from 0 to
            // RecordsetCount - 1.
            int iReturn = -1;
            try
            {
                // Current record position
                iReturn = m_XmlDataFile.Recordset.RecordPosition;
            }
            catch (Exception)
            {
                // Exception: error message
                iReturn = -1;
            }
            return (iReturn);
        }

        /// <summary>
        /// Load a record of recordset
        /// </summary>
        /// <param name="xPath">Path in the XML file up to the tag of the record to load</param>
        /// <remarks>
        /// The xPath allows to specify exactly the record to load, if the specified address has several containers
        /// of records tags (xPath references more than one recordset), the one that will be loaded is the first of those
        /// found. The attributes in xPath refers to the container tag of the records. Ej.: report/layout/container/container/table[@key='Colors']/container
        /// Example of use:
        /// ComInterface.LoadDataRecordset "report/layout/container/container/table[@key='Colors']/container", ""
        /// ComInterface.LoadDataRecord "report/layout/container/container/table[@key='Colors']/container/row[3]"
        /// </remarks>
        /// <returns>Returns 1 if executed successfully, 0 otherwise</returns>
        public int LoadDataRecord(string xPath)
        {
            // Order matters: the path is split first, then the container recordset is loaded
            // (replacing any current one), and only then is the record searched. A path with no
            // trailing bracketed expression fails at the split and leaves the current recordset as
            // it was.
            int iReturn = 0;
            try
            {
                // Removes the attributes of the xPath and gets it isolated
                string xPathRecordset = xPath;
                string attributeExpression = "";
                // Example: "a/b/row[@id='3']" gives xPathRecordset "a/b/row" and
                // attributeExpression "[@id='3']". Brackets earlier in the path stay in
                // xPathRecordset.
                iReturn = Convert.ToInt32(GetDataRecordAttributeExpression(ref xPathRecordset, ref attributeExpression));

                if (iReturn == 1)
                {
                    // From xPath of the record obtains only that part of xPath corresponding to the path of the container of records
                    iReturn = LoadDataRecordset(xPathRecordset, "");
                }

                if (iReturn == 1)
                {
                    // Load record position based on a attributes expression
                    iReturn = LoadDataRecordByAttribute(attributeExpression);
                }
            }
            catch (Exception)
            {
                // Exception: error message
                iReturn = 0;
            }
            return (iReturn);
        }

        /// <summary>
        /// Load record position based on a specified key value
        /// </summary>
        /// <param name="keyValue">Key value of the record</param>
        /// <returns>Returns 1 if executed successfully, 0 otherwise</returns>
        public int LoadDataRecordByKey(string keyValue)
        {
            // Searches the current recordset only. The key is the node named by keyName in
            // LoadDataRecordset.
            bool bReturn = true;
            try
            {
                // Address to the record tag with key value equal to that passed as parameter
                bReturn = m_XmlDataFile.Recordset.FindRecord(keyValue);
            }
            catch (Exception)
            {
                // Exception: error message
                bReturn = false;
            }
            return (Convert.ToInt32(bReturn));
        }

        /// <summary>
        /// Load record position based on a expression
        /// </summary>
        /// <param name="attributeExpression">Attributes expression in the format of xPath to identify one or more attributes and their values of a record of the loaded recordset</param>
        /// <remarks>Only operations "and" and "or" can be used</remarks>
        /// <returns>Returns 1 if executed successfully, 0 otherwise</returns>
        public int LoadDataRecordByAttribute(string attributeExpression)
        {
            // When GetAttributeList returns null, the Count check throws and the catch yields 0.
            // "[]" gives an empty list and also yields 0.
            bool bReturn = true;
            try
            {
                // Translates the attributes expression to a list of attributes
                List<XmlAttribute> attributeList = GetAttributeList(attributeExpression);

                // Verify that it is an expression that can be translated to a list of attributes
                bReturn = attributeList.Count > 0;

                if (bReturn == true)
                {
                    // Load the first record that matches the list of attributes
                    bReturn = m_XmlDataFile.Recordset.FindRecord(attributeList);
                }
            }
            catch (Exception)
            {
                // Exception: error message
                bReturn = false;
            }
            return (Convert.ToInt32(bReturn));
        }

        /// <summary>
        /// Load record position
        /// </summary>
        /// <param name="recordPosition">Position of the record in the recordset</param>
        /// <returns>Returns 1 if executed successfully, 0 otherwise</returns>
        public int LoadDataRecord_i(int recordPosition)
        {
            // recordPosition counts from 0, matching RecordsetPosition.
            bool bReturn = true;
            try
            {
                // Load record from its position in the recordset
                bReturn = m_XmlDataFile.Recordset.FindRecord(recordPosition);
            }
            catch (Exception)
            {
                // Exception: error message
                bReturn = false;
            }
            return (Convert.ToInt32(bReturn));
        }

        /// <summary>
        /// Load the first record of the recordset
        /// </summary>
        /// <returns>Returns 1 if executed successfully, 0 otherwise</returns>
        public int MoveFirstDataRecord()
        {
            bool bReturn = true;
            try
            {
                // Move
                bReturn = m_XmlDataFile.Recordset.MoveFirst();
            }
            catch (Exception)
            {
                // Exception: error message
                bReturn = false;
            }
            return (Convert.ToInt32(bReturn));
        }

        /// <summary>
        /// Load the last record of the recordset
        /// </summary>
        /// <returns>Returns 1 if executed successfully, 0 otherwise</returns>
        public int MoveLastDataRecord()
        {
            bool bReturn = true;
            try
            {
                // Move
                bReturn = m_XmlDataFile.Recordset.MoveLast();
            }
            catch (Exception)
            {
                // Exception: error message
                bReturn = false;
            }
            return (Convert.ToInt32(bReturn));
        }

        /// <summary>
        /// Load the next record of the recordset
        /// </summary>
        /// <returns>Returns 1 if executed successfully, 0 otherwise</returns>
        public int MoveNextDataRecord()
        {
            bool bReturn = true;
            try
            {
                // Move
                bReturn = m_XmlDataFile.Recordset.MoveNext();
            }
            catch (Exception)
            {
                // Exception: error message
                bReturn = false;
            }
            return (Convert.ToInt32(bReturn));
        }

        /// <summary>
        /// Load the previous record of the recordset
        /// </summary>
        /// <returns>Returns 1 if executed successfully, 0 otherwise</returns>
        public int MovePreviousDataRecord()
        {
            bool bReturn = true;
            try
            {
                // Move
                bReturn = m_XmlDataFile.Recordset.MovePrevious();
            }
            catch (Exception)
            {
                // Exception: error message
                bReturn = false;
            }
            return (Convert.ToInt32(bReturn));
        }

        /// <summary>
        /// Add a record to the end of the recordset
        /// </summary>
        /// <param name="xPath">Path in the XML file up to the tag of the record to add</param>
        /// <remarks>
        /// The xPath allows to specify exactly the record to add, if the specified address has several containers
        /// of records tags (xPath references more than one recordset), the one that will be added the new record is the first of those
        /// found. The attributes in xPath refers to the new record. Ej.: report/layout/container/container/table[@key='Colors']/container
        /// Example of use:
        /// ComInterface.LoadDataRecordset "report/layout/container/container/table[@key='Colors']/container", ""
        /// ComInterface.AddDataRecord "report/layout/container/container/table[@key='Colors']/container/row"
        /// </remarks>
        /// <returns>Returns 1 if executed successfully, 0 otherwise</returns>
        public int AddDataRecord(string xPath)
        {
            // Same three steps as LoadDataRecord, but the parsed attributes are given to the new
            // record. The path must end in a bracketed expression after its last '/'; a path
            // without final brackets adds nothing and returns 0.
            int iReturn = 0;
            try
            {
                // Removes the attributes of the xPath and gets it isolated
                string xPathRecordset = xPath;
                string attributeExpression = "";
                iReturn = Convert.ToInt32(GetDataRecordAttributeExpression(ref xPathRecordset, ref attributeExpression));

                if (iReturn == 1)
                {
                    // From xPath of the record obtains only that part of xPath corresponding to the path of the container of records
                    iReturn = LoadDataRecordset(xPathRecordset, "");
                }

                if (iReturn == 1)
                {
                    // Add record based on a attributes expression
                    iReturn = AddDataRecordByAttribute(attributeExpression);
                }
            }
            catch (Exception)
            {
                // Exception: error message
                iReturn = 0;
            }
            return (iReturn);
        }

        /// <summary>
        /// Add new record position based on a specified key value
        /// </summary>
        /// <param name="keyValue">Key value of the record</param>
        /// <returns>Returns 1 if executed successfully, 0 otherwise</returns>
        public int AddDataRecordByKey(string keyValue)
        {
            bool bReturn = true;
            try
            {
                // Add
                bReturn = m_XmlDataFile.Recordset.AddRecord(keyValue);
            }
            catch (Exception)
            {
                // Exception: error message
                bReturn = false;
            }
            return (Convert.ToInt32(bReturn));
        }

        /// <summary>
        /// Add new record position based on a expression
        /// </summary>
        /// <param name="attributeExpression">Attributes expression in the format of xPath to identify one or more attributes and their values of a record of the loaded recordset</param>
        /// <remarks>Only operations "and" and "or" can be used</remarks>
        /// <returns>Returns 1 if executed successfully, 0 otherwise</returns>
        public int AddDataRecordByAttribute(string attributeExpression)
        {
            // The list carries names and values only. Whether the terms were joined by "and" or
            // "or" is lost in GetAttributeList.
            bool bReturn = true;
            try
            {
                // Translates the attributes expression to a list of attributes
                List<XmlAttribute> attributeList = GetAttributeList(attributeExpression);

                // Verify that it is an expression that can be translated to a list of attributes
                bReturn = attributeList.Count > 0;

                if (bReturn == true)
                {
                    // Add
                    bReturn = m_XmlDataFile.Recordset.AddRecord(attributeList);
                }
            }
            catch (Exception)
            {
                // Exception: error message
                bReturn = false;
            }
            return (Convert.ToInt32(bReturn));
        }

        /// <summary>
        /// Delete all records
        /// </summary>
        /// <returns>Returns 1 if executed successfully, 0 otherwise</returns>
        public int DeleteAllDataRecords()
        {
            bool bReturn = true;
            try
            {
                // Delete
                bReturn = m_XmlDataFile.Recordset.DeleteAllRecords();
            }
            catch (Exception)
            {
                // Exception: error message
                bReturn = false;
            }
            return (Convert.ToInt32(bReturn));
        }

        /// <summary>
        /// Delete current record
        /// </summary>
        /// <returns>Returns 1 if executed successfully, 0 otherwise</returns>
        public int DeleteCurrentDataRecord()
        {
            bool bReturn = true;
            try
            {
                // Delete
                bReturn = m_XmlDataFile.Recordset.DeleteCurrentRecord();
            }
            catch (Exception)
            {
                // Exception: error message
                bReturn = false;
            }
            return (Convert.ToInt32(bReturn));
        }

        /// <summary>
        /// Delete a record
        /// </summary>
        /// <param name="xPath">Path in the XML file up to the tag of the record to delete</param>
        /// <remarks>
        /// The xPath allows to specify exactly the record to delete, if the specified address has several containers
        /// of records tags (xPath references more than one recordset), the one that will be deleted the record is the first of those
        /// found. The attributes in xPath refers to the container tag of the records. Ej.: report/layout/container/container/table[@key='Colors']/container
        /// Example of use:
        /// ComInterface.LoadDataRecordset "report/layout/container/container/table[@key='Colors']/container", ""
        /// ComInterface.DeleteDataRecord "report/layout/container/container/table[@key='Colors']/container/row[4]"
        /// </remarks>
        /// <returns>Returns 1 if executed successfully, 0 otherwise</returns>
        public int DeleteDataRecord(string xPath)
        {
            // Same three steps as LoadDataRecord. Here the parsed attributes select the record to
            // delete within the container just loaded.
            int iReturn = 0;
            try
            {
                // Removes the attributes of the xPath and gets it isolated
                string xPathRecordset = xPath;
                string attributeExpression = "";
                iReturn = Convert.ToInt32(GetDataRecordAttributeExpression(ref xPathRecordset, ref attributeExpression));

                if (iReturn == 1)
                {
                    // From xPath of the record obtains only that part of xPath corresponding to the path of the container of records
                    iReturn = LoadDataRecordset(xPathRecordset, "");
                }

                if (iReturn == 1)
                {
                    // Delete record based on a attributes expression
                    iReturn = DeleteDataRecordByAttribute(attributeExpression);
                }
            }
            catch (Exception)
            {
                // Exception: error message
                iReturn = 0;
            }
            return (iReturn);
        }

        /// <summary>
        /// Delete record position based on a specified key value
        /// </summary>
        /// <param name="keyValue">Key value of the record</param>
        /// <returns>Returns 1 if executed successfully, 0 otherwise</returns>
        public int DeleteDataRecordByKey(string keyValue)
        {
            bool bReturn = true;
            try
            {
                // Delete
                bReturn = m_XmlDataFile.Recordset.DeleteRecord(keyValue);
            }
            catch (Exception)
            {
                // Exception: error message
                bReturn = false;
            }
            return (Convert.ToInt32(bReturn));
        }

        /// <summary>
        /// Delete record position based on a expression
        /// </summary>
        /// <param name="attributeExpression">Attributes expression in the format of xPath to identify one or more attributes and their values of a record of the loaded recordset</param>
        /// <remarks>Only operations "and" and "or" can be used</remarks>
        /// <returns>Returns 1 if executed successfully, 0 otherwise</returns>
        public int DeleteDataRecordByAttribute(string attributeExpression)
        {
            bool bReturn = true;
            try
            {
                // Translates the attributes expression to a list of attributes
                List<XmlAttribute> attributeList = GetAttributeList(attributeExpression);

                // Verify that it is an expression that can be translated to a list of attributes
                bReturn = attributeList.Count > 0;

                if (bReturn == true)
                {
                    // Delete
                    bReturn = m_XmlDataFile.Recordset.DeleteRecord(attributeList);
                }
            }
            catch (Exception)
            {
                // Exception: error message
                bReturn = false;
            }
            return (Convert.ToInt32(bReturn));
        }

        /// <summary>
        /// Delete record position
        /// </summary>
        /// <param name="recordPosition">Position of the record in the recordset</param>
        /// <returns>Returns 1 if executed successfully, 0 otherwise</returns>
        public int DeleteDataRecord_i(int recordPosition)
        {
            // recordPosition counts from 0, as RecordsetPosition reports.
            bool bReturn = true;
            try
            {
                // Delete record from its position in the recordset
                bReturn = m_XmlDataFile.Recordset.DeleteRecord(recordPosition);
            }
            catch (Exception)
            {
                // Exception: error message
                bReturn = false;
            }
            return (Convert.ToInt32(bReturn));
        }

        /// <summary>
        /// Gets the array of key values in the recordset
        /// </summary>
        /// <param name="keyValues">Returns array of strings with key values in the recordset</param>
        /// <returns>Returns 1 if executed successfully, 0 otherwise</returns>
        public int GetRecordsetKeyValues(ref string[] keyValues)
        {
            // keyValues is replaced only after GetKeyValues returns, so on an early failure the
            // caller's array is left as it was.
            bool bReturn = true;
            try
            {
                // Gets the key values of the recordset
                System.Collections.ArrayList arrayList = m_XmlDataFile.Recordset.GetKeyValues();
                // Copied into a string[] so the ref parameter crosses COM as a string array. Each
                // element goes through ToString; a null element throws and returns 0 with a partly
                // filled array.
                keyValues = new string[arrayList.Count];
                for (int i = 0; i < arrayList.Count; i++)
                    keyValues[i] = arrayList[i].ToString();
            }
            catch (Exception)
            {
                // Exception: error message
                bReturn = false;
            }
            return (Convert.ToInt32(bReturn));
        }

        /// <summary>
        /// Gets the array of attributes values in the recordset
        /// </summary>
        /// <param name="attributeName">Attribute name</param>
        /// <param name="attributeValues">Returns array of strings with attributes values in the recordset</param>
        /// <returns>Returns 1 if executed successfully, 0 otherwise</returns>
        public int GetRecordsetAttributeValues(string attributeName, ref string[] attributeValues)
        {
            bool bReturn = true;
            try
            {
                // Gets the attribute values of the recordset
                System.Collections.ArrayList arrayList = m_XmlDataFile.Recordset.GetAttributeValues(attributeName);
                // Same copy as in GetRecordsetKeyValues, with the same handling of null entries.
                attributeValues = new string[arrayList.Count];
                for (int i = 0; i < arrayList.Count; i++)
                    attributeValues[i] = arrayList[i].ToString();
            }
            catch (Exception)
            {
                // Exception: error message
                bReturn = false;
            }
            return (Convert.ToInt32(bReturn));
        }

        /// <summary>
        /// Gets the attribute value of an attribute of the current record
        /// </summary>
        /// <param name="attributeName">Attribute name</param>
        /// <param name="attributeValue">Returns the value of the attribute of the current record</param>
        /// <returns>Returns 1 if executed successfully, 0 otherwise</returns>
        public int GetDataRecordAttributeValue(string attributeName, ref string attributeValue)
        {
            // Works on the current record. When no recordset is loaded, the exception is caught
            // and 0 is returned.
            bool bReturn = true;
            try
            {
                // Gets the attribute value of attributeName
                bReturn = m_XmlDataFile.Recordset.CurrentRecord.GetAttributeValue(attributeName, ref attributeValue);
            }
            catch (Exception)
            {
                // Exception: error message
                bReturn = false;
            }
            return (Convert.ToInt32(bReturn));
        }

        /// <summary>
        /// Sets the attribute value of an attribute of the current record
        /// </summary>
        /// <param name="attributeName">Attribute name</param>
        /// <param name="attributeValue">New value of the attribute</param>
        /// <returns>Returns 1 if executed successfully, 0 otherwise</returns>
        public int SetDataRecordAttributeValue(string attributeName, string attributeValue)
        {
            bool bReturn = true;
            try
            {
                // Sets the attribute value of attributeName
                bReturn = m_XmlDataFile.Recordset.CurrentRecord.SetAttributeValue(attributeName, attributeValue);
            }
            catch (Exception)
            {
                // Exception: error message
                bReturn = false;
            }
            return (Convert.ToInt32(bReturn));
        }

        /// <summary>
        /// Gets the field names of the current record
        /// </summary>
        /// <param name="fieldNames">Returns an array of strings with the names of the fields</param>
        /// <returns>Returns 1 if executed successfully, 0 otherwise</returns>
        public int GetDataRecordFieldNames(ref string[] fieldNames)
        {
            bool bReturn = true;
            try
            {
                // Gets the field names of the current record
                System.Collections.ArrayList arrayList = m_XmlDataFile.Recordset.CurrentRecord.GetFieldNames();
                // Same conversion to string[] as the recordset value lists.
                fieldNames = new string[arrayList.Count];
                for (int i = 0; i < arrayList.Count; i++)
                    fieldNames[i] = arrayList[i].ToString();
            }
            catch (Exception)
            {
                // Exception: error message
                bReturn = false;
            }
            return (Convert.ToInt32(bReturn));
        }

        /// <summary>
        /// Gets the string value of the node given by its attribute field name
        /// </summary>
        /// <param name="fieldName">Attribute field name</param>
        /// <param name="fieldValue">Returns the string value of the node determined by the value of its attribute field name</param>
        /// <returns>Returns 1 if executed successfully, 0 otherwise</returns>
        public int GetStringFieldValue(string fieldName, ref string fieldValue)
        {
            bool bReturn = true;
            try
            {
                // Gets the field value of the current record
                bReturn = m_XmlDataFile.Recordset.CurrentRecord.GetFieldValue(fieldName, ref fieldValue);
            }
            catch (Exception)
            {
                // Exception: error message
                bReturn = false;
            }
            return (Convert.ToInt32(bReturn));
        }

        /// <summary>
        /// Gets the integer value of the node given by its attribute field name
        /// </summary>
        /// <param name="fieldName">Attribute field name</param>
        /// <param name="fieldValue">Returns the integer value of the node determined by the value of its attribute field name</param>
        /// <returns>Returns 1 if executed successfully, 0 otherwise</returns>
        public int GetIntegerFieldValue(string fieldName, ref int fieldValue)
        {
            // The ref type picks the GetFieldValue overload. A value that cannot be converted
            // gives 0, either through a false result or through a caught exception.
            bool bReturn = true;
            try
            {
                // Gets the field value of the current record
                bReturn = m_XmlDataFile.Recordset.CurrentRecord.GetFieldValue(fieldName, ref fieldValue);
            }
            catch (Exception)
            {
                // Exception: error message
                bReturn = false;
            }
            return (Convert.ToInt32(bReturn));
        }

        /// <summary>
        /// Gets the boolean value of the node given by its attribute field name
        /// </summary>
        /// <param name="fieldName">Attribute field name</param>
        /// <param name="fieldValue">Returns the boolean value of the node determined by the value of its attribute field name</param>
        /// <returns>Returns 1 if executed successfully, 0 otherwise</returns>
        public int GetBooleanFieldValue(string fieldName, ref bool fieldValue)
        {
            bool bReturn = true;
            try
            {
                // Gets the field value of the current record
                bReturn = m_XmlDataFile.Recordset.CurrentRecord.GetFieldValue(fieldName, ref fieldValue);
            }
            catch (Exception)
            {
                // Exception: error message
                bReturn = false;
            }
            return (Convert.ToInt32(bReturn));
        }

        /// <summary>
        /// Gets the double value of the node given by its attribute field name
        /// </summary>
        /// <param name="fieldName">Attribute field name</param>
        /// <param name="fieldValue">Returns the double value of the node determined by the value of its attribute field name</param>
        /// <returns>Returns 1 if executed successfully, 0 otherwise</returns>
        public int GetDoubleFieldValue(string fieldName, ref double fieldValue)
        {
            bool bReturn = true;
            try
            {
                // Gets the field value of the current record
                bReturn = m_XmlDataFile.Recordset.CurrentRecord.GetFieldValue(fieldName, ref fieldValue);
            }
            catch (Exception)
            {
                // Exception: error message
                bReturn = false;
            }
            return (Convert.ToInt32(bReturn));
        }

        /// <summary>
        /// Sets the string value of the node given by its attribute field name
        /// </summary>
        /// <param name="fieldName">Attribute field name</param>
        /// <param name="fieldValue">String value</param>
        /// <returns>Returns 1 if executed successfully, 0 otherwise</returns>
        public int SetStringFieldValue(string fieldName, string fieldValue)
        {
            bool bReturn = true;
            try
            {
                // Sets the field value of the current record
                bReturn = m_XmlDataFile.Recordset.CurrentRecord.SetFieldValue(fieldName, fieldValue);
            }
            catch (Exception)
            {
                // Exception: error message
                bReturn = false;
            }
            return (Convert.ToInt32(bReturn));
        }

        /// <summary>
        /// Sets the integer value of the node given by its attribute field name
        /// </summary>
        /// <param name="fieldName">Attribute field name</param>
        /// <param name="fieldValue">Integer value</param>
        /// <returns>Returns 1 if executed successfully, 0 otherwise</returns>
        public int SetIntegerFieldValue(string fieldName, int fieldValue)
        {
            // The argument type picks the SetFieldValue overload, and that overload decides the
            // text written for the value.
            bool bReturn = true;
            try
            {
                // Sets the field value of the current record
                bReturn = m_XmlDataFile.Recordset.CurrentRecord.SetFieldValue(fieldName, fieldValue);
            }
            catch (Exception)
            {
                // Exception: error message
                bReturn = false;
            }
            return (Convert.ToInt32(bReturn));
        }

        /// <summary>
        /// Sets the boolean value of the node given by its attribute field name
        /// </summary>
        /// <param name="fieldName">Attribute field name</param>
        /// <param name="fieldValue">Boolean value</param>
        /// <returns>Returns 1 if executed successfully, 0 otherwise</returns>
        public int SetBooleanFieldValue(string fieldName, bool fieldValue)
        {
            bool bReturn = true;
            try
            {
                // Sets the field value of the current record
                bReturn = m_XmlDataFile.Recordset.CurrentRecord.SetFieldValue(fieldName, fieldValue);
            }
            catch (Exception)
            {
                // Exception: error message
                bReturn = false;
            }
            return (Convert.ToInt32(bReturn));
        }

        /// <summary>
        /// Sets the double value of the node given by its attribute field name
        /// </summary>
        /// <param name="fieldName">Attribute field name</param>
        /// <param name="fieldValue">Double value</param>
        /// <returns>Returns 1 if executed successfully, 0 otherwise</returns>
        public int SetDoubleFieldValue(string fieldName, double fieldValue)
        {
            bool bReturn = true;
            try
            {
                // Sets the field value of the current record
                bReturn = m_XmlDataFile.Recordset.CurrentRecord.SetFieldValue(fieldName, fieldValue);
            }
            catch (Exception)
            {
                // Exception: error message
                bReturn = false;
            }
            return (Convert.ToInt32(bReturn));
        }

        /// <summary>
        /// Updates the report file to double table "Colors" per row.
        /// </summary>
        /// <returns>Returns 1 if executed successfully, 0 otherwise</returns>
        public int UpdateReportFile_DoubleTable()
        {
            // Works on a separate XmlDataFile opened from the configured ReportPath, not on
            // m_XmlDataFile. No LoadDataFile call is needed, and the file loaded through this
            // object is not changed in memory. There is no try/catch here, so exceptions reach the
            // COM caller as a failed call rather than as 0.
            M3XmlDataManager.RegistryManager regManager = new M3XmlDataManager.RegistryManager();
            string strPathInterna = regManager.GetConfiguration("ReportPath");

            // A ReportPath beginning with a backslash is taken as relative to the application
            // config data folder. With folder "C:\Data" and path "\report.xml", the file is
            // "C:\Data\report.xml".
            if (strPathInterna.StartsWith("\\"))
            {
                strPathInterna = regManager.GetApplicationConfigDataFolder() + strPathInterna;
            }            
            M3XmlDataManager.XmlDataFile xmlDataManager = new M3XmlDataManager.XmlDataFile(strPathInterna);
            xmlDataManager.LoadFile();

            // SetWidthNoteColumnOpList uses this same path.
            string strXPathTableColors = "report/layout/container[@direction='vertical']/container[@direction='horizontal']/table";
            bool bLoaded = xmlDataManager.LoadRecordset(strXPathTableColors);
            bool error = false;

            
            if (bLoaded == true)
            {
                // Three tables means the layout has not been upgraded yet. Any other count goes to
                // the check of the upgraded layout below, so a second run succeeds without adding
                // tables again.
                if (xmlDataManager.Recordset.RecordCount == 3)
                {
                    // Taken before any append. The checks below then expect count + 1 after the
                    // Colors copy, and count + 4 after the Operation List copy and the two Color
                    // Sequence copies.
                    int count = xmlDataManager.Recordset.RecordSetNode.ChildNodes.Count;
                    // Add a new table for each color (2columns,16rows) after first table (Colors) and update properties
                    foreach (XmlNode node in xmlDataManager.Recordset.RecordSetNode.ChildNodes)
                    {
                        // First column name = "Colors"
                        if (node.FirstChild != null && node.FirstChild.FirstChild != null && node.FirstChild.FirstChild.InnerText.Equals("Colors"))
                        {
                            // The right margin is set on the original before cloning, so both the
                            // Colors table and its copy carry right="1". The margins element must
                            // have a right attribute, or the null result throws.
                            XmlNodeList nodeList = node.ChildNodes;
                            foreach (XmlNode child in nodeList)
                            {
                                if (child.Name == "margins")
                                {
                                    XmlAttributeCollection attributes = child.Attributes;
                                    XmlNode right = attributes.GetNamedItem("right");
                                    right.Value = "1";
                                    break;
                                }
                            }

                            // XmlNode.Clone makes a deep copy that is not yet in the document.
                            // Only the copy's datasource is renamed, so its first column title
                            // stays "Colors".
                            XmlNode newNode = node.Clone();
                            nodeList = newNode.ChildNodes;
                            bool find = false;
                            foreach (XmlNode child in nodeList)
                            {
                                if (child.Name == "columns")
                                {
                                    XmlAttributeCollection attributes = child.Attributes;
                                    XmlNode data = attributes.GetNamedItem("datasource");
                                    // The upgraded-layout check below searches for these exact
                                    // datasource names, so the two must stay in step.
                                    data.Value = "Colors1";

                                    find = true;
                                    break;
                                }
                            }

                            // Without a columns element nothing is appended. The count check then
                            // fails and nothing is saved, including the margin change.
                            if (find == false)
                                break;

                            // AppendChild puts the copy last among the recordset node's children,
                            // not directly after the original.
                            xmlDataManager.Recordset.RecordSetNode.AppendChild(newNode);
                            // Leaving the loop here is required. The enumeration is live, and
                            // continuing would reach the appended copy, which also matches
                            // "Colors" and would be cloned again.
                            break;
                        }
                    }

                    // verifies that tables for colors and operation list have been created
                    if (xmlDataManager.Recordset.RecordSetNode.ChildNodes.Count == count + 1)
                    {
                        // Add a new column in table operation list(2columns,16rows) and update properties
                        foreach (XmlNode node in xmlDataManager.Recordset.RecordSetNode.ChildNodes)
                        {
                            // First column name = "Operation List"
                            if (node.FirstChild != null && node.FirstChild.FirstChild != null && node.FirstChild.FirstChild.InnerText.Equals("Operation List"))
                            {
                                // The Operation List copy keeps its margins; only its datasource
                                // becomes "OperationList1". Its title stays "Operation List", so
                                // EnlargeColumnsOpList later widens both tables.
                                XmlNode newNode = node.Clone();
                                XmlNodeList nodeList = newNode.ChildNodes;
                                bool find = false;
                                foreach (XmlNode child in nodeList)
                                {
                                    if (child.Name == "columns")
                                    {
                                        XmlAttributeCollection attributes = child.Attributes;
                                        XmlNode data = attributes.GetNamedItem("datasource");
                                        data.Value = "OperationList1";

                                        find = true;
                                        break;
                                    }
                                }

                                if (find == false)
                                    break;

                                xmlDataManager.Recordset.RecordSetNode.AppendChild(newNode);
                                // Same reason as for Colors: stop before the live enumeration
                                // reaches the appended copy.
                                break;
                            }
                        }

                        // Add two new tables color sequence (1column,2rows) after (Operation List) and update properties
                        foreach (XmlNode node in xmlDataManager.Recordset.RecordSetNode.ChildNodes)
                        {
                            // First column name = "Color Sequence"
                            if (node.FirstChild != null && node.FirstChild.FirstChild != null && node.FirstChild.FirstChild.InnerText.Equals("Color Sequence"))
                            {                                
                                // Two copies of one Color Sequence table are made, with datasource
                                // "ColorSequence1" and "ColorSequence2". Both get left margin 5.
                                for (int i = 0; i < 2; i++)
                                {
                                    XmlNode newNode = node.Clone();
                                    XmlNodeList nodeList = newNode.ChildNodes;
                                    bool find = false;
                                    // This loop does not stop at columns but does stop at margins.
                                    // The columns element must therefore come before margins;
                                    // otherwise find stays false and that copy is not appended.
                                    foreach (XmlNode child in nodeList)
                                    {
                                        if (child.Name == "columns")
                                        {
                                            XmlAttributeCollection attributes = child.Attributes;
                                            XmlNode data = attributes.GetNamedItem("datasource");
                                            if (i == 0)
                                                data.Value = "ColorSequence1";
                                            else
                                                data.Value = "ColorSequence2";

                                            find = true;
                                        }
                                        if (child.Name == "margins")
                                        {
                                            XmlAttributeCollection attributes = child.Attributes;
                                            XmlNode left = attributes.GetNamedItem("left");
                                            left.Value = "5";
                                            break;
                                        }
                                    }
                                    // A dropped copy leaves the total short of count + 4, so the
                                    // file is not saved.
                                    if (find == true)
                                        xmlDataManager.Recordset.RecordSetNode.AppendChild(newNode);
                                }
                                // Exits before the live enumeration reaches the two appended
                                // copies.
                                break;
                            }
                        }

                        // verifies that tables for colors and operation list have been created
                        if (xmlDataManager.Recordset.RecordSetNode.ChildNodes.Count == count + 4)
                        {
                            // The four new tables are saved first. EnlargeColumnsOpList then
                            // changes the widths and saves the same file a second time.
                            xmlDataManager.SaveData();
                            EnlargeColumnsOpList(xmlDataManager);
                        }
                        else
                        {
                            // Nothing was saved, and the in-memory changes are dropped with the
                            // local xmlDataManager.
                            error = true;
                        }
                    }
                    else
                    {
                        // Reached when the Colors table was missing or its copy was not appended.
                        // Nothing is saved.
                        error = true;
                    }
                }
                else
                {
                    // Upgraded layout: success requires all four datasource names added by the
                    // first run. The widths are then applied again and saved, which gives the same
                    // result on every run.
                    bool bColors, bOpList, bColorSeq1, bColorSeq2;
                    bColors = bOpList = bColorSeq1 = bColorSeq2 = false;

                    foreach (XmlNode node in xmlDataManager.Recordset.RecordSetNode.ChildNodes)
                    {
                        XmlNodeList nodeList = node.ChildNodes;
                        foreach (XmlNode child in nodeList)
                        {
                            if (child.Name == "columns")
                            {
                                XmlAttributeCollection attributes = child.Attributes;
                                // Every columns element here must carry a datasource attribute, or
                                // the null result throws.
                                XmlNode data = attributes.GetNamedItem("datasource");
                                if (data.Value == "Colors1")
                                    bColors = true;
                                else if (data.Value == "OperationList1")
                                    bOpList = true;
                                else if (data.Value == "ColorSequence1")
                                    bColorSeq1 = true;
                                else if (data.Value == "ColorSequence2")
                                    bColorSeq2 = true;
                            }
                        }
                    }
                    if (bColors == false || bOpList == false || bColorSeq1 == false || bColorSeq2 == false)
                        error = true;
                    else
                        EnlargeColumnsOpList(xmlDataManager);
                }
            }
            else
            {
                // The table recordset path was not found in the report file.
                error = true;
            }
            // 1 when no step set error, 0 otherwise.
            return (Convert.ToInt32(!error));
        }

        /// <summary>
        /// Change width value of section note in table Operation List
        /// </summary>
        /// <param name="width">New width value</param>
        public void SetWidthNoteColumnOpList(string width)
        {
            // Uses m_XmlDataFile, so LoadDataFile must have loaded the report file first. This
            // call replaces the current recordset, and it has no try/catch.
            string strXPathTableColors = "report/layout/container[@direction='vertical']/container[@direction='horizontal']/table";
            bool bLoaded = m_XmlDataFile.LoadRecordset(strXPathTableColors);

            if (bLoaded == true)
            {
                XmlNodeList nodeList = m_XmlDataFile.Recordset.RecordSetNode.ChildNodes;
                foreach (XmlNode node in nodeList)
                {
                    // First column name = "Operation List"
                    if (node.FirstChild != null && node.FirstChild.FirstChild != null)
                    {
                        // The title "Operation List1" is accepted as well as the original title.
                        if (node.FirstChild.FirstChild.InnerText.Equals("Operation List") || node.FirstChild.FirstChild.InnerText.Equals("Operation List1"))
                        {
                            XmlNodeList childList = node.ChildNodes;
                            foreach (XmlNode child in childList)
                            {
                                if (child.Name == "columns")
                                {
                                    XmlNodeList nodeList2 = child.ChildNodes;
                                    foreach (XmlNode child2 in nodeList2)
                                    {
                                        if (child2.Name == "column")
                                        {
                                            XmlAttributeCollection attributes = child2.Attributes;
                                            XmlNode name = attributes.GetNamedItem("name");
                                            // Only the Note column changes, and width is written
                                            // exactly as given. Each column needs name and width
                                            // attributes, or the null result throws.
                                            if (name.Value == "Note")
                                            {
                                                name = attributes.GetNamedItem("width");
                                                name.Value = width;
                                            }
                                        }
                                    }
                                    // Only the first columns element of each table is visited.
                                    break;
                                }
                            }
                        }
                    }
                }
                // Saves even when no Note column matched.
                m_XmlDataFile.SaveData();
            }
        }

        /// <summary>
        /// Converts the expression of attributes in format of xPath to a list of attributes
        /// </summary>
        /// <param name="attributeXPath">Expression of attributes in format of xPath</param>
        /// <remarks>Only operations "and" and "or" can be used. The comparison operator is the character '=' to compare only a whole value.</remarks>
        [ComVisible(false)]
        private List<XmlAttribute> GetAttributeList(string attributeXPath)
        {
            // Expected input: "[@key='Colors' and @id='2']". The brackets are stripped and the
            // rest is split at " and " and " or " into "@key='Colors'" and "@id='2'". Each term is
            // then split at "@", "='" and "'" into a name and a value: key/Colors and id/2.
            bool bExecuted = true;

            // List of attributes
            List<XmlAttribute> attributeList = new List<XmlAttribute>();

            try
            {
                // Verifies valid inputs
                bExecuted = attributeXPath.Length > 0;
                // An empty string fails here. A null string throws, and the method ends by
                // returning null.
                if (bExecuted == true)
                    bExecuted = attributeXPath[0] == '[' && attributeXPath[attributeXPath.Length - 1] == ']';
                // The operators are only separators, so "and" and "or" give the same list. Their
                // surrounding spaces are required: "@a='1'and@b='2'" stays one term and fails the
                // length check.
                if (bExecuted == true)
                {
                    // Extracts attributes expression from xPath
                    string strAttributes = attributeXPath.Substring(1, attributeXPath.Length - 2);

                    // Split attributes expression at the operators " and " and " or " to obtain the different attributes of a record
                    string[] attributeXPathArray = strAttributes.Split(new string[] { " and ", " or " }, StringSplitOptions.RemoveEmptyEntries);

                    // Translate the attribute's expression of each record to a string array of name,value (name=value),....
                    foreach (string item in attributeXPathArray)
                    {
                        // Verifies that this attribute has a valid format (begin with @ and finish with ')
                        bExecuted = item[0] == '@' && item[item.Length - 1] == '\'';
                        // Terms are not trimmed, so "[ @a='1']" fails because its first character
                        // is a space.
                        if (bExecuted == true)
                        {
                            // Separates attribute name and value
                            string[] attributeArray = item.Split(new string[] { "@", "='", "'" }, StringSplitOptions.RemoveEmptyEntries);

                            // Verifies operation obtained a correct array
                            bExecuted = attributeArray.Length == 2;
                            // Exactly one name and one value are required. An empty value such as
                            // @a='' fails, as does a value containing '@' or an apostrophe.
                            if (bExecuted == true)
                            {
                                // Create attribute
                                XmlAttribute newAttribute = m_XmlDataFile.Doc.CreateAttribute(attributeArray[0], null);
                                newAttribute.Value = attributeArray[1];

                                // Insert attribute in list
                                attributeList.Add(newAttribute);
                            }
                        }
                    }
                }
            }
            catch (Exception)
            {
                // Exception: error message
                bExecuted = false;
            }

            if (bExecuted == true)
                return (attributeList);
            // Callers treat null and an empty list alike as failure.
            return (null);
        }

        /// <summary>
        /// Filters the xPath string, separating the attributes expression from its part of the reference as the container of records of a recordset (attributes type [attributeLeft{op}attributeRight]) or the reference without any attributes
        /// </summary>
        /// <param name="xPath">Path in the XML file up to the tag of the record to load</param>
        /// <remarks>
        /// The xPath allows to specify exactly the record to load, if the specified address has several containers
        /// of records tags (xPath references more than one recordset), the one that will be loaded is the first of those
        /// found. The attributes in xPath refers to the container tag of the records. Ej.: report/layout/container/container/table[@key='Colors']/container
        /// Only operations "and" and "or" can be used
        /// </remarks>
        /// <param name="attributeExpression">Attributes expression in the format of xPath to identify one or more attributes and their values of a record of the loaded recordset</param>
        /// <returns>Returns true with the referece to the container of records without attributes in xPath and with the xPath's attributes expression in attributeExpression if executed successfully and has attributes expression, false otherwise</returns>
        [ComVisible(false)]
        private bool GetDataRecordAttributeExpression(ref string xPath, ref string attributeExpression)
        {
            // Splits off only the final bracketed step. xPath needs a '/' and a '[' that are not
            // at position 0, the last '[' must follow the last '/', and the string must end with
            // ']'. xPath and attributeExpression change only when all checks pass.
            bool bExecuted = true;
            try
            {
                // Gets index for attributes expression in xPath
                int iLastSlash = xPath.LastIndexOf('/');
                // LastIndexOf keeps earlier predicates such as table[@key='Colors'] in the path. A
                // '/' inside the final brackets puts the last '/' after the '[' and fails the
                // check.
                int iOpenBracket = xPath.LastIndexOf('[');

                // Verifies that previous string is not empty
                if (bExecuted == true)
                    bExecuted = iLastSlash > 0 && iOpenBracket > 0;
                // Verifies that location of char '/' is before of char '['
                if (bExecuted == true)
                    bExecuted = iLastSlash < iOpenBracket;
                // Verifies nex string is not empty
                if (bExecuted == true)
                    bExecuted = xPath[xPath.Length - 1] == ']';

                // Example: "a/b/row[@id='3']" has its last '/' at 3 and its '[' at 7, giving
                // "[@id='3']" and "a/b/row".
                if (bExecuted == true)
                {
                    // Extracts attributes expression from xPath
                    attributeExpression = xPath.Substring(iOpenBracket);

                    // Extracts path of the container of records from xPath
                    xPath = xPath.Remove(iOpenBracket);
                }
            }
            catch (Exception)
            {
                // Exception: error message
                bExecuted = false;
            }

            return (bExecuted);
        }

        /// <summary>
        /// Enlarges the width of columns: Function (15) and Note (45) in Operation List table and saves the file
        /// </summary>
        /// <param name="XmlDataFile">Loaded report file with the recordset of tables</param>
        private void EnlargeColumnsOpList(M3XmlDataManager.XmlDataFile XmlDataFile)
        {
            // Enlarge two column of OpList            
            foreach (XmlNode node in XmlDataFile.Recordset.RecordSetNode.ChildNodes)
            {
                // Walks the children of the recordset node and changes tables titled "Operation
                // List" or "Operation List1". After an upgrade this covers both the original and
                // its copy, which keeps the original title.
                if (node.FirstChild != null && node.FirstChild.FirstChild != null)
                {
                    if (node.FirstChild.FirstChild.InnerText.Equals("Operation List") || node.FirstChild.FirstChild.InnerText.Equals("Operation List1"))
                    {
                        XmlNodeList childList = node.ChildNodes;
                        foreach (XmlNode child in childList)
                        {
                            if (child.Name == "columns")
                            {
                                XmlNodeList nodeList = child.ChildNodes;
                                foreach (XmlNode child1 in nodeList)
                                {
                                    if (child1.Name == "column")
                                    {
                                        XmlAttributeCollection attributes = child1.Attributes;
                                        // Every column needs name and width attributes. A missing
                                        // one throws, and no catch here or in the callers turns
                                        // that into 0.
                                        XmlNode name = attributes.GetNamedItem("name");
                                        // Function becomes 15 and Note becomes 45, written as
                                        // attribute text. Other columns keep their width.
                                        if (name.Value == "Function")
                                        {
                                            name = attributes.GetNamedItem("width");
                                            name.Value = "15";
                                        }
                                        else if (name.Value == "Note")
                                        {
                                            name = attributes.GetNamedItem("width");
                                            name.Value = "45";
                                        }
                                    }
                                }
                                // Only the first columns element of each table is changed.
                                break;
                            }
                        }
                    }
                }
            }

            // Saves unconditionally, even when no table matched.
            XmlDataFile.SaveData();
        }
    }
}
