/*
 * Paints the Elegant.Ui backstage check marks, separator, group box and slider through their paint
 * managers into bitmaps. For the glyphs the painted centre pixel is checked; otherwise each state
 * only has to paint without throwing. CentreAfter clears a 40×40 bitmap to black and reads pixel
 * (20, 20), so a result that is not black means the glyph painted over the centre. The State
 * overrides of StateCheckBox and StateRadioButton let every state value be painted without real
 * mouse input. The glyph cache, the disabled text colour and the slider's thumb looks under each
 * orientation and tick style are also checked.
 */
using System;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;
using Elegant.Ui;
using Elegant.Ui.Common.Theme.System;
using Elegant.Ui.CommonFiles;
using Xunit;

namespace Embroidery.Tests
{
    /// <summary>013's paint managers render the Elegant.Ui controls into bitmaps, state by state.</summary>
    public class PaintManagerTests
    {
        /// <summary>A check box or radio button shown in a given state.</summary>
        private class StateCheckBox : Elegant.Ui.CheckBox { public int Forced; public override int State { get { return Forced; } } }
        /// <summary>
        /// Forced is set before each render and read back as State.
        /// </summary>
        private class StateRadioButton : Elegant.Ui.RadioButton { public int Forced; public override int State { get { return Forced; } } }

        private static Color CentreAfter(Action<Graphics> paint)
        {
            using (Bitmap bitmap = new Bitmap(40, 40))
            {
                using (Graphics g = Graphics.FromImage(bitmap))
                {
                    // On black, anything drawn in another colour shows as a change.
                    g.Clear(Color.Black);
                    paint(g);
                }
                return bitmap.GetPixel(20, 20);
            }
        }

        [Fact]
        public void BackstageCheckMarks_PaintEveryState()
        {
            StateCheckBox checkBox = new StateCheckBox { Size = new Size(40, 40) };
            BackstageViewCheckBoxPaintManager manager = new BackstageViewCheckBoxPaintManager();
            // Every member of the state enum is painted, so a state without a glyph shows as an
            // unchanged black centre or as an exception.
            foreach (int state in Enum.GetValues(typeof(Elegant.Ui.CommonFiles.CheckBoxState)))
            {
                checkBox.Forced = state;
                // ToArgb compares the colour values alone; Color equality also compares whether a
                // colour is named, so Color.Black would never equal a read pixel.
                Assert.NotEqual(Color.Black.ToArgb(), CentreAfter(g => manager.GetCheckMarkGlyph(checkBox).Render(checkBox, g, new Rectangle(0, 0, 40, 40))).ToArgb());
            }
            StateRadioButton radio = new StateRadioButton { Size = new Size(40, 40) };
            BackstageViewRadioButtonPaintManager radioManager = new BackstageViewRadioButtonPaintManager();
            foreach (int state in Enum.GetValues(typeof(Elegant.Ui.CommonFiles.RadioButtonState)))
            {
                radio.Forced = state;
                Assert.NotEqual(Color.Black.ToArgb(), CentreAfter(g => radioManager.GetCheckMarkGlyph(radio).Render(radio, g, new Rectangle(0, 0, 40, 40))).ToArgb());
            }
            // A disabled check box's text takes this fixed grey.
            Assert.Equal(Color.FromArgb(177, 177, 177), new BackstageViewCheckBoxPaintManager().GetTextColor(new Elegant.Ui.CheckBox { Enabled = false }));
        }

        [Fact]
        public void BackstageSeparator_TilesItsTextureWithBoldCaption()
        {
            Separator separator = new Separator { Text = "Options", Size = new Size(40, 40) };
            BackstageViewSeparatorPaintManager manager = new BackstageViewSeparatorPaintManager();
            Assert.NotEqual(Color.Black.ToArgb(), CentreAfter(g => manager.GetBackgroundGlyph(separator).Render(separator, g, new Rectangle(0, 0, 40, 40))).ToArgb());
            // The size comes from Control.DefaultFont plus 2, not from the 30-point font passed
            // in; the NativeFont is disposed by the using.
            using (NativeFont font = manager.ModifyTextFont(separator, new Font(FontFamily.GenericSansSerif, 30)))
                Assert.Equal(System.Windows.Forms.Control.DefaultFont.Size + 2, font.Font.Size);
            using (Bitmap bitmap = new Bitmap(100, 30))
            {
                separator.PaintManager = manager;
                separator.Size = bitmap.Size;
                // With the manager attached, DrawToBitmap runs the control's whole paint path; it
                // passes if nothing throws.
                separator.DrawToBitmap(bitmap, new Rectangle(Point.Empty, bitmap.Size));
            }
        }

