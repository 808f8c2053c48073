/*
 * Paints the selected tab on a bottom-placed tab strip. Both drawing paths enlarge the bounds so
 * the selected tab extends past its slot. The tab always grows downward, and grows two pixels to
 * each side when the control's bounds intersect its parent's display rectangle. The overflow
 * properties report two pixels on the bottom, left and right, matching the themed growth.
 */
using System.Drawing;
using System.Windows.Forms;

namespace Elegant.Ui.Common.Theme.System
{
      [global::System.Serializable]
      public class TabGlyphBottomSelected : TabGlyphBottomBase
      {
            protected override UxThemeState ThemeState
            {
                  get { return UxThemeState.TabItemBottomEdgeSelected; }
            }

            protected override void RenderThemed(global::System.Windows.Forms.Control control, nint themeHandle, Graphics g, global::System.Drawing.Rectangle bounds, bool rtlCorrection)
            {
                  // Without a parent there is no display rectangle to test, so the tab is only
                  // extended downward.
                  bool overlapsContent = false;
                  if (control.Parent != null)
                  {
                        Rectangle displayRectangle = control.Parent.DisplayRectangle;
                        overlapsContent = control.Bounds.IntersectsWith(displayRectangle);
                  }
                  // Example: bounds (10, 0, 60, 20) that overlap the content become (8, 0, 64, 22)
                  // before the base draws them.
                  bounds.Height += 2;
                  if (overlapsContent)
                  {
                        bounds.X -= 2;
                        bounds.Width += 4;
                  }
                  base.RenderThemed(control, themeHandle, g, bounds, rtlCorrection);
            }

            protected override int BottomOverflow
            {
                  get
                  {
                        return 2;
                  }
            }

            protected override int LeftOverflow
            {
                  get
                  {
                        return 2;
                  }
            }

            protected override int RightOverflow
            {
                  get
                  {
                        return 2;
                  }
            }

            protected override void RenderNonThemed(global::System.Windows.Forms.Control control, Graphics g, global::System.Drawing.Rectangle bounds, bool rtlCorrection)
            {
                  // The classic path grows by one pixel in height rather than two, and leaves the
                  // overlap test to TabGlyphTopSelected.
                  bounds.Height += 1;
                  if (TabGlyphTopSelected.IntersectsWithParentDisplayRectangle(control))
                  {
                        bounds.X -= 2;
                        bounds.Width += 4;
                  }
                  TabGlyphBase.PaintNonThemedTab(control, true, g, bounds, rtlCorrection, Placement);
            }
      }
}
