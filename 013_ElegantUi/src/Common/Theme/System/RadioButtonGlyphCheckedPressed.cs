/*
 * Supplies the checked, pressed radio button glyph: ThemeState reports
 * UxThemeState.RadioButtonCheckedPressed, and non-themed drawing calls RadioButtonRenderer with
 * RadioButtonState.CheckedPressed.
 */
using System.Drawing;
using System.Windows.Forms;
using System.Windows.Forms.VisualStyles;

namespace Elegant.Ui.Common.Theme.System
{
  [global::System.Serializable]
  public class RadioButtonGlyphCheckedPressed : RadioButtonGlyphBase
  {
    protected override void RenderNonThemed(Graphics g, global::System.Drawing.Rectangle bounds)
    {
        // Only the top-left point of bounds is used; the renderer chooses the glyph size itself.
        RadioButtonRenderer.DrawRadioButton(g, bounds.Location, RadioButtonState.CheckedPressed);
    }

    protected override UxThemeState ThemeState
    {
        get { return UxThemeState.RadioButtonCheckedPressed; }
    }
  }
}
