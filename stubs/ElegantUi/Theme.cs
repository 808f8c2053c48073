// Stand-in for part of the Elegant.Ui WinForms ribbon library (third-party, served by no registry):
// the glyphs, theme part and state names and the uxtheme/gdi helpers that the library's theme
// fragments in 013_ElegantUi/src derive from and call. Written from those calls. The uxtheme and
// gdi32 functions are called as on Windows (they throw under Mono); where no visual style is
// active (always under Mono) the helpers report no theme, so the fragments paint their
// non-themed way.
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using System.Windows.Forms.VisualStyles;

namespace Elegant.Ui
{
    /// <summary>Something that paints itself into a rectangle of a control.</summary>
    [Serializable]
    public abstract class Glyph : IDisposable
    {
        public abstract void Render(System.Windows.Forms.Control control, Graphics g, Rectangle bounds, bool rtlCorrection);

        public void Render(System.Windows.Forms.Control control, Graphics g, Rectangle bounds)
        {
            Render(control, g, bounds, true);
        }

        /// <summary>Paints to a device context, through a Graphics made from it.</summary>
        public virtual void Render(System.Windows.Forms.Control control, IntPtr hdc, Rectangle bounds)
        {
            using (Graphics g = Graphics.FromHdc(hdc))
                Render(control, g, bounds, true);
        }

        public virtual void Dispose() { }
    }

    /// <summary>
    /// A bitmap stretched (or tiled) over the bounds, its LayoutPadding edges kept unscaled; or,
    /// with a GlyphAlignment other than Fill, drawn at its size docked to that side.
    /// </summary>
    [Serializable]
    public class TextureGlyph : Glyph
    {
        public TextureGlyph(Bitmap texture) : this(texture, Padding.Empty) { }
        public TextureGlyph(Bitmap texture, Padding layoutPadding) { Texture = texture; LayoutPadding = layoutPadding; }
        public TextureGlyph(string name, Padding layoutPadding, Bitmap texture) : this(texture, layoutPadding) { Name = name; }

        public string Name { get; set; }
        public Bitmap Texture { get; set; }
        public Padding LayoutPadding { get; set; }
        public WrapMode WrapMode { get; set; } = WrapMode.Clamp;
        public DockStyle GlyphAlignment { get; set; } = DockStyle.Fill;

        public override void Render(System.Windows.Forms.Control control, Graphics g, Rectangle bounds, bool rtlCorrection)
        {
            if (Texture == null)
                return;
            if (GlyphAlignment != DockStyle.Fill)
            {
                Size s = Texture.Size;
                int x = GlyphAlignment == DockStyle.Right ? bounds.Right - s.Width : GlyphAlignment == DockStyle.Left ? bounds.X : bounds.X + (bounds.Width - s.Width) / 2;
                int y = GlyphAlignment == DockStyle.Bottom ? bounds.Bottom - s.Height : GlyphAlignment == DockStyle.Top ? bounds.Y : bounds.Y + (bounds.Height - s.Height) / 2;
                g.DrawImage(Texture, new Rectangle(x, y, s.Width, s.Height));
                return;
            }
            Padding p = LayoutPadding;
            int w = Texture.Width, h = Texture.Height;
            int[] sx = { 0, p.Left, w - p.Right, w }, sy = { 0, p.Top, h - p.Bottom, h };
            int[] dx = { bounds.X, bounds.X + p.Left, bounds.Right - p.Right, bounds.Right }, dy = { bounds.Y, bounds.Y + p.Top, bounds.Bottom - p.Bottom, bounds.Bottom };
            using (ImageAttributes attributes = new ImageAttributes())
            {
                attributes.SetWrapMode(WrapMode);
                for (int i = 0; i < 3; i++)
                    for (int j = 0; j < 3; j++)
                    {
                        Rectangle source = Rectangle.FromLTRB(sx[i], sy[j], sx[i + 1], sy[j + 1]);
                        Rectangle target = Rectangle.FromLTRB(dx[i], dy[j], dx[i + 1], dy[j + 1]);
                        if (source.Width <= 0 || source.Height <= 0 || target.Width <= 0 || target.Height <= 0)
                            continue;
                        if (WrapMode == WrapMode.Tile)
                            using (TextureBrush brush = new TextureBrush(Texture, source, attributes))
                            {
                                brush.TranslateTransform(target.X, target.Y);
                                g.FillRectangle(brush, target);
                            }
                        else
                            g.DrawImage(Texture, target, source.X, source.Y, source.Width, source.Height, GraphicsUnit.Pixel, attributes);
                    }
            }
        }
    }

