/*
 * Supplies the checked, hot-tracked checkbox glyph: ThemeState reports
 * UxThemeState.CheckBoxCheckedHovered, and non-themed drawing uses CheckBoxRenderer with
 * CheckBoxState.CheckedHot.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Windows.Forms.VisualStyles;

namespace Elegant.Ui.Common.Theme.System
{
  [global::System.Serializable]
  public class CheckBoxGlyphCheckedHovered : CheckBoxGlyphBase
  {
    protected override void RenderNonThemed(Graphics g, global::System.Drawing.Rectangle bounds)
    {
        // Only bounds.Location is used; the renderer draws the glyph at its own size, so the width
        // and height of bounds do not matter.
        CheckBoxRenderer.DrawCheckBox(g, bounds.Location, CheckBoxState.CheckedHot);
    }

    protected override UxThemeState ThemeState
    {
        get { return UxThemeState.CheckBoxCheckedHovered; }
    }
  }
}
