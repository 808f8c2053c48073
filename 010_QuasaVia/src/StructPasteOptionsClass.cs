/*
 * A COM-creatable coclass that explicitly implements IVGStructPasteOptions with one read-only
 * ColorConversionOptions property, returned as an interface wrapper and reachable only through an
 * IVGStructPasteOptions reference.
 */
namespace QuasaVia
{
    using System;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;

    [ComImport, Guid("716200AF-E2D3-6894-439C-2598D1947150"), ClassInterface(ClassInterfaceType.None), TypeLibType(TypeLibTypeFlags.FCanCreate)]
    public class StructPasteOptionsClass : IDrawStructPasteOptions, StructPasteOptions, global::VGCore.IVGStructPasteOptions
    {
        extern global::VGCore.IVGStructColorConversionOptions global::VGCore.IVGStructPasteOptions.ColorConversionOptions { [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] [return: MarshalAs(UnmanagedType.Interface)] get; }
    }
}
