/*
 * Owns a native CDataEmbroidery made by Module1.New in the constructor. Both dispose paths free it
 * with Module1.Delete and clear the pointer.
 */
using System;

public partial class DataEmbroidery_Managed
{
	public unsafe DataEmbroidery_Managed()
	{
		m_pDataEmbroidery = Module1.New<CDataEmbroidery>();
	}

	~DataEmbroidery_Managed()
	{
		Dispose(false);
	}

	private void DisposeManaged()
	{
		DisposeUnmanaged();
	}

	private unsafe void DisposeUnmanaged()
	{
		Module1.Delete(m_pDataEmbroidery);
		m_pDataEmbroidery = null;
	}
}
