/*
 * Exercises the XML data manager through its public surface. An XmlDataFile built from
 * XmlFileProperties loads a file, takes the nodes under RecordXPath as a recordset and keeps a
 * current record, whose child elements are read and written as typed fields. Field classes take
 * defaults, limits and combo items from a defaults record, then load or save their value through
 * an XmlRecord. Registry and language tests use a throwaway current-user key and a file-based
 * resource set, and the Focus classes run against the same records.
 */
using System;
using System.Globalization;
using System.IO;
using System.Resources;
using System.Threading;
using M3XmlDataManager;
using Microsoft.Win32;
using Xunit;

namespace Embroidery.Tests
{
    /// <summary>
    /// 006 M3XmlDataManager: recordsets in an XML file, typed fields, registry and language
    /// strings; the 002 FocusXmlDataManager cases cover what that copy does differently.
    /// </summary>
    public class XmlDataManagerTests
    {
        /// <summary>
        /// Two records keyed by their Id child, each carrying kind and city attributes, plus a Note
        /// sibling that the record path does not select, so Note must survive a delete of all
        /// records.
        /// </summary>
        const string Customers =
            "<Data><Customers>" +
            "<Customer kind='shop' city='Rome'><Id>A1</Id><Name>Alpha</Name></Customer>" +
            "<Customer kind='shop' city='Milan'><Id>B2</Id><Name>Beta</Name></Customer>" +
            "<Note/>" +
            "</Customers></Data>";

        /// <summary>
        /// Every test points the record path at the Customer elements; the key defaults to the Id
        /// child, which keyed lookups compare against.
        /// </summary>
        static XmlFileProperties Props(string path, string key = "Id")
        {
            XmlFileProperties p = new XmlFileProperties();
            p.DataFilePath = path;
            p.RecordXPath = "/Data/Customers/Customer";
            p.KeyName = key;
            return p;
        }

        static string NewFile(string xml)
        {
            string path = Path.Combine(TestFiles.NewFolder(), "data.xml");
            File.WriteAllText(path, xml);
            return path;
        }

        /// <summary>
        /// The load is asserted here so that a later failure points at the step under test rather
        /// than at loading.
        /// </summary>
        static XmlDataFile Load(string path)
        {
            XmlDataFile file = new XmlDataFile(Props(path));
            Assert.True(file.LoadData());
            return file;
        }

        [Fact]
        public void Recordset_FindEditAddDeleteAndSave()
        {
            string path = NewFile(Customers);
            XmlDataFile file = Load(path);
            Assert.Equal(2, file.RecordsetCount());

            // Finding B2 makes it the current record at position 1, so the setters that follow
            // write into Beta.
            Assert.True(file.LoadRecordByKey("B2"));
            Assert.Equal(1, file.RecordsetPosition());
            Assert.True(file.SetStringFieldValue("Name", "Bravo"));
            // Beta has no Orders element yet; the setter succeeds and the reload reads 7, so a
            // missing field is created.
            Assert.True(file.SetIntegerFieldValue("Orders", 7));

            // Adding C3 and deleting A1 leaves B2 and C3, in that order, after the reload.
            Assert.True(file.AddRecordByKey("C3"));
            Assert.False(file.AddRecordByKey("A1"));            // the key is taken
            Assert.True(file.DeleteRecordByKey("A1"));
            Assert.False(file.DeleteRecordByKey("a1"));         // keys match case-sensitively
            Assert.True(file.SaveData());

            // After loading, the current record is the first one, B2, which is why Name and Orders
            // read back Beta's edited values.
            XmlDataFile back = Load(path);
            string[] keys = null;
            Assert.True(back.GetRecordsetKeyValues(ref keys));
            Assert.Equal(new[] { "B2", "C3" }, keys);
            string name = "";
            int orders = 0;
            Assert.True(back.GetStringFieldValue("Name", ref name));
            Assert.True(back.GetIntegerFieldValue("Orders", ref orders));
            Assert.Equal("Bravo", name);
            Assert.Equal(7, orders);
        }

