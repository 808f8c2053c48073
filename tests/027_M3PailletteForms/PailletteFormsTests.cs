/*
 * Tests the sequin (paillette) properties in four parts. These are the data class that loads and
 * saves one sequin XML record, and the properties dialog, which writes every edit straight back to
 * that file. They also cover the fixing-image picker, the grid's editing rules and
 * PailletteComparer. SequinFiles.Make must run before a data object or form is created, because
 * those find their files through the registry values it sets. xUnit builds a new test-class
 * instance for each test and disposes it afterwards, so SavedConfiguration restores those registry
 * values after every test.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using System.Xml;
using M3CustomControls;
using M3PailletteForms;
using M3XmlDataManager;
using Microsoft.Win32;
using Xunit;

namespace Embroidery.Tests
{
    /// <summary>
    /// The sequin data and defaults the paillette classes read through the registry (HKLM, the scratch copy of
    /// config/registry that .ci/test sets up).
    /// </summary>
    static class SequinFiles
    {
        /// <summary>Writes a sequin data file with these sequin paths and points DataSequinPath and DefaultDataPath at it and the shipped defaults.</summary>
        public static string Make(int depositType, params string[] fixingPaths)
        {
            // Each call uses a new folder, so earlier files are never reused.
            string path = Path.Combine(TestFiles.NewFolder(), "SequinData.xml");
            string sequins = "";
            // Sequin i gets type i, size 3 + i and colour 255, so the first sequin has size 3 and
            // the second size 4.
            for (int i = 0; i < fixingPaths.Length; i++)
                sequins += string.Format("<PathFixing{0}>{1}</PathFixing{0}><PaillType{0}>{0}</PaillType{0}><PaillSize{0}>{2}</PaillSize{0}><PaillColor{0}>255</PaillColor{0}>", i, fixingPaths[i], 3 + i);
            // The record is keyed by KeyField "Deposit". FixNumb holds the sequin count and
            // SegmType holds code 2.
            File.WriteAllText(path, "<SequinData><Record><KeyField>Deposit</KeyField><DepositType>" + depositType + "</DepositType><FixNumb>" +
                fixingPaths.Length + "</FixNumb>" + sequins + "<SegmType>2</SegmType><RegLen>3</RegLen><RandLen>3</RandLen><PartDist>2</PartDist></Record></SequinData>");
            RegistryManager rm = new RegistryManager();
            Assert.True(rm.SetConfiguration("DataSequinPath", path));
            // The shipped defaults supply the values missing from the record, such as the tie
            // length of 1.5 and the size limits.
            Assert.True(rm.SetConfiguration("DefaultDataPath", TestFiles.Config("appdata/SelriRa/Millennium/Config/Sequin/Default.xml")));
            return path;
        }

        public static PaillettePropertiesData Load(string path)
        {
            XmlFileProperties props;
            // XmlFileProperties is a struct declared without new, so all three fields must be set
            // before it can be passed.
            props.DataFilePath = path; props.RecordXPath = "SequinData/Record"; props.KeyName = "KeyField";
            PaillettePropertiesData data = new PaillettePropertiesData(props);
            Assert.True(data.Load());
            return data;
        }

        public static string Field(string path, string name)
        {
            XmlDocument doc = new XmlDocument();
            doc.Load(path);
            XmlNode node = doc.SelectSingleNode("SequinData/Record/" + name);
            // Returns null when the element is absent from the record.
            return node == null ? null : node.InnerText;
        }
    }

    /// <summary>Keeps the HKLM values the tests point at their own files and puts them back afterwards.</summary>
    sealed class SavedConfiguration : IDisposable
    {
        static readonly string[] Names = { "Path", "DataSequinPath", "DefaultDataPath", "ReportPath" };
        /// <summary>
        /// The values are read when the instance is built, that is before the test body changes
        /// them.
        /// </summary>
        readonly string[] values = Names.Select(n => new RegistryManager().GetConfiguration(n)).ToArray();

        public void Dispose()
        {
            // Writes back every value read at construction, in the same order as Names.
            for (int i = 0; i < Names.Length; i++) new RegistryManager().SetConfiguration(Names[i], values[i]);
        }
    }

    public class PailletteFormsTests : IDisposable
    {
        readonly SavedConfiguration saved = new SavedConfiguration();
        public void Dispose() { saved.Dispose(); }

        [Fact]
        public void PropertiesDataLoadsAndSavesTheSequinFile()
        {
            string path = SequinFiles.Make(0, "a.cxm");
            PaillettePropertiesData data = SequinFiles.Load(path);
            Assert.True(data.IsAvailableProperty[(int)PaillettePropertiesData.PropertyName.Deposit]);
            // Segmentation codes are not the indices: code 2 loads as index 1, and index 2 saves
            // as code 6.
            Assert.Equal(1, data.SegmentationTypeData.CurrentIndex);          // stored code 2 is the second choice
            Assert.Equal(new[] { "Regular", "Random", "Segments" }, data.SegmentationTypeData.Items);
            Assert.Equal(1.5, data.TieLengthData.CurrentValue);              // missing from the file: the default
            Paillette sequin = data.PaillettesListData.PaillettesList.Single();
            Assert.Equal("a.cxm", sequin.FixingPath);
            Assert.Equal(3.0, sequin.Dimension);

            data.SegmentationTypeData.CurrentIndex = 2;
            // The new sequin is built from the first one with only its fixing path changed, and it
            // becomes PathFixing1.
            data.PaillettesListData.PaillettesList.Add(new Paillette(sequin) { FixingPath = "b.cxm" });
            Assert.True(data.Save());
            Assert.Equal("6", SequinFiles.Field(path, "SegmType"));
            Assert.Equal("2", SequinFiles.Field(path, "FixNumb"));
            Assert.Equal("b.cxm", SequinFiles.Field(path, "PathFixing1"));

            // Reloading turns code 6 back into index 2 and keeps the order of both fixing paths.
            PaillettePropertiesData again = SequinFiles.Load(path);
            Assert.Equal(2, again.SegmentationTypeData.CurrentIndex);
            Assert.Equal(new[] { "a.cxm", "b.cxm" }, again.PaillettesListData.PaillettesList.Select(p => p.FixingPath));
        }

        [Fact]
        public void WithoutADepositRecordNothingIsUsedOrWritten()
        {
            string path = SequinFiles.Make(0, "a.cxm");
            // With the key changed to Other, no Deposit record is found.
            File.WriteAllText(path, File.ReadAllText(path).Replace(">Deposit<", ">Other<"));
            XmlFileProperties props;
            props.DataFilePath = path; props.RecordXPath = "SequinData/Record"; props.KeyName = "KeyField";
            PaillettePropertiesData data = new PaillettePropertiesData(props);
            data.Load();
            Assert.False(data.IsAvailableProperty[(int)PaillettePropertiesData.PropertyName.Deposit]);
            Assert.False(data.DepositTypeData.IsUsed);
            data.SegmentationTypeData.CurrentIndex = 0;
            Assert.True(data.Save());
            // The file's SegmType is still 2 after the save.
            Assert.Equal("2", SequinFiles.Field(path, "SegmType"));

            // A data file that does not exist makes Load return false.
            props.DataFilePath = path + ".missing";
            Assert.False(new PaillettePropertiesData(props).Load());
        }

        [Fact]
        public void DialogShowsTheDepositTypeAndSavesEachEdit()
        {
            string path = SequinFiles.Make(1, "a.cxm");
            int changes = 0, closings = 0;
            using (PaillettePropertiesForm form = new PaillettePropertiesForm(0))
            {
                form.Changed_ValueEvent += delegate { changes++; };
                form.FormClosingEvent += delegate { closings++; };
                form.SetVisibleMode(true);
                // DoEvents lets the shown form finish creating and laying out its controls before
                // they are looked up.
                Application.DoEvents();
                Control[] found = form.Controls.Find("tabDepositType", true);
                TabControl depositTabs = (TabControl)found[0];
                // With deposit type 1 the deposit tabs are Segmentation and Other, the type reads
                // Manual, and the inclination button is visible.
                Assert.Equal(new[] { "tabPageSegmentation", "tabOther" }, depositTabs.TabPages.Cast<TabPage>().Select(p => p.Name));
                Assert.True(form.Controls.Find("btnInclination", true)[0].Visible);
                Assert.Equal("Manual", form.Controls.Find("cboDepositType", true)[0].Text);
                DataGridView grid = ((PailletteGrid)form.Controls.Find("paillettesGrid", true)[0]).DataGrid;
                Assert.Equal(1, grid.Rows.Count);
                Assert.Equal(3.0, grid.Rows[0].Cells["Paillette_Dimension"].Value);

                Button addSwap = (Button)form.Controls.Find("btnAddSwapPaillette", true)[0];
                // With one sequin the button appends a copy: FixNumb becomes 2 and PathFixing1 is
                // a.cxm. Each save raises one change event.
                addSwap.PerformClick();
                Assert.Equal(1, changes);
                Assert.Equal("2", SequinFiles.Field(path, "FixNumb"));
                Assert.Equal("a.cxm", SequinFiles.Field(path, "PathFixing1"));
                ToolStripItemCollection menu = grid.ContextMenuStrip.Items;
                Assert.True(menu["swapToolStripMenuItem"].Available && menu["cancelToolStripMenuItem"].Available);

                PaillettesList list = (PaillettesList)((BindingSource)grid.DataSource).DataSource;
                // The second row is edited through the grid's bound list; the same button then
                // swaps the rows, so b.cxm moves to 0 and a.cxm to 1.
                list[1].FixingPath = "b.cxm";
                list[1].Dimension = 4;
                addSwap.PerformClick();
                Assert.Equal(2, changes);
                Assert.Equal("b.cxm", SequinFiles.Field(path, "PathFixing0"));
                Assert.Equal("a.cxm", SequinFiles.Field(path, "PathFixing1"));

                // Picking the Flower shape in the row's type drop-down.
                PailletteGrid pg = (PailletteGrid)form.Controls.Find("paillettesGrid", true)[0];
                BindingFlags hidden = BindingFlags.NonPublic | BindingFlags.Instance;
                ((ImagePicker)typeof(PailletteGrid).GetField("m_TypeImagePicker", hidden).GetValue(pg)).SelectedIndex = 2;
                grid.CurrentCell = grid.Rows[0].Cells["Paillette_Dimension"];
                typeof(PailletteGrid).GetMethod("typeImagePicker_SelectedIndexChanged", hidden).Invoke(pg, new object[] { null, null });
                Assert.Equal(3, changes);
                Assert.Equal("2", SequinFiles.Field(path, "PaillType0"));

                // Deleting the last sequin from the context menu.
                grid.CurrentCell = grid.Rows[1].Cells["Paillette_Dimension"];
                using (new MessageBoxAnswers(DialogResult.Yes))
                    menu["cancelToolStripMenuItem"].PerformClick();
                // Deleting row 1 removes a.cxm, leaving one sequin, b.cxm.
                Assert.Equal("1", SequinFiles.Field(path, "FixNumb"));
                Assert.Equal("b.cxm", SequinFiles.Field(path, "PathFixing0"));

                // A typed distance, then a spin click and a deposit type picked in the list.
                XmlNumericUpDown distance = (XmlNumericUpDown)form.Controls.Find("udSegmentationRandomDepositDistance", true)[0];
                ComboBox depositType = (ComboBox)form.Controls.Find("cboDepositType", true)[0];
                // The text is typed into the spin box's inner TextBox, and moving focus away
                // commits it as RandLen 4.
                distance.Focus(); distance.Controls.OfType<TextBox>().Single().Text = "4"; depositType.Focus();
                Assert.Equal("4", SequinFiles.Field(path, "RandLen"));
                ((XmlNumericUpDown)form.Controls.Find("udSegmentationRandomPercentage", true)[0]).UpButton();
                // One spin step stores 21.
                Assert.Equal("21", SequinFiles.Field(path, "RandPerc"));
                depositType.Focus(); depositType.SelectedIndex = 2;
                Assert.Equal("2", SequinFiles.Field(path, "DepositType"));
                // Deposit type 2 hides the inclination button shown for type 1.
                Assert.False(form.Controls.Find("btnInclination", true)[0].Visible);

                form.Close();
                // Close raises FormClosingEvent once and leaves IsOpen false.
                Assert.Equal(1, closings);
                Assert.False(form.IsOpen);
            }
        }

        [Fact]
        public void FixingPickerShowsTheHoveredFileAndItsFolderButtonAndSavesThePick()
        {
            string folder = TestFiles.NewFolder();
            foreach (string name in new[] { "a.cxm", "b.cxm" }) File.WriteAllText(Path.Combine(folder, name), "cxm");
            string path = SequinFiles.Make(1, Path.Combine(folder, "a.cxm"));
            RegistryManager rm = new RegistryManager();
            // The current user's SequinFolderPath is pointed at the folder with a.cxm and b.cxm
            // and put back in finally.
            string oldFolder = rm.GetCurrentUserConfiguration("SequinFolderPath");
            rm.SetCurrentUserConfiguration("SequinFolderPath", folder);
            try
            {
                using (PaillettePropertiesForm form = new PaillettePropertiesForm(0))
                {
                    int changes = 0;
                    form.Changed_ValueEvent += delegate { changes++; };
                    form.SetVisibleMode(true);
                    Application.DoEvents();
                    // The host refreshes the open dialog (020's RefreshDialogData): a pick is still reported once.
                    Assert.True(form.RefreshDialogData(true));
                    PailletteGrid pg = (PailletteGrid)form.Controls.Find("paillettesGrid", true)[0];
                    BindingFlags hidden = BindingFlags.NonPublic | BindingFlags.Instance;
                    int fixingColumn = pg.DataGrid.Columns["Paillette_FixingImage"].Index;
                    typeof(PailletteGrid).GetMethod("dataGridView1_CellMouseDown", hidden).Invoke(pg, new object[] { pg.DataGrid,
                        new DataGridViewCellMouseEventArgs(fixingColumn, 0, 5, 5, new MouseEventArgs(MouseButtons.Left, 1, 5, 5, 0)) });
                    ImagePicker picker = (ImagePicker)typeof(PailletteGrid).GetField("m_FixingImagePicker", hidden).GetValue(pg);
                    ImagesGrid images = (ImagesGrid)typeof(ImagePicker).GetField("imagesGrid1", hidden).GetValue(picker);
                    Assert.Equal(new[] { "a", "b" }, images.DropDownImageList.Select(i => i.FileName));

                    // The folder button lies inside the open drop-down.
                    Control folderButton = (Control)typeof(ImagePicker).GetField("btnChangeFolderPath", hidden).GetValue(picker);
                    // The button's top-level control is the drop-down window, which must be
                    // showing and hold the button inside its bounds.
                    Control dropDown = folderButton.TopLevelControl;
                    Assert.True(dropDown.Visible);
                    Assert.True(dropDown.RectangleToScreen(dropDown.ClientRectangle).Contains(folderButton.RectangleToScreen(folderButton.ClientRectangle)));

                    // Resting on the second image gives its file name as the tooltip.
                    typeof(DataGridView).GetMethod("OnCellMouseMove", hidden).Invoke(images.DataGridView, new object[] {
                        new DataGridViewCellMouseEventArgs(1, 0, 5, 5, new MouseEventArgs(MouseButtons.None, 0, 5, 5, 0)) });
                    ToolTip tip = (ToolTip)typeof(ImagesGrid).GetField("m_GridCellToolTip", hidden).GetValue(images);
                    Assert.Equal("b", tip.GetToolTip(images.DataGridView));

                    images.SelectedIndex = 1;
                    // Picking an image closes the drop-down, raises one change and stores the full
                    // path of b.cxm.
                    Assert.False(dropDown.Visible);
                    Assert.Equal(1, changes);
                    Assert.Equal(Path.Combine(folder, "b.cxm"), SequinFiles.Field(path, "PathFixing0"));
                }
            }
            finally
            {
                // An empty string means no value was stored before, so the value is deleted
                // instead of set to "".
                if (oldFolder == "") Registry.CurrentUser.CreateSubKey(@"Software\Bellario_UD\Millennium3").DeleteValue("SequinFolderPath", false);
                else rm.SetCurrentUserConfiguration("SequinFolderPath", oldFolder);
            }
        }

        [Fact]
        public void GridRefusesASizeOutOfItsLimitsKeepsDecimalsAndItsColumnsOnReturnAndTab()
        {
            string path = SequinFiles.Make(1, "a.cxm", "b.cxm");
            using (PaillettePropertiesForm form = new PaillettePropertiesForm(0))
            {
                form.Changed_ValueEvent += delegate { };
                form.SetVisibleMode(true);
                Application.DoEvents();
                DataGridView grid = ((PailletteGrid)form.Controls.Find("paillettesGrid", true)[0]).DataGrid;
                // ProcessDialogKey is protected, so it is called by reflection to send Return and
                // Tab as the grid receives them.
                MethodInfo dialogKey = typeof(DataGridView).GetMethod("ProcessDialogKey", BindingFlags.NonPublic | BindingFlags.Instance);
                Action<int, string, string, Keys> type = (row, column, text, key) =>
                {
                    grid.CurrentCell = grid.Rows[row].Cells[column];
                    // BeginEdit(true) selects the cell's text, so the assigned text replaces it.
                    grid.BeginEdit(true);
                    grid.EditingControl.Text = text;
                    dialogKey.Invoke(grid, new object[] { key });
                };

                // -5 is below the shipped defaults' minimum size: the cell stays in its edit and nothing is saved.
                type(0, "Paillette_Dimension", "-5", Keys.Return);
                Assert.Equal("Paillette_Dimension", grid.CurrentCell.OwningColumn.Name);
                Assert.Equal("3", SequinFiles.Field(path, "PaillSize0"));
                // Dropping the refused edit lets the next cell be entered.
                grid.CancelEdit();

                // Return and Tab move to the next cell and scroll no column away.
                type(0, "Paillette_Outdent", "1.5", Keys.Return);
                // Return moves down to row 1 in the same column.
                Assert.Equal(new[] { 1, grid.Columns["Paillette_Outdent"].Index }, new[] { grid.CurrentCell.RowIndex, grid.CurrentCell.ColumnIndex });
                Assert.Equal(0, grid.HorizontalScrollingOffset);
                type(1, "Paillette_Outdent", "1.7", Keys.Tab);
                // Tab moves right to the Eccentric column, and the Tab edit is saved as
                // PaillOutdent1.
                Assert.Equal(new[] { 1, grid.Columns["Paillette_Eccentric"].Index }, new[] { grid.CurrentCell.RowIndex, grid.CurrentCell.ColumnIndex });
                Assert.Equal(0, grid.HorizontalScrollingOffset);
                Assert.Equal("1.7", SequinFiles.Field(path, "PaillOutdent1"));

                // One decimal place: 1.5 is shown as 1.5 and stays so through an edit left unchanged.
                grid.CurrentCell = grid.Rows[0].Cells["Paillette_Outdent"];
                grid.BeginEdit(true);
                Assert.Equal("1.5", grid.EditingControl.Text);
                // Leaving the cell ends the unchanged edit, and the value is still stored as 1.5.
                grid.CurrentCell = grid.Rows[0].Cells["Paillette_Dimension"];
                Assert.Equal("1.5", SequinFiles.Field(path, "PaillOutdent0"));
            }
        }

        [Fact]
        public void ComparerOrdersByTheChosenField()
        {
            List<Paillette> list = new List<Paillette>
            {
                new Paillette { FixingPath = "b", TypeValue = "2", Dimension = 4, Color = 1, Outdent = 0 },
                new Paillette { FixingPath = "a", TypeValue = "0", Dimension = 2, Color = 3, Outdent = 1 },
                new Paillette { FixingPath = "c", TypeValue = "1", Dimension = 3, Color = 2, Outdent = 2 },
            };
            list.Sort(new PailletteComparer("Dimension", PailletteComparer.CompareType.ASC));
            // Ascending by Dimension: a (2), c (3), b (4).
            Assert.Equal("acb", string.Concat(list.Select(p => p.FixingPath)));
            list.Sort(new PailletteComparer("Color", PailletteComparer.CompareType.DESC));
            // Descending by Color: a (3), c (2), b (1).
            Assert.Equal("acb", string.Concat(list.Select(p => p.FixingPath)));
            list.Sort(new PailletteComparer("Type", PailletteComparer.CompareType.DESC));
            // Descending by TypeValue: b ("2"), c ("1"), a ("0").
            Assert.Equal("bca", string.Concat(list.Select(p => p.FixingPath)));
            // An unknown field name makes any two sequins compare as equal.
            Assert.Equal(0, new PailletteComparer("Unknown", PailletteComparer.CompareType.ASC).Compare(list[0], list[2]));
        }
    }
}
