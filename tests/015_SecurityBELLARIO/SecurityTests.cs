using System.Collections.Generic;
using System.Windows.Forms;
using Microsoft.Win32;
using Security_BELLARIO;
using Xunit;

namespace Embroidery.Tests
{
    public class SecurityTests
    {
        [Fact]
        public void ConfirmOp_RemembersDontAskOnlyWhenTickedAndConfirmed()
        {
            const string settings = @"Software\BELLARIO_UD\AES\Settings";
            object saved = Registry.GetValue(@"HKEY_CURRENT_USER\" + settings, "NeedleDontAsk", null);
            Registry.CurrentUser.CreateSubKey(settings).DeleteValue("NeedleDontAsk", false);
            try
            {
                Assert.True(ConfirmOp.IsActive());
                Assert.Equal(DialogResult.Cancel, Answer(true, "btnCancel"));
                Assert.True(ConfirmOp.IsActive());
                Assert.Equal(DialogResult.OK, Answer(false, "btnOK"));
                Assert.True(ConfirmOp.IsActive());
                Assert.Equal(DialogResult.OK, Answer(true, "btnOK"));
                Assert.False(ConfirmOp.IsActive());
            }
            finally
            {
                Registry.CurrentUser.CreateSubKey(settings).DeleteValue("NeedleDontAsk", false);
                if (saved != null)
                    Registry.SetValue(@"HKEY_CURRENT_USER\" + settings, "NeedleDontAsk", saved, RegistryValueKind.DWord);
            }
        }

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
                dialog.SetCurrentSystem("Edit II Full Option (demo)");
                Assert.Equal("Edit II", dialog.GetCurrentSystem());
                dialog.SetCurrentSystem("Punch Entry Offer");
                Assert.Equal("Punch Entry", dialog.GetCurrentSystem());
                dialog.SetCurrentSystem("Advanced");
                Assert.Equal("Punch Entry", dialog.GetCurrentSystem());
                dialog.SetCurrentSystem(1);
                Assert.Equal("Punch Entry Offer", dialog.GetCurrentSystem());
            }
        }

        [Fact]
        public void SameLevel_IsRefusedAfterOneRetryWhenTheLicenceServiceRefuses()
        {
            using (MessageBoxAnswers answers = new MessageBoxAnswers(DialogResult.Retry, DialogResult.OK))
            {
                Level_BELLARIO.Level level = new Level_BELLARIO.Level();
                Assert.False(level.SameLevel());
                Assert.Equal(2, answers.Texts.Count);
                Assert.NotEmpty(answers.Texts[1]);
                Assert.StartsWith(answers.Texts[1], answers.Texts[0]);
                Assert.EndsWith("Retry?", answers.Texts[0]);
                Assert.Equal(string.Empty, level.Par1 + level.Par2);
            }
        }
    }
}
