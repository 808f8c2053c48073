/*
 * Declares a COM-imported collection whose only member of its own is the enumerator, so callers
 * can walk it with foreach but can do nothing else with it through this interface.
 */
namespace QuasaVia
{
    [global::System.Runtime.InteropServices.ComImportAttribute()] [global::System.Runtime.InteropServices.GuidAttribute("398C0098-8583-4382-B9A1-4BDF347594AC")] [global::System.Runtime.InteropServices.TypeLibTypeAttribute(((short)(4160)))] 
    public interface IDrawSpreads : global::System.Collections.IEnumerable
    {
        /// <summary>
        /// DispId -4 together with the enumerator marshaler adapts the COM IEnumVARIANT to an
        /// IEnumerator.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)] [global::System.Runtime.InteropServices.DispIdAttribute(-4)] [return: global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.CustomMarshaler, MarshalType = "System.Runtime.InteropServices.CustomMarshalers.EnumeratorToEnumVariantMarshaler, CustomMarshalers, Version=4.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a")]  new global::System.Collections.IEnumerator GetEnumerator();
    }
}
