/*
 * Drives the AlriRo controls and dialogs without a user: each test builds a form or control, fires
 * its handlers through reflection or PerformClick, and checks the resulting state, events and
 * return values. Modal dialogs are answered by a WinForms timer that keeps ticking inside their
 * message loops, and private controls are reached by field name through SaveAsTests.Get.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using AlriRo;
using Xunit;

namespace Embroidery.Tests
{
    /// <summary>019 AlriRo: the keypad, the frame and its settings dialog, the folder chooser, the skin, the tiles.</summary>
    public class AlriRoTests
    {
        /// <summary>Raises a control's event as a user's action would, through its protected OnXxx method.</summary>
        internal static void Raise(Control control, string onMethod, EventArgs e)
        {
            // GetMethod matches the exact argument type, so OnClick takes EventArgs and the mouse
            // handlers take MouseEventArgs; the call is virtual, so the control's own override
            // runs, and an unknown name fails with a NullReferenceException.
            typeof(Control).GetMethod(onMethod, BindingFlags.NonPublic | BindingFlags.Instance, null, new[] { e.GetType() }, null).Invoke(control, new object[] { e });
        }

        private static readonly MouseEventArgs LeftClick = new MouseEventArgs(MouseButtons.Left, 1, 2, 2, 0);

        [Fact]
        public void NumPad_ReportsEachKeyCodeAndClosesOnExit()
        {
            NumPadForm numPad = new NumPadForm(5, 12f) { IsUsedIncrement = true };
            List<int> codes = new List<int>();
            numPad.NumPad_Click += code => codes.Add(code);
            numPad.Show();
            // Keys are found by caption, except the increment key, which is found by position;
            // that holds only while NUMPADEXT.INCREMENT equals its index in Controls.
            Button[] keys = numPad.Controls.OfType<Button>().ToArray();
            foreach (string text in new[] { "1", "2", ".", "Del", "+/-" })
                keys.Single(k => k.Text == text).PerformClick();
            keys[(int)NumPadForm.NUMPADEXT.INCREMENT].PerformClick();
            keys.Single(k => k.Text == "Exit").PerformClick();
            // Digit keys report their own value and the other keys their NUMPADEXT code, Exit
            // included, in press order; Exit also hides the pad.
            Assert.Equal(new[] { 1, 2, (int)NumPadForm.NUMPADEXT.POINT, (int)NumPadForm.NUMPADEXT.DEL, (int)NumPadForm.NUMPADEXT.PLUSMINUS,
                                 (int)NumPadForm.NUMPADEXT.INCREMENT, (int)NumPadForm.NUMPADEXT.EXIT }, codes);
            Assert.False(numPad.Visible);
        }

        [Fact]
        public void ChangeFormProperties_KeepsTheSettingsDialogsChoicesOnOkOnly()
        {
            CustomBorderForm form = new CustomBorderForm();
            // step walks through both dialog sessions, from 0 to 3 the first time and from 3 to 5
            // the second; ticks counts across both.
            int step = 0, ticks = 0;
            using (Timer user = new Timer { Interval = 50 })
            {
                // A tick must not wait in a nested dialog (its timer would not tick again there): clicks that open
                // one are posted. The user: sets the border size on the track bar, picks Horizontal Gradient for the body, ticks
                // the body colour's Transparent box and presses Ok; the second time, changes the size and cancels.
                user.Tick += delegate
                {
                    Form[] open = Application.OpenForms.Cast<Form>().Where(f => f.Visible).ToArray();
                    // The nested track-bar and list dialogs are handled before settings, which
                    // stays visible beneath them; otherwise its step would advance again while
                    // they are open.
                    TrackBarForm trackBar = open.OfType<TrackBarForm>().FirstOrDefault();
                    ListBoxForm list = open.OfType<ListBoxForm>().FirstOrDefault();
                    CustomBorderFormSettingsForm settings = open.OfType<CustomBorderFormSettingsForm>().FirstOrDefault();
                    // After 200 ticks, about ten seconds at 50 ms, every visible modal form is
                    // aborted, so a stuck dialog cannot hang the test.
                    if (++ticks > 200)
                        foreach (Form f in open.Where(f => f.Modal)) f.DialogResult = DialogResult.Abort;
                    else if (trackBar != null)
                    {
                        // step is raised before the label click is posted, so the first visit sees
                        // 1 and sets 12; the second sees 4 and sets 30, which Cancel then
                        // discards.
                        trackBar.Controls.OfType<TrackBar>().Single().Value = step == 1 ? 12 : 30;
                        trackBar.AcceptButton.PerformClick();
                    }
                    else if (list != null)
                    {
                        list.Controls.OfType<ListBox>().Single().SelectedIndex = 2;
                        list.AcceptButton.PerformClick();
                    }
                    else if (settings != null && (step == 0 || step == 3))
                    {
                        step++;
                        // Posting lets this tick return before the track-bar dialog starts its own
                        // modal loop.
                        settings.BeginInvoke((MethodInvoker)(() => Raise(SaveAsTests.Get<Label>(settings, "lblBorderSizeValue"), "OnClick", EventArgs.Empty)));
                    }
                    else if (settings != null && step == 1)
                    {
                        step++;
                        settings.BeginInvoke((MethodInvoker)(() => Raise(SaveAsTests.Get<Label>(settings, "lblBodyStyleValue"), "OnClick", EventArgs.Empty)));
                    }
                    else if (settings != null && step == 2)
                    {
                        step++;
                        // Ticking Transparent and pressing Ok ends the first ChangeFormProperties
                        // call, which blocks until then.
                        SaveAsTests.Get<CheckBox>(settings, "chkBodyForeColor").Checked = true;
                        SaveAsTests.Get<Button>(settings, "btnOk").PerformClick();
                    }
                    else if (settings != null && step == 4)
                    {
                        step++;
                        SaveAsTests.Get<Button>(settings, "btnCancel").PerformClick();
                    }
                };
                user.Start();
                form.ChangeFormProperties();
                Assert.Equal(12, form.FormProperties.BorderSize);
                Assert.Equal(12 + 2, SaveAsTests.Get<PictureBox>(form, "pctClose").Top);
                Assert.Equal(CustomBorderFormProperties.ColorStyle.HorizontalGradient, form.FormProperties.BodyStyle);
                Assert.Equal(Color.Transparent, form.FormProperties.BodyForeColor);
                Assert.Equal(Color.White, form.FormProperties.BodyBackColor);

                // Second session: step 3 reopens the border size, picks 30 and cancels, so step
                // ends at 5 and BorderSize stays 12.
                step = 3;
                form.ChangeFormProperties();
                Assert.Equal(5, step);
                Assert.Equal(12, form.FormProperties.BorderSize);
            }
        }

        [Fact]
        public void TitleBar_BackClosesAsBackCloseAsksTheOwnerAndMaximizeToggles()
        {
            CustomBorderForm form = new CustomBorderForm { FormTitle = "Title" };
            form.InitializeFormSize(false, new Point(10, 10), new Size(400, 300));
            int closeRequests = 0;
            form.Closing_Form += () => closeRequests++;
            form.Show();
            Assert.Equal(new Size(400, 300), form.Size);
            PictureBox back = SaveAsTests.Get<PictureBox>(form, "pctBack"), close = SaveAsTests.Get<PictureBox>(form, "pctClose"), maximize = SaveAsTests.Get<PictureBox>(form, "pctMaximize");

            Raise(maximize, "OnMouseClick", LeftClick);
            Assert.True(form.IsFormMaximized);
            Assert.Equal(Screen.PrimaryScreen.Bounds.Size, form.Size);
            Raise(maximize, "OnMouseClick", LeftClick);
            Assert.False(form.IsFormMaximized);
            Assert.Equal(new Size(400, 300), form.Size);

            // Close only raises Closing_Form, and only once; the form stays visible, leaving the
            // closing to that event's handler.
            Raise(close, "OnMouseClick", LeftClick);
            Assert.Equal(1, closeRequests);
            Assert.True(form.Visible);

            // Presetting Close shows that the Back click overwrites ReturnValue with Back before
            // it hides the form.
            form.ReturnValue = CustomBorderForm.RETURN_VALUE.Close;
            Raise(back, "OnMouseClick", LeftClick);
            Assert.Equal(CustomBorderForm.RETURN_VALUE.Back, form.ReturnValue);
            Assert.False(form.Visible);
        }

        [Fact]
        public void SelectFolder_OpensASubFolderAndSelectsIt_AMissingTypedFolderIsRefused()
        {
            string root = TestFiles.NewFolder();
            string roses = Path.Combine(root, "Roses");
            Directory.CreateDirectory(roses);
            Directory.CreateDirectory(Path.Combine(root, "Tulips"));

            SelectFolderForm form = new SelectFolderForm(root);
            form.Show();
            ListBox subFolders = SaveAsTests.Get<ListBox>(form, "lsbSubFolderPaths");
            // Besides the two subfolders the list holds a "..." entry; sorting before the
            // comparison leaves the list's own order unchecked.
            Assert.Equal(new[] { "...", "Roses", "Tulips" }, subFolders.Items.Cast<string>().OrderBy(s => s));

            TextBox current = SaveAsTests.Get<TextBox>(form, "txtCurrentFolderPath");
            PictureBox ok = SaveAsTests.Get<PictureBox>(form, "pctOk");
            // Lilies was never created: Ok is refused, the form stays open, nothing is selected
            // and Ok is disabled until the root is confirmed below.
            current.Text = Path.Combine(root, "Lilies");
            Raise(ok, "OnMouseClick", LeftClick);
            Assert.True(form.Visible);
            Assert.Equal(string.Empty, form.SelectedFolderPath);
            Assert.False(ok.Enabled);

            current.Text = root;
            Raise(SaveAsTests.Get<PictureBox>(form, "pctFolderConfirm"), "OnMouseClick", LeftClick);
            subFolders.SelectedItem = "Roses";
            Raise(subFolders, "OnDoubleClick", EventArgs.Empty);
            Assert.Equal(new[] { "..." }, subFolders.Items.Cast<string>());
            Raise(ok, "OnMouseClick", LeftClick);
            Assert.False(form.Visible);
            // Backslashes become the platform separator, so the comparison holds however the form
            // joins path parts.
            Assert.Equal(roses, form.SelectedFolderPath.Replace('\\', Path.DirectorySeparatorChar));
        }

        [Fact]
        public void SelectFolder_OpensEachSubFolderFromTheFileSystemRootDownToTheChosenOne()
        {
            string roses = Path.Combine(TestFiles.NewFolder(), "Roses");
            Directory.CreateDirectory(roses);
            string top = Path.GetPathRoot(roses);

            SelectFolderForm form = new SelectFolderForm(top);
            form.Show();
            ListBox subFolders = SaveAsTests.Get<ListBox>(form, "lsbSubFolderPaths");
            // Every segment below the root is opened in turn; GetPathRoot ends with a separator,
            // so with root "/" and "/tmp/t1/Roses" Substring leaves tmp, t1 and Roses, with no
            // empty first segment.
            foreach (string name in roses.Substring(top.Length).Split(Path.DirectorySeparatorChar))
            {
                subFolders.SelectedItem = name;
                Raise(subFolders, "OnDoubleClick", EventArgs.Empty);
            }
            Assert.Equal(new[] { "..." }, subFolders.Items.Cast<string>());
            Raise(SaveAsTests.Get<PictureBox>(form, "pctOk"), "OnMouseClick", LeftClick);
            Assert.Equal(roses, form.SelectedFolderPath.Replace('\\', Path.DirectorySeparatorChar));
        }

        [Fact]
        public void Skin_FromASettingsFileColoursTheFormAndItsControls_AMissingPictureIsSavedAsOff()
        {
            string folder = TestFiles.NewFolder();
            string skin = Path.Combine(folder, "skin.xml");
            // The skin names a background picture that is never created and enables it, gives a
            // start colour but no end colour, and sets button colours, angles and the text colour.
            File.WriteAllText(skin, "<SpartacusUiSettings><BackgroundImagePath>" + Path.Combine(folder, "missing.png") + "</BackgroundImagePath>" +
                "<IsEnabledBackgroundImage>True</IsEnabledBackgroundImage><BackgroundStartColor>#102030</BackgroundStartColor>" +
                "<BackgroundGradientAngle>45</BackgroundGradientAngle><ButtonsStartColor>Red</ButtonsStartColor><ButtonsEndColor>Yellow</ButtonsEndColor>" +
                "<ButtonsGradientAngle>60</ButtonsGradientAngle><TextColor>Blue</TextColor></SpartacusUiSettings>");

            BaseFormGradient form = new BaseFormGradient();
            CustomRoundButton round = new CustomRoundButton();
            TextBox text = new TextBox();
            // Labels inside a GroupBox and inside a Panel show which containers the text colour
            // reaches; the Panel's label starts Green so that an untouched one can be told apart.
            Label inGroup = new Label();
            Label inPanel = new Label { ForeColor = Color.Green };
            GroupBox group = new GroupBox();
            group.Controls.Add(inGroup);
            Panel panel = new Panel();
            panel.Controls.Add(inPanel);
            form.Controls.AddRange(new Control[] { round, text, group, panel });

            Assert.True(form.LoadSpartacusSkin(skin));
            form.ApplySpartacusSkin();
            Assert.Equal(Color.FromArgb(0x10, 0x20, 0x30).ToArgb(), form.StartColor.ToArgb());
            Assert.Equal(Color.White, form.EndColor);
            Assert.Equal(45f, form.ColorAngle);
            Assert.Null(form.BackImage);
            Assert.Equal(Color.Red, round.StartColor);
            Assert.Equal(Color.Yellow, round.EndColor);
            Assert.Equal(60f, round.ColorAngle);
            Assert.Equal(Color.Blue, round.TextColor);
            // Text boxes become read-only; the GroupBox's label takes the text colour while the
            // Panel's keeps Green.
            Assert.True(text.ReadOnly);
            Assert.Equal(Color.Blue, inGroup.ForeColor);
            Assert.Equal(Color.Green, inPanel.ForeColor);

            string saved = Path.Combine(folder, "saved.xml");
            // Saved and reloaded, the skin shows the missing picture written back as disabled,
            // while the text colour survives.
            Assert.True(form.SaveSpartacusSkin(saved));
            Assert.True(form.LoadSpartacusSkin(saved));
            Assert.False(form.UiSettings.IsEnabledBackgroundImage);
            Assert.Equal(Color.Blue, form.UiSettings.TextColor);
            // A missing file fails to load, and a form that never loaded a skin has nothing to
            // save.
            Assert.False(form.LoadSpartacusSkin(Path.Combine(folder, "none.xml")));
            Assert.False(new BaseFormGradient().SaveSpartacusSkin(saved));
        }

        [Fact]
        public void Tiles_AClickChecksOneTileAndUnchecksTheOther_CheckBoxToggles()
        {
            Form host = new Form();
            // After construction with 2 and Add(3) there are three tiles, indexed 0 to 2, all
            // placed on host, as the Controls count confirms.
            RadioButtonExtArray tiles = new RadioButtonExtArray(host, 2);
            tiles.Add(3);
            int clicks = 0;
            tiles.RadioButton_Click += () => clicks++;
            // Clicking tile 1 and then tile 2's Label leaves only tile 2 checked; a click on the
            // label counts as one on its tile, and each click raises RadioButton_Click.
            Raise(tiles[1], "OnClick", EventArgs.Empty);
            Raise(tiles[2].Label, "OnClick", EventArgs.Empty);
            Assert.Equal(2, tiles.SelectedIndex);
            Assert.Equal(new[] { false, false, true }, Enumerable.Range(0, 3).Select(i => tiles[i].IsChecked));
            Assert.Equal(2, clicks);
            Assert.Equal(3, host.Controls.Count);

            CustomCheckBox check = new CustomCheckBox();
            List<bool> changes = new List<bool>();
            check.IsCheckedChanged += changes.Add;
            // One click on the check box's Label leaves it unchecked and raises IsCheckedChanged
            // once, with false.
            Raise(check.Controls.OfType<Label>().Single(), "OnClick", EventArgs.Empty);
            Assert.False(check.IsChecked);
            Assert.Equal(new[] { false }, changes);
        }

        [Fact]
        public void Tiles_AfterAMiddleOneIsRemovedAClickChecksTheOneClicked_ResizeKeepsThemInAHostAwayFromTheOrigin()
        {
            Form form = new Form();
            // The host sits at (200, 150) in its form, so tiles placed in form coordinates rather
            // than the host's would fall outside its 300 by 200 client area.
            Panel host = new Panel { Location = new Point(200, 150), Size = new Size(300, 200) };
            form.Controls.Add(host);
            RadioButtonExtArray tiles = new RadioButtonExtArray(host, 2);
            tiles.Add(3);
            // Removing tile 0 shifts the rest down, so a click on the tile now at index 1 must
            // select index 1, not its former index.
            tiles.RemoveAtIndex(0);
            Raise(tiles[1], "OnClick", EventArgs.Empty);
            Assert.Equal(1, tiles.SelectedIndex);
            Assert.True(tiles[1].IsChecked);

            tiles.Resize();
            Assert.True(host.ClientRectangle.Contains(tiles[1].Bounds));
        }

        [Fact]
        public void Buttons_FollowTheMouse_DisabledOnesShowTheirDisabledLookAndIgnoreIt()
        {
            CustomRoundButton round = new CustomRoundButton();
            // The round button's state follows the mouse: Hot on enter, Pressed on a left press,
            // and Normal once it is dragged to x = -5, outside the button.
            Raise(round, "OnMouseEnter", EventArgs.Empty);
            Assert.Equal(System.Windows.Forms.VisualStyles.PushButtonState.Hot, round.ButtonState);
            Raise(round, "OnMouseDown", LeftClick);
            Assert.Equal(System.Windows.Forms.VisualStyles.PushButtonState.Pressed, round.ButtonState);
            Raise(round, "OnMouseMove", new MouseEventArgs(MouseButtons.Left, 0, -5, 2, 0));
            Assert.Equal(System.Windows.Forms.VisualStyles.PushButtonState.Normal, round.ButtonState);
            round.Enabled = false;
            Assert.Equal(System.Windows.Forms.VisualStyles.PushButtonState.Disabled, round.ButtonState);

            // Each image is one solid 8 by 8 colour, and shown draws the button into a bitmap and
            // samples its centre, so a single pixel tells the states apart.
            Func<Color, Bitmap> swatch = color => { Bitmap b = new Bitmap(8, 8); using (Graphics g = Graphics.FromImage(b)) g.Clear(color); return b; };
            PictureButton picture = new PictureButton { Size = new Size(8, 8), MouseUpImage = swatch(Color.Red), MouseDownImage = swatch(Color.Blue), DisabledImage = swatch(Color.Gray) };
            Func<int> shown = () => { using (Bitmap b = new Bitmap(8, 8)) { picture.DrawToBitmap(b, new Rectangle(0, 0, 8, 8)); return b.GetPixel(4, 4).ToArgb(); } };
            int downs = 0;
            picture.MouseDown += delegate { downs++; };
            Assert.Equal(Color.Red.ToArgb(), shown());
            Raise(picture, "OnMouseDown", LeftClick);
            Assert.Equal(Color.Blue.ToArgb(), shown());
            // IsEnabled is the button's own flag, apart from Enabled: once it is false, the
            // disabled image shows and a press no longer raises MouseDown, so downs stays at 1.
            picture.IsEnabled = false;
            Raise(picture, "OnMouseDown", LeftClick);
            Assert.Equal(Color.Gray.ToArgb(), shown());
            Assert.Equal(1, downs);
        }
    }
}
