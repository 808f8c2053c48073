/*
 * A COM-creatable style object whose members the runtime forwards to the native implementation;
 * nothing is stored on the managed side. Its operations appear twice: as public virtual methods
 * callable on a class reference, and as explicit IVGStyle implementations reached only through
 * that interface. Both sets act on the same COM object. Properties are read and written either as
 * VARIANTs or as strings, and can be cleared or tested with IsPropertyInherited. A whole style can
 * be assigned from a string, renamed, given a new BasedOn by name, or deleted. The outline, fill,
 * character, paragraph and frame sub-objects, plus BasedOn and DerivedStyles, come back as
 * interface wrappers.
 */
namespace QuasaVia
{
    using System;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;

    /// <summary>
    /// The Guid is the CLSID used when this class is constructed with new.
    /// </summary>
    [ComImport, Guid("716200B2-E2D3-6894-439C-2598D1947150"), TypeLibType(TypeLibTypeFlags.FCanCreate), ClassInterface(ClassInterfaceType.None)]
    public class StyleClass : IDrawStyle, Style, global::VGCore.IVGStyle
    {
        /// <summary>
        /// The SAFEARRAY result is marshalled as System.Array, and its element type and lower bound
        /// are set by the native side. Index it from GetLowerBound and cast each element rather
        /// than assuming a zero-based string array.
        /// </summary>
        [DispId(1610743809), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        public virtual extern Array GetAllPropertyNames();
        /// <summary>
        /// Returns the same SAFEARRAY shape as GetAllPropertyNames.
        /// </summary>
        [DispId(1610743810), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        public virtual extern Array GetOverridePropertyNames();
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(1610743811)]
        public virtual extern bool IsPropertyInherited([In, MarshalAs(UnmanagedType.BStr)] string Name);
        /// <summary>
        /// The VARIANT result is converted to a managed object, so its runtime type depends on the
        /// property. Use GetPropertyAsString when a string is wanted.
        /// </summary>
        [DispId(1610743812), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        [return: MarshalAs(UnmanagedType.Struct)]
        public virtual extern object GetProperty([In, MarshalAs(UnmanagedType.BStr)] string Name);
        /// <summary>
        /// Value is marshalled as a VARIANT, so a boxed int, double, bool or string becomes the
        /// matching VARIANT type. Unlike SetPropertyAsString this returns nothing, so failures
        /// surface only as exceptions from a failed HRESULT.
        /// </summary>
        [DispId(1610743813), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        public virtual extern void SetProperty([In, MarshalAs(UnmanagedType.BStr)] string Name, [MarshalAs(UnmanagedType.Struct), In] object Value);
        /// <summary>
        /// The bool results here and below cross as VARIANT_BOOL. A failing HRESULT still throws
        /// rather than returning false.
        /// </summary>
        [DispId(1610743814), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        public virtual extern bool ClearProperty([In, MarshalAs(UnmanagedType.BStr)] string Name);
        /// <summary>
        /// Declared virtual rather than override, this starts a new slot that hides
        /// Object.ToString. A call through an object-typed reference, including string formatting
        /// and interpolation, therefore does not reach the native string.
        /// </summary>
        [DispId(1610743827), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        [return: MarshalAs(UnmanagedType.BStr)]
        public virtual extern string ToString();
        [DispId(1610743828), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        public virtual extern bool StringAssign([In, MarshalAs(UnmanagedType.BStr)] string StyleString);
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(1610743829)]
        [return: MarshalAs(UnmanagedType.BStr)]
        public virtual extern string GetPropertyAsString([In, MarshalAs(UnmanagedType.BStr)] string Name);
        /// <summary>
        /// Both arguments are copied into BSTRs for the call, and a null string passes as a null
        /// BSTR.
        /// </summary>
        [DispId(1610743830), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        public virtual extern bool SetPropertyAsString([MarshalAs(UnmanagedType.BStr), In] string Name, [MarshalAs(UnmanagedType.BStr), In] string Value);
        [DispId(1610743831), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        public virtual extern bool Rename([In, MarshalAs(UnmanagedType.BStr)] string NewName);
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(1610743832)]
        public virtual extern bool SetBasedOn([In, MarshalAs(UnmanagedType.BStr)] string NewParent);
        [DispId(1610743833), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        public virtual extern bool Delete();
        /// <summary>
        /// The explicit implementations from here down are callable only through a VGCore.IVGStyle
        /// reference. The runtime forwards each one through that interface, so they act on the same
        /// native object as the public methods above.
        /// </summary>
        extern string global::VGCore.IVGStyle.CategoryName { [return: MarshalAs(UnmanagedType.BStr)] [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] get; }
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        extern Array global::VGCore.IVGStyle.GetAllPropertyNames();
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        extern Array global::VGCore.IVGStyle.GetOverridePropertyNames();
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        extern bool global::VGCore.IVGStyle.IsPropertyInherited([In, MarshalAs(UnmanagedType.BStr)] string Name);
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        [return: MarshalAs(UnmanagedType.Struct)]
        extern object global::VGCore.IVGStyle.GetProperty([In, MarshalAs(UnmanagedType.BStr)] string Name);
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        extern void global::VGCore.IVGStyle.SetProperty([In, MarshalAs(UnmanagedType.BStr)] string Name, [MarshalAs(UnmanagedType.Struct), In] object Value);
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        extern bool global::VGCore.IVGStyle.ClearProperty([MarshalAs(UnmanagedType.BStr), In] string Name);
        /// <summary>
        /// Each sub-object getter returns an interface pointer wrapped in a runtime callable
        /// wrapper. None has a setter, so these references can be read but not replaced.
        /// </summary>
        extern global::VGCore.IVGStyleOutline global::VGCore.IVGStyle.Outline { [return: MarshalAs(UnmanagedType.Interface)] [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] get; }
        extern global::VGCore.IVGStyleFill global::VGCore.IVGStyle.Fill { [return: MarshalAs(UnmanagedType.Interface)] [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] get; }
        extern global::VGCore.IVGStyleCharacter global::VGCore.IVGStyle.Character { [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] [return: MarshalAs(UnmanagedType.Interface)] get; }
        extern global::VGCore.IVGStyleParagraph global::VGCore.IVGStyle.Paragraph { [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] [return: MarshalAs(UnmanagedType.Interface)] get; }
        extern global::VGCore.IVGStyleFrame global::VGCore.IVGStyle.Frame { [return: MarshalAs(UnmanagedType.Interface)] [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] get; }
        extern string global::VGCore.IVGStyle.Name { [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] [return: MarshalAs(UnmanagedType.BStr)] get; }
        extern string global::VGCore.IVGStyle.DisplayName { [return: MarshalAs(UnmanagedType.BStr)] [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] get; }
        extern bool global::VGCore.IVGStyle.IsStyleSet { [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] get; }
        extern bool global::VGCore.IVGStyle.IsObjectDefaults { [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] get; }
        extern string global::VGCore.IVGStyle.DisplayCategoryName { [return: MarshalAs(UnmanagedType.BStr)] [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] get; }
        /// <summary>
        /// BasedOn is read-only here; changing it goes through SetBasedOn, which takes a name
        /// string rather than an IVGStyle.
        /// </summary>
        extern global::VGCore.IVGStyle global::VGCore.IVGStyle.BasedOn { [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] [return: MarshalAs(UnmanagedType.Interface)] get; }
        extern global::VGCore.IVGStyles global::VGCore.IVGStyle.DerivedStyles { [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] [return: MarshalAs(UnmanagedType.Interface)] get; }
        /// <summary>
        /// This is the ToString reached through an IVGStyle reference. As an explicit
        /// implementation it does not compete with Object.ToString.
        /// </summary>
        [return: MarshalAs(UnmanagedType.BStr)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        extern string global::VGCore.IVGStyle.ToString();
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        extern bool global::VGCore.IVGStyle.StringAssign([In, MarshalAs(UnmanagedType.BStr)] string StyleString);
        [return: MarshalAs(UnmanagedType.BStr)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        extern string global::VGCore.IVGStyle.GetPropertyAsString([In, MarshalAs(UnmanagedType.BStr)] string Name);
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        extern bool global::VGCore.IVGStyle.SetPropertyAsString([MarshalAs(UnmanagedType.BStr), In] string Name, [In, MarshalAs(UnmanagedType.BStr)] string Value);
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        extern bool global::VGCore.IVGStyle.Rename([MarshalAs(UnmanagedType.BStr), In] string NewName);
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        extern bool global::VGCore.IVGStyle.SetBasedOn([In, MarshalAs(UnmanagedType.BStr)] string NewParent);
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        extern bool global::VGCore.IVGStyle.Delete();
    }
}
