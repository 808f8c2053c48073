/*
 * Wraps a COM collection of symbol libraries, forwarding every extern member to the COM object.
 * Besides lookup, Count and enumeration, it adds libraries either from a single file or from a
 * folder. Add, AddFromFolder and GetEnumerator are public and also repeated explicitly for
 * VGCore.IVGSymbolLibraries. This lets callers use either this class's own interfaces or the
 * VGCore one.
 */
namespace QuasaVia {
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;
    
    
    [TypeLibType(((short)(2)))]
    [Guid("7C0B006A-3868-4EDF-A3D8-D8AF05B9DFC0")]
    [ClassInterface(ClassInterfaceType.None)]
    [ComImport()]
    public class SymbolLibrariesClass : IDrawSymbolLibraries, SymbolLibraries, VGCore.IVGSymbolLibraries, System.Collections.IEnumerable {
        
        // Methods
        [DispId(1610743810)]
        [return: MarshalAs(UnmanagedType.Interface)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern SymbolLibrary Add([In()] [MarshalAs(UnmanagedType.BStr)] string FileName, [In()] bool CopyLocally = false);

        /// <summary>
        /// Recursive and CopyLocally default to false, so AddFromFolder(folder) sends folder,
        /// false, false to COM; the int result is returned exactly as COM reports it.
        /// </summary>
        [DispId(1610743811)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern int AddFromFolder([In()] [MarshalAs(UnmanagedType.BStr)] string Folder, [In()] bool Recursive = false, [In()] bool CopyLocally = false);

        /// <summary>
        /// DispId(-4) marks this as the COM new-enum member, and the custom marshaler converts its
        /// IEnumVARIANT into a .NET IEnumerator for foreach.
        /// </summary>
        [DispId(-4)]
        [return: MarshalAs(UnmanagedType.CustomMarshaler, MarshalType="System.Runtime.InteropServices.CustomMarshalers.EnumeratorToEnumVariantMarshaler" +
            ", CustomMarshalers, Version=4.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11" +
            "d50a3a")]
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern System.Collections.IEnumerator GetEnumerator();

        // Properties
        extern VGCore.IVGSymbolLibrary VGCore.IVGSymbolLibraries.this[[In()] [MarshalAs(UnmanagedType.Struct)] object IndexOrName] {
            // IndexOrName is marshalled as a VARIANT, so either an int or a string can be passed;
            // matching happens on the COM side.
            [MethodImpl(MethodImplOptions.InternalCall)]
            [return: MarshalAs(UnmanagedType.Interface)]
            get;
        }

        extern int VGCore.IVGSymbolLibraries.Count {
            [MethodImpl(MethodImplOptions.InternalCall)]
            get;
        }

        /// <summary>
        /// The explicit Add returns VGCore.IVGSymbolLibrary, where the public one returns
        /// SymbolLibrary; FileName goes out as a BSTR and CopyLocally defaults to false in both.
        /// </summary>
        [return: MarshalAs(UnmanagedType.Interface)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        extern VGCore.IVGSymbolLibrary VGCore.IVGSymbolLibraries.Add([In()] [MarshalAs(UnmanagedType.BStr)] string FileName, [In()] bool CopyLocally = false);

        [MethodImpl(MethodImplOptions.InternalCall)]
        extern int VGCore.IVGSymbolLibraries.AddFromFolder([In()] [MarshalAs(UnmanagedType.BStr)] string Folder, [In()] bool Recursive = false, [In()] bool CopyLocally = false);

        [return: MarshalAs(UnmanagedType.CustomMarshaler, MarshalType="System.Runtime.InteropServices.CustomMarshalers.EnumeratorToEnumVariantMarshaler" +
            ", CustomMarshalers, Version=4.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11" +
            "d50a3a")]
        [MethodImpl(MethodImplOptions.InternalCall)]
        extern System.Collections.IEnumerator VGCore.IVGSymbolLibraries.GetEnumerator();
    }
}
