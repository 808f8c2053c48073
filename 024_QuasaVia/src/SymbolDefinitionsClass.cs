/*
 * Wraps a COM collection of symbol definitions. The runtime forwards each extern member to COM,
 * and the class keeps no state of its own. Lookup, Count and enumeration are explicit
 * VGCore.IVGSymbolDefinitions members. GetEnumerator is also public with DispId(-4), so foreach
 * and late-bound enumeration work on the class itself.
 */
namespace QuasaVia {
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;
    
    
    [TypeLibType(((short)(2)))]
    [Guid("7C0B0069-3868-4EDF-A3D8-D8AF05B9DFC0")]
    [ClassInterface(ClassInterfaceType.None)]
    [ComImport()]
    public class SymbolDefinitionsClass : IDrawSymbolDefinitions, SymbolDefinitions, VGCore.IVGSymbolDefinitions, System.Collections.IEnumerable {
        
        // Methods
        [DispId(-4)]
        [return: MarshalAs(UnmanagedType.CustomMarshaler, MarshalType="System.Runtime.InteropServices.CustomMarshalers.EnumeratorToEnumVariantMarshaler" +
            ", CustomMarshalers, Version=4.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11" +
            "d50a3a")]
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern System.Collections.IEnumerator GetEnumerator();

        // Properties
        extern VGCore.IVGSymbolDefinition VGCore.IVGSymbolDefinitions.this[[In()] [MarshalAs(UnmanagedType.Struct)] object IndexOrName] {
            // IndexOrName is an object marshalled as a VARIANT, so an int or a string can be
            // passed. How the value is matched and what a missing entry does are decided by COM.
            [MethodImpl(MethodImplOptions.InternalCall)]
            [return: MarshalAs(UnmanagedType.Interface)]
            get;
        }

        extern int VGCore.IVGSymbolDefinitions.Count {
            [MethodImpl(MethodImplOptions.InternalCall)]
            get;
        }

        /// <summary>
        /// The custom marshaler converts the COM IEnumVARIANT into a .NET IEnumerator for the
        /// explicit interface path.
        /// </summary>
        [return: MarshalAs(UnmanagedType.CustomMarshaler, MarshalType="System.Runtime.InteropServices.CustomMarshalers.EnumeratorToEnumVariantMarshaler" +
            ", CustomMarshalers, Version=4.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11" +
            "d50a3a")]
        [MethodImpl(MethodImplOptions.InternalCall)]
        extern System.Collections.IEnumerator VGCore.IVGSymbolDefinitions.GetEnumerator();
    }
}
