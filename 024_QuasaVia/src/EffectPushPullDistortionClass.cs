/*
 * Wraps a COM-created push-pull distortion object. Its members are explicit interface
 * implementations marked extern, so callers reach them only through the interface type, and every
 * call is forwarded to the COM object.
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


    /// <summary>
    /// Using new on this class makes the runtime create the COM object registered under the class
    /// identifier in the Guid attribute.
    /// </summary>
    [ComImport]
    [TypeLibType(TypeLibTypeFlags.FCanCreate)]
    [Guid("7C0B0028-3868-4EDF-A3D8-D8AF05B9DFC0")]
    [ClassInterface(ClassInterfaceType.None)]
    public class EffectPushPullDistortionClass : IDrawEffectPushPullDistortion, EffectPushPullDistortion, VGCore.IVGEffectPushPullDistortion
    {
        #region Properties

        /// <summary>The Application property gets the Application object.</summary>
        extern IVGApplication VGCore.IVGEffectPushPullDistortion.Application
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [return: MarshalAs(UnmanagedType.Interface)]
            get;
        }

        /// <summary>The Parent property gets the parent EffectDistortion object.</summary>
        extern IVGEffectDistortion VGCore.IVGEffectPushPullDistortion.Parent
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [return: MarshalAs(UnmanagedType.Interface)]
            get;
        }

        /// <summary>The Amplitude property gets or sets the push and pull amplitude.</summary>
        extern int VGCore.IVGEffectPushPullDistortion.Amplitude
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            get;
            // [param: In] passes the new amplitude into the COM object only, and nothing is copied
            // back to the caller. This wrapper does no range checking on the value.
            [MethodImpl(MethodImplOptions.InternalCall)]
            [param: In]
            set;
        }

        #endregion

    }
}
