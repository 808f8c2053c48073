/*
 * Tests the data-bound controls against a file holding a defaults recordset and a data recordset.
 * Fields loads each field's defaults by finding its name among the defaults records, then its
 * value from the single data record. Controls on a shown form are initialised from a field, bound
 * to it, edited and refreshed back into it. The fields are then saved to the record and the file,
 * so a new Fields reads the edits. Other tests cover error flagging, closing the gap left by a
 * hidden control, custom colours and the image picker.
 */
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using M3CustomControls;
using M3XmlDataManager;
using Xunit;

namespace Embroidery.Tests
{
    public class CustomControlsTests
    {
        /// <summary>
        /// Five defaults records keyed by their KeyField child: Name is a mandatory text field;
        /// Count is limited to 0..10; Kind holds an index into A;B;C; Flag has no IsMandatory
        /// entry; Colour is optional and is shown by the colour control.
        /// </summary>
        const string Defaults =
            "<Record><KeyField>Name</KeyField><CtrlType>1</CtrlType><Default>none</Default><IsMandatory>1</IsMandatory><IsEnabled>1</IsEnabled><IsVisible>1</IsVisible></Record>" +
            "<Record><KeyField>Count</KeyField><CtrlType>5</CtrlType><Default>2</Default><Min>0</Min><Max>10</Max><Incr>1</Incr><IsMandatory>1</IsMandatory><IsEnabled>1</IsEnabled><IsVisible>1</IsVisible></Record>" +
            "<Record><KeyField>Kind</KeyField><CtrlType>3</CtrlType><Default>0</Default><Combo>A;B;C</Combo><ComboSeparator>;</ComboSeparator><IsMandatory>1</IsMandatory><IsEnabled>1</IsEnabled><IsVisible>1</IsVisible></Record>" +
            "<Record><KeyField>Flag</KeyField><CtrlType>2</CtrlType><Default>0</Default><IsEnabled>1</IsEnabled><IsVisible>1</IsVisible></Record>" +
            "<Record><KeyField>Colour</KeyField><CtrlType>1</CtrlType><Default>0</Default><IsMandatory>0</IsMandatory><IsEnabled>1</IsEnabled><IsVisible>1</IsVisible></Record>";

        /// <summary>A file with a defaults recordset and one data record, as the forms that use these controls read.</summary>
        static string MakeFile(string data)
        {
            string path = Path.Combine(TestFiles.NewFolder(), "fields.xml");
            File.WriteAllText(path, "<Root><Defaults>" + Defaults + "</Defaults><Data><Record>" + data + "</Record></Data></Root>");
            return path;
        }

        static XmlDataFile Load(string path, string xPath, string key)
        {
            // XmlFileProperties is a struct, since its fields are set without new; all three must
            // be assigned before it is used.
            XmlFileProperties props;
            props.DataFilePath = path; props.RecordXPath = xPath; props.KeyName = key;
            XmlDataFile file = new XmlDataFile(props);
            Assert.True(file.LoadData());
            return file;
        }

        class Fields
        {
            public StringData Name = new StringData("Name"), Kind = new StringData("Kind");
            public IntegerData Count = new IntegerData("Count"), Colour = new IntegerData("Colour");
            public BooleanData Flag = new BooleanData("Flag");
            public XmlDataFile Data;

            public Fields(string path)
            {
                XmlDataFile defaults = Load(path, "Root/Defaults/Record", "KeyField");
                // The data records have no key child, so an empty key name is passed.
                Data = Load(path, "Root/Data/Record", "");
                foreach (FieldData f in new FieldData[] { Name, Kind, Count, Colour, Flag })
                {
                    // FindRecord makes the defaults record whose KeyField equals the field name
                    // current, and LoadDefaultData reads that record.
                    Assert.True(defaults.Recordset.FindRecord(f.FieldName));
                    Assert.True(f.LoadDefaultData(defaults.Recordset.CurrentRecord));
                }
                XmlRecord r = Data.Recordset.CurrentRecord;
                // The data file holds one record, so its current record carries every field's
                // value.
                Assert.True(Name.LoadData(r) && Kind.LoadData(r) && Count.LoadData(r) && Colour.LoadData(r) && Flag.LoadData(r));
            }
        }

