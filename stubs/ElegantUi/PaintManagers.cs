// Stand-in for part of the Elegant.Ui WinForms ribbon library (third-party, served by no registry):
// the paint manager interfaces and bases, skins, paint information and glyph bases that the
// library's theme fragments in 013_ElegantUi/src derive from. Written from those fragments: only
// the members they override or call, plus what the controls here call to paint through them.
using System;
using System.Drawing;
using System.Windows.Forms;
using Elegant.Ui.CommonFiles;

namespace Elegant.Ui
{
    public interface IPaintManager : IDisposable { }

    public interface IControlPaintManager : IPaintManager
    {
        Color GetTextColor(System.Windows.Forms.Control control);
        Padding GetPadding(System.Windows.Forms.Control control);
        NativeFont ModifyTextFont(System.Windows.Forms.Control control, Font font);
        Glyph GetBackgroundGlyph(System.Windows.Forms.Control control);
        bool SupportsTransparentBackColor { get; }
    }

    public interface IButtonBasePaintManager : IControlPaintManager { }

    public interface IToggleButtonWithCheckMarkPaintManager : IButtonBasePaintManager
    {
        Padding GetCheckMarkToContentMargin(ToggleButtonBase toggleButton);
        Size GetCheckMarkSize(ToggleButtonBase toggleButton);
        Glyph GetCheckMarkGlyph(ToggleButtonBase toggleButton);
    }

    public interface ICheckBoxPaintManager : IToggleButtonWithCheckMarkPaintManager { }
    public interface IRadioButtonPaintManager : IToggleButtonWithCheckMarkPaintManager { }
    public interface ISeparatorPaintManager : IControlPaintManager { }

    public interface ICommonPaintManager : IDisposable
    {
        Color BackgroundColor { get; }
        Color ForegroundColor { get; }
    }

    /// <summary>Defaults of a control's paint manager: the control's colours, no padding, no background glyph.</summary>
    public abstract class ControlPaintManagerBase : IControlPaintManager
    {
        public virtual Color GetTextColor(System.Windows.Forms.Control control) { return control.Enabled ? control.ForeColor : SystemColors.GrayText; }
        public virtual Padding GetPadding(System.Windows.Forms.Control control) { return Padding.Empty; }
        public NativeFont ModifyTextFont(System.Windows.Forms.Control control, Font font) { return ModifyTextFontCore(control, font); }
        protected virtual NativeFont ModifyTextFontCore(System.Windows.Forms.Control control, Font font) { return new NativeFont(new Font(font, font.Style)); }
        public virtual Glyph GetBackgroundGlyph(System.Windows.Forms.Control control) { return null; }
        public virtual bool SupportsTransparentBackColor { get { return false; } }
        public virtual void Dispose() { }
    }

    public abstract class ButtonBasePaintManager : ControlPaintManagerBase, IButtonBasePaintManager { }

    /// <summary>Check marks of the backstage view: dark text, grey when disabled.</summary>
    public abstract class BackstageViewToggleButtonWithCheckMarkPaintManagerBase : ToggleButtonWithCheckMarkPaintManagerBase
    {
        public override Color GetTextColor(System.Windows.Forms.Control control)
        {
            return control.Enabled ? Color.FromArgb(38, 38, 38) : Color.FromArgb(177, 177, 177);
        }
    }

    /// <summary>A group box's frame and caption; the caption sits across the frame's top line.</summary>
    public abstract class GroupBoxPaintManagerBase : ControlPaintManagerBase
    {
        public abstract void PaintBorder(GroupBox groupBox, Graphics g);
        public abstract void PaintText(GroupBox groupBox, Graphics g);
        protected abstract Color GetThemeBackgroundColor(GroupBox groupBox);
        protected abstract Color GetThemeTextColor(GroupBox groupBox);

        internal Color BackgroundColor(GroupBox groupBox) { return GetThemeBackgroundColor(groupBox); }

        public override Color GetTextColor(System.Windows.Forms.Control control)
        {
            return control.Enabled ? GetThemeTextColor((GroupBox)control) : SystemColors.GrayText;
        }

        public override Padding GetPadding(System.Windows.Forms.Control control)
        {
            return new Padding(3, control.Font.Height / 2, 3, 3);
        }

        public virtual Padding GetTextMargin() { return new Padding(2, 0, 2, 0); }

        /// <summary>The caption's place: near the left end of the top line.</summary>
        public virtual Rectangle GetTextRectangle(GroupBox groupBox)
        {
            Padding margin = GetTextMargin();
            Size text = TextRenderer.MeasureText(groupBox.Text ?? "", groupBox.Font);
            return new Rectangle(6, 0, Math.Min(text.Width + margin.Horizontal, Math.Max(0, groupBox.Width - 12)), text.Height);
        }
    }