        [Fact]
        public void Repaints_ReuseOneGlyphPerLook()
        {
            Separator separator = new Separator();
            BackstageViewSeparatorPaintManager separatorManager = new BackstageViewSeparatorPaintManager();
            // Repeated requests with the same look return the same glyph instance, not a new one.
            Assert.Same(separatorManager.GetBackgroundGlyph(separator), separatorManager.GetBackgroundGlyph(separator));
            StateCheckBox checkBox = new StateCheckBox();
            BackstageViewCheckBoxPaintManager checkBoxManager = new BackstageViewCheckBoxPaintManager();
            Assert.Same(checkBoxManager.GetCheckMarkGlyph(checkBox), checkBoxManager.GetCheckMarkGlyph(checkBox));
        }

        [Fact]
        public void GroupBoxAndSlider_PaintEnabledDisabledAndEachThumbPlacement()
        {
            using (Form form = new Form())
            {
                Elegant.Ui.GroupBox groupBox = new Elegant.Ui.GroupBox { Text = "Frame", Size = new Size(120, 60) };
                Slider slider = new Slider { Size = new Size(160, 40) };
                form.Controls.Add(groupBox);
                form.Controls.Add(slider);
                // Without a window the group box's frame goes through gdi32 regions, which Mono lacks.
                Assert.NotEqual(IntPtr.Zero, groupBox.Handle);
                foreach (bool enabled in new[] { true, false })
                {
                    // Both controls are painted enabled, then disabled.
                    groupBox.Enabled = slider.Enabled = enabled;
                    using (Bitmap bitmap = new Bitmap(120, 60))
                    using (Graphics g = Graphics.FromImage(bitmap))
                    {
                        groupBox.PaintManager.PaintBorder(groupBox, g);
                        groupBox.PaintManager.PaintText(groupBox, g);
                    }
                    PaintSlider(slider);
                }
                slider.Enabled = true;
                // OnMouseEnter and OnMouseDown are protected, so they are invoked by reflection on
                // the thumb to give its hover and pressed looks.
                MethodInfo mouseEnter = typeof(System.Windows.Forms.Control).GetMethod("OnMouseEnter", BindingFlags.NonPublic | BindingFlags.Instance);
                MethodInfo mouseDown = typeof(System.Windows.Forms.Control).GetMethod("OnMouseDown", BindingFlags.NonPublic | BindingFlags.Instance);
                foreach (Orientation orientation in new[] { Orientation.Horizontal, Orientation.Vertical })
                    foreach (TickStyle ticks in new[] { TickStyle.TopLeft, TickStyle.Both, TickStyle.BottomRight })
                    {
                        slider.Orientation = orientation;
                        slider.TickStyle = ticks;
                        // The long side follows the orientation: 160 wide when horizontal, 160
                        // tall when vertical.
                        slider.Size = orientation == Orientation.Horizontal ? new Size(160, 40) : new Size(40, 160);
                        PaintSlider(slider);
                        mouseEnter.Invoke(slider.Thumb, new object[] { EventArgs.Empty });
                        PaintSlider(slider);
                        mouseDown.Invoke(slider.Thumb, new object[] { new MouseEventArgs(MouseButtons.Left, 1, 1, 1, 0) });
                        // The pressed state is confirmed before the pressed look is painted.
                        Assert.True(slider.Thumb.MousePressing);
                        PaintSlider(slider);
                    }
            }
        }

        /// <summary>The slider's buttons, track, thumb and ticks through its paint manager; the thumb shows its bitmap.</summary>
        private static void PaintSlider(Slider slider)
        {
            SliderPaintManagerBase manager = slider.PaintManager;
            // The slider's default manager is expected to be SliderPaintManager.
            Assert.IsType<SliderPaintManager>(manager);
            foreach (Elegant.Ui.Control part in new Elegant.Ui.Control[] { slider.PreviousButton, slider.NextButton, slider.Track, slider.Thumb })
                using (Bitmap bitmap = new Bitmap(Math.Max(1, part.Width), Math.Max(1, part.Height)))
                using (Graphics g = Graphics.FromImage(bitmap))
                {
                    PaintEventArgs e = new PaintEventArgs(g, part.ClientRectangle);
                    if (part is SliderButton) manager.PaintButton((SliderButton)part, e);
                    else if (part is SliderTrack) manager.PaintTrack((SliderTrack)part, e);
                    else manager.PaintThumb((SliderThumb)part, e);
                    // Only the enabled thumb's centre is checked, for the grey of its bitmap;
                    // disabled thumbs and the other parts only have to paint without throwing.
                    if (part is SliderThumb && part.Enabled)
                        Assert.Equal(Color.FromArgb(192, 192, 192), bitmap.GetPixel(part.Width / 2, part.Height / 2));
                }
            using (Bitmap bitmap = new Bitmap(slider.Width, slider.Height))
            using (Graphics g = Graphics.FromImage(bitmap))
                manager.DrawTick(slider, new Rectangle(10, 10, 4, 4), new PaintEventArgs(g, slider.ClientRectangle));
        }
    }
}
