/*
 * Paints the parts of a slider in the system look. Track, thumb and tick drawing first ask
 * UxThemeHandleCache for a "TRACKBAR" theme handle on the part being painted. A non-zero handle
 * draws visual-style parts, while a zero handle falls back to system pens and brushes or to
 * bitmaps from Resources. The step buttons are always drawn by hand as outlined ellipses with a
 * minus or plus sign. Every glyph getter returns null, so these parts are painted by the Paint and
 * Draw overrides, and the size methods give layout the dimensions those overrides work with.
 */
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using Elegant.Ui.Properties;

namespace Elegant.Ui.Common.Theme.System
{
      /// <summary>
      /// Holds no fields; every result is computed from the part passed in, so one instance can
      /// serve any number of sliders.
      /// </summary>
      public class SliderPaintManager : global::Elegant.Ui.CommonFiles.SliderPaintManagerBase
      {
            /// <summary>
            /// Draws the button as a filled, outlined ellipse whose fill follows the button state,
            /// then a two-pixel sign. The sign is a horizontal bar for every direction, plus a
            /// vertical bar for Next.
            /// </summary>
            public override void PaintButton(SliderButton button, PaintEventArgs e)
            {
                  global::System.Drawing.Rectangle clientRectangle = button.ClientRectangle;
                  // Shrinks the rectangle by one pixel because an outline drawn on a rectangle
                  // reaches its right and bottom edges; a 20x20 client area becomes a 19x19 box,
                  // so the outline stays inside the control.
                  clientRectangle.Size -= new Size(1, 1);
                  // The caller's smoothing mode is saved here and restored in the finally block.
                  // The finally block also runs on the disabled early return, so anti-aliasing
                  // does not leak into later painting.
                  SmoothingMode smoothingMode = e.Graphics.SmoothingMode;
                  try
                  {
                        e.Graphics.SmoothingMode = SmoothingMode.HighQuality;
                        // A disabled button gets a dark gray fill and outline and returns before
                        // the sign is drawn, so it shows no minus or plus.
                        if (!button.Enabled)
                        {
                              using (SolidBrush solidBrush = new SolidBrush(Color.DarkGray))
                              {
                                    e.Graphics.FillEllipse(solidBrush, clientRectangle);
                              }
                              e.Graphics.DrawEllipse(SystemPens.ControlDarkDark, clientRectangle);
                              return;
                        }
                        Brush brush;
                        // Pressing wins over hovering, so a button that is both shows the
                        // ControlLight fill. System brushes and pens are shared objects and are
                        // not disposed here.
                        if (button.MousePressing)
                        {
                              brush = SystemBrushes.ControlLight;
                        }
                        else if (button.Hovered)
                        {
                              brush = SystemBrushes.ControlLightLight;
                        }
                        else
                        {
                              brush = SystemBrushes.Control;
                        }
                        e.Graphics.FillEllipse(brush, clientRectangle);
                        e.Graphics.DrawEllipse(SystemPens.ControlDarkDark, clientRectangle);
                  }
                  finally
                  {
                        e.Graphics.SmoothingMode = smoothingMode;
                  }
                  // The sign is drawn after the smoothing mode is restored, so its lines use the
                  // caller's mode. Example for a 19x19 box at the origin: the bar runs from (5,
                  // 10) to (15, 10), and for Next the vertical bar runs from (10, 5) to (10, 15).
                  // The centre uses halves of Width and Height measured from the origin, which
                  // matches a client rectangle at (0, 0).
                  using (Pen pen = new Pen(SystemColors.ControlDarkDark, 2f))
                  {
                        e.Graphics.DrawLine(pen, new Point(clientRectangle.Left + 5, clientRectangle.Height / 2 + 1), new Point(clientRectangle.Right - 4, clientRectangle.Height / 2 + 1));
                        if (button.Direction == PreviousNextDirection.Next)
                        {
                              e.Graphics.DrawLine(pen, new Point(clientRectangle.Width / 2 + 1, clientRectangle.Top + 5), new Point(clientRectangle.Width / 2 + 1, clientRectangle.Bottom - 4));
                        }
                  }
            }

