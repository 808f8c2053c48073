/*
 * Theme pieces that fall back to the classic system look when visual styles are unavailable. The
 * two paint-information classes return their stored foreground color only while a "MENU" theme
 * handle can be obtained for the hidden dummy window, and otherwise return the system menu text
 * color. The restore title-bar glyph shifts its bounds one pixel left in unthemed mode before
 * delegating to the base renderer.
 */
#region Using Directives

using System;
using System.Windows.Forms;
using System.Windows.Forms.VisualStyles;
using System.Drawing;
using System.Drawing.Text;
using System.Xml.Serialization;

#endregion

namespace Elegant.Ui.Common.Theme.System
{
    [Serializable]
    public class SystemPopupMenuDropDownNormalPaintInformation : PopupMenuDropDownPaintInformation
    {
        /// <summary>
        /// Kept out of XML serialization because the getter's result depends on the current theme;
        /// the setter still stores the value in the base class.
        /// </summary>
        [XmlIgnore]
        public override Color ForegroundColor
        {
            get { return UxThemeHandleCache.GetThemeHandle(Control.InvisibleDummyWindow, "MENU") != IntPtr.Zero ? base.ForegroundColor : SystemColors.MenuText; }
            set { base.ForegroundColor = value; }
        }
    }

    [Serializable]
    public class SystemNavigationBarToggleButtonNormalPaintInformation : ToggleButtonPaintInformation
    {
        [XmlIgnore]
        public override Color ForegroundColor
        {
            get { return UxThemeHandleCache.GetThemeHandle(Control.InvisibleDummyWindow, "MENU") != IntPtr.Zero ? base.ForegroundColor : SystemColors.MenuText; }
            set { base.ForegroundColor = value; }
        }
    }

    [Serializable]
    public class TitleBarRestoreButtonGlyph : TitleBarButtonGlyphBase
    {
        public override void Render(global::System.Windows.Forms.Control control, Graphics g, Rectangle bounds, bool rtlCorrection)
        {
            // Rectangle is a struct, so moving X left by one changes only this local copy, not the
            // caller's bounds.
            if (!UxThemeUtilities.IsThemed())
                bounds.X--;
            base.Render(control, g, bounds, rtlCorrection);
        }
        public override void Render(global::System.Windows.Forms.Control control, IntPtr hdc, Rectangle bounds)
        {
            if (!UxThemeUtilities.IsThemed())
                bounds.X--;
            base.Render(control, hdc, bounds);
        }
        /// <summary>
        /// These two overrides choose the classic caption button and the visual-style part that the
        /// base class draws.
        /// </summary>
        protected override CaptionButton CaptionButtonType { get { return CaptionButton.Restore; } }
        protected override UxThemePart ThemePart { get { return UxThemePart.WindowRestoreButton; } }
    }
}
