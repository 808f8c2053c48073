/*
 * Exercises the security assembly's dialogs and helpers through their real controls, then checks
 * what they store or show. It covers the confirm dialog's remembered choice in the current user's
 * registry, how the edition picker matches names, the sequin grid's cells and painted swatch, how
 * the registry language maps to a culture, and the licence check's retry prompt. Tests that change
 * the registry or the thread cultures save the old value first and put it back in a finally block,
 * so a failed assertion leaves the machine as it was.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using Microsoft.Win32;
using PaillettesInfo;
using Security_BELLARIO;
using Xunit;

namespace Embroidery.Tests
{
    public class SecurityTests
    {
        /// <summary>
        /// Relative to HKEY_CURRENT_USER, and shared with the CAESApp tests, which also write
        /// NeedleDontAsk under it.
        /// </summary>
        internal const string DontAskSettings = @"Software\BELLARIO_UD\AES\Settings";

        /// <summary>Runs the test with ConfirmOp's "don't ask again" value (NeedleDontAsk) cleared, then puts the user's value back.</summary>
        internal static void WithoutDontAsk(System.Action test)
        {
            // Reading through the full hive path gives null when the key or value is absent,
            // rather than throwing, so null here means there is nothing to put back later.
            object saved = Registry.GetValue(@"HKEY_CURRENT_USER\" + DontAskSettings, "NeedleDontAsk", null);
            // CreateSubKey opens or creates the key, and DeleteValue with false does not throw for
            // an absent value, so the test always starts with the dialog active.
            Registry.CurrentUser.CreateSubKey(DontAskSettings).DeleteValue("NeedleDontAsk", false);
            try { test(); }
            finally
            {
                // Clears whatever the test itself wrote before restoring, so a value the user
                // never had does not outlive the test.
                Registry.CurrentUser.CreateSubKey(DontAskSettings).DeleteValue("NeedleDontAsk", false);
                // The old value is written back as a DWord, the same kind the confirm tests write.
                if (saved != null)
                    Registry.SetValue(@"HKEY_CURRENT_USER\" + DontAskSettings, "NeedleDontAsk", saved, RegistryValueKind.DWord);
            }
        }

        [Fact]
        public void ConfirmOp_RemembersDontAskOnlyWhenTickedAndConfirmed()
        {
            WithoutDontAsk(() =>
            {
                // Only a ticked box confirmed with OK switches the dialog off: a ticked box with
                // Cancel, or OK without the tick, both leave IsActive true.
                Assert.True(ConfirmOp.IsActive());
                Assert.Equal(DialogResult.Cancel, Answer(true, "btnCancel"));
                Assert.True(ConfirmOp.IsActive());
                Assert.Equal(DialogResult.OK, Answer(false, "btnOK"));
                Assert.True(ConfirmOp.IsActive());
                Assert.Equal(DialogResult.OK, Answer(true, "btnOK"));
                Assert.False(ConfirmOp.IsActive());
            });
        }

        /// <summary>
        /// Shows the form so its controls exist, sets the check box, clicks the button, and reads
        /// the DialogResult the click left on the form before the using block disposes it.
        /// </summary>
        private static DialogResult Answer(bool dontAsk, string button)
        {
            using (ConfirmOp form = new ConfirmOp())
            {
                form.Show();
                ((CheckBox)form.Controls["chkAsk"]).Checked = dontAsk;
                ((Button)form.Controls[button]).PerformClick();
                return form.DialogResult;
            }
        }

        [Fact]
        public void SystemChoice_SelectsTheFirstEditionContainedInTheName()
        {
            using (SystemChoice dialog = new SystemChoice())
            {
                dialog.Show();
                Assert.Equal(string.Empty, dialog.GetCurrentSystem());
                dialog.LoadSystems(new List<string> { "Punch Entry", "Punch Entry Offer", "Edit II" });
                // Matching goes by containment in list order: "Edit II Full Option (demo)"
                // contains only "Edit II" of the three loaded names.
                dialog.SetCurrentSystem("Edit II Full Option (demo)");
                Assert.Equal("Edit II", dialog.GetCurrentSystem());
                // "Punch Entry Offer" contains both "Punch Entry" and itself, and the earlier list
                // entry wins.
                dialog.SetCurrentSystem("Punch Entry Offer");
                Assert.Equal("Punch Entry", dialog.GetCurrentSystem());
                // A name containing no edition leaves the previous choice in place.
                dialog.SetCurrentSystem("Advanced");
                Assert.Equal("Punch Entry", dialog.GetCurrentSystem());
                // The integer overload selects by list index, so 1 gives the second entry.
                dialog.SetCurrentSystem(1);
                Assert.Equal("Punch Entry Offer", dialog.GetCurrentSystem());
            }
        }

        [Fact]
        public void PaillInfo_ShowsEachColourAsASwatchWithItsTwoCounts()
        {
            Color blue = Color.FromArgb(0x33, 0x66, 0x99);
            using (PaillInfo info = new PaillInfo(new List<Color> { Color.Red, blue }, new List<int> { 120, 40 }, new List<int> { 8, 0 }))
            {
                info.Show();
                DataGridView grid = (DataGridView)info.Controls["dataGridPaillettes"];
                // The first cell holds the colour's ToArgb as a string, so Color.Red gives -65536
                // (0xFFFF0000); the two counts follow as strings.
                Assert.Equal(new object[] { "-65536", "120", "8" }, grid.Rows[0].Cells.Cast<DataGridViewCell>().Select(c => c.Value));
                Assert.Equal(new object[] { blue.ToArgb().ToString(), "40", "0" }, grid.Rows[1].Cells.Cast<DataGridViewCell>().Select(c => c.Value));
                using (Bitmap shot = new Bitmap(grid.Width, grid.Height))
                {
                    grid.DrawToBitmap(shot, new Rectangle(Point.Empty, grid.Size));
                    // Column 0, row 1 is the blue row's colour cell, and its centre pixel in the
                    // rendered bitmap must be that exact colour, so the column paints a swatch.
                    Rectangle cell = grid.GetCellDisplayRectangle(0, 1, false);
                    Assert.Equal(blue.ToArgb(), shot.GetPixel(cell.X + cell.Width / 2, cell.Y + cell.Height / 2).ToArgb());
                }
            }
        }

        [Fact]
        public void LanguageMan_MapsTheRegistryLanguageToCultureAndResourceSuffix()
        {
            const string key = @"HKEY_CURRENT_USER\Software\BELLARIO_UD";
            object saved = Registry.GetValue(key, "Language", null);
            // Both cultures are saved because LoadCulure changes the thread's UI culture, and
            // later tests on this thread would otherwise run under it.
            CultureInfo culture = Thread.CurrentThread.CurrentCulture, uiCulture = Thread.CurrentThread.CurrentUICulture;
            try
            {
                Registry.SetValue(key, "Language", "Spanish");
                LanguageMan.LoadCulure();
                Assert.Equal("es-ES", Thread.CurrentThread.CurrentUICulture.Name);
                Assert.Equal("_SPA", LanguageMan.GetExtension());
                // German is expected to fall back to English with the _ENG suffix, unlike Spanish.
                Registry.SetValue(key, "Language", "German");
                LanguageMan.LoadCulure();
                Assert.Equal("en", Thread.CurrentThread.CurrentUICulture.TwoLetterISOLanguageName);
                Assert.Equal("_ENG", LanguageMan.GetExtension());
            }
            finally
            {
                // Restores the user's value, or removes the one the test created when there was
                // none.
                if (saved != null)
                    Registry.SetValue(key, "Language", saved);
                else
                    Registry.CurrentUser.CreateSubKey(@"Software\BELLARIO_UD").DeleteValue("Language", false);
                Thread.CurrentThread.CurrentCulture = culture;
                Thread.CurrentThread.CurrentUICulture = uiCulture;
            }
        }

        [Fact]
        public void SameLevel_IsRefusedAfterOneRetryWhenTheLicenceServiceRefuses()
        {
            using (MessageBoxAnswers answers = new MessageBoxAnswers(DialogResult.Retry, DialogResult.OK))
            {
                Level_BELLARIO.Level level = new Level_BELLARIO.Level();
                // With the check refused, exactly two boxes appear. The first starts with the
                // second's non-empty text and ends with "Retry?", and once both are answered the
                // result is false with Par1 and Par2 left empty.
                Assert.False(level.SameLevel());
                Assert.True(answers.Texts.Count == 2, string.Join(" | ", answers.Texts));
                Assert.NotEmpty(answers.Texts[1]);
                Assert.StartsWith(answers.Texts[1], answers.Texts[0]);
                Assert.EndsWith("Retry?", answers.Texts[0]);
                Assert.Equal(string.Empty, level.Par1 + level.Par2);
            }
        }
    }
}
