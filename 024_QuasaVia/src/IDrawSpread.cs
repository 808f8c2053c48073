/*
 * Declares a COM-imported interface that reports a rectangular extent and creates a named Layer,
 * both through calls into the external COM object.
 */
namespace QuasaVia
{
    [global::System.Runtime.InteropServices.ComImportAttribute()] [global::System.Runtime.InteropServices.GuidAttribute("398C0097-8583-4382-B9A1-4BDF347594AC")] [global::System.Runtime.InteropServices.TypeLibTypeAttribute(((short)(4160)))] 
    public interface IDrawSpread
    {
        /// <summary>
        /// Returns the box through four out doubles in the order x, y, Width, Height rather than as
        /// a struct.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)] [global::System.Runtime.InteropServices.DispIdAttribute(1610743818)] void GetBoundingBox(out double x, out double y, out double Width, out double Height);
        
        /// <summary>
        /// LayerName is marshaled as a BSTR, and the Layer result comes back as a COM interface
        /// pointer.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)] [global::System.Runtime.InteropServices.DispIdAttribute(1610743827)] [return: global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.Interface)]  QuasaVia.Layer CreateLayer([global::System.Runtime.InteropServices.InAttribute()] [global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.BStr)] string LayerName);
    }
}