    /// <summary>Visual style part numbers (uxtheme), under the names the fragments use.</summary>
    public enum UxThemePart
    {
        BP_PUSHBUTTON = 1, BP_RADIOBUTTON = 2, BP_CHECKBOX = 3, BP_GROUPBOX = 4, TABP_TABITEM = 1, TABP_PANE = 9,
        ScrollBarArrowButton = 1, SBP_ARROWBTN = 1, HorizontalScrollBarThumb = 2, SBP_THUMBBTNHORZ = 2,
        ScrollBarLowerTrackHorizontal = 4, HorizontalScrollBarTrackRightSide = 5, SBP_UPPERTRACKHORZ = 5,
        VerticalScrollBarTrackLowerSide = 6, SBP_GRIPPERVERT = 9,
        HorizontalTrack = 1, VerticalTrack = 2, HorizontalThumb = 3, HorizontalThumbBottom = 4, HorizontalThumbTop = 5,
        VerticalThumb = 6, VerticalThumbLeft = 7, VerticalThumbRight = 8,
        MenuTitleBackgroundActive = 8, MENU_POPUPBACKGROUND = 9, MENU_POPUPBORDERS = 10, MenuCheckBackground = 12,
        TP_BUTTON = 1, ToolbarButton = 1,
        WP_MAXBUTTON = 17, WP_CLOSEBUTTON = 18, WindowRestoreButton = 21
    }

    /// <summary>Visual style state numbers (uxtheme), under the names the fragments use.</summary>
    public enum UxThemeState
    {
        Normal = 1, Hot = 2, Pressed = 3,
        GBS_NORMAL = 1, GBS_DISABLED = 2,
        PBS_HOT = 2, PBS_DISABLED = 4,
        RBS_UNCHECKEDHOT = 2, RadioButtonCheckedPressed = 7, RadioButtonCheckedDisabled = 8,
        CBS_UNCHECKEDDISABLED = 4, CheckBoxCheckedHovered = 6,
        UpPressed = 3, UpDisabled = 4, DownDisabled = 8, ABS_LEFTHOT = 10, ABS_LEFTDISABLED = 12, RightNormal = 13,
        SCRBS_NORMAL = 1, SCRBS_HOT = 2, ScrollBarNextButtonHot = 2, SCRBS_DISABLED = 4,
        TIS_HOT = 2, TabItemBottomEdgeSelected = 3, TabItemRightEdgeDisabled = 4,
        TS_HOT = 2, TS_CHECKED = 5
    }

    /// <summary>Theme handles per control and class list; zero when no visual style is active.</summary>
    public static class UxThemeHandleCache
    {
        private static readonly System.Collections.Generic.Dictionary<string, IntPtr> handles = new System.Collections.Generic.Dictionary<string, IntPtr>();

        public static IntPtr GetThemeHandle(System.Windows.Forms.Control control, string classList)
        {
            if (!UxThemeUtilities.IsThemed())
                return IntPtr.Zero;
            IntPtr handle;
            if (!handles.TryGetValue(classList, out handle))
                handles[classList] = handle = UxThemeUtilities.OpenThemeData(control.Handle, classList);
            return handle;
        }
    }

    public static class UxThemeUtilities
    {
        [StructLayout(LayoutKind.Sequential)]
        private struct RECT { public int Left, Top, Right, Bottom; }

        [DllImport("uxtheme.dll", CharSet = CharSet.Unicode)]
        internal static extern IntPtr OpenThemeData(IntPtr hwnd, string classList);

        [DllImport("uxtheme.dll")]
        private static extern int DrawThemeBackground(IntPtr theme, IntPtr hdc, int part, int state, ref RECT rect, IntPtr clip);

        [DllImport("uxtheme.dll")]
        private static extern int DrawThemeParentBackground(IntPtr hwnd, IntPtr hdc, ref RECT rect);

        /// <summary>True when the application paints with visual styles (never under Mono).</summary>
        public static bool IsThemed()
        {
            return Application.RenderWithVisualStyles && VisualStyleRenderer.IsSupported;
        }

        public static void DrawThemeBackground(IntPtr theme, Graphics g, int part, int state, Rectangle bounds)
        {
            RECT r = new RECT { Left = bounds.Left, Top = bounds.Top, Right = bounds.Right, Bottom = bounds.Bottom };
            IntPtr hdc = g.GetHdc();
            try { DrawThemeBackground(theme, hdc, part, state, ref r, IntPtr.Zero); }
            finally { g.ReleaseHdc(hdc); }
        }

