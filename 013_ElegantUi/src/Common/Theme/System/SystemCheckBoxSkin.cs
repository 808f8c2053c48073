/*
 * Reports the check box glyph size as measured by CheckBoxRenderer on a Graphics from an invisible
 * window. The size is scaled back down when the display scale factor exceeds 1 on Windows XP or
 * later, and it cannot be set.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Elegant.Ui.Common.Theme.System
{
  [global::System.Serializable]
  public class SystemCheckBoxSkin : global::Elegant.Ui.CheckBoxSkin
  {
    public override global::System.Drawing.Size CheckSize
    {
      get
      {
        global::System.Drawing.Size value;
        using (Graphics graphics = Control.InvisibleDummyWindow.CreateGraphics())
        {
            value = CheckBoxRenderer.GetGlyphSize(graphics, global::System.Windows.Forms.VisualStyles.CheckBoxState.UncheckedNormal);
            SizeF scaleFactor = global::Elegant.Ui.Control.ScaleFactor;
            // Example: a 26x26 glyph at scale factor 2.0 gives 13x13; at 1.5, a 20-pixel side
            // becomes 13.33 and rounds to 13.
            if ((scaleFactor.Width > 1f) && SystemInfo.IsWindowsXPOrHigher)
            {
              value.Width = (int)Math.Round((double)(value.Width / global::Elegant.Ui.Control.ScaleFactor.Width));
              value.Height = (int)Math.Round((double)(value.Height / global::Elegant.Ui.Control.ScaleFactor.Height));
            }
        }
        return value;
      }
      // The setter ignores the value, so CheckSize always comes from the renderer.
      set
      {
      }
    }
  }
}
