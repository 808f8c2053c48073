/*
 * Wraps a single COM symbol library. The runtime forwards each extern member to COM, and the class
 * holds no state. Delete, PurgeUnusedSymbols and Paste are public and repeated explicitly for
 * VGCore.IVGSymbolLibrary. Symbols, Name, FilePath and ReadOnly are read-only explicit VGCore
 * properties.
 */
namespace QuasaVia {
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;
    
    
    [TypeLibType(((short)(2)))]
    [Guid("7C0B006B-3868-4EDF-A3D8-D8AF05B9DFC0")]
    [ClassInterface(ClassInterfaceType.None)]
    [ComImport()]
    public class SymbolLibraryClass : IDrawSymbolLibrary, SymbolLibrary, VGCore.IVGSymbolLibrary {
        
        // Methods
        [DispId(1610743812)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void Delete();

        /// <summary>
        /// PurgeUnusedSymbols takes no arguments and returns nothing, so a caller gets no count
        /// back from it.
        /// </summary>
        [DispId(1610743813)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void PurgeUnusedSymbols();

        /// <summary>
        /// Name is Optional and sent as a BSTR, so it may be omitted; the result is wrapped as a
        /// SymbolDefinition interface.
        /// </summary>
        [DispId(1610743814)]
        [return: MarshalAs(UnmanagedType.Interface)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern SymbolDefinition Paste([In()] [Optional()] [MarshalAs(UnmanagedType.BStr)] string Name);

        // Properties
        extern VGCore.IVGSymbolDefinitions VGCore.IVGSymbolLibrary.Symbols {
            // Symbols hands back the library's definitions as a VGCore.IVGSymbolDefinitions
            // collection, the interface SymbolDefinitionsClass implements.
            [return: MarshalAs(UnmanagedType.Interface)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            get;
        }

        extern string VGCore.IVGSymbolLibrary.Name {
            [return: MarshalAs(UnmanagedType.BStr)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            get;
        }

        extern string VGCore.IVGSymbolLibrary.FilePath {
            [return: MarshalAs(UnmanagedType.BStr)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            get;
        }

        /// <summary>
        /// ReadOnly is a getter only; this class does not consult it before forwarding Delete,
        /// PurgeUnusedSymbols or Paste, so any refusal comes from COM.
        /// </summary>
        extern bool VGCore.IVGSymbolLibrary.ReadOnly {
            [MethodImpl(MethodImplOptions.InternalCall)]
            get;
        }

        [MethodImpl(MethodImplOptions.InternalCall)]
        extern void VGCore.IVGSymbolLibrary.Delete();

        [MethodImpl(MethodImplOptions.InternalCall)]
        extern void VGCore.IVGSymbolLibrary.PurgeUnusedSymbols();

        /// <summary>
        /// The explicit Paste returns VGCore.IVGSymbolDefinition instead of SymbolDefinition and
        /// treats its optional Name the same way.
        /// </summary>
        [return: MarshalAs(UnmanagedType.Interface)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        extern VGCore.IVGSymbolDefinition VGCore.IVGSymbolLibrary.Paste([In()] [Optional()] [MarshalAs(UnmanagedType.BStr)] string Name);
    }
}
