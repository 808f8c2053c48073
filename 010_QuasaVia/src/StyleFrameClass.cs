/*
 * A COM-creatable coclass whose single member, the read-only Style getter, is an explicit
 * IVGStyleFrame implementation returning an IVGStyle wrapper, reachable only through that
 * interface.
 */
namespace QuasaVia
{
    using System;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;

    [ComImport, Guid("716200B9-E2D3-6894-439C-2598D1947150"), ClassInterface(ClassInterfaceType.None), TypeLibType(TypeLibTypeFlags.FCanCreate)]
    public class StyleFrameClass : IDrawStyleFrame, StyleFrame, global::VGCore.IVGStyleFrame
    {
        extern global::VGCore.IVGStyle global::VGCore.IVGStyleFrame.Style { [return: MarshalAs(UnmanagedType.Interface)] [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] get; }
    }
}