        [Fact]
        public void Recordset_ByAttributePath()
        {
            string path = NewFile(Customers);
            XmlDataFile file = Load(path);
            // The filter matches although its values differ in case from the file, so attribute
            // values compare case-insensitively.
            Assert.True(file.LoadRecordByXPathWithAttribute("/Data/Customers/Customer[@kind='SHOP' and @city='milan']"));
            string id = "";
            file.GetStringFieldValue("Id", ref id);
            Assert.Equal("B2", id);

            // The add creates a record carrying both attributes, which is why the identical second
            // add fails.
            Assert.True(file.AddRecordByXPathWithAttribute("/Data/Customers/Customer[@kind='web' and @city='Turin']"));
            Assert.False(file.AddRecordByXPathWithAttribute("/Data/Customers/Customer[@kind='web' and @city='Turin']"));
            // Removes Alpha, which leaves Milan and the new Turin record.
            Assert.True(file.DeleteRecordByXPathWithAttribute("/Data/Customers/Customer[@city='Rome']"));
            Assert.False(file.LoadRecordByXPathWithAttribute("/Data/Customers/Customer"));   // no filter
            Assert.False(file.LoadRecordByAttribute("[kind='shop']"));                       // no '@'
            Assert.False(file.DeleteRecordByAttribute("[city='Rome' and @kind='shop']"));    // one bad term fails it all
            Assert.True(file.SaveData());

            string[] cities = null;
            XmlDataFile back = Load(path);
            // The attribute name is given in capitals yet matches city, so names also compare
            // case-insensitively; the values come back in document order and in their stored case.
            Assert.True(back.GetRecordsetAttributeValues("CITY", ref cities));
            Assert.Equal(new[] { "Milan", "Turin" }, cities);

            // A record without one of the attributes is passed over, so Beta is found, not added again.
            XmlDataFile noCity = Load(NewFile(Customers.Replace(" city='Rome'", "")));
            Assert.False(noCity.AddRecordByXPathWithAttribute("/Data/Customers/Customer[@kind='shop' and @city='Milan']"));
        }

        [Fact]
        public void Recordset_MovesAndPositions()
        {
            XmlDataFile file = Load(NewFile(Customers));
            // With two records the last is at position 1, and moving past it fails without
            // wrapping round.
            Assert.True(file.MoveToLastRecord());
            Assert.False(file.MoveToNextRecord());
            Assert.True(file.MoveToPreviousRecord());
            Assert.Equal(0, file.RecordsetPosition());
            Assert.False(file.LoadRecordByKey("none"));         // a failed search leaves no record
            Assert.Equal(-1, file.RecordsetPosition());
            Assert.True(file.MoveToNextRecord());               // and the next move starts over
            Assert.Equal(0, file.RecordsetPosition());
            // Index 2 is past the end of a two-record set; DeleteRecord_i(1) then removes the
            // second record by its position.
            Assert.False(file.LoadRecord_i(2));
            Assert.True(file.DeleteRecord_i(1));
            Assert.True(file.DeleteAllRecords());
            Assert.Equal(0, file.RecordsetCount());
            // An empty recordset has no first record to move to.
            Assert.False(file.MoveToFirstRecord());
            Assert.Equal(1, file.Doc.SelectNodes("/Data/Customers/*").Count);   // <Note/> stays
        }

        [Fact]
        public void Load_FailsOnMissingOrCorruptFileOrBadRecordPath()
        {
            string dir = TestFiles.NewFolder();
            // Both a missing file and a document with unclosed elements make LoadData return
            // false.
            Assert.False(new XmlDataFile(Props(Path.Combine(dir, "none.xml"))).LoadData());
            Assert.False(new XmlDataFile(Props(NewFile("<Data><Customers>"))).LoadData());
            XmlDataFile file = Load(NewFile(Customers));
            // Neither path selects any node from the document root, and an empty selection fails.
            Assert.False(file.LoadRecordset("Customer"));
            Assert.False(file.LoadRecordset("/Data/Shops/Shop"));
            // Saving into a folder that does not exist returns false.
            Assert.False(file.SaveData(Path.Combine(dir, "no", "such", "folder.xml")));
        }