        [Fact]
        public void EachControlShowsEditsAndSavesItsField()
        {
            string path = MakeFile("<Name>Bob</Name><Count>3</Count><Kind>1</Kind><Flag>0</Flag><Colour>255</Colour>");
            Fields f = new Fields(path);
            using (Form form = new Form())
            {
                XmlTextBox txt = new XmlTextBox(); XmlNumericUpDown ud = new XmlNumericUpDown();
                XmlComboBox cbo = new XmlComboBox(); XmlCheckBox chk = new XmlCheckBox(); ColorCtrl color = new ColorCtrl();
                form.Controls.AddRange(new Control[] { txt, ud, cbo, chk, color });
                // Showing the form gives the controls handles, so focus can move between them.
                form.Show();
                Assert.True(txt.InitControl(f.Name) && ud.InitControl(f.Count) && cbo.InitControl(f.Kind) && chk.InitControl(f.Flag) && color.InitControl(f.Colour));
                // Kind holds 1, an index, so the combo shows the second item, B; Colour 255 shows
                // as red, because the stored number keeps red in its lowest byte.
                Assert.Equal("Bob", txt.Text); Assert.Equal(3m, ud.Value); Assert.Equal("B", cbo.Text); Assert.False(chk.Checked);
                Assert.Equal(255, color.ColorValue);
                Assert.Equal(Color.Red.ToArgb(), color.Controls.OfType<XmlTextBox>().Single().BackColor.ToArgb());
                Assert.True(txt.AddDefaultDataBindings(f.Name) && ud.AddDefaultDataBindings(f.Count) && cbo.AddDefaultDataBindings(f.Kind) && chk.AddDefaultDataBindings(f.Flag));

                // Two numbers typed in a row, each followed by leaving the box.
                foreach (string typed in new[] { "6", "7" })
                {
                    // Setting the inner text box types into the up-down, and moving focus to txt
                    // commits the entry; doing it twice checks that the later entry, 7, is the one
                    // kept.
                    ud.Focus(); ud.Controls.OfType<TextBox>().Single().Text = typed; txt.Focus();
                }
                txt.Text = "Ann"; cbo.SelectedIndex = 2; chk.Checked = true;
                // RefreshDataBindings pushes each control's value into its bound field; the fields
                // are saved after the form is disposed.
                Assert.True(txt.RefreshDataBindings() && ud.RefreshDataBindings() && cbo.RefreshDataBindings() && chk.RefreshDataBindings());
            }
            XmlRecord r = f.Data.Recordset.CurrentRecord;
            Assert.True(f.Name.SaveData(r) && f.Count.SaveData(r) && f.Kind.SaveData(r) && f.Flag.SaveData(r));
            Assert.True(f.Data.SaveData());

            Fields again = new Fields(path);
            Assert.Equal("Ann", again.Name.CurrentValue); Assert.Equal(7, again.Count.CurrentValue);
            // The combo field keeps the selected index 2, not the text C.
            Assert.Equal(2, again.Kind.CurrentIndex); Assert.True(again.Flag.CurrentValue);
        }