            /// <summary>
            /// Returns null because buttons are painted by PaintButton, not through a glyph. The
            /// track, thumb and tick getters below do the same, leaving the work to their Paint and
            /// Draw counterparts.
            /// </summary>
            public override Glyph GetButtonGlyph(SliderButton button)
            {
                  return null;
            }

            public override Size GetButtonSize(SliderButton button)
            {
                  // 20x20 is the size before ContentScale.ScaleSize; the 5 and 4 pixel sign insets
                  // in PaintButton are not scaled.
                  return ContentScale.ScaleSize(new Size(20, 20));
            }

            public override Glyph GetTrackGlyph(SliderTrack track)
            {
                  return null;
            }

            public override Glyph GetThumbGlyph(SliderThumb thumb)
            {
                  return null;
            }

            public override Glyph GetTickGlyph(Slider slider)
            {
                  return null;
            }

            /// <summary>
            /// Themed tracks are drawn as a 4-pixel band centred across the client area, always in
            /// the Normal state. Without a theme handle, the classic three-line track is drawn
            /// instead.
            /// </summary>
            public override void PaintTrack(SliderTrack track, PaintEventArgs e)
            {
                  nint themeHandle = UxThemeHandleCache.GetThemeHandle(track, "TRACKBAR");
                  if (themeHandle != global::System.IntPtr.Zero)
                  {
                        int partId;
                        int stateId;
                        global::System.Drawing.Rectangle clientRectangle = track.ClientRectangle;
                        if (track.Slider.Orientation == Orientation.Horizontal)
                        {
                              partId = Convert.ToInt32(UxThemePart.HorizontalTrack);
                              stateId = Convert.ToInt32(UxThemeState.Normal);
                              // Example: a client height of 21 gives Y = (21 - 4) / 2 = 8, so the
                              // band covers rows 8 to 11. With an odd remainder, the extra pixel
                              // lands below the band.
                              clientRectangle.Y = (clientRectangle.Height - 4) / 2;
                              clientRectangle.Height = 4;
                        }
                        else
                        {
                              partId = Convert.ToInt32(UxThemePart.VerticalTrack);
                              stateId = Convert.ToInt32(UxThemeState.Normal);
                              // The vertical case centres the band horizontally in the same way,
                              // changing X and Width instead.
                              clientRectangle.X = (clientRectangle.Width - 4) / 2;
                              clientRectangle.Width = 4;
                        }
                        UxThemeUtilities.DrawThemeBackground(track, themeHandle, e.Graphics, partId, stateId, clientRectangle, true);
                        return;
                  }
                  PaintTrackNonThemed(track, e);
            }

            protected override int GetTrackThickness(SliderTrack track)
            {
                  // The 4-pixel thickness matches the themed band and sets where the classic lines
                  // go.
                  return 4;
            }

            /// <summary>
            /// Draws three one-pixel lines along the track: ControlDark at the offset,
            /// ControlDarkDark one pixel in, and ControlLightLight three pixels in, leaving the
            /// third row of the 4-pixel band unpainted. Example: a horizontal track of height 21
            /// gives y = 8 and lines on rows 8, 9 and 11.
            /// </summary>
            private void PaintTrackNonThemed(SliderTrack track, PaintEventArgs e)
            {
                  int trackThickness = GetTrackThickness(track);
                  global::System.Drawing.Rectangle clientRectangle = track.ClientRectangle;
                  if (track.Slider.Orientation == Orientation.Horizontal)
                  {
                        int y = (track.ClientRectangle.Height - trackThickness) / 2;
                        e.Graphics.DrawLine(SystemPens.ControlDark, clientRectangle.Left, y, clientRectangle.Right, y);
                        e.Graphics.DrawLine(SystemPens.ControlDarkDark, clientRectangle.Left, y + 1, clientRectangle.Right, y + 1);
                        e.Graphics.DrawLine(SystemPens.ControlLightLight, clientRectangle.Left, y + 3, clientRectangle.Right, y + 3);
                        return;
                  }
                  int x = (track.ClientRectangle.Width - trackThickness) / 2;
                  e.Graphics.DrawLine(SystemPens.ControlDark, x, clientRectangle.Top, x, clientRectangle.Bottom);
                  e.Graphics.DrawLine(SystemPens.ControlDarkDark, x + 1, clientRectangle.Top, x + 1, clientRectangle.Bottom + 1);
                  e.Graphics.DrawLine(SystemPens.ControlLightLight, x + 3, clientRectangle.Top, x + 3, clientRectangle.Bottom);
            }