        public static void DrawThemeBackground(System.Windows.Forms.Control control, IntPtr theme, Graphics g, int part, int state, Rectangle bounds, bool toWindowfulParent)
        {
            DrawThemeBackground(theme, g, part, state, toWindowfulParent ? Control.RectangleToWindowfulParent(control, bounds) : bounds);
        }

        /// <summary>Paints the parent's background under bounds of control.</summary>
        public static void DrawThemeParentBackground(System.Windows.Forms.Control control, Graphics g, Rectangle bounds)
        {
            if (!IsThemed())
            {
                using (Brush b = new SolidBrush(control.Parent != null ? control.Parent.BackColor : control.BackColor))
                    g.FillRectangle(b, bounds);
                return;
            }
            RECT r = new RECT { Left = bounds.Left, Top = bounds.Top, Right = bounds.Right, Bottom = bounds.Bottom };
            IntPtr hdc = g.GetHdc();
            try { DrawThemeParentBackground(control.Handle, hdc, ref r); }
            finally { g.ReleaseHdc(hdc); }
        }
    }

    /// <summary>The gdi32 region functions the fragments call.</summary>
    public static class WinApi
    {
        [DllImport("gdi32.dll")] public static extern IntPtr CreateRectRgn(int left, int top, int right, int bottom);
        [DllImport("gdi32.dll")] public static extern int GetClipRgn(IntPtr hdc, IntPtr region);
        [DllImport("gdi32.dll")] public static extern bool DeleteObject(IntPtr handle);
        [DllImport("gdi32.dll")] public static extern int ExcludeClipRect(IntPtr hdc, int left, int top, int right, int bottom);
        [DllImport("gdi32.dll")] public static extern int SelectClipRgn(IntPtr hdc, IntPtr region);
    }

    public static class GdiUtilities
    {
        private const int DT_SINGLELINE = 0x20;

        /// <summary>Draws text in bounds with the control's font (the font handle is released), in one line when flags ask for it.</summary>
        public static void DrawText(System.Windows.Forms.Control control, Graphics g, Rectangle bounds, IntPtr hfont, Color color, int flags, string text)
        {
            if (hfont != IntPtr.Zero && Environment.OSVersion.Platform == PlatformID.Win32NT)
                WinApi.DeleteObject(hfont);
            TextRenderer.DrawText(g, text, control.Font, bounds, color,
                (flags & DT_SINGLELINE) != 0 ? TextFormatFlags.SingleLine | TextFormatFlags.VerticalCenter : TextFormatFlags.WordBreak);
        }
    }

    public static class GraphicsUtilities
    {
        /// <summary>The 50% dither of two colours that classic Windows uses for scroll bar tracks.</summary>
        public static Brush GetBlendedBrush(Color color1, Color color2)
        {
            return new HatchBrush(HatchStyle.Percent50, color1, color2);
        }
    }

    /// <summary>Sizes scaled from 96 dpi to the screen's resolution.</summary>
    public static class ContentScale
    {
        public static Size ScaleSize(Size size)
        {
            SizeF f = Control.ScaleFactor;
            return new Size((int)Math.Round(size.Width * f.Width), (int)Math.Round(size.Height * f.Height));
        }
    }

    public static class SystemInfo
    {
        public static bool IsWindowsXPOrHigher
        {
            get { return Environment.OSVersion.Platform == PlatformID.Win32NT && Environment.OSVersion.Version >= new Version(5, 1); }
        }
    }

    /// <summary>System metrics the skins read.</summary>
    public static class SystemInformationType
    {
        public static Size Border3DSize { get { return SystemInformation.Border3DSize; } }
    }

    /// <summary>A font handed out by a paint manager.</summary>
    public class NativeFont : IDisposable
    {
        public NativeFont(Font font) { Font = font; }
        public Font Font { get; }
        public void Dispose() { Font.Dispose(); }
    }

    public enum TabsPlacement { Top, Bottom, Left, Right }

    public enum PreviousNextDirection { Previous, Next }
}

namespace Elegant.Ui
{
    /// <summary>Theme part and state numbers as the uxtheme functions take them.</summary>
    internal static class Convert
    {
        public static int ToInt32(UxThemePart part) { return (int)part; }
        public static int ToInt32(UxThemeState state) { return (int)state; }
    }
}
