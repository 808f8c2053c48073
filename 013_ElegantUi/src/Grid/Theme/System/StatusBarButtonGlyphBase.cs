/*
 * Base for status bar buttons that draw the "TOOLBAR" button part when a theme handle exists for
 * the control, using a state chosen by each subclass. Without a theme handle the subclass's
 * classic renderer runs instead. Subclasses supply only the state and the fallback drawing.
 */
#region Using Directives

using System;
using System.IO.Compression;
using Microsoft.Win32;
using System.Windows.Forms;
using System.Windows.Forms.VisualStyles;
using System.Drawing;

#endregion

namespace Elegant.Ui.Grid.Theme.System
{
    [Serializable]
    public abstract class StatusBarButtonGlyphBase : Glyph
    {
        public override void Render(global::System.Windows.Forms.Control control, Graphics g, Rectangle bounds, bool rtlCorrection)
        {
            IntPtr handle = UxThemeHandleCache.GetThemeHandle(control, "TOOLBAR");
            if (handle != IntPtr.Zero)
            {
                UxThemeUtilities.DrawThemeBackground(
                    handle,
                    g,
                    Convert.ToInt32(UxThemePart.ToolbarButton),
                    Convert.ToInt32(ThemeState),
                    Control.RectangleToWindowfulParent(control, bounds));
            }
            else
            {
                RenderNonThemed(g, bounds);
            }
        }

        /// <summary>
        /// Called only when no theme handle could be obtained for the control.
        /// </summary>
        protected abstract void RenderNonThemed(Graphics g, Rectangle bounds);

        /// <summary>
        /// Converted to an integer and passed as the theme state of the toolbar button part.
        /// </summary>
        protected abstract UxThemeState ThemeState { get; }
    }
}