            /// <summary>
            /// Chooses a theme part from the orientation and tick style, then either a theme state
            /// or a bitmap with padding for classic drawing. Themed drawing uses partId and
            /// stateId. Classic drawing renders the chosen bitmap through a TextureGlyph.
            /// </summary>
            public override void PaintThumb(SliderThumb thumb, PaintEventArgs e)
            {
                  nint themeHandle = UxThemeHandleCache.GetThemeHandle(thumb, "TRACKBAR");
                  bool isThemed = themeHandle != global::System.IntPtr.Zero;
                  int partId;
                  // Starts at 0; every branch that reaches drawing with a theme handle overwrites
                  // it with Pressed, Hot or Normal.
                  int stateId = 0;
                  global::System.Drawing.Rectangle clientRectangle = thumb.ClientRectangle;
                  // Stays null on the themed path, where only partId and stateId are used.
                  Image image = null;
                  Padding padding = default(Padding);
                  if (thumb.Slider.Orientation == Orientation.Horizontal)
                  {
                        TickStyle tickStyle = thumb.Slider.TickStyle;
                        // TopLeft selects the top thumb part and images, and Both selects the
                        // two-sided ones. The default branch serves both BottomRight and None with
                        // the bottom ones.
                        switch (tickStyle)
                        {
                              case TickStyle.TopLeft:
                                    if (!isThemed)
                                    {
                                          // Classic padding is 1 on the side toward the ticks and
                                          // 2 on the others, and this holds for every orientation.
                                          // Both uses 2 on all sides.
                                          padding = new Padding(2, 1, 2, 2);
                                    }
                                    partId = Convert.ToInt32(UxThemePart.HorizontalThumbTop);
                                    // A disabled thumb returns here, before any state or image is
                                    // chosen, so nothing is painted for it in either mode.
                                    if (!thumb.Enabled)
                                    {
                                          return;
                                    }
                                    // Capture counts as pressing, so the thumb keeps its pressed
                                    // look while a drag holds the mouse capture, even when
                                    // MousePressing is false.
                                    if (thumb.MousePressing || thumb.Capture)
                                    {
                                          if (isThemed)
                                          {
                                                stateId = Convert.ToInt32(UxThemeState.Pressed);
                                          }
                                          else
                                          {
                                                image = SliderThumbTopPressing;
                                          }
                                    }
                                    else if (thumb.Hovered)
                                    {
                                          // Hovering maps to the Hot theme state. The classic path
                                          // has no hover bitmap and reuses the normal one, so
                                          // hover is only visible with themes.
                                          if (isThemed)
                                          {
                                                stateId = Convert.ToInt32(UxThemeState.Hot);
                                          }
                                          else
                                          {
                                                image = SliderThumbTopNormal;
                                          }
                                    }
                                    else if (isThemed)
                                    {
                                          stateId = Convert.ToInt32(UxThemeState.Normal);
                                    }
                                    else
                                    {
                                          image = SliderThumbTopNormal;
                                    }
                                    break;
                              case TickStyle.Both:
                                    partId = Convert.ToInt32(UxThemePart.HorizontalThumb);
                                    if (!isThemed)
                                    {
                                          padding = new Padding(2);
                                    }
                                    if (!thumb.Enabled)
                                    {
                                          return;
                                    }
                                    if (thumb.MousePressing || thumb.Capture)
                                    {
                                          if (isThemed)
                                          {
                                                stateId = Convert.ToInt32(UxThemeState.Pressed);
                                          }
                                          else
                                          {
                                                image = SliderThumbHorizontalBothPressing;
                                          }
                                    }
                                    else if (thumb.Hovered)
                                    {
                                          if (isThemed)
                                          {
                                                stateId = Convert.ToInt32(UxThemeState.Hot);
                                          }
                                          else
                                          {
                                                image = SliderThumbHorizontalBothNormal;
                                          }
                                    }
                                    else if (isThemed)
                                    {
                                          stateId = Convert.ToInt32(UxThemeState.Normal);
                                    }
                                    else
                                    {
                                          image = SliderThumbHorizontalBothNormal;
                                    }
                                    break;
                              default:
                                    partId = Convert.ToInt32(UxThemePart.HorizontalThumbBottom);
                                    if (!isThemed)
                                    {
                                          padding = new Padding(2, 2, 2, 1);
                                    }
                                    if (!thumb.Enabled)
                                    {
                                          return;
                                    }
                                    if (thumb.MousePressing || thumb.Capture)
                                    {
                                          if (isThemed)
                                          {
                                                stateId = Convert.ToInt32(UxThemeState.Pressed);
                                          }
                                          else
                                          {
                                                image = SliderThumbBottomPressing;
                                          }
                                    }
                                    else if (thumb.Hovered)
                                    {
                                          if (isThemed)
                                          {
                                                stateId = Convert.ToInt32(UxThemeState.Hot);
                                          }
                                          else
                                          {
                                                image = SliderThumbBottomNormal;
                                          }
                                    }
                                    else if (isThemed)
                                    {
                                          stateId = Convert.ToInt32(UxThemeState.Normal);
                                    }
                                    else
                                    {
                                          image = SliderThumbBottomNormal;
                                    }
                                    break;
                        }
                  }
                  else
                  {
                        // Vertical thumbs follow the same logic with the left, right and two-sided
                        // vertical parts. Their classic bitmaps come straight from Resources
                        // rather than from the overridable properties used for horizontal thumbs.
                        switch (thumb.Slider.TickStyle)
                        {
                              case TickStyle.TopLeft:
                                    partId = Convert.ToInt32(UxThemePart.VerticalThumbLeft);
                                    if (!isThemed)
                                    {
                                          padding = new Padding(1, 2, 2, 2);
                                    }
                                    if (!thumb.Enabled)
                                    {
                                          return;
                                    }
                                    if (thumb.MousePressing || thumb.Capture)
                                    {
                                          if (isThemed)
                                          {
                                                stateId = Convert.ToInt32(UxThemeState.Pressed);
                                          }
                                          else
                                          {
                                                image = Resources.SliderThumbLeftPressing;
                                          }
                                    }
                                    else if (thumb.Hovered)
                                    {
                                          if (isThemed)
                                          {
                                                stateId = Convert.ToInt32(UxThemeState.Hot);
                                          }
                                          else
                                          {
                                                image = Resources.SliderThumbLeftNormal;
                                          }
                                    }
                                    else if (isThemed)
                                    {
                                          stateId = Convert.ToInt32(UxThemeState.Normal);
                                    }
                                    else
                                    {
                                          image = Resources.SliderThumbLeftNormal;
                                    }
                                    break;
                              case TickStyle.Both:
                                    partId = Convert.ToInt32(UxThemePart.VerticalThumb);
                                    if (!isThemed)
                                    {
                                          padding = new Padding(2);
                                    }
                                    if (!thumb.Enabled)
                                    {
                                          return;
                                    }
                                    if (thumb.MousePressing || thumb.Capture)
                                    {
                                          if (isThemed)
                                          {
                                                stateId = Convert.ToInt32(UxThemeState.Pressed);
                                          }
                                          else
                                          {
                                                image = Resources.SliderThumbVerticalBothPressing;
                                          }
                                    }
                                    else if (thumb.Hovered)
                                    {
                                          if (isThemed)
                                          {
                                                stateId = Convert.ToInt32(UxThemeState.Hot);
                                          }
                                          else
                                          {
                                                image = Resources.SliderThumbVerticalBothNormal;
                                          }
                                    }
                                    else if (isThemed)
                                    {
                                          stateId = Convert.ToInt32(UxThemeState.Normal);
                                    }
                                    else
                                    {
                                          image = Resources.SliderThumbVerticalBothNormal;
                                    }
                                    break;
                              default:
                                    partId = Convert.ToInt32(UxThemePart.VerticalThumbRight);
                                    if (!isThemed)
                                    {
                                          padding = new Padding(2, 2, 1, 2);
                                    }
                                    if (!thumb.Enabled)
                                    {
                                          return;
                                    }
                                    if (thumb.MousePressing || thumb.Capture)
                                    {
                                          if (isThemed)
                                          {
                                                stateId = Convert.ToInt32(UxThemeState.Pressed);
                                          }
                                          else
                                          {
                                                image = Resources.SliderThumbRightPressing;
                                          }
                                    }
                                    else if (thumb.Hovered)
                                    {
                                          if (isThemed)
                                          {
                                                stateId = Convert.ToInt32(UxThemeState.Hot);
                                          }
                                          else
                                          {
                                                image = Resources.SliderThumbRightNormal;
                                          }
                                    }
                                    else if (isThemed)
                                    {
                                          stateId = Convert.ToInt32(UxThemeState.Normal);
                                    }
                                    else
                                    {
                                          image = Resources.SliderThumbRightNormal;
                                    }
                                    break;
                        }
                  }
                  // Themed drawing happens only here, after the switch, using the partId and
                  // stateId chosen above.
                  if (isThemed)
                  {
                        // For right-to-left thumbs, the part is rendered at the origin into a
                        // temporary bitmap the size of the client area, with the final argument
                        // false. That bitmap is then drawn onto the control as an image.
                        // Left-to-right thumbs are drawn directly with true.
                        if (thumb.RightToLeft == RightToLeft.Yes)
                        {
                              using (global::System.Drawing.Bitmap bitmap = new global::System.Drawing.Bitmap(clientRectangle.Width, clientRectangle.Height))
                              {
                                    using (Graphics graphics = Graphics.FromImage(bitmap))
                                    {
                                          UxThemeUtilities.DrawThemeBackground(thumb, themeHandle, graphics, partId, stateId, new global::System.Drawing.Rectangle(Point.Empty, clientRectangle.Size), false);
                                    }
                                    e.Graphics.DrawImage(bitmap, clientRectangle);
                                    // Returning inside the using block still disposes the bitmap.
                                    return;
                              }
                        }
                        UxThemeUtilities.DrawThemeBackground(thumb, themeHandle, e.Graphics, partId, stateId, clientRectangle, true);
                        return;
                  }
                  // Classic drawing puts the bitmap and padding chosen above into a new
                  // TextureGlyph on each paint, rendered over the thumb's client rectangle.
                  TextureGlyph textureGlyph = new TextureGlyph(image as Bitmap, padding);
                  textureGlyph.Render(thumb, e.Graphics, thumb.ClientRectangle);
            }

