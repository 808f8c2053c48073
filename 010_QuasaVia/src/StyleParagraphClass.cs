/*
 * A COM-creatable coclass whose single member, the read-only Style getter, is an explicit
 * IVGStyleParagraph implementation returning an IVGStyle wrapper, reachable only through that
 * interface.
 */
namespace QuasaVia
{
    using System;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;

    [ComImport, Guid("716200B8-E2D3-6894-439C-2598D1947150"), ClassInterface(ClassInterfaceType.None), TypeLibType(TypeLibTypeFlags.FCanCreate)]
    public class StyleParagraphClass : IDrawStyleParagraph, StyleParagraph, global::VGCore.IVGStyleParagraph
    {
        extern global::VGCore.IVGStyle global::VGCore.IVGStyleParagraph.Style { [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] [return: MarshalAs(UnmanagedType.Interface)] get; }
    }
}
