/*
 * A COM-creatable coclass whose only members are explicit IVGStructOpenOptions accessors, so
 * CodePage and ColorConversionOptions are reachable only through a reference of that interface
 * type.
 */
namespace QuasaVia
{
    using System;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;

    [ComImport, Guid("716200AD-E2D3-6894-439C-2598D1947150"), ClassInterface(ClassInterfaceType.None), TypeLibType(TypeLibTypeFlags.FCanCreate)]
    public class StructOpenOptionsClass : IDrawStructOpenOptions, StructOpenOptions, global::VGCore.IVGStructOpenOptions
    {
        extern int global::VGCore.IVGStructOpenOptions.CodePage { [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] get; [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] [param: In] set; }
        /// <summary>
        /// The conversion options come back wrapped as a runtime callable wrapper and have no
        /// setter, so the reference can be read but not replaced.
        /// </summary>
        extern global::VGCore.IVGStructColorConversionOptions global::VGCore.IVGStructOpenOptions.ColorConversionOptions { [return: MarshalAs(UnmanagedType.Interface)] [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] get; }
    }
}