            /// <summary>
            /// Overridable hooks for the horizontal thumb bitmaps used by the classic path. Each
            /// get reads the resource again, and the hovered state reuses the Normal images.
            /// </summary>
            protected virtual Image SliderThumbBottomNormal
            {
                  get { return Resources.SliderThumbBottomNormal; }
            }

            protected virtual Image SliderThumbBottomPressing
            {
                  get { return Resources.SliderThumbBottomPressing; }
            }

            protected virtual Image SliderThumbHorizontalBothNormal
            {
                  get { return Resources.SliderThumbHorizontalBothNormal; }
            }

            protected virtual Image SliderThumbHorizontalBothPressing
            {
                  get { return Resources.SliderThumbHorizontalBothPressing; }
            }

            protected virtual Image SliderThumbTopNormal
            {
                  get { return Resources.SliderThumbTopNormal; }
            }

            protected virtual Image SliderThumbTopPressing
            {
                  get { return Resources.SliderThumbTopPressing; }
            }

            /// <summary>
            /// Chooses the themed sizes from the global UxThemeUtilities.IsThemed check rather than
            /// from the per-control theme handle used by PaintThumb. Themed thumbs are 12x19 when
            /// horizontal and the transposed 19x12 when vertical; classic ones are 10x15 and 15x10.
            /// The result then goes through ContentScale.ScaleSize.
            /// </summary>
            public override Size GetThumbSize(SliderThumb thumb)
            {
                  Size size;
                  if (UxThemeUtilities.IsThemed())
                  {
                        if (thumb.Slider.Orientation == Orientation.Horizontal)
                        {
                              size = new Size(12, 19);
                        }
                        else
                        {
                              size = new Size(19, 12);
                        }
                  }
                  else if (thumb.Slider.Orientation == Orientation.Horizontal)
                  {
                        size = new Size(10, 15);
                  }
                  else
                  {
                        size = new Size(15, 10);
                  }
                  return ContentScale.ScaleSize(size);
            }

