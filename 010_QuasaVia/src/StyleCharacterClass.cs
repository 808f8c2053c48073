/*
 * A COM-creatable coclass whose single member, the read-only Style getter, is an explicit
 * IVGStyleCharacter implementation returning an IVGStyle wrapper, reachable only through that
 * interface.
 */
namespace QuasaVia
{
    using System;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;

    [ComImport, Guid("716200B7-E2D3-6894-439C-2598D1947150"), TypeLibType(TypeLibTypeFlags.FCanCreate), ClassInterface(ClassInterfaceType.None)]
    public class StyleCharacterClass : IDrawStyleCharacter, StyleCharacter, global::VGCore.IVGStyleCharacter
    {
        extern global::VGCore.IVGStyle global::VGCore.IVGStyleCharacter.Style { [return: MarshalAs(UnmanagedType.Interface)] [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] get; }
    }
}
