/*
 * Shows a white form with the library's check boxes, radio buttons, separator, group box, sliders
 * and a label; the check boxes and the separator are drawn by backstage paint managers. Handlers
 * echo slider and radio changes to the console. Once the form is shown, the code changes the zoom
 * slider and the radio selection itself, so each handler runs once. An optional argument closes
 * the form after that many seconds.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Elegant.Ui;

namespace Examples
{
    public static partial class Example
    {
        /// <summary>
        /// 013_ElegantUi: a form with the library's check boxes, radio buttons, a captioned separator,
        /// a group box and sliders, each painted through 013's paint managers (backstage check marks and
        /// separator, the system group box and slider). ElegantUi [seconds]: closes after that many
        /// seconds, else stays open.
        /// </summary>
        public static void ElegantUi(string[] args)
        {
            Form form = new Form { Text = "Elegant.Ui paint managers", Size = new Size(520, 330), BackColor = Color.White };
            Separator separator = new Separator { Text = "Options", PaintManager = new BackstageViewSeparatorPaintManager(), Bounds = new Rectangle(10, 10, 480, 30) };
            Elegant.Ui.CheckBox check1 = new Elegant.Ui.CheckBox { Text = "Show grid", Checked = true, PaintManager = new BackstageViewCheckBoxPaintManager(), Bounds = new Rectangle(10, 50, 200, 22) };
            Elegant.Ui.CheckBox check2 = new Elegant.Ui.CheckBox { Text = "Snap (disabled)", Enabled = false, PaintManager = new BackstageViewCheckBoxPaintManager(), Bounds = new Rectangle(10, 75, 200, 22) };
            Elegant.Ui.GroupBox group = new Elegant.Ui.GroupBox { Text = "Units", Bounds = new Rectangle(250, 50, 240, 100) };
            Elegant.Ui.RadioButton mm = new Elegant.Ui.RadioButton { Text = "Millimetres", Checked = true, Bounds = new Rectangle(10, 25, 200, 22) };
            Elegant.Ui.RadioButton inch = new Elegant.Ui.RadioButton { Text = "Inches", Bounds = new Rectangle(10, 50, 200, 22) };
            // The radio buttons' bounds are relative to the group box they are added to, not to
            // the form.
            group.Controls.Add(mm);
            group.Controls.Add(inch);
            Slider zoom = new Slider { Minimum = 0, Maximum = 10, Value = 4, Bounds = new Rectangle(10, 170, 300, 40) };
            Slider density = new Slider { Orientation = Orientation.Vertical, TickStyle = TickStyle.Both, Maximum = 5, Value = 2, Bounds = new Rectangle(400, 160, 50, 120) };
            Elegant.Ui.Label value = new Elegant.Ui.Label { Text = "Zoom 4", Bounds = new Rectangle(10, 220, 200, 22) };
            // The label starts as Zoom 4 to match the slider's initial Value, because that Value
            // was set before this handler was attached.
            zoom.ValueChanged += delegate { value.Text = "Zoom " + zoom.Value; Console.WriteLine(value.Text); };
            inch.CheckedChanged += delegate { Console.WriteLine("inches " + inch.Checked + ", millimetres " + mm.Checked); };
            form.Controls.AddRange(new System.Windows.Forms.Control[] { separator, check1, check2, group, zoom, density, value });
            // The changes made here fire the handlers above: the label becomes Zoom 6 and the
            // radio handler prints the new states.
            form.Shown += delegate
            {
                zoom.Value = 6;
                inch.Checked = true;
                if (args.Length > 0)
                {
                    // The argument counts seconds, so 3 gives a 3000 ms interval; a non-numeric
                    // argument makes int.Parse throw inside the Shown handler. The timer stops
                    // itself before closing, so it fires only once.
                    Timer close = new Timer { Interval = int.Parse(args[0]) * 1000 };
                    close.Tick += delegate { close.Stop(); form.Close(); };
                    close.Start();
                }
            };
            Application.Run(form);
        }
    }
}
