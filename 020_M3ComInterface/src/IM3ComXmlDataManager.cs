/*
 * Declares the COM contract for loading an XML data file, selecting a recordset in it, moving to a
 * current record and reading or writing that record's attributes and typed fields. In the
 * implementing class, each int-returning call gives 1 on success and 0 on failure instead of
 * throwing, and values come back through ref parameters. LoadDataFile must come first, then a
 * recordset load, before any record call.
 */
using System;

using System.Runtime.InteropServices;

namespace M3ComInterface
{
    /// <summary>
    /// The Guid and IUnknown layout fix the COM identity and vtable order, so reordering or
    /// inserting members changes what existing clients call.
    /// </summary>
    [Guid("2D59A2B9-0015-4385-BF13-84D313068894"),
    ComVisible(true),
    InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    /// <summary>
    /// Interface to manipulate the data files of M3XmlDataManager
    /// </summary>
    public interface IM3ComXmlDataManager
    {
        int LoadDataFile(string filePath);

        int SaveDataFile();

        int LoadDataRecordset(string xPath, string keyName);

        int RecordsetCount();

        int RecordsetPosition();

        int LoadDataRecord(string xPath);

        int LoadDataRecordByKey(string keyValue);

        int LoadDataRecordByAttribute(string attributeExpression);

        int LoadDataRecord_i(int recordPosition);

        int MoveFirstDataRecord();

        int MoveLastDataRecord();

        int MoveNextDataRecord();

        int MovePreviousDataRecord();

        int AddDataRecord(string xPath);

        int AddDataRecordByKey(string keyValue);

        int AddDataRecordByAttribute(string attributeExpression);

        int DeleteAllDataRecords();

        int DeleteCurrentDataRecord();

        int DeleteDataRecord(string xPath);

        int DeleteDataRecordByKey(string keyValue);

        int DeleteDataRecordByAttribute(string attributeExpression);

        int DeleteDataRecord_i(int recordPosition);

        int GetRecordsetKeyValues(ref string[] keyValues);

        int GetRecordsetAttributeValues(string attributeName, ref string[] attributeValues);

        int GetDataRecordAttributeValue(string attributeName, ref string attributeValue);

        int SetDataRecordAttributeValue(string attributeName, string attributeValue);

        int GetDataRecordFieldNames(ref string[] fieldNames);

        int GetStringFieldValue(string fieldName, ref string fieldValue);

        int GetIntegerFieldValue(string fieldName, ref int fieldValue);

        int GetBooleanFieldValue(string fieldName, ref bool fieldValue);

        int GetDoubleFieldValue(string fieldName, ref double fieldValue);

        int SetStringFieldValue(string fieldName, string fieldValue);

        int SetIntegerFieldValue(string fieldName, int fieldValue);

        int SetBooleanFieldValue(string fieldName, bool fieldValue);

        int SetDoubleFieldValue(string fieldName, double fieldValue);

        int UpdateReportFile_DoubleTable();

        /// <summary>
        /// Reloads the table recordset of the already loaded file and saves it.
        /// </summary>
        void SetWidthNoteColumnOpList(string width);
    }
}
