/*
 * Declares a COM-imported interface that holds one handler-typed property. The property is exposed
 * as a get_/set_ method pair rather than a C# property, and through it a
 * VGCore.IColorConversionHandler is read from or assigned to the COM object.
 */
namespace QuasaVia
{
    [global::System.Runtime.InteropServices.ComImportAttribute()] [global::System.Runtime.InteropServices.GuidAttribute("398C00A4-8583-4382-B9A1-4BDF347594AC")] [global::System.Runtime.InteropServices.TypeLibTypeAttribute(((short)(4160)))] 
    public interface IDrawStructColorConversionOptions
    {
        /// <summary>
        /// The getter and setter share one DispId, which is how COM pairs them as a single
        /// property.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)] [global::System.Runtime.InteropServices.DispIdAttribute(1610743813)] [global::System.Runtime.CompilerServices.SpecialNameAttribute()] [return: global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.Interface)]  VGCore.IColorConversionHandler get_ColorConversionHandler();
        /// <summary>
        /// The value is passed by ref, so the caller must supply a variable that holds the handler
        /// rather than an expression.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)] [global::System.Runtime.InteropServices.DispIdAttribute(1610743813)] [global::System.Runtime.CompilerServices.SpecialNameAttribute()] void set_ColorConversionHandler([global::System.Runtime.InteropServices.InAttribute()] [global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.Interface)] ref VGCore.IColorConversionHandler ppVal);
    }
}
