/*
 * Wraps a pointer to a native CEmbOperation and exposes its fields by reading at fixed byte
 * offsets from that pointer. ConvertFromUnmanaged copies an external native operation into the
 * wrapped one. ConvertInUnmanaged copies the wrapped one out. Both go through CEmbOperationAssign.
 */
using System;
using System.Runtime.ExceptionServices;
using System.Runtime.InteropServices;

namespace EmbOperation
{
	public partial class EmbOperation_Managed : IDisposable
	{
		/// <summary>
		/// These are byte offsets into the native CEmbOperation layout, and they must match it
		/// exactly, since every getter dereferences the pointer plus these values without checks.
		/// </summary>
		private const int ThreadColorOffset = 4;
		private const int FunctionOffset = 8;
		private const int CommentOffset = 12;
		private const int NeedleNumberOffset = 16;
		private const int StopsNumberOffset = 20;
		private const int SequinsNumberOffset = 24;

		private unsafe CEmbOperation* m_pEmbOperation;

		[HandleProcessCorruptedStateExceptions]
		protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
		{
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

		public unsafe void ConvertFromUnmanaged(void* EmbOperation)
		{
			Module1.CEmbOperationAssign(m_pEmbOperation, (CEmbOperation*)EmbOperation);
		}

		public unsafe void ConvertInUnmanaged(void* pEmbOperation)
		{
			Module1.CEmbOperationAssign((CEmbOperation*)pEmbOperation, m_pEmbOperation);
		}

		public unsafe int RGBColor
		{
			get
			{
				return *(int*)((byte*)m_pEmbOperation + ThreadColorOffset);
			}
		}

		public unsafe string Comment
		{
			get
			{
				// Copies the characters from the native CStringW buffer into a new managed string,
				// so later native changes don't affect the returned value.
				return new string(Module1.GetCStringBuffer((ATL.CStringW*)((byte*)m_pEmbOperation + CommentOffset)));
			}
		}

		public unsafe int NeedleNumber
		{
			get
			{
				return *(int*)((byte*)m_pEmbOperation + NeedleNumberOffset);
			}
		}

		public unsafe int StopsNumber
		{
			get
			{
				return *(int*)((byte*)m_pEmbOperation + StopsNumberOffset);
			}
		}

		public enum Function_Type : int
		{
			UNDEF_TYPE = -1,
			STOP       =  1,
			THREAD_TRIM_UPPER = 11,  // Upper thread trim 
			THREAD_TRIM       = 12,
			FRAME_OUT  = 13,
			BORER_IN   = 14,
			NEEDLE     = 16,
			SEQUIN_START = 19,
			SEQUIN_END = 20,
			LOW_SPEED = 21,
			HIGH_SPEED = 22,
			CHENILLE_START = 24,
			CHENILLE_END = 25,
			SEQUIN_DROP = 26,
			SEQUIN_DROP_2 = 27,
			BORER_DEPTH = 30,
			LASER_BRIDGE = 31
		}

		public unsafe Function_Type FunctionType
		{
			get
			{
				// The raw int is cast without validation, so a value such as 5 that isn't declared
				// in Function_Type still comes through as is.
				return (Function_Type)(*(int*)((byte*)m_pEmbOperation + FunctionOffset));
			}
		}

		public unsafe uint SequinsNumber
		{
			get
			{
				// This count is read as unsigned, unlike the other counts.
				return *(uint*)((byte*)m_pEmbOperation + SequinsNumberOffset);
			}
		}
	}
}