    public class CheckBoxSkin
    {
        public virtual Size CheckSize { get; set; } = new Size(13, 13);
    }

    public class MaskedTextBoxSkin
    {
        public virtual Padding BorderThickness { get; set; }
        public virtual Padding EditorAreaSpace { get; set; }
    }

    /// <summary>Colours a control part is painted with.</summary>
    public class PaintInformation
    {
        public virtual Color ForegroundColor { get; set; } = SystemColors.ControlText;
    }

    public class ComboBoxDropDownListItemPaintInformation : PaintInformation { }
    public class PopupMenuDropDownPaintInformation : PaintInformation { }
    public class ToggleButtonPaintInformation : PaintInformation { }

    /// <summary>Base of glyphs drawn with one part of a theme class, or their own way without visual styles.</summary>
    [Serializable]
    public abstract class ThemePartGlyphBase : Glyph
    {
        internal abstract string ClassList { get; }
        internal abstract int Part { get; }
        protected abstract UxThemeState ThemeState { get; }
        protected abstract void RenderNonThemed(Graphics g, Rectangle bounds);

        public override void Render(System.Windows.Forms.Control control, Graphics g, Rectangle bounds, bool rtlCorrection)
        {
            IntPtr handle = UxThemeHandleCache.GetThemeHandle(control, ClassList);
            if (handle != IntPtr.Zero)
                UxThemeUtilities.DrawThemeBackground(handle, g, Part, Convert.ToInt32(ThemeState), Control.RectangleToWindowfulParent(control, bounds));
            else
                RenderNonThemed(g, bounds);
        }
    }

    [Serializable]
    public abstract class ButtonGlyphBase : ThemePartGlyphBase
    {
        internal override string ClassList { get { return "BUTTON"; } }
        internal override int Part { get { return (int)UxThemePart.BP_PUSHBUTTON; } }
    }

    [Serializable]
    public abstract class CheckBoxGlyphBase : ThemePartGlyphBase
    {
        internal override string ClassList { get { return "BUTTON"; } }
        internal override int Part { get { return (int)UxThemePart.BP_CHECKBOX; } }
    }

    [Serializable]
    public abstract class RadioButtonGlyphBase : ThemePartGlyphBase
    {
        internal override string ClassList { get { return "BUTTON"; } }
        internal override int Part { get { return (int)UxThemePart.BP_RADIOBUTTON; } }
    }

    /// <summary>A window caption button (close, maximize, restore).</summary>
    [Serializable]
    public abstract class TitleBarButtonGlyphBase : ThemePartGlyphBase
    {
        protected abstract CaptionButton CaptionButtonType { get; }
        protected abstract UxThemePart ThemePart { get; }
        internal override string ClassList { get { return "WINDOW"; } }
        internal override int Part { get { return (int)ThemePart; } }
        protected override UxThemeState ThemeState { get { return UxThemeState.Normal; } }

        protected override void RenderNonThemed(Graphics g, Rectangle bounds)
        {
            ControlPaint.DrawCaptionButton(g, bounds, CaptionButtonType, ButtonState.Normal);
        }
    }

    /// <summary>A tab header; Placement is the side of the pages the tabs stand on.</summary>
    [Serializable]
    public abstract class TabGlyphBase : Glyph
    {
        protected abstract UxThemeState ThemeState { get; }
        protected virtual TabsPlacement Placement { get { return TabsPlacement.Top; } }
        protected virtual int BottomOverflow { get { return 0; } }
        protected virtual int LeftOverflow { get { return 0; } }
        protected virtual int RightOverflow { get { return 0; } }

        public override void Render(System.Windows.Forms.Control control, Graphics g, Rectangle bounds, bool rtlCorrection)
        {
            IntPtr handle = UxThemeHandleCache.GetThemeHandle(control, "TAB");
            if (handle != IntPtr.Zero)
                RenderThemed(control, handle, g, bounds, rtlCorrection);
            else
                RenderNonThemed(control, g, bounds, rtlCorrection);
        }

        protected virtual void RenderThemed(System.Windows.Forms.Control control, IntPtr themeHandle, Graphics g, Rectangle bounds, bool rtlCorrection)
        {
            UxThemeUtilities.DrawThemeBackground(themeHandle, g, (int)UxThemePart.TABP_TABITEM, Convert.ToInt32(ThemeState), Control.RectangleToWindowfulParent(control, bounds));
        }

