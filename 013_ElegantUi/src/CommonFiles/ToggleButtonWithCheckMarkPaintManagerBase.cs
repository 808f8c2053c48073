using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Elegant.Ui.Common.Theme.System;

namespace Elegant.Ui.CommonFiles
{
  public abstract class ToggleButtonWithCheckMarkPaintManagerBase : ButtonBasePaintManager, IToggleButtonWithCheckMarkPaintManager, IButtonBasePaintManager, IControlPaintManager, IPaintManager, global::System.IDisposable
  {
    public virtual Padding GetCheckMarkToContentMargin(ToggleButtonBase toggleButton)
    {
        return new Padding(4);
    }

    public virtual Size GetCheckMarkSize(ToggleButtonBase toggleButton)
    {
        return global::Elegant.Ui.Control.ScaleSize(new Size(13, 13));
    }

    /// <summary>
    /// Glyphs are cached per check mark bitmap, so the same bitmap always yields the same glyph
    /// instance.
    /// </summary>
    public virtual Glyph GetCheckMarkGlyph(ToggleButtonBase toggleButton)
    {
        Bitmap checkMark = GetCheckMark(toggleButton);
        Glyph result;
        if (!_glyphs.TryGetValue(checkMark, out result))
        {
            TextureGlyph textureGlyph = new TextureGlyph(checkMark);
            // Fill stretches the bitmap over the whole check mark area.
            textureGlyph.GlyphAlignment = DockStyle.Fill;
            result = textureGlyph;
            _glyphs[checkMark] = result;
        }
        return result;
    }

    /// <summary>
    /// Should return the same bitmap instance for a given look; a new bitmap on each call adds a
    /// cache entry every time.
    /// </summary>
    protected abstract Bitmap GetCheckMark(ToggleButtonBase toggleButton);

    /// <summary>
    /// Keyed by bitmap reference and never cleared, so entries live as long as this paint manager.
    /// </summary>
    private readonly Dictionary<Bitmap, Glyph> _glyphs = new Dictionary<Bitmap, Glyph>();
  }
}
