using System;
using System.Windows.Forms;
using M3PailletteForms;

namespace Examples
{
    public static partial class Example
    {
        /// <summary>
        /// M3PailletteForms: the paillette properties dialog as the host opens it, with its grid of
        /// paillettes, on the sequin data and defaults named by the registry (config/). Each change
        /// is saved to the sequin data file and reported here.
        /// </summary>
        public static void M3PailletteForms()
        {
            PaillettePropertiesForm form = new PaillettePropertiesForm(0);
            form.Changed_ValueEvent += delegate { Console.WriteLine("Changed and saved"); };
            form.Insert_InclinationEvent += delegate { Console.WriteLine("Insert inclination"); };
            form.FormClosingEvent += delegate { Console.WriteLine("Closing"); };
            form.SetVisibleMode(true);
            Application.Run(form);
        }
    }
}
