/*
 * Gives a status bar button its resting look: the Normal toolbar theme state when themed, and
 * nothing at all in classic mode.
 */
#region Using Directives

using System;
using System.Windows.Forms;
using Microsoft.Win32;
using System.Windows.Forms.VisualStyles;
using System.Drawing;

#endregion

namespace Elegant.Ui.Grid.Theme.System
{
    [Serializable]
    public class StatusBarButtonGlyphNormal : StatusBarButtonGlyphBase
    {
        /// <summary>
        /// Left empty so that in classic mode the existing background shows through unchanged.
        /// </summary>
        protected override void RenderNonThemed(Graphics g, Rectangle bounds)
        {
        }

        protected override UxThemeState ThemeState { get { return UxThemeState.Normal; } }
    }
}
