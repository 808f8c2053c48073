using System;
using System.Drawing;
using System.Windows.Forms;
using M3ComInterface;
using M3XmlDataManager;

namespace Examples
{
    public static partial class Example
    {
        /// <summary>
        /// M3ComInterface (020) without COM: a window stands for the native host. It creates M3ComDialog and
        /// M3ComXmlDataManager directly and handles their DialogEvent as the host's event sink does: on
        /// UpdateReport it writes the design's data into the report template (registry value ReportPath) through
        /// the data manager, on Print it calls ExecutePrint; the paillette properties dialog opens modeless beside
        /// the host window and follows it. With the argument "upgrade" the template is first changed to the
        /// double-table layout (UpdateReportFile_DoubleTable).
        /// </summary>
        public static void M3ComInterface(string[] args)
        {
            M3ComDialog dialogs = new M3ComDialog();
            M3ComXmlDataManager data = new M3ComXmlDataManager();
            if (args.Length > 0 && args[0] == "upgrade")
                Console.WriteLine("UpdateReportFile_DoubleTable: " + data.UpdateReportFile_DoubleTable());

            Form host = new Form { Text = "Host window", Size = new Size(420, 360) };
            ListBox log = new ListBox { Dock = DockStyle.Fill };
            Button print = new Button { Text = "Print...", Dock = DockStyle.Top };
            Button sequins = new Button { Text = "Sequin properties", Dock = DockStyle.Top };
            Button lockButton = new Button { Text = "Lock / unlock sequin properties", Dock = DockStyle.Top };
            host.Controls.AddRange(new Control[] { log, lockButton, sequins, print });
            const string sequinDialog = "M3PailletteForms.PaillettePropertiesForm";
            Action follow = () => dialogs.MovePropertiesDialog(host.Right, host.Top, 360, host.Height);

            dialogs.DialogEvent += (dialogName, eventDescription) =>
            {
                log.Items.Add(dialogName + ": " + eventDescription);
                switch (eventDescription)
                {
                    case "UpdateReport":
                        log.Items.Add("  report data written: " + WriteReportData(data));
                        break;
                    case "Print":
                        log.Items.Add("  ExecutePrint: " + dialogs.ExecutePrint(dialogName));
                        break;
                    case "Insert_Inclination":
                        // the host enters its inclination mode and shows it on the dialog's button
                        dialogs.SetbtnInclination_FormPaillProp(true, true);
                        break;
                }
            };
            print.Click += delegate { log.Items.Add("ShowModalDialog: " + dialogs.ShowModalDialog("M3PrintForms.PrintForm")); };
            sequins.Click += delegate
            {
                if (dialogs.IsOpenDialog(sequinDialog))
                    log.Items.Add("RefreshDialogData: " + dialogs.RefreshDialogData(sequinDialog, true));
                else
                    log.Items.Add("ShowModelessDialog: " + dialogs.ShowModelessDialog(sequinDialog, host.Handle.ToInt32(), false));
                follow();
            };
            lockButton.Click += delegate
            {
                if (dialogs.IsLockedDialog(sequinDialog))
                    log.Items.Add("UnlockDialog: " + dialogs.UnlockDialog(sequinDialog));
                else
                    log.Items.Add("LockDialog: " + dialogs.LockDialog(sequinDialog));
            };
            host.Move += delegate { follow(); };
            host.FormClosing += delegate { dialogs.CloseDialog(sequinDialog); };
            Application.Run(host);
        }

        /// <summary>The host's data for the print: the design's name, the date and its colours, in the report template (the customer is the user's, typed in the dialog).</summary>
        private static int WriteReportData(M3ComXmlDataManager data)
        {
            RegistryManager registry = new RegistryManager();
            string path = registry.GetConfiguration("ReportPath");
            if (path.StartsWith("\\"))
                path = registry.GetApplicationConfigDataFolder() + path;
            int ok = data.LoadDataFile(path);
            ok &= data.LoadDataRecordset("report/datasource/source[@name='GeneralData']/record", "");
            ok &= data.MoveFirstDataRecord();
            ok &= data.SetStringFieldValue("Design", "Rose");
            ok &= data.SetStringFieldValue("Date", DateTime.Today.ToShortDateString());
            ok &= data.LoadDataRecordset("report/datasource/source[@name='Colors']/record", "Needle");
            data.DeleteAllDataRecords();
            string[] colors = { "200,30,40", "30,140,60", "250,210,0" };
            for (int needle = 1; needle <= colors.Length; needle++)
            {
                ok &= data.AddDataRecordByKey(needle.ToString());
                ok &= data.SetStringFieldValue("Color", colors[needle - 1]);
                ok &= data.SetStringFieldValue("Code", "C-" + needle);
                ok &= data.SetIntegerFieldValue("Stitches", 1000 * needle);
            }
            return ok & data.SaveDataFile();
        }
    }
}