        [Fact]
        public void ComboIndexOutOfItemsFailsAndUnknownControlTypeIsNullControl()
        {
            // Kind 9 is beyond the three items, so InitControl on the combo fails.
            Fields f = new Fields(MakeFile("<Name>x</Name><Count>3</Count><Kind>9</Kind><Flag>1</Flag><Colour>0</Colour>"));
            Assert.Equal(FieldData.CustomControlType.ComboList, f.Kind.CtrlType);
            using (Form form = new Form())
            {
                XmlComboBox cbo = new XmlComboBox();
                form.Controls.Add(cbo);
                Assert.False(cbo.InitControl(f.Kind));
            }
            XmlDataFile defaults = Load(MakeFile(""), "Root/Defaults/Record", "KeyField");
            defaults.Recordset.FindRecord("Flag");
            // Setting Flag's CtrlType to 6 makes the BooleanData default load fail and leaves
            // NullControl.
            defaults.Recordset.CurrentRecord.SetFieldValue("CtrlType", 6);
            BooleanData flag = new BooleanData("Flag");
            Assert.False(flag.LoadDefaultData(defaults.Recordset.CurrentRecord));
            Assert.Equal(FieldData.CustomControlType.NullControl, flag.CtrlType);
        }

        [Fact]
        public void UpDownIsLeftAfterAKeyThatTypesNothing_AndHiddenBoxTakesANullField()
        {
            Fields f = new Fields(MakeFile("<Name>x</Name><Count>3</Count><Kind>1</Kind><Flag>1</Flag><Colour>0</Colour>"));
            using (Form form = new Form())
            {
                XmlNumericUpDown ud = new XmlNumericUpDown(); XmlTextBox txt = new XmlTextBox();
                form.Controls.AddRange(new Control[] { ud, txt });
                form.Show();
                Assert.True(ud.InitControl(f.Count));
                ud.Focus(); ud.Value = 5;
                // The Left arrow moves the caret; no KeyPress follows it.
                typeof(Control).GetMethod("OnKeyDown", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(ud, new object[] { new KeyEventArgs(Keys.Left) });
                txt.Focus();
                Assert.True(txt.Focused);
                Assert.Equal(5m, ud.Value);

                // A hidden box bound to a number, loaded again when the number has become null.
                f.Count.IsVisible = false;
                Assert.True(txt.InitControl(f.Count) && txt.AddDefaultDataBindings(f.Count));
                f.Count.IsNull = true;
                Assert.True(txt.InitControl(f.Count));
                Assert.True(txt.IsNullValue);
            }
        }

        [Fact]
        public void MandatoryEmptyFieldsAreFlaggedAndHiddenFieldGapsClosed()
        {
            Fields f = new Fields(MakeFile("<Name></Name><Count>3</Count><Kind>1</Kind><Flag>1</Flag><Colour>0</Colour>"));
            using (Form form = new Form())
            using (ErrorProvider errors = new ErrorProvider())
            {
                // The tab order and positions are needed, because ChangeControlsSpacing later uses
                // them to close the gap left by the hidden check box.
                XmlTextBox txt = new XmlTextBox { TabIndex = 0, Top = 10 };
                XmlCheckBox chk = new XmlCheckBox { TabIndex = 1, Top = 40 };
                XmlNumericUpDown ud = new XmlNumericUpDown { TabIndex = 2, Top = 70 };
                Label udLabel = new Label { Top = 72 };
                form.Controls.AddRange(new Control[] { txt, chk, ud, udLabel });
                form.Show();
                // The label passed with the up-down moves along with it.
                txt.InitControl(f.Name); chk.InitControl(f.Flag); ud.InitControl(f.Count, udLabel);
                CtrlErrorManager manager = new CtrlErrorManager();
                // Name is mandatory and empty, so the check fails, only txt is reported, and the
                // error provider puts the mandatory message on it.
                Assert.False(manager.IsCorrectControlsList(form.Controls, errors));
                Assert.Equal(new[] { txt }, manager.GetWrongControlsList(form.Controls));
                Assert.Equal("This field is mandatory.", errors.GetError(txt));
                txt.Text = "filled";
                Assert.True(manager.IsCorrectControlsList(form.Controls, errors));

                chk.Visible = false;
                // With chk hidden, ud takes chk's former top of 40, 30 pixels up, and its label
                // keeps the 2-pixel offset, moving to 42.
                CtrlManager.ChangeControlsSpacing(txt, ud);
                Assert.Equal(40, ud.Top);
                Assert.Equal(42, udLabel.Top);
            }
        }

        [Fact]
        public void ReadOnlyBoxesTakeFocusAndUpDownFindsItsTextBox()
        {
            using (Form form = new Form())
            {
                XmlTextBox txt = new XmlTextBox { ReadOnly = true };
                XmlNumericUpDown ud = new XmlNumericUpDown();
                ColorCtrl color = new ColorCtrl();
                form.Controls.AddRange(new Control[] { txt, ud, color });
                form.Show();
                Assert.False(CtrlManager.HideCaret(txt.Handle));
                txt.Focus(); color.Focus();
                // Once the form is shown, the up-down reports an inner text box of nonzero width.
                Assert.True(ud.TextBoxBounds.Width > 0);
            }
        }

        [Fact]
        public void CustomColoursAreSavedAndReloaded()
        {
            string path = Path.Combine(TestFiles.NewFolder(), "colors.xml");
            File.WriteAllText(path, "<Colors></Colors>");
            // ColorManager is static, so the file path and colours it holds are shared by every
            // test in the process.
            ColorManager.CustomFilePath = path;
            ColorManager.SetCustomColors(new[] { 0x0000FF, 0x00FF00, 0x123456 });
            ColorManager.SaveData();
            // The colours are cleared before LoadData, which shows that they come back from the
            // file and not from memory.
            ColorManager.SetCustomColors(null);
            ColorManager.LoadData();
            Assert.Equal(new[] { 0x0000FF, 0x00FF00, 0x123456 }, ColorManager.GetCustomColors());
            // The stored number keeps red in its lowest byte, so 0x0000FF converts to pure red and
            // back again.
            Assert.Equal(Color.FromArgb(255, 0, 0), ColorManager.ColorFromVcRgb(0x0000FF));
            Assert.Equal(0x0000FF, ColorManager.VcRgbFromColor(Color.Red));
        }

        [Fact]
        public void PickerListsTheImagesOfAFolderAndThePailletteShapes()
        {
            string dir = TestFiles.NewFolder();
            // Two bitmaps match the *.bmp pattern; c.txt does not.
            foreach (string name in new[] { "a.bmp", "b.bmp" })
                using (Bitmap bmp = new Bitmap(8, 8)) bmp.Save(Path.Combine(dir, name), System.Drawing.Imaging.ImageFormat.Bmp);
            File.WriteAllText(Path.Combine(dir, "c.txt"), "x");
            using (Form form = new Form())
            {
                ImagePicker picker = new ImagePicker();
                form.Controls.Add(picker);
                form.Show();
                // b.bmp sits at index 1 of the listed images; a path that is not in the list
                // clears both the selection and the image.
                picker.InitControl(dir, "*.bmp", 2, new Size(20, 20));
                picker.CurrentImagePath = Path.Combine(dir, "b.bmp");
                Assert.Equal(1, picker.SelectedIndex);
                Assert.NotNull(picker.CurrentImage);
                picker.CurrentImagePath = Path.Combine(dir, "c.txt");
                Assert.Equal(-1, picker.SelectedIndex);
                Assert.Null(picker.CurrentImage);

                // Five shapes give indexes 0 to 4, so setting 5 leaves no selection.
                picker.InitControl_PailletteShape(5);
                picker.SelectedIndex = 4;
                Assert.NotNull(picker.CurrentImage);
                picker.SelectedIndex = 5;
                Assert.Equal(-1, picker.SelectedIndex);
                // The Square resource is a Bitmap; an unknown name gives null, as does loading an
                // image file that does not exist.
                Assert.Same(CtrlResourceManager.GetResource("Square").GetType(), typeof(Bitmap));
                Assert.Null(CtrlResourceManager.GetResource("NoSuchImage"));
            }
            Assert.Null(DropDownImage.LoadImage(Path.Combine(dir, "none.bmp"), Size.Empty));
        }
    }
}
