/*
 * Sets the pressed state for the previous track of a vertical scroll bar and gives it a dark
 * classic fill.
 */
#region Using Directives

using System;
using System.Windows.Forms;
using System.Drawing;

#endregion

namespace Elegant.Ui.Common.Theme.System
{
    [Serializable]
    public class VerticalScrollBarPreviousPressedTrackGlyph : VerticalScrollBarPreviousTrackBaseGlyph
    {
        protected override UxThemeState ThemeState { get { return UxThemeState.UpPressed; } }

        protected override void RenderNonThemed(Graphics g, Rectangle bounds)
        {
            Color startColor = Color.Black;
            Color endColor = SystemColors.ControlDarkDark;
            // The blend of black and the darkest control color marks the pressed track; the brush
            // is disposed after the fill.
            using (Brush brush = GraphicsUtilities.GetBlendedBrush(startColor, endColor))
            {
                g.FillRectangle(brush, bounds);
            }
        }
    }
}
