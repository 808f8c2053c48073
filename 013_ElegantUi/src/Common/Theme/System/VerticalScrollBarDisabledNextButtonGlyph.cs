/*
 * Supplies only the disabled-state values for a vertical scroll bar next button: DownDisabled for
 * themed drawing and Inactive for classic drawing, leaving rendering to the base class.
 */
#region Using Directives

using System;
using System.Windows.Forms;

#endregion

namespace Elegant.Ui.Common.Theme.System
{
    #region VerticalScrollBarDisabledNextButtonGlyph

    [Serializable]
    public class VerticalScrollBarDisabledNextButtonGlyph : VerticalScrollBarNextButtonBaseGlyph
    {
        protected override UxThemeState ThemeState { get { return UxThemeState.DownDisabled; } }

        protected override ButtonState ButtonState { get { return ButtonState.Inactive; } }
    }

    #endregion
}
