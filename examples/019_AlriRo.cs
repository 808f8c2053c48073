/*
 * Runs one window built on CustomBorderForm that brings the library's controls together. It holds
 * a value box edited through a keypad dialog, buttons for a folder chooser, frame settings and a
 * skinned gradient form, a check box that shows or hides a row of colour tiles, and a picture
 * button. A status label reports each choice. The window's ReturnValue is printed once
 * Application.Run returns, which is after the window has closed.
 */
using System;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Windows.Forms;
using AlriRo;

namespace Examples
{
    public static partial class Example
    {
        /// <summary>
        /// 019's forms and controls in one window, as a host program would join them: a CustomBorderForm
        /// (its close button ends the window, Back returns) whose buttons open the keypad into a value box,
        /// the folder chooser, the frame settings and a skinned BaseFormGradient (skin file: args[0], else
        /// SpartacusUiSettings.xml in the temporary folder, written with the defaults when missing).
        /// </summary>
        public static void AlriRo(string[] args)
        {
            // The skin path falls back to SpartacusUiSettings.xml in the temporary folder;
            // ShowSkinnedForm writes defaults there when loading fails and no file exists.
            string skinPath = args.Length > 0 ? args[0] : Path.Combine(Path.GetTempPath(), "SpartacusUiSettings.xml");
            AlriRoWindow window = new AlriRoWindow(skinPath);
            Application.Run(window);
            Console.WriteLine("Closed: " + window.ReturnValue);
        }

        private class AlriRoWindow : CustomBorderForm
        {
            /// <summary>
            /// These are fields so that the keypad handler and the button delegates can reach the
            /// value box and the status label.
            /// </summary>
            private readonly TextBox txtValue = new TextBox { Location = new Point(150, 75), Size = new Size(160, 26), Text = "0" };
            private readonly Label lblStatus = new Label { Location = new Point(30, 440), Size = new Size(640, 24), BackColor = Color.White };

            public AlriRoWindow(string skinPath)
            {
                FormTitle = "AlriRo";
                InitializeFormSize(false, new Point(40, 40), new Size(700, 500));
                Closing_Form += CloseApplication;

                Controls.Add(new CustomLabel { Text = "Value", Location = new Point(30, 70), Size = new Size(110, 36), StartColor = Color.LightSteelBlue, EndColor = Color.White, ColorAngle = 90 });
                Controls.Add(txtValue);
                AddButton("Keypad", 330, 65, ShowNumPad);
                AddButton("Folder", 30, 130, delegate
                {
                    SelectFolderForm folders = new SelectFolderForm(Environment.GetFolderPath(Environment.SpecialFolder.Desktop));
                    folders.ShowDialog(this);
                    lblStatus.Text = "Folder: " + folders.SelectedFolderPath;
                });
                AddButton("Frame", 170, 130, delegate { ChangeFormProperties(); });
                AddButton("Skin", 310, 130, delegate { ShowSkinnedForm(skinPath); });

                CustomCheckBox chkTiles = new CustomCheckBox { Location = new Point(30, 190), LabelText = "Tiles" };
                Controls.Add(chkTiles);
                Panel pnlTiles = new Panel { Location = new Point(30, 250), Size = new Size(420, 180), BackColor = Color.White };
                Controls.Add(pnlTiles);
                // The tile array places its buttons inside pnlTiles; Resize runs after all three
                // tiles are added, so it lays out the full set.
                RadioButtonExtArray tiles = new RadioButtonExtArray(pnlTiles, 3);
                tiles.Add(Swatch(Color.Red), "Red");
                tiles.Add(Swatch(Color.Green), "Green");
                tiles.Add(Swatch(Color.Blue), "Blue");
                tiles.Resize();
                // The status shows the FileName of the tile at SelectedIndex after each click.
                tiles.RadioButton_Click += delegate { lblStatus.Text = "Tile: " + tiles[tiles.SelectedIndex].FileName; };
                // Unchecking Tiles hides the array and checking it shows the array again.
                chkTiles.IsCheckedChanged += delegate (bool isChecked) { tiles.IsVisible = isChecked; };

                PictureButton picture = new PictureButton { Location = new Point(480, 250), Size = new Size(96, 96), Text = "Picture", MouseUpImage = Swatch(Color.Orange), MouseDownImage = Swatch(Color.DarkOrange), IsVisibleBorder = true };
                picture.Click += delegate { lblStatus.Text = "PictureButton clicked"; };
                Controls.Add(picture);
                Controls.Add(lblStatus);
            }

