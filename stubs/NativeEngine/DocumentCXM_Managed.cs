// Stand-in for DocumentCXM_Managed, the engine's in-memory CXM design (not here). FileCXM_Managed.ReadFileData
// fills it; the stand-in has no CXM reader, so a document stays empty: no area, no embroidery.
using System;
using System.Drawing;

public class DocumentCXM_Managed : IDisposable
{
	public RectangleF Area { get; }

	public RectangleF EmbroideryArea { get; }

	public bool ExistEmbroidery { get; }

	public SizeF Dimensions { get { return Area.Size; } }

	public void Dispose() { }
}
