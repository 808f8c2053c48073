/*
 * Writes a sample XML file holding per-field defaults and one data record, then loads both parts
 * through two XmlDataFile views of the same file. Six field objects get their defaults first and
 * then their values, and are shown in custom controls on a form. Initialisation and binding wait
 * for the form's Load event. Save validates every control, pushes control values back into the
 * fields, writes the fields into the shared record, saves the file and prints it.
 */
using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using M3CustomControls;
using M3XmlDataManager;

namespace Examples
{
    public static partial class Example
    {
        /// <summary>
        /// M3CustomControls: a form with a text box, number, pick-list, check box, colour swatch and
        /// paillette-shape picker bound to fields of an XML file it makes in the temporary folder;
        /// Save writes the edited values back and checks the mandatory fields.
        /// </summary>
        public static void M3CustomControls()
        {
            string path = Path.Combine(Path.GetTempPath(), "M3CustomControls.xml");
            File.WriteAllText(path, "<Root><Defaults>" +
                "<Record><KeyField>Name</KeyField><CtrlType>1</CtrlType><Default></Default><IsMandatory>1</IsMandatory><IsEnabled>1</IsEnabled><IsVisible>1</IsVisible></Record>" +
                "<Record><KeyField>Count</KeyField><CtrlType>5</CtrlType><Default>2</Default><Min>0</Min><Max>10</Max><Incr>1</Incr><IsMandatory>1</IsMandatory><IsEnabled>1</IsEnabled><IsVisible>1</IsVisible></Record>" +
                "<Record><KeyField>Kind</KeyField><CtrlType>3</CtrlType><Default>0</Default><Combo>Circle|Square|Star</Combo><ComboSeparator>|</ComboSeparator><IsMandatory>1</IsMandatory><IsEnabled>1</IsEnabled><IsVisible>1</IsVisible></Record>" +
                "<Record><KeyField>Flag</KeyField><CtrlType>2</CtrlType><Default>0</Default><IsEnabled>1</IsEnabled><IsVisible>1</IsVisible></Record>" +
                "<Record><KeyField>Colour</KeyField><CtrlType>1</CtrlType><Default>255</Default><IsMandatory>0</IsMandatory><IsEnabled>1</IsEnabled><IsVisible>1</IsVisible></Record>" +
                "<Record><KeyField>Shape</KeyField><CtrlType>1</CtrlType><Default>0</Default><IsMandatory>0</IsMandatory><IsEnabled>1</IsEnabled><IsVisible>1</IsVisible></Record>" +
                "</Defaults><Data><Record><Count>4</Count><Kind>1</Kind><Flag>1</Flag><Colour>65280</Colour><Shape>1</Shape></Record></Data></Root>");

            // Two views of one file: defaults are Record nodes keyed by their KeyField child, so
            // FindRecord can look a field up by its name; data has no key and is used only through
            // its CurrentRecord.
            XmlDataFile defaults = new XmlDataFile(new XmlFileProperties { DataFilePath = path, RecordXPath = "Root/Defaults/Record", KeyName = "KeyField" });
            XmlDataFile data = new XmlDataFile(new XmlFileProperties { DataFilePath = path, RecordXPath = "Root/Data/Record", KeyName = "" });
            defaults.LoadData(); data.LoadData();
            StringData name = new StringData("Name"), kind = new StringData("Kind");
            IntegerData count = new IntegerData("Count"), colour = new IntegerData("Colour"), shape = new IntegerData("Shape");
            BooleanData flag = new BooleanData("Flag");
            FieldData[] fields = { name, kind, count, colour, flag, shape };
            // FindRecord moves the defaults cursor to the record whose KeyField equals the field
            // name, so each LoadDefaultData reads that field's own CtrlType, limits and flags.
            foreach (FieldData field in fields)
            {
                defaults.Recordset.FindRecord(field.FieldName);
                field.LoadDefaultData(defaults.Recordset.CurrentRecord);
            }
            XmlRecord record = data.Recordset.CurrentRecord;
            // All six fields read from the same record object that the Save handler later writes
            // into.
            name.LoadData(record); kind.LoadData(record); count.LoadData(record); colour.LoadData(record); flag.LoadData(record); shape.LoadData(record);

            Form form = new Form { Text = "M3CustomControls", ClientSize = new Size(300, 250) };
            XmlTextBox txtName = new XmlTextBox { Location = new Point(100, 10) };
            XmlNumericUpDown udCount = new XmlNumericUpDown { Location = new Point(100, 40) };
            XmlComboBox cboKind = new XmlComboBox { Location = new Point(100, 70) };
            XmlCheckBox chkFlag = new XmlCheckBox { Location = new Point(100, 100), Text = "Flag" };
            ColorCtrl colorCtrl = new ColorCtrl { Location = new Point(100, 130) };
            ImagePicker shapePicker = new ImagePicker { Location = new Point(100, 160) };
            Button btnSave = new Button { Text = "Save", Location = new Point(100, 200) };
            ErrorProvider errors = new ErrorProvider();
            // Captions line up with the controls: labels at y 12, 42 and so on, 30 pixels apart,
            // beside controls at y 10, 40 and on; the empty caption sits beside the check box,
            // which shows its own text.
            string[] captions = { "Name", "Count", "Kind", "", "Colour", "Shape" };
            for (int i = 0; i < captions.Length; i++)
                form.Controls.Add(new Label { Text = captions[i], Location = new Point(10, 12 + 30 * i), AutoSize = true });
            form.Controls.AddRange(new Control[] { txtName, udCount, cboKind, chkFlag, colorCtrl, shapePicker, btnSave });

            // Init and bindings run in Load, after every control has been added to the form above.
            form.Load += delegate
            {
                txtName.InitControl(name); txtName.AddDefaultDataBindings(name);
                udCount.InitControl(count); udCount.AddDefaultDataBindings(count);
                cboKind.InitControl(kind); cboKind.AddDefaultDataBindings(kind);
                chkFlag.InitControl(flag); chkFlag.AddDefaultDataBindings(flag);
                colorCtrl.InitControl(colour); colorCtrl.AddDefaultDataBindings(colour);
                // The shape picker has no data binding: it is filled with 5 paillette shapes of 20
                // by 20 pixels, shows the stored index, and each new selection is copied straight
                // into the Shape field.
                shapePicker.InitControl_PailletteShape(5, new Size(20, 20));
                shapePicker.SelectedIndex = shape.CurrentValue;
                shapePicker.SelectedIndexChanged += delegate { shape.CurrentValue = shapePicker.SelectedIndex; };
            };
            btnSave.Click += delegate
            {
                // Every control on the form is checked and errors are shown through the
                // ErrorProvider; any failure ends the click before anything is written.
                if (!new CtrlErrorManager().IsCorrectControlsList(form.Controls, errors)) return;
                txtName.RefreshDataBindings(); udCount.RefreshDataBindings(); cboKind.RefreshDataBindings();
                // The colour control's ColorValue binding is written through directly; the shape
                // needs no push because its handler already set the field.
                chkFlag.RefreshDataBindings(); colorCtrl.DataBindings["ColorValue"].WriteValue();
                // The fields write into the shared record, and only data.SaveData puts the changes
                // on disk before the file is printed.
                name.SaveData(record); count.SaveData(record); kind.SaveData(record); flag.SaveData(record); colour.SaveData(record); shape.SaveData(record);
                data.SaveData();
                Console.WriteLine(File.ReadAllText(path));
            };
            Application.Run(form);
        }
    }
}
