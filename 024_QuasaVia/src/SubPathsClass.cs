/*
 * Declares a .NET wrapper for a COM collection of sub-paths. ComImport with
 * ClassInterfaceType.None means the object is created through COM using the Guid below. The
 * runtime forwards every extern InternalCall member to that COM object, and none of them run in
 * .NET. The VGCore.IVGSubPaths members are implemented explicitly, so code reaches them only
 * through a cast to that interface. GetEnumerator is also public, so foreach works on the class
 * directly.
 */
namespace QuasaVia {
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;
    
    
    /// <summary>
    /// DispId(-4) on the public GetEnumerator is the standard COM new-enum id, which lets
    /// late-bound callers enumerate this collection.
    /// </summary>
    [TypeLibType(((short)(2)))]
    [Guid("7C0B0066-3868-4EDF-A3D8-D8AF05B9DFC0")]
    [ClassInterface(ClassInterfaceType.None)]
    [ComImport()]
    public class SubPathsClass : IDrawSubPaths, SubPaths, VGCore.IVGSubPaths, System.Collections.IEnumerable {
        
        // Methods
        [DispId(-4)]
        [return: MarshalAs(UnmanagedType.CustomMarshaler, MarshalType="System.Runtime.InteropServices.CustomMarshalers.EnumeratorToEnumVariantMarshaler" +
            ", CustomMarshalers, Version=4.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11" +
            "d50a3a")]
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern System.Collections.IEnumerator GetEnumerator();

        // Properties
        extern VGCore.IVGApplication VGCore.IVGSubPaths.Application {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [return: MarshalAs(UnmanagedType.Interface)]
            get;
        }
        
        /// <summary>
        /// Parent is typed as VGCore.IVGCurve, so whatever COM returns here is exposed to .NET as a
        /// curve interface.
        /// </summary>
        extern VGCore.IVGCurve VGCore.IVGSubPaths.Parent {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [return: MarshalAs(UnmanagedType.Interface)]
            get;
        }
        
        /// <summary>
        /// Index goes to COM unchanged as an int, with no range check on the .NET side. The COM
        /// object alone decides which indexes are valid and what a bad one does.
        /// </summary>
        extern VGCore.IVGSubPath VGCore.IVGSubPaths.this[[In()] int Index] {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [return: MarshalAs(UnmanagedType.Interface)]
            get;
        }

        /// <summary>
        /// The explicit enumerator uses the same custom marshaler as the public one, which turns
        /// the COM IEnumVARIANT into a .NET IEnumerator.
        /// </summary>
        [return: MarshalAs(UnmanagedType.CustomMarshaler, MarshalType="System.Runtime.InteropServices.CustomMarshalers.EnumeratorToEnumVariantMarshaler" +
            ", CustomMarshalers, Version=4.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11" +
            "d50a3a")]
        [MethodImpl(MethodImplOptions.InternalCall)]
        extern System.Collections.IEnumerator VGCore.IVGSubPaths.GetEnumerator();

        extern int VGCore.IVGSubPaths.Count {
            [MethodImpl(MethodImplOptions.InternalCall)]
            get;
        }

        extern VGCore.IVGSubPath VGCore.IVGSubPaths.First {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [return: MarshalAs(UnmanagedType.Interface)]
            get;
        }

        extern VGCore.IVGSubPath VGCore.IVGSubPaths.Last {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [return: MarshalAs(UnmanagedType.Interface)]
            get;
        }
    }
}
