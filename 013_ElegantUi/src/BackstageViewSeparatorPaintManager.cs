/*
 * Styles separators in a backstage-style view: dark grey text when enabled and light grey when
 * disabled, fixed padding, a bold font sized from the default control font, and a tiled bitmap
 * background. The background glyph is built on the first request and cached per bitmap, so every
 * later call returns the same glyph instance. Subclasses can change the glyph's layout padding
 * through the virtual hook.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using Elegant.Ui.CommonFiles;
using Elegant.Ui.Properties;

namespace Elegant.Ui
{
    public class BackstageViewSeparatorPaintManager : ControlPaintManagerBase, ISeparatorPaintManager
    {
        public override Color GetTextColor(System.Windows.Forms.Control control)
        {
            return control.Enabled
                ? Color.FromArgb(38, 38, 38)
                : Color.FromArgb(177, 177, 177);
        }

        public override System.Windows.Forms.Padding GetPadding(System.Windows.Forms.Control control)
        {
            return new System.Windows.Forms.Padding(1, 0, 1, 3);
        }

        protected override NativeFont ModifyTextFontCore(System.Windows.Forms.Control control, Font font)
        {
            FontStyle style = FontStyle.Regular;
            // Bold is used only if the family supports it, so the Font constructor is never asked
            // for a style the family lacks.
            if (font.FontFamily.IsStyleAvailable(FontStyle.Bold))
            {
                style = FontStyle.Bold;
            }

            // The size ignores the incoming font's size; with a default font size of 8.25 the
            // separator font is 10.25 in the same units.
            return new NativeFont(new Font(
                font.FontFamily, 
                (System.Windows.Forms.Control.DefaultFont.Size + 2), 
                style));
        }

        public override Glyph GetBackgroundGlyph(System.Windows.Forms.Control control)
        {
            // The cache is keyed by the bitmap instance, so the resource bitmap is read once and
            // kept for later calls.
            Bitmap bitmap = _separatorBitmap ?? (_separatorBitmap = Resources.BvSeparator);
            Glyph glyph;
            // A glyph is created only the first time a bitmap is seen, with padding from the
            // overridable hook.
            if (!_glyphs.TryGetValue(bitmap, out glyph))
            {
                TextureGlyph textureGlyph = new TextureGlyph(bitmap, GetGlyphLayoutPadding());
                // Tiling repeats the bitmap across bounds larger than the image instead of
                // stretching it.
                textureGlyph.WrapMode = WrapMode.Tile;

                glyph = textureGlyph;
                _glyphs[bitmap] = glyph;
            }
            return glyph;
        }

        /// <summary>
        /// By default one pixel is reserved at the bottom of the glyph layout; other edges get
        /// none.
        /// </summary>
        protected virtual System.Windows.Forms.Padding GetGlyphLayoutPadding()
        {
            return new System.Windows.Forms.Padding(0, 0, 0, 1);
        }

        #region Public Members

        public override bool SupportsTransparentBackColor
        {
            get { return true; }
        }

        #endregion

        #region Private Members

        /// <summary>
        /// Holds one glyph per bitmap; it is filled lazily by GetBackgroundGlyph and never cleared.
        /// </summary>
        private readonly Dictionary<Bitmap, Glyph> _glyphs = new Dictionary<Bitmap, Glyph>();

        private Bitmap _separatorBitmap;

        #endregion
    }
}
