/*
 * Draws a status bar button in its hovered look: the Hot toolbar theme state, or a hot push button
 * from the framework's button renderer in classic mode.
 */
#region Using Directives

using System;
using System.Windows.Forms;
using System.Windows.Forms.VisualStyles;
using System.Drawing;

#endregion

namespace Elegant.Ui.Grid.Theme.System
{
    [Serializable]
    public class StatusBarButtonGlyphHovered : StatusBarButtonGlyphBase
    {
        protected override void RenderNonThemed(Graphics g, Rectangle bounds)
        {
            ButtonRenderer.DrawButton(g, bounds, PushButtonState.Hot);
        }

        protected override UxThemeState ThemeState { get { return UxThemeState.Hot; } }
    }
}
