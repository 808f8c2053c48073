/*
 * Wraps a COM-created custom distortion object for managed callers. Its member is extern, so each
 * read is forwarded by the runtime to the COM object, and nothing is stored on the managed side.
 */
namespace QuasaVia
{
    using System;
    using System.Diagnostics.CodeAnalysis;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;
    using System.Runtime.InteropServices.ComTypes;
    using Microsoft.Win32;
    using VGCore;


    [ComImport]
    [ClassInterface(ClassInterfaceType.None)]
    [TypeLibType(TypeLibTypeFlags.FCanCreate)]
    [Guid("7C0B002C-3868-4EDF-A3D8-D8AF05B9DFC0")]
    public class EffectCustomDistortionClass : IVGEffectCustomDistortion, EffectCustomDistortion
    {
        #region Properties

        /// <summary>The DistortionID property gets the identifier of the distortion.</summary>
        /// <dispid>1</dispid>
        /// <param_direction>out,retval</param_direction>
        [DispId(1)]
        public virtual extern string DistortionID
        {
            // The result comes back as a COM BSTR and is marshalled into a managed string before
            // the caller sees it.
            [MethodImpl(MethodImplOptions.InternalCall)]
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
        }
        #endregion

    }
}