        protected virtual void RenderNonThemed(System.Windows.Forms.Control control, Graphics g, Rectangle bounds, bool rtlCorrection)
        {
            PaintNonThemedTab(control, false, g, bounds, rtlCorrection, Placement);
        }

        /// <summary>A classic tab: raised edges on every side but the one that joins the pages.</summary>
        public static void PaintNonThemedTab(System.Windows.Forms.Control control, bool selected, Graphics g, Rectangle bounds, bool rtlCorrection, TabsPlacement placement)
        {
            g.FillRectangle(SystemBrushes.Control, bounds);
            Border3DSide sides = Border3DSide.All & ~(placement == TabsPlacement.Top ? Border3DSide.Bottom : placement == TabsPlacement.Bottom ? Border3DSide.Top
                : placement == TabsPlacement.Left ? Border3DSide.Right : Border3DSide.Left);
            ControlPaint.DrawBorder3D(g, bounds, selected ? Border3DStyle.Raised : Border3DStyle.RaisedInner, sides);
        }
    }

    [Serializable]
    public abstract class TabGlyphLeftBase : TabGlyphBase { protected override TabsPlacement Placement { get { return TabsPlacement.Left; } } }
    [Serializable]
    public abstract class TabGlyphRightBase : TabGlyphBase { protected override TabsPlacement Placement { get { return TabsPlacement.Right; } } }
    [Serializable]
    public abstract class TabGlyphBottomBase : TabGlyphBase { protected override TabsPlacement Placement { get { return TabsPlacement.Bottom; } } }

    /// <summary>The selected tab on top of the pages.</summary>
    [Serializable]
    public class TabGlyphTopSelected : TabGlyphBase
    {
        protected override UxThemeState ThemeState { get { return UxThemeState.TabItemBottomEdgeSelected; } }

        /// <summary>True when the tab lies over its parent's display area.</summary>
        public static bool IntersectsWithParentDisplayRectangle(System.Windows.Forms.Control control)
        {
            return control.Parent != null && control.Bounds.IntersectsWith(control.Parent.DisplayRectangle);
        }
    }

    /// <summary>The page area under the tabs.</summary>
    [Serializable]
    public abstract class TabPageGlyphBase : Glyph
    {
        protected abstract TabsPlacement TabsPlacement { get; }

        public override void Render(System.Windows.Forms.Control control, Graphics g, Rectangle bounds, bool rtlCorrection)
        {
            DrawTabPage(control, g, bounds);
        }

        public static void DrawTabPage(System.Windows.Forms.Control control, Graphics g, Rectangle bounds)
        {
            IntPtr handle = UxThemeHandleCache.GetThemeHandle(control, "TAB");
            if (handle != IntPtr.Zero)
                UxThemeUtilities.DrawThemeBackground(handle, g, (int)UxThemePart.TABP_PANE, 1, bounds);
            else
            {
                g.FillRectangle(SystemBrushes.Control, bounds);
                ControlPaint.DrawBorder3D(g, bounds, Border3DStyle.Raised);
            }
        }
    }

    /// <summary>The mark of a pressed toggle button in a pop-up menu.</summary>
    [Serializable]
    public abstract class PopupMenuToggleButtonPressedMarkImageGlyphBase : Glyph
    {
        protected abstract UxThemeState ThemeState { get; }
        protected abstract void RenderNonThemed(Graphics g, Rectangle bounds, System.Windows.Forms.Control control);

        public override void Render(System.Windows.Forms.Control control, Graphics g, Rectangle bounds, bool rtlCorrection)
        {
            IntPtr handle = UxThemeHandleCache.GetThemeHandle(control, "TOOLBAR");
            if (handle != IntPtr.Zero)
                UxThemeUtilities.DrawThemeBackground(handle, g, (int)UxThemePart.TP_BUTTON, Convert.ToInt32(ThemeState), Control.RectangleToWindowfulParent(control, bounds));
            else
                RenderNonThemed(g, bounds, control);
        }
    }

    /// <summary>The down arrow button of a vertical scroll bar.</summary>
    [Serializable]
    public abstract class VerticalScrollBarNextButtonBaseGlyph : ThemePartGlyphBase
    {
        internal override string ClassList { get { return "SCROLLBAR"; } }
        internal override int Part { get { return (int)UxThemePart.SBP_ARROWBTN; } }
        protected abstract ButtonState ButtonState { get; }

        protected override void RenderNonThemed(Graphics g, Rectangle bounds)
        {
            ControlPaint.DrawScrollButton(g, bounds, ScrollButton.Down, ButtonState);
        }
    }
}
