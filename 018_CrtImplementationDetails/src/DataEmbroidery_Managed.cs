/*
 * Wraps a pointer to a native CDataEmbroidery object and reads its fields at fixed byte offsets
 * from that pointer.
 */
using System;
using System.Drawing;
using System.Runtime.ExceptionServices;
using System.Runtime.InteropServices;

public partial class DataEmbroidery_Managed : IDisposable
{
	private const int BackgroundColorOffset = 212;

	private unsafe CDataEmbroidery* m_pDataEmbroidery;

	[HandleProcessCorruptedStateExceptions]
	protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
	{
		// True routes to DisposeManaged, false to DisposeUnmanaged.
		if (disposing)
		{
			DisposeManaged();
		}
		else
		{
			DisposeUnmanaged();
		}
	}

	public void Dispose()
	{
		Dispose(true);
		GC.SuppressFinalize(this);
	}

	public unsafe Color GetBackgroundColor()
	{
		uint color = *(uint*)((byte*)m_pDataEmbroidery + BackgroundColorOffset);
		// The low byte is red, then green, then blue, and alpha stays opaque; for example
		// 0x00FF8000 gives R=0x00, G=0x80, B=0xFF.
		return Color.FromArgb((int)(color & 0xFF), (int)((color >> 8) & 0xFF), (int)((color >> 16) & 0xFF));
	}

	public unsafe void* GetDataEmbroidery_Unmanaged()
	{
		return m_pDataEmbroidery;
	}
}
