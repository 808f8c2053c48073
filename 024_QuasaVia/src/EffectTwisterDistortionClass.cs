/*
 * Wraps a COM-created twister distortion object with the same layout as the push-pull wrapper. Its
 * explicit extern interface members are forwarded by the runtime to the COM object, and the class
 * keeps no managed fields.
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
    /// ClassInterfaceType.None means no class interface is generated, so the implemented interfaces
    /// are the only way to call these members.
    /// </summary>
    [ComImport]
    [TypeLibType(TypeLibTypeFlags.FCanCreate)]
    [ClassInterface(ClassInterfaceType.None)]
    [Guid("7C0B002A-3868-4EDF-A3D8-D8AF05B9DFC0")]
    public class EffectTwisterDistortionClass : IDrawEffectTwisterDistortion, EffectTwisterDistortion, VGCore.IVGEffectTwisterDistortion
    {
        #region Properties

        /// <summary>The Application property gets the Application object.</summary>
        extern IVGApplication VGCore.IVGEffectTwisterDistortion.Application
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [return: MarshalAs(UnmanagedType.Interface)]
            get;
        }

        /// <summary>The Parent property gets the parent EffectDistortion object.</summary>
        extern IVGEffectDistortion VGCore.IVGEffectTwisterDistortion.Parent
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [return: MarshalAs(UnmanagedType.Interface)]
            get;
        }

        /// <summary>The Angle property gets or sets the twister angle.</summary>
        extern double VGCore.IVGEffectTwisterDistortion.Angle
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            get;
            // The setter sends a double into the COM object as an in-only value. This wrapper
            // performs no range checking on the angle.
            [MethodImpl(MethodImplOptions.InternalCall)]
            [param: In]
            set;
        }

        #endregion

    }
}
