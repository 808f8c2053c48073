/*
 * Declares a COM-imported collection whose items can be enumerated and removed by integer index,
 * with every call forwarded to the underlying COM object.
 */
namespace QuasaVia
{
    /// <summary>
    /// ComImport with this GUID binds the interface to an existing COM interface rather than a
    /// managed implementation.
    /// </summary>
    [System.Runtime.InteropServices.ComImportAttribute()]
    [System.Runtime.InteropServices.GuidAttribute("398C0005-8583-4382-B9A1-4BDF347594AC")]
    [System.Runtime.InteropServices.TypeLibTypeAttribute(((short)(4176)))]
    public interface IDrawArrowHeads : System.Collections.IEnumerable
    {
        /// <summary>
        /// Dispatch ID -4 is the standard COM enumerator member; the custom marshaler wraps the
        /// returned IEnumVARIANT as an IEnumerator so foreach works.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(-4)]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.CustomMarshaler, MarshalType="System.Runtime.InteropServices.CustomMarshalers.EnumeratorToEnumVariantMarshaler, CustomMarshalers, Version=2.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a")]
        new System.Collections.IEnumerator GetEnumerator();
        
        /// <summary>
        /// The index goes unchecked to the COM object, which sets its valid range.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(1610743813)]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        void Remove([System.Runtime.InteropServices.In()] int Index);
    }
}
