/*
 * Declares a COM-imported interface with two handler properties, a crop handler and a resample
 * handler. Each one is exposed as a get_/set_ method pair that shares a single DispId. The two
 * pairs have different DispIds and different VGCore interface types.
 */
namespace QuasaVia
{
    [global::System.Runtime.InteropServices.ComImportAttribute()] [global::System.Runtime.InteropServices.GuidAttribute("398C007D-8583-4382-B9A1-4BDF347594AC")] [global::System.Runtime.InteropServices.TypeLibTypeAttribute(((short)(4176)))] 
    public interface IDrawStructImportOptions
    {
        /// <summary>
        /// Returns the current crop handler as a COM interface pointer wrapped in the
        /// VGCore.IImportCropHandler type.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)] [global::System.Runtime.InteropServices.DispIdAttribute(1610743828)] [global::System.Runtime.CompilerServices.SpecialNameAttribute()] [return: global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.Interface)]  VGCore.IImportCropHandler get_CropHandler();
        /// <summary>
        /// Uses the same DispId as the getter; ppVal is passed by ref, so the handler must be held
        /// in a variable, and it crosses as a COM interface pointer.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)] [global::System.Runtime.InteropServices.DispIdAttribute(1610743828)] [global::System.Runtime.CompilerServices.SpecialNameAttribute()] void set_CropHandler([global::System.Runtime.InteropServices.InAttribute()] [global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.Interface)] ref VGCore.IImportCropHandler ppVal);
        
        /// <summary>
        /// Follows the same get/set pattern as the crop handler, under its own DispId.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)] [global::System.Runtime.InteropServices.DispIdAttribute(1610743830)] [global::System.Runtime.CompilerServices.SpecialNameAttribute()] [return: global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.Interface)]  VGCore.IImportResampleHandler get_ResampleHandler();
        /// <summary>
        /// Like set_CropHandler, this setter needs a variable passed by ref.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)] [global::System.Runtime.InteropServices.DispIdAttribute(1610743830)] [global::System.Runtime.CompilerServices.SpecialNameAttribute()] void set_ResampleHandler([global::System.Runtime.InteropServices.InAttribute()] [global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.Interface)] ref VGCore.IImportResampleHandler ppVal);
    }
}
