/*
 * Fills the whole bounds with the SystemBrushes.Control color and draws nothing else; the control
 * and right-to-left arguments are not used.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Elegant.Ui.Common.Theme.System
{
  [global::System.Serializable]
  public class TabLineToolBarBottomGlyph : Glyph
  {
    public override void Render(global::System.Windows.Forms.Control control, Graphics g, global::System.Drawing.Rectangle bounds, bool rtlCorrection)
    {
        g.FillRectangle(SystemBrushes.Control, bounds);
    }
  }
}