        [Fact]
        public void Formats_DatesBooleansAndDoubles()
        {
            // Right after loading, the current record is Alpha; the fields written below become
            // new child elements of it.
            XmlRecord rec = Load(NewFile(Customers)).Recordset.CurrentRecord;
            Assert.True(rec.SetFieldValue("Since", new DateTime(2024, 3, 5)));
            string text = "";
            rec.GetFieldValue("Since", ref text);
            // Dates are written as the year, month and day digits run together with no separators.
            Assert.Equal("20240305", text);
            DateTime date = DateTime.Now;
            rec.SetFieldValue("Since", DateTime.MinValue);     // stored empty, read back as MinValue
            Assert.True(rec.GetFieldValue("Since", ref date));
            Assert.Equal(DateTime.MinValue, date);

            bool flag = false;
            rec.SetFieldValue("Flag", "false");                // only "0" is false
            rec.GetFieldValue("Flag", ref flag);
            Assert.True(flag);

            CultureInfo culture = Thread.CurrentThread.CurrentCulture;
            try
            {
                // it-IT uses a comma as its decimal separator, so this block checks that doubles
                // are written and parsed independently of the culture.
                Thread.CurrentThread.CurrentCulture = new CultureInfo("it-IT");
                rec.SetFieldValue("Price", 1234.5);
                rec.GetFieldValue("Price", ref text);
                Assert.Equal("1234.5", text);                   // a dot whatever the culture
                double price = 0;
                rec.GetFieldValue("Price", ref price);
                Assert.Equal(1234.5, price);
                // Text that does not parse reads back as double.MaxValue, and the getter still
                // reports success.
                rec.SetFieldValue("Price", "abc");
                Assert.True(rec.GetFieldValue("Price", ref price));
                Assert.Equal(double.MaxValue, price);
            }
            finally
            {
                // Restores the thread culture so that later tests on the same thread are not
                // affected.
                Thread.CurrentThread.CurrentCulture = culture;
            }
        }

        /// <summary>
        /// Defaults records keyed by element name. Size is numeric (type 5) with Min, Max, Incr and
        /// decimal places. Color has its combo items under Combo_Italian. Check is a check box
        /// (type 2). Odd has a control type that the loaders reject.
        /// </summary>
        const string Defaults =
            "<Defaults>" +
            "<Size><CtrlType>5</CtrlType><IsMandatory>1</IsMandatory><IsEnabled>1</IsEnabled><IsVisible>1</IsVisible>" +
            "<Default>50</Default><Min>1.5</Min><Max>10</Max><Incr>0.5</Incr><DecPlaces>1</DecPlaces></Size>" +
            "<Color><CtrlType>4</CtrlType><IsMandatory>0</IsMandatory><IsEnabled>1</IsEnabled><IsVisible>0</IsVisible>" +
            "<Default>Red</Default><Combo_Italian>Rosso;Blu</Combo_Italian><ComboSeparator>;</ComboSeparator></Color>" +
            "<Check><CtrlType>2</CtrlType><IsMandatory>0</IsMandatory><IsEnabled>1</IsEnabled><IsVisible>1</IsVisible><Default>1</Default></Check>" +
            "<Odd><CtrlType>9</CtrlType><Default>3</Default></Odd>" +
            "</Defaults>";

