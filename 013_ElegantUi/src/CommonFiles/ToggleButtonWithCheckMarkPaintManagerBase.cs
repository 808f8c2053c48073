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
    /// Glyphs are cached per state, as a resource bitmap is a new object on each read, so one
    /// state always yields the same glyph instance.
    /// </summary>
    public virtual Glyph GetCheckMarkGlyph(ToggleButtonBase toggleButton)
    {
        Glyph result;
        if (!_glyphs.TryGetValue(toggleButton.State, out result))
        {
            TextureGlyph textureGlyph = new TextureGlyph(GetCheckMark(toggleButton));
            // Fill stretches the bitmap over the whole check mark area.
            textureGlyph.GlyphAlignment = DockStyle.Fill;
            result = textureGlyph;
            _glyphs[toggleButton.State] = result;
        }
        return result;
    }

    /// <summary>
    /// The check mark bitmap for the button's state.
    /// </summary>
    protected abstract Bitmap GetCheckMark(ToggleButtonBase toggleButton);

    /// <summary>
    /// Keyed by state and never cleared, so entries live as long as this paint manager.
    /// </summary>
    private readonly Dictionary<int, Glyph> _glyphs = new Dictionary<int, Glyph>();
  }
}
