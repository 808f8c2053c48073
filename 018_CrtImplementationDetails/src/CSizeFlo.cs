/*
 * Exposes copy-construction and destruction for a 12-byte sequential native struct, each
 * forwarding its raw pointers unchanged to a Module1 routine.
 */
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

[NativeCppClass]
[StructLayout(LayoutKind.Sequential, Size = 12)]
internal struct CSizeFlo
{
	[SpecialName]
	public unsafe static void Construct(CSizeFlo* self, CSizeFlo* source)
	{
		Module1.CSizeFloCopyConstruct(self, source);
	}

	[SpecialName]
	public unsafe static void Destroy(CSizeFlo* self)
	{
		Module1.CSizeFloDestruct(self);
	}
}
