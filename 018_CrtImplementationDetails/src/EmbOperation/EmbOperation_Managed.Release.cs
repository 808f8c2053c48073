/*
 * Owns a native CEmbOperation made by Module1.New in the constructor. Both dispose paths free it
 * with Module1.Delete and set the stored pointer back to null.
 */
using System;

namespace EmbOperation
{
	public partial class EmbOperation_Managed
	{
		public unsafe EmbOperation_Managed()
		{
			m_pEmbOperation = Module1.New<CEmbOperation>();
		}

		~EmbOperation_Managed()
		{
			Dispose(false);
		}

		private void DisposeManaged()
		{
			DisposeUnmanaged();
		}

		private unsafe void DisposeUnmanaged()
		{
			Module1.Delete(m_pEmbOperation);
			m_pEmbOperation = null;
		}
	}
}