        [Fact]
        public void DefaultData_ControlTypesLimitsAndCombos()
        {
            XmlRecord defaults = new XmlRecord(LoadDoc(Defaults));

            DoubleData size = new DoubleData("Size");
            Assert.True(size.LoadDefaultData(new XmlRecord(defaults.Node.SelectSingleNode("Size"))));
            Assert.Equal(FieldData.CustomControlType.NumericUpDown, size.CtrlType);
            Assert.Equal(1.5, size.CurrentValue);               // default 50 is out of 1.5..10
            Assert.Equal(1, size.DecimalPlaces);

            // The second argument picks which Combo_ element supplies the items; splitting
            // "Rosso;Blu" on ComboSeparator gives two items.
            StringData color = new StringData("Color", "Italian");
            Assert.True(color.LoadDefaultData(new XmlRecord(defaults.Node.SelectSingleNode("Color"))));
            Assert.Equal(new[] { "Rosso", "Blu" }, color.Items);
            Assert.Equal("Red", color.CurrentValue);
            // IsVisible 0 in the defaults makes the field hidden.
            Assert.False(color.IsVisible);

            BooleanData check = new BooleanData("Check");
            Assert.True(check.LoadDefaultData(new XmlRecord(defaults.Node.SelectSingleNode("Check"))));
            Assert.True(check.IsMandatory);                     // a check box is always mandatory
            // Default 1 loads as checked.
            Assert.True(check.CurrentValue);

            IntegerData odd = new IntegerData("Odd");
            // CtrlType 9 makes the load fail and leaves NullControl, yet the default 3 is still
            // taken as the current value; a null record also fails.
            Assert.False(odd.LoadDefaultData(new XmlRecord(defaults.Node.SelectSingleNode("Odd"))));
            Assert.Equal(FieldData.CustomControlType.NullControl, odd.CtrlType);
            Assert.Equal(3, odd.CurrentValue);
            Assert.False(odd.LoadDefaultData(null));
        }

        [Fact]
        public void FieldData_LoadAndSaveThroughARecord()
        {
            string path = NewFile(Customers);
            // SourceData receives the same properties twice; after LoadData, its DataFile's
            // current record is the first customer.
            SourceData source = new SourceData(Props(path), Props(path));
            Assert.True(source.LoadData());
            XmlRecord rec = source.DataFile.Recordset.CurrentRecord;
            rec.SetFieldValue("Width", "1.5");

            IntegerData width = new IntegerData("Width");
            Assert.True(width.LoadData(rec, 1000));             // 1.5 stored, 1500 in the field
            Assert.Equal(1500, width.CurrentValue);
            width.CurrentValue = 2500;
            // A factor of 0.001 writes 2500 × 0.001 = 2.5, which a reload with factor 1000 turns
            // back into 2500.
            Assert.True(width.SaveData(rec, 0.001));

            // The date is given as short-date text in the current culture, and Convert.ToDateTime
            // in the same culture reads back the same day.
            DateTimeData since = new DateTimeData("Since") { CurrentValue = new DateTime(2023, 12, 31).ToShortDateString() };
            Assert.True(since.SaveData(rec));
            DoubleData missing = new DoubleData("Missing") { DefaultValue = 4 };
            Assert.True(missing.LoadData(rec));                 // a missing entry takes the default
            Assert.Equal(4, missing.CurrentValue);
            // SaveData on the source writes the edited record to the file that the reload reads.
            Assert.True(source.SaveData());

            XmlRecord back = Load(path).Recordset.CurrentRecord;
            Assert.True(width.LoadData(back, 1000));
            Assert.Equal(2500, width.CurrentValue);
            DateTimeData sinceBack = new DateTimeData("Since");
            Assert.True(sinceBack.LoadData(back));
            Assert.Equal(new DateTime(2023, 12, 31), Convert.ToDateTime(sinceBack.CurrentValue));
        }

