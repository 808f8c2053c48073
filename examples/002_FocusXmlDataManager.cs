/*
 * Loads record P1 from an XML data file, reads the Margin field's limits from a defaults node and
 * its value from that record, raises it by one step without passing the maximum, writes it back
 * into the record and saves the file. Defaults are loaded before the value so the field knows its
 * limits when the value is read. The field's SaveData writes into the current record, and the file
 * changes only when the data file's SaveData runs after it.
 */
using System;
using System.IO;
using M3XmlDataManager;

namespace Examples
{
    public static partial class Example
    {
        /// <summary>
        /// What a Focus settings page does with 002 (on 006's records): load a field's defaults and
        /// limits, read the stored value, change it and save.
        /// Usage: FocusXmlDataManager [data.xml] (a small file is written to the temp folder if none).
        /// </summary>
        public static void FocusXmlDataManager(string[] args)
        {
            string path = args.Length > 0 ? args[0] : Path.Combine(Path.GetTempPath(), "focusdata.xml");
            // With no argument a sample file is written, so a run always has a Setup page P1
            // holding Margin 2.5 and a Margin defaults node with range 0 to 10 and step 0.5.
            if (args.Length == 0)
                File.WriteAllText(path, "<Data><Setup><Page><Id>P1</Id><Margin>2.5</Margin></Page></Setup>" +
                    "<Defaults><Margin><CtrlType>5</CtrlType><IsMandatory>1</IsMandatory><IsEnabled>1</IsEnabled><IsVisible>1</IsVisible>" +
                    "<Default>1</Default><Min>0</Min><Max>10</Max><Incr>0.5</Incr><DecPlaces>1</DecPlaces></Margin></Defaults></Data>");
            string language = new global::FocusXmlDataManager.RegistryManager().GetLanguage(Microsoft.Win32.Registry.CurrentUser);
            // Records are the Page nodes under /Data/Setup, keyed by their Id child, which is what
            // LoadRecordByKey matches.
            XmlDataFile data = new XmlDataFile(new XmlFileProperties { DataFilePath = path, RecordXPath = "/Data/Setup/Page", KeyName = "Id" });
            // The record lookup runs only when the file loaded, and either failure ends the run
            // before any field is touched.
            if (!data.LoadData() || !data.LoadRecordByKey("P1"))
            {
                Console.WriteLine("cannot load record P1 from " + path);
                return;
            }
            global::FocusXmlDataManager.DoubleData margin = new global::FocusXmlDataManager.DoubleData("Margin");
            // The defaults node lies outside the record path, so it is read by an absolute XPath
            // on the loaded document rather than through the recordset.
            margin.LoadDefaultData(new XmlRecord(data.Doc.SelectSingleNode("/Data/Defaults/Margin")));
            margin.LoadData(data.Recordset.CurrentRecord);
            Console.WriteLine("language {0}, margin {1} (default {2}, {3}..{4} step {5})", language,
                margin.CurrentValue, margin.DefaultValue, margin.MinValue, margin.MaxValue, margin.Increment);
            // With the sample file, 2.5 + 0.5 = 3, which is below the maximum 10, so 3 is stored;
            // at 10 the value would stay 10.
            margin.CurrentValue = Math.Min(margin.MaxValue, margin.CurrentValue + margin.Increment);
            margin.SaveData(data.Recordset.CurrentRecord);
            Console.WriteLine(data.SaveData() ? "saved margin {0} to {1}" : "cannot save {1}", margin.CurrentValue, path);
        }
    }
}
