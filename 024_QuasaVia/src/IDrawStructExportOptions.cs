/*
 * Declares a COM-imported interface with one Rect-valued property, exposed as get_ExportArea and
 * set_ExportArea methods that share a DispId so that COM treats them as one property.
 */
namespace QuasaVia
{
    [global::System.Runtime.InteropServices.ComImportAttribute()] [global::System.Runtime.InteropServices.GuidAttribute("398C0076-8583-4382-B9A1-4BDF347594AC")] [global::System.Runtime.InteropServices.TypeLibTypeAttribute(((short)(4176)))] 
    public interface IDrawStructExportOptions
    {
        /// <summary>
        /// The Rect is marshaled as an interface, so callers receive a COM object reference rather
        /// than a struct.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)] [global::System.Runtime.InteropServices.DispIdAttribute(1610743834)] [global::System.Runtime.CompilerServices.SpecialNameAttribute()] [return: global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.Interface)]  QuasaVia.Rect get_ExportArea();
        /// <summary>
        /// Assigning the area requires a Rect variable passed by ref.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)] [global::System.Runtime.InteropServices.DispIdAttribute(1610743834)] [global::System.Runtime.CompilerServices.SpecialNameAttribute()] void set_ExportArea([global::System.Runtime.InteropServices.InAttribute()] [global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.Interface)] ref QuasaVia.Rect ppVal);
    }
}
