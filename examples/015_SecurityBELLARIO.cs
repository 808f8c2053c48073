using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using PaillettesInfo;
using Security_BELLARIO;

namespace Examples
{
    public static partial class Example
    {
        /// <summary>Edition chooser: loads the editions, preselects one by name and prints the choice.</summary>
        public static void SystemChoice()
        {
            SystemChoice dialog = new SystemChoice();
            dialog.LoadSystems(new List<string> { "Edit II Full Option", "Punch Entry Offer", "Punch Entry Full Option", "Punch Advanced Full Option" });
            dialog.SetCurrentSystem("Punch Entry Full Option (demo)");
            if (dialog.ShowDialog() == DialogResult.OK)
                Console.WriteLine("Chosen: " + dialog.GetCurrentSystem());
        }

        /// <summary>The wait window shown while a job runs, hidden after two seconds.</summary>
        public static void FormWait()
        {
            FormWait wait = new FormWait(9f);
            wait.ResultMessage = "Wait, please...";
            wait.Show();
            wait.Refresh();
            System.Threading.Thread.Sleep(2000);
            wait.Hide();
        }

        /// <summary>Asks for confirmation unless "Don't ask again" was ticked before (kept in HKCU).</summary>
        public static void ConfirmOp()
        {
            bool confirmed = true;
            if (Security_BELLARIO.ConfirmOp.IsActive())
                confirmed = new ConfirmOp { Text = "Change needle" }.ShowDialog() == DialogResult.OK;
            Console.WriteLine("Confirmed: " + confirmed + ", ask next time: " + Security_BELLARIO.ConfirmOp.IsActive());
        }

        /// <summary>Sequin colours with the counts of their two paillettes.</summary>
        public static void PaillInfo()
        {
            new PaillInfo(new List<Color> { Color.Red, Color.FromArgb(0x33, 0x66, 0x99) }, new List<int> { 120, 40 }, new List<int> { 8, 0 }).ShowDialog();
        }

        /// <summary>PC fingerprint: WMI throws under Mono, so the code's error path answers.</summary>
        public static void SecurityCript()
        {
            string serial = string.Empty;
            bool ok = new SecurityCript().GetSerialNumber(ref serial);
            Console.WriteLine("GetSerialNumber: " + ok + " " + serial);
        }

        /// <summary>Credentials from the licence service: its endpoint (app.config) refuses, so SameLevel answers false.</summary>
        public static void Level()
        {
            Level_BELLARIO.Level level = new Level_BELLARIO.Level();
            Console.WriteLine("SameLevel: " + level.SameLevel());
        }
    }
}
