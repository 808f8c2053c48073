/*
 * A COM coclass whose members the runtime forwards to the native object; no state is kept on the
 * managed side. FileName, FilterID, CustomData, ImageWidth, ImageHeight, DpiX and DpiY are
 * read-only. Width, Height, Left and Top each pair a getter and a setter on one DispId, so
 * late-bound callers see four read-write properties. Each read or write crosses into the COM
 * object, which owns every value.
 */
namespace QuasaVia
{
    using System;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;

    /// <summary>
    /// ComImport with this Guid makes `new StructImportCropOptionsClass()` create the object
    /// through COM by that CLSID. ClassInterfaceType.None means no class interface is generated, so
    /// members are reached only through these declarations or the implemented interfaces.
    /// </summary>
    [ComImport, Guid("7162005E-E2D3-6894-439C-2598D1947150"), ClassInterface(ClassInterfaceType.None), TypeLibType(TypeLibTypeFlags.FCanCreate)]
    public class StructImportCropOptionsClass : global::VGCore.IStructImportCropOptions, StructImportCropOptions
    {
        /// <summary>
        /// The BSTR return is copied into a managed string and the marshaller frees the native
        /// copy, so the caller has nothing to release.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), SpecialName, DispId(1610743808)]
        [return: MarshalAs(UnmanagedType.BStr)]
        public virtual extern string get_FileName();
        [DispId(1610743809), SpecialName, MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        public virtual extern int get_FilterID();
        [DispId(1610743810), SpecialName, MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        public virtual extern int get_CustomData();
        [DispId(1610743811), SpecialName, MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        public virtual extern int get_ImageWidth();
        [DispId(1610743812), SpecialName, MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        public virtual extern int get_ImageHeight();
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), SpecialName, DispId(1610743813)]
        public virtual extern int get_DpiX();
        [DispId(1610743814), SpecialName, MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        public virtual extern int get_DpiY();
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), SpecialName, DispId(1610743815)]
        public virtual extern int get_Width();
        /// <summary>
        /// Sharing DispId 1610743815 with get_Width makes this Width's put accessor. A different id
        /// would split Width into two unrelated members for IDispatch callers.
        /// </summary>
        [DispId(1610743815), SpecialName, MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        public virtual extern void set_Width([In] int pVal);
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), SpecialName, DispId(1610743817)]
        public virtual extern int get_Height();
        [DispId(1610743817), SpecialName, MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        public virtual extern void set_Height([In] int pVal);
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), SpecialName, DispId(1610743819)]
        public virtual extern int get_Left();
        [DispId(1610743819), SpecialName, MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        public virtual extern void set_Left([In] int pVal);
        [DispId(1610743821), SpecialName, MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        public virtual extern int get_Top();
        [DispId(1610743821), SpecialName, MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        public virtual extern void set_Top([In] int pVal);
    }
}