            private void AddButton(string text, int x, int y, EventHandler click)
            {
                // Every button gets the same size and gradient, so only its text, position and
                // click handler differ.
                CustomRoundButton button = new CustomRoundButton { Text = text, Location = new Point(x, y), Size = new Size(120, 44), StartColor = Color.SteelBlue, EndColor = Color.White, ColorAngle = 90 };
                button.Click += click;
                Controls.Add(button);
            }

            /// <summary>The keypad's caller part: each key code edits the value box; Exit closes the pad.</summary>
            private void ShowNumPad(object sender, EventArgs e)
            {
                // A new pad is built on each call with IsUsedIncrement on and a step of 0.5, so
                // its increment and decrement keys add or subtract 0.5.
                NumPadForm numPad = new NumPadForm(5, 14f) { IsUsedIncrement = true, Increment = 0.5m, Size = new Size(260, 320) };
                numPad.NumPad_Click += delegate (int code)
                {
                    // A lone 0 counts as empty, so the first digit replaces it instead of making a
                    // leading zero: 0 followed by 7 gives 7.
                    string text = txtValue.Text == "0" ? "" : txtValue.Text;
                    decimal value;
                    // Codes up to 9 are digits and the rest are compared with NUMPADEXT values. A
                    // point is added only once, DEL drops the last character and PLUSMINUS toggles
                    // a leading minus. Increment and decrement parse with the invariant culture,
                    // treating empty text as 0, so 2.5 becomes 3.0; text that does not parse, such
                    // as a lone minus, is left as it is.
                    if (code <= 9)
                        text += code.ToString();
                    else if (code == (int)NumPadForm.NUMPADEXT.POINT && !text.Contains("."))
                        text += ".";
                    else if (code == (int)NumPadForm.NUMPADEXT.DEL && text.Length > 0)
                        text = text.Substring(0, text.Length - 1);
                    else if (code == (int)NumPadForm.NUMPADEXT.PLUSMINUS)
                        text = text.StartsWith("-") ? text.Substring(1) : "-" + text;
                    else if ((code == (int)NumPadForm.NUMPADEXT.INCREMENT || code == (int)NumPadForm.NUMPADEXT.DECREMENT)
                             && decimal.TryParse(text.Length > 0 ? text : "0", NumberStyles.Number, CultureInfo.InvariantCulture, out value))
                        text = (code == (int)NumPadForm.NUMPADEXT.INCREMENT ? value + numPad.Increment : value - numPad.Increment).ToString(CultureInfo.InvariantCulture);
                    // An empty result is shown as 0, for example after DEL on a one-digit value.
                    txtValue.Text = text.Length > 0 ? text : "0";
                };
                // ShowDialog blocks until the pad closes, and key codes reach the handler above
                // while the pad is open.
                numPad.ShowDialog(this);
            }

            private static void ShowSkinnedForm(string skinPath)
            {
                BaseFormGradient form = new BaseFormGradient { Text = "Skin: " + skinPath, ClientSize = new Size(420, 280) };
                form.Controls.Add(new CustomButton { Text = "CustomButton", Location = new Point(20, 20), Size = new Size(160, 44) });
                form.Controls.Add(new CustomLabel { Text = "CustomLabel", Location = new Point(200, 20), Size = new Size(160, 44) });
                form.Controls.Add(new NumericUpDownExt { Location = new Point(20, 90), Size = new Size(100, 26), Value = 3 });
                form.Controls.Add(new Label { Text = "Label", Location = new Point(200, 90), AutoSize = true });
                form.Controls.Add(new CustomCheckBox { LabelText = "Check", Location = new Point(20, 140) });
                // Defaults are saved only when loading fails and no file exists, so an existing
                // file that cannot be loaded is left as it is; the skin is applied in either case.
                if (!form.LoadSpartacusSkin(skinPath) && !File.Exists(skinPath))
                    form.SaveSpartacusSkin();
                form.ApplySpartacusSkin();
                form.ShowDialog();
            }

            private static Bitmap Swatch(Color color)
            {
                // Makes a 64 by 64 bitmap filled with one colour, used as the tile and picture
                // button images.
                Bitmap bitmap = new Bitmap(64, 64);
                using (Graphics g = Graphics.FromImage(bitmap))
                    g.Clear(color);
                return bitmap;
            }
        }
    }
}
