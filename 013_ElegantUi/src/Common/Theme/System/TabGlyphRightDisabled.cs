/*
 * Disabled right-side tab glyph that only reports UxThemeState.TabItemRightEdgeDisabled as its
 * theme state and inherits all drawing.
 */
using System;
using System.Windows.Forms;

namespace Elegant.Ui.Common.Theme.System
{
  [global::System.Serializable]
  public class TabGlyphRightDisabled : TabGlyphRightBase
  {
    protected override UxThemeState ThemeState
    {
        get { return UxThemeState.TabItemRightEdgeDisabled; }
    }
  }
}
