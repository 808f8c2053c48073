/*
 * A second COM coclass whose members the runtime forwards to the native object, with no managed
 * state. FileName, FilterID and CustomData are read-only, while Width, Height, DpiX and DpiY each
 * pair a getter and a setter on one DispId. Unlike the crop class, resolution is writable here,
 * and there are no Left, Top or source image size members.
 */
namespace QuasaVia
{
    using System;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;

    [ComImport, Guid("71620061-E2D3-6894-439C-2598D1947150"), TypeLibType(TypeLibTypeFlags.FCanCreate), ClassInterface(ClassInterfaceType.None)]
    public class StructImportResampleOptionsClass : global::VGCore.IStructImportResampleOptions, StructImportResampleOptions
    {
        /// <summary>
        /// The BSTR result is copied into a managed string and freed by the marshaller.
        /// </summary>
        [DispId(1610743808), SpecialName, MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        [return: MarshalAs(UnmanagedType.BStr)]
        public virtual extern string get_FileName();
        [DispId(1610743809), SpecialName, MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        public virtual extern int get_FilterID();
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), SpecialName, DispId(1610743810)]
        public virtual extern int get_CustomData();
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), SpecialName, DispId(1610743811)]
        public virtual extern int get_Width();
        [DispId(1610743811), SpecialName, MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        public virtual extern void set_Width([In] int pVal);
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), SpecialName, DispId(1610743813)]
        public virtual extern int get_Height();
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), SpecialName, DispId(1610743813)]
        public virtual extern void set_Height([In] int pVal);
        [DispId(1610743815), SpecialName, MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        public virtual extern int get_DpiX();
        /// <summary>
        /// DpiX's setter shares 1610743815 with its getter. The same number is Width's id in the
        /// crop class, which does not clash because dispatch ids are scoped to one interface.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), SpecialName, DispId(1610743815)]
        public virtual extern void set_DpiX([In] int pVal);
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), SpecialName, DispId(1610743817)]
        public virtual extern int get_DpiY();
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), SpecialName, DispId(1610743817)]
        public virtual extern void set_DpiY([In] int pVal);
    }
}
