/*
 * Wraps a COM collection of text characters. The runtime forwards each extern member to COM.
 * Enumeration is offered publicly and through VGCore.IVGTextCharacters. The indexer and the All,
 * First and Last properties all return VGCore.IVGTextRange objects rather than single characters,
 * and the class itself holds no state.
 */
namespace QuasaVia {
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;
    
    
    [TypeLibType(((short)(2)))]
    [Guid("7C0B006D-3868-4EDF-A3D8-D8AF05B9DFC0")]
    [ClassInterface(ClassInterfaceType.None)]
    [ComImport()]
    public class TextCharactersClass : IDrawTextCharacters, TextCharacters, VGCore.IVGTextCharacters, System.Collections.IEnumerable {
        
        // Methods
        [DispId(-4)]
        [return: MarshalAs(UnmanagedType.CustomMarshaler, MarshalType="System.Runtime.InteropServices.CustomMarshalers.EnumeratorToEnumVariantMarshaler" +
            ", CustomMarshalers, Version=4.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11" +
            "d50a3a")]
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern System.Collections.IEnumerator GetEnumerator();

        /// <summary>
        /// The explicit enumerator uses the same marshaler as the public one, converting the COM
        /// IEnumVARIANT to a .NET IEnumerator.
        /// </summary>
        [return: MarshalAs(UnmanagedType.CustomMarshaler, MarshalType="System.Runtime.InteropServices.CustomMarshalers.EnumeratorToEnumVariantMarshaler" +
            ", CustomMarshalers, Version=4.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11" +
            "d50a3a")]
        [MethodImpl(MethodImplOptions.InternalCall)]
        extern System.Collections.IEnumerator VGCore.IVGTextCharacters.GetEnumerator();

        // Properties
        extern VGCore.IVGTextRange VGCore.IVGTextCharacters.this[[In()] int Index, [In()] int Count = 1] {
            // The indexer takes two ints and Count defaults to 1, so chars[5] sends Index 5 and
            // Count 1 to COM; no range check happens on the .NET side.
            [MethodImpl(MethodImplOptions.InternalCall)]
            [return: MarshalAs(UnmanagedType.Interface)]
            get;
        }

        extern int VGCore.IVGTextCharacters.Count {
            [MethodImpl(MethodImplOptions.InternalCall)]
            get;
        }

        /// <summary>
        /// All, First and Last each make a separate COM call per read and return a text range
        /// wrapper, never a cached value.
        /// </summary>
        extern VGCore.IVGTextRange VGCore.IVGTextCharacters.All {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [return: MarshalAs(UnmanagedType.Interface)]
            get;
        }

        extern VGCore.IVGTextRange VGCore.IVGTextCharacters.First {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [return: MarshalAs(UnmanagedType.Interface)]
            get;
        }

        extern VGCore.IVGTextRange VGCore.IVGTextCharacters.Last {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [return: MarshalAs(UnmanagedType.Interface)]
            get;
        }
    }
}
