/*
 * Exercises the COM-facing M3 components from managed code: an XML data manager that loads a file,
 * keeps a recordset with a current position and edits records in place; a report template upgrade
 * that reads its path from configuration; and a dialog manager that opens, locks, moves and closes
 * dialogs while reporting to the host through DialogEvent. Most calls answer 1 for success and 0
 * for failure, with -1 as the position when no record is current.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using System.Xml;
using M3ComInterface;
using M3PailletteForms;
using M3PrintForms;
using M3XmlDataManager;
using Xunit;

namespace Embroidery.Tests
{
    /// <summary>
    /// xUnit makes one instance per test and disposes it afterwards, so each test gets its own
    /// SavedConfiguration.
    /// </summary>
    public class ComInterfaceTests : IDisposable
    {
        /// <summary>
        /// Dialogs are named by their full type name, and DialogEvent hands the same string back.
        /// </summary>
        const string SequinDialog = "M3PailletteForms.PaillettePropertiesForm";
        readonly SavedConfiguration saved = new SavedConfiguration();
        public void Dispose() { saved.Dispose(); }

        static string DataFile()
        {
            // A new folder per call keeps tests from sharing a file; the two customers differ in
            // every field and in kind, with Vip stored as 0 or 1.
            string path = Path.Combine(TestFiles.NewFolder(), "data.xml");
            File.WriteAllText(path, "<Data><Customers>" +
                "<Customer id='a' kind='x'><Name>Ann</Name><Age>30</Age><Vip>0</Vip><Rate>1.5</Rate></Customer>" +
                "<Customer id='b' kind='y'><Name>Bob</Name><Age>41</Age><Vip>1</Vip><Rate>2.25</Rate></Customer>" +
                "</Customers></Data>");
            return path;
        }

        [Fact]
        public void DataManager_FindsMovesAndChangesRecords()
        {
            string path = DataFile();
            M3ComXmlDataManager data = new M3ComXmlDataManager();
            Assert.Equal(1, data.LoadDataFile(path));
            // Name is the key field for lookups and additions; loading makes the first record
            // current, at position 0.
            Assert.Equal(1, data.LoadDataRecordset("Data/Customers/Customer", "Name"));
            Assert.Equal(2, data.RecordsetCount());
            Assert.Equal(0, data.RecordsetPosition());

            // Finding Bob by key makes his record current, and the typed getters then read from
            // it.
            Assert.Equal(1, data.LoadDataRecordByKey("Bob"));
            Assert.Equal(1, data.RecordsetPosition());
            int age = 0; bool vip = false; double rate = 0; string name = null, kind = null;
            Assert.Equal(1, data.GetIntegerFieldValue("Age", ref age));
            Assert.Equal(1, data.GetBooleanFieldValue("Vip", ref vip));
            Assert.Equal(1, data.GetDoubleFieldValue("Rate", ref rate));
            Assert.Equal(1, data.GetDataRecordAttributeValue("kind", ref kind));
            Assert.Equal((41, true, 2.25, "y"), (age, vip, rate, kind));
            Assert.Equal(0, data.GetStringFieldValue("Missing", ref name));

            // Moves fail at either end: from position 1 one step back works and a second does not,
            // and likewise Next fails after Last.
            Assert.Equal(1, data.MovePreviousDataRecord());
            Assert.Equal(0, data.MovePreviousDataRecord());
            Assert.Equal(1, data.MoveLastDataRecord());
            Assert.Equal(0, data.MoveNextDataRecord());
            Assert.Equal(1, data.MoveFirstDataRecord());
            Assert.Equal(1, data.MoveNextDataRecord());
            Assert.Equal(1, data.LoadDataRecord_i(0));
            // An index past the last record fails and leaves no current record, so the position is
            // -1.
            Assert.Equal(0, data.LoadDataRecord_i(2));
            Assert.Equal(-1, data.RecordsetPosition());

            // Record paths: the container is loaded again and the record found by its attributes.
            Assert.Equal(1, data.LoadDataRecord("Data/Customers/Customer[@id='b' and @kind='y']"));
            Assert.Equal(1, data.GetStringFieldValue("Name", ref name));
            Assert.Equal("Bob", name);
            // Attribute values match without regard to case, so 'A' finds a, but every attribute
            // must match: Ann's kind is x, so the next call fails.
            Assert.Equal(1, data.LoadDataRecordByAttribute("[@id='A']"));
            Assert.Equal(0, data.LoadDataRecordByAttribute("[@id='a' and @kind='y']"));

            Assert.Equal(1, data.LoadDataRecordByAttribute("[@id='a']"));
            Assert.Equal(1, data.SetStringFieldValue("Name", "Anna"));
            Assert.Equal(1, data.SetIntegerFieldValue("Age", 31));
            Assert.Equal(1, data.SetBooleanFieldValue("Vip", true));
            Assert.Equal(1, data.SetDoubleFieldValue("Rate", 0.75));
            // A field the record lacks is appended, which is why Town comes last in the field list
            // and in the file.
            Assert.Equal(1, data.SetStringFieldValue("Town", "Rome"));
            Assert.Equal(1, data.SetDataRecordAttributeValue("kind", "z"));
            string[] fields = null, ids = null;
            Assert.Equal(1, data.GetDataRecordFieldNames(ref fields));
            Assert.Equal(new[] { "Name", "Age", "Vip", "Rate", "Town" }, fields);
            Assert.Equal(1, data.GetRecordsetAttributeValues("id", ref ids));
            Assert.Equal(new[] { "a", "b" }, ids);
            // Saving writes back to the file loaded first, which the XmlDocument check then reads
            // independently.
            Assert.Equal(1, data.SaveDataFile());

            XmlDocument doc = new XmlDocument();
            doc.Load(path);
            XmlNode ann = doc.SelectSingleNode("Data/Customers/Customer[@id='a']");
            Assert.Equal("z", ann.Attributes["kind"].Value);
            Assert.Equal("Anna|31|1|0.75|Rome", string.Join("|", ann.ChildNodes.Cast<XmlNode>().Select(n => n.InnerText)));
        }

        [Fact]
        public void DataManager_AddsAndDeletesRecords()
        {
            string path = DataFile();
            M3ComXmlDataManager data = new M3ComXmlDataManager();
            data.LoadDataFile(path);
            data.LoadDataRecordset("Data/Customers/Customer", "Name");

            // Adding 'A' is refused because 'a' exists, matched without case; 'd' is added and
            // becomes current, so the next setter names it Dan.
            Assert.Equal(0, data.AddDataRecord("Data/Customers/Customer[@id='A']"));
            Assert.Equal(1, data.AddDataRecord("Data/Customers/Customer[@id='d']"));
            Assert.Equal(1, data.SetStringFieldValue("Name", "Dan"));
            Assert.Equal(1, data.LoadDataRecordset("Data/Customers/Customer", "Name"));
            // Adding by key appends a record keyed Cid and makes it current at position 3; a key
            // already in use, Ann, is refused.
            Assert.Equal(1, data.AddDataRecordByKey("Cid"));
            Assert.Equal(3, data.RecordsetPosition());
            Assert.Equal(0, data.AddDataRecordByKey("Ann"));
            string[] keys = null;
            Assert.Equal(1, data.GetRecordsetKeyValues(ref keys));
            Assert.Equal(new[] { "Ann", "Bob", "Dan", "Cid" }, keys);

            Assert.Equal(1, data.DeleteDataRecordByKey("Bob"));
            Assert.Equal(0, data.DeleteDataRecordByKey("Bob"));
            // Right after deleting by index, deleting the current record fails; it works once Cid
            // is loaded by key.
            Assert.Equal(1, data.DeleteDataRecord_i(0));
            Assert.Equal(0, data.DeleteCurrentDataRecord());
            Assert.Equal(1, data.LoadDataRecordByKey("Cid"));
            Assert.Equal(1, data.DeleteCurrentDataRecord());
            // Deleting by path removes the last record, Dan; after saving, the file has no
            // Customer element left.
            Assert.Equal(1, data.DeleteDataRecord("Data/Customers/Customer[@id='d']"));
            Assert.Equal(0, data.RecordsetCount());
            Assert.Equal(1, data.SaveDataFile());
            XmlDocument doc = new XmlDocument();
            doc.Load(path);
            Assert.Equal(0, doc.SelectNodes("//Customer").Count);

            data.LoadDataFile(DataFile());
            data.LoadDataRecordset("Data/Customers/Customer", "Name");
            Assert.Equal(1, data.DeleteAllDataRecords());
            Assert.Equal(0, data.RecordsetCount());
        }

        [Fact]
        public void DataManager_ReportsFailureWithoutFileOrWithBadPaths()
        {
            M3ComXmlDataManager data = new M3ComXmlDataManager();
            string value = null;
            // With no file loaded every call fails: there is nothing to save, there are no
            // records, and the position is -1.
            Assert.Equal(0, data.SaveDataFile());
            Assert.Equal(0, data.RecordsetCount());
            Assert.Equal(-1, data.RecordsetPosition());
            Assert.Equal(0, data.MoveFirstDataRecord());
            Assert.Equal(0, data.GetStringFieldValue("Name", ref value));
            Assert.Equal(0, data.LoadDataFile(DataFile() + ".missing"));

            data.LoadDataFile(DataFile());
            // A recordset path needs a slash and must match some nodes.
            Assert.Equal(0, data.LoadDataRecordset("NoSlash", ""));
            Assert.Equal(0, data.LoadDataRecordset("Data/Nothing/Customer", ""));
            data.LoadDataRecordset("Data/Customers/Customer", "Name");
            // A record path needs a last step with an attribute expression; otherwise the recordset stays.
            Assert.Equal(0, data.LoadDataRecord("Data/Customers/Customer"));
            Assert.Equal(0, data.LoadDataRecord("Data/Customers[@x='1']/Customer"));
            // A record path without a slash is refused too, and none of these failures changes the
            // recordset.
            Assert.Equal(0, data.AddDataRecord("Customer[@id='z']"));
            Assert.Equal(2, data.RecordsetCount());
            // Attribute expressions: brackets, '@' and quoted values are required.
            Assert.Equal(0, data.LoadDataRecordByAttribute("@id='a'"));
            Assert.Equal(0, data.LoadDataRecordByAttribute("[id='a']"));
            Assert.Equal(0, data.LoadDataRecordByAttribute("[@id=a]"));
            Assert.Equal(0, data.LoadDataRecordByAttribute("[]"));
            // An attribute without a value is refused for deletion as well.
            Assert.Equal(0, data.DeleteDataRecordByAttribute("[@id]"));
            Assert.Equal(2, data.RecordsetCount());
        }

        /// <summary>A report template: the colours/operations/sequence tables side by side, then a container of note tables.</summary>
        static string ReportTemplate(string sideTables)
        {
            // The second horizontal container always holds one table, Operation List1, fed by
            // OperationNotes; its Note width later shows what the upgrade leaves alone.
            string path = Path.Combine(TestFiles.NewFolder(), "Report.xml");
            File.WriteAllText(path, "<report><layout><container direction='vertical'><container direction='horizontal'>" + sideTables +
                "</container><container direction='horizontal'>" + Table("Operation List1", "OperationNotes", "Note") + "</container></container></layout></report>");
            return path;
        }

        static string Table(string title, string source, params string[] columns)
        {
            // Columns start 20 wide, with margins of top 0, left 0, bottom 3 and right 5, so every
            // change the upgrade makes stands out.
            return "<table><title><en-US>" + title + "</en-US></title><columns datasource='" + source + "'>" +
                string.Concat(columns.Select(c => "<column name='" + c + "' width='20' />")) +
                "</columns><margins top='0' left='0' bottom='3' right='5' /></table>";
        }

        static string Attribute(XmlDocument doc, string xPath)
        {
            // Joins the selected attribute values with commas in document order, giving an empty
            // string if none match.
            return string.Join(",", doc.SelectNodes(xPath).Cast<XmlNode>().Select(n => n.Value));
        }

        [Fact]
        public void ReportTemplate_IsUpgradedToTheDoubleTableLayoutOnce()
        {
            string side = Table("Colors", "Colors", "Needle") + Table("Operation List", "OperationList", "Function", "Note") + Table("Color Sequence", "ColorSequence", "Step");
            string path = ReportTemplate(side);
            // The upgrade takes no path: it reads ReportPath from this configuration.
            RegistryManager rm = new RegistryManager();
            rm.SetConfiguration("ReportPath", path);
            M3ComXmlDataManager data = new M3ComXmlDataManager();
            Assert.Equal(1, data.UpdateReportFile_DoubleTable());

            XmlDocument doc = new XmlDocument();
            doc.Load(path);
            // container[1] is the first horizontal container, which holds the side tables.
            const string side1 = "report/layout/container/container[1]/table/";
            // Once upgraded, it holds seven tables: the three originals, then the copies Colors1
            // and OperationList1, and two copies of ColorSequence numbered 1 and 2.
            Assert.Equal("Colors,OperationList,ColorSequence,Colors1,OperationList1,ColorSequence1,ColorSequence2", Attribute(doc, side1 + "columns/@datasource"));
            // Both Colors tables get a right margin of 1 while the rest keep 5; only the two
            // ColorSequence copies get a left margin of 5.
            Assert.Equal("1,5,5,1,5,5,5", Attribute(doc, side1 + "margins/@right"));
            Assert.Equal("0,0,0,0,0,5,5", Attribute(doc, side1 + "margins/@left"));
            // Both operation tables get a Function width of 15 and a Note width of 45.
            Assert.Equal("15,45,15,45", Attribute(doc, side1 + "columns/column[@name='Function' or @name='Note']/@width"));

            // Upgraded already: the same four tables are found and the file only saved again.
            string upgraded = File.ReadAllText(path);
            Assert.Equal(1, data.UpdateReportFile_DoubleTable());
            Assert.Equal(upgraded, File.ReadAllText(path));

            // The note column of the side-by-side operation tables; the tables after them keep theirs.
            Assert.Equal(1, data.LoadDataFile(path));
            // The width is written to the file itself, as the reload shows, and it reaches only
            // the Note columns of the side container.
            data.SetWidthNoteColumnOpList("60");
            doc.Load(path);
            Assert.Equal("20", Attribute(doc, "report/layout/container/container[2]/table/columns/column[@name='Note']/@width"));
            Assert.Equal("60,60", Attribute(doc, side1 + "columns/column[@name='Note']/@width"));

            // Four tables without the four copies, a missing table to copy, or no template: refused and left as is.
            foreach (string tables in new[] { side + Table("Other", "Other"), Table("Colors", "Colors") + Table("Operation List", "OperationList") + Table("Other", "Other") })
            {
                // The first template adds a fourth table that is none of the copies, and the
                // second lacks ColorSequence; both return 0 with the file unchanged. path is
                // reassigned here, so the missing-file case below builds on the last template.
                rm.SetConfiguration("ReportPath", path = ReportTemplate(tables));
                string before = File.ReadAllText(path);
                Assert.Equal(0, data.UpdateReportFile_DoubleTable());
                Assert.Equal(before, File.ReadAllText(path));
            }
            rm.SetConfiguration("ReportPath", path + ".missing");
            Assert.Equal(0, data.UpdateReportFile_DoubleTable());
        }

        [Fact]
        public void ModelessDialog_IsLockedRefreshedMovedAndClosed_WithItsEventsAtTheHost()
        {
            SequinFiles.Make(1, "a.cxm");
            M3ComDialog dialogs = new M3ComDialog();
            List<string> events = new List<string>();
            dialogs.DialogEvent += (dialogName, eventDescription) => events.Add(dialogName + ":" + eventDescription);
            Assert.Equal(0, dialogs.MovePropertiesDialog(1, 2, 300, 400));
            Assert.Equal(0, dialogs.LockDialog(SequinDialog));
            dialogs.ResetSettingsPaillForm();

            using (Form host = new Form())
            {
                host.Show();
                Assert.Equal(0, dialogs.ShowModelessDialog("Unknown", host.Handle.ToInt32(), false));
                Assert.Equal(1, dialogs.ShowModelessDialog(SequinDialog, host.Handle.ToInt32(), true));
                // DoEvents lets the modeless form finish showing before its private instance is
                // taken from m_PaillettePropertiesForm.
                Application.DoEvents();
                PaillettePropertiesForm form = SaveAsTests.Get<PaillettePropertiesForm>(dialogs, "m_PaillettePropertiesForm");
                Assert.True(form.Visible);
                Assert.True(dialogs.IsOpenDialog(SequinDialog));
                Assert.False(dialogs.IsOpenDialog("M3PrintForms.PrintForm"));

                // The two flags become the Inclination button's Checked and Enabled.
                dialogs.SetbtnInclination_FormPaillProp(true, false);
                RadioButton inclination = (RadioButton)form.Controls.Find("btnInclination", true)[0];
                Assert.Equal((true, false), (inclination.Checked, inclination.Enabled));
                // The inclination click and the add-swap button between them raise
                // Insert_Inclination and Changed_Value, the only events before Closing.
                dialogs.SetbtnInclination_FormPaillProp(false, true);
                inclination.PerformClick();
                ((Button)form.Controls.Find("btnAddSwapPaillette", true)[0]).PerformClick();

                // Locking disables the form; unlocking and RefreshDialogData both leave it
                // unlocked, and an unknown name cannot be refreshed.
                Assert.Equal(1, dialogs.LockDialog(SequinDialog));
                Assert.True(dialogs.IsLockedDialog(SequinDialog));
                Assert.False(form.Enabled);
                Assert.Equal(1, dialogs.UnlockDialog(SequinDialog));
                Assert.False(dialogs.IsLockedDialog(SequinDialog));
                Assert.Equal(1, dialogs.RefreshDialogData(SequinDialog, true));
                Assert.False(dialogs.IsLockedDialog(SequinDialog));
                Assert.Equal(0, dialogs.RefreshDialogData("Other", true));

                // The arguments become the form's Bounds: left, top, width and height.
                Assert.Equal(1, dialogs.MovePropertiesDialog(30, 40, 360, 420));
                Assert.Equal(new System.Drawing.Rectangle(30, 40, 360, 420), form.Bounds);

                // Closing raises Closing; afterwards the dialog is not open, and closing or
                // locking it again fails.
                Assert.Equal(1, dialogs.CloseDialog(SequinDialog));
                Assert.False(dialogs.IsOpenDialog(SequinDialog));
                Assert.Equal(0, dialogs.CloseDialog(SequinDialog));
                Assert.Equal(0, dialogs.LockDialog(SequinDialog));
                Assert.False(dialogs.IsLockedDialog(SequinDialog));
            }
            Assert.Equal(new[] { "Insert_Inclination", "Changed_Value", "Closing" }.Select(e => SequinDialog + ":" + e), events);
        }

        [Fact]
        public void ModalPrintDialog_AsksTheHostForTheReportDataAndPrintsThroughIt()
        {
            string template = Path.Combine(TestFiles.NewFolder(), "Report.xml");
            // A copy of the shipped Report.xml is the template that the print dialog reads through
            // ReportPath.
            File.Copy(TestFiles.Config("appdata/SelriRa/Millennium/Config/Report/Report.xml"), template);
            new RegistryManager().SetConfiguration("ReportPath", template);
            M3ComDialog dialogs = new M3ComDialog();
            Assert.Equal(0, dialogs.ShowModalDialog("Unknown"));
            Assert.Equal(0, dialogs.ExecutePrint("M3PrintForms.PrintForm"));

            List<string> events = new List<string>();
            int printed = -1;
            // The host answers Print by calling ExecutePrint back from inside the event and keeps
            // its result.
            dialogs.DialogEvent += (dialogName, eventDescription) =>
            {
                events.Add(dialogName + ":" + eventDescription);
                if (eventDescription == "Print")
                    printed = dialogs.ExecutePrint(dialogName);
            };
            // As a user would: Save to file in the print dialog, close the page viewer it opens, then close the dialog.
            bool saved = false;
            Timer timer = new Timer { Interval = 200 };
            timer.Tick += delegate
            {
                // The top modal form is the last modal one in OpenForms; Save to file is clicked
                // only the first time that form is PrintForm, and every later modal form is
                // closed, PrintForm included.
                Form top = Application.OpenForms.Cast<Form>().LastOrDefault(f => f.Modal);
                if (top is PrintForm && !saved)
                {
                    saved = true;
                    // Posted, so the timer (not re-entered under Mono) goes on ticking in the dialogs that the click opens.
                    top.BeginInvoke((Action)(() => Dialogs.Click(top, "SaveFileButton_Click")));
                }
                else if (top != null)
                    top.Close();
            };
            timer.Start();
            try
            {
                Assert.Equal(1, dialogs.ShowModalDialog("M3PrintForms.PrintForm"));
            }
            finally
            {
                // Disposing in finally stops the timer even when the assertion fails, so it closes
                // no forms in later tests.
                timer.Dispose();
            }
            // Showing the dialog asks the host to update the report, and saving then asks it to
            // print.
            Assert.Equal(new[] { "UpdateReport", "Print" }.Select(e => "M3PrintForms.PrintForm:" + e), events);
            Assert.Equal(1, printed);
            Assert.True(SaveAsTests.Get<PrintForm>(dialogs, "m_PrintForm").PrintToBmpFile);
        }
    }
}