        [Fact]
        public void Registry_LanguageAndMissingValues()
        {
            // A unique key under the current user keeps runs apart, and the finally block deletes
            // the whole tree even when an assertion fails.
            string testKey = @"Software\EmbroideryTests\" + Guid.NewGuid().ToString("N");
            RegistryKey root = Registry.CurrentUser.CreateSubKey(testKey);
            try
            {
                RegistryManager m3 = new RegistryManager();
                FocusXmlDataManager.RegistryManager focus = new FocusXmlDataManager.RegistryManager();
                Assert.Equal("English", m3.GetLanguage(root));  // no value
                // A missing subkey gives an empty string.
                Assert.Equal("", m3.GetValue(root, "No\\Key", "Value"));
                Assert.True(m3.SetValue(root, @"Software\Bellario_UD", "Language", "German"));
                Assert.Equal("English", m3.GetLanguage(root));  // 006 knows five languages
                Assert.Equal("German", focus.GetLanguage(root));  // 002 knows German too
                m3.SetValue(root, @"Software\Bellario_UD", "Language", "Italian");
                Assert.Equal("Italian", m3.GetLanguage(root));
            }
            finally
            {
                root.Close();
                Registry.CurrentUser.DeleteSubKeyTree(testKey);
            }
        }

        [Fact]
        public void LanguageManager_BuildsResourceNamesFromLanguageAndBase()
        {
            string dir = TestFiles.NewFolder();
            // The writer is disposed before the manager opens the file, so the resource file is
            // complete on disk.
            using (ResourceWriter w = new ResourceWriter(Path.Combine(dir, "Texts.resources")))
            {
                w.AddResource("ENG_00123", "prefixed");
                w.AddResource("00023", "bare");
            }
            // A null resource set type makes the manager use the default ResourceSet for the
            // .resources file.
            ResourceManager rm = ResourceManager.CreateFileBasedResourceManager("Texts", dir, null);
            try
            {
                LanguageManager lm = new LanguageManager(rm, 100);   // no Language value: English
                Assert.Equal("English", lm.LanguageName);
                Assert.Equal("en-US", lm.CultureName);
                // 23 plus the base 100 gives 123, padded to five digits and given the English
                // prefix, which names the first entry.
                Assert.Equal("prefixed", lm.GetResourceString(23));
                // A negative number yields an empty string, while 24 names an entry that does not
                // exist and yields null.
                Assert.Equal("", lm.GetResourceString(-1));
                Assert.Null(lm.GetResourceString(24));
                // The Focus manager adds no prefix and no base, so 23 names the bare entry 00023.
                Assert.Equal("bare", new FocusXmlDataManager.LanguageManager(rm).GetResourceString(23));
            }
            finally
            {
                // Releases the open resource file so that the test folder is not held.
                rm.ReleaseAllResources();
            }
        }

        [Fact]
        public void Focus_FieldsWorkOnTheSharedRecords()
        {
            XmlRecord defaults = new XmlRecord(LoadDoc(Defaults));
            FocusXmlDataManager.DoubleData size = new FocusXmlDataManager.DoubleData("Size");
            // The Focus field reads the same defaults record, including the Min clamp that turns
            // the default 50 into 1.5.
            Assert.True(size.LoadDefaultData(new XmlRecord(defaults.Node.SelectSingleNode("Size"))));
            Assert.Equal(1.5, size.CurrentValue);
            size.CurrentValue = 8;
            XmlRecord rec = Load(NewFile(Customers)).Recordset.CurrentRecord;
            Assert.True(size.SaveData(rec));
            size.CurrentValue = 0;
            // The round trip through the record restores 8 after the value was cleared.
            Assert.True(size.LoadData(rec));
            Assert.Equal(8, size.CurrentValue);
            rec.SetFieldValue("Size", 11.0);                    // outside Min..Max: the default
            Assert.True(size.LoadData(rec));
            Assert.Equal(1.5, size.CurrentValue);
        }

        /// <summary>
        /// Returns the document element, so SelectSingleNode with a bare name finds direct children
        /// such as Size.
        /// </summary>
        static System.Xml.XmlNode LoadDoc(string xml)
        {
            System.Xml.XmlDocument doc = new System.Xml.XmlDocument();
            doc.LoadXml(xml);
            return doc.DocumentElement;
        }
    }
}