            public override int GetThumbOffset(SliderThumb thumb)
            {
                  // The thumb is not shifted from the position computed for it.
                  return 0;
            }

            /// <summary>
            /// Fills a one-pixel tick within the given bounds; TickStyle.None draws nothing.
            /// </summary>
            public override void DrawTick(Slider slider, global::System.Drawing.Rectangle bounds, PaintEventArgs e)
            {
                  if (slider.TickStyle == TickStyle.None)
                  {
                        return;
                  }
                  // Only the dimension along the slider is narrowed. Example: horizontal bounds
                  // (30, 0, 5, 4) become (30, 0, 1, 4), keeping the tick length given by the
                  // caller.
                  if (slider.Orientation == Orientation.Horizontal)
                  {
                        bounds.Width = 1;
                  }
                  else
                  {
                        bounds.Height = 1;
                  }
                  nint themeHandle = UxThemeHandleCache.GetThemeHandle(slider, "TRACKBAR");
                  bool isThemed = themeHandle != global::System.IntPtr.Zero;
                  // With a theme handle the tick uses a fixed opaque color instead of a system
                  // color; otherwise ControlDarkDark is used. Either brush is created per call and
                  // disposed.
                  if (isThemed)
                  {
                        using (SolidBrush solidBrush = new SolidBrush(Color.FromArgb(255, 195, 195, 195)))
                        {
                              e.Graphics.FillRectangle(solidBrush, bounds);
                              return;
                        }
                  }
                  using (SolidBrush solidBrush2 = new SolidBrush(SystemColors.ControlDarkDark))
                  {
                        e.Graphics.FillRectangle(solidBrush2, bounds);
                  }
            }

            public override int GetTrackWithButtonOverlappingSize(SliderButton button)
            {
                  // Zero means the track and the buttons do not overlap.
                  return 0;
            }

            /// <summary>
            /// Returns 1x4 for horizontal sliders and 4x1 for vertical ones, matching the one-pixel
            /// width that DrawTick forces along the slider.
            /// </summary>
            public override Size GetTickSize(Slider slider)
            {
                  if (slider.Orientation == Orientation.Horizontal)
                  {
                        return new Size(1, 4);
                  }
                  return new Size(4, 1);
            }
      }
}
