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
    /// Read-only wrapper for a path that controls one or more effects.
    /// </summary>
    [ComImport]
    [TypeLibType(TypeLibTypeFlags.FCanCreate)]
    [ClassInterface(ClassInterfaceType.None)]
    [Guid("7C0B001F-3868-4EDF-A3D8-D8AF05B9DFC0")]
    public class EffectControlPathClass : IDrawEffectControlPath, EffectControlPath, VGCore.IVGEffectControlPath
    {
        #region Properties

        /// <summary>The Application method gets the Application object.</summary>
        extern IVGApplication VGCore.IVGEffectControlPath.Application
        {
            // Interface pointer to the owning application.
            [MethodImpl(MethodImplOptions.InternalCall)]
            [return: MarshalAs(UnmanagedType.Interface)]
            get;
        }

        /// <summary>The Parent property gets the parent Effect object.</summary>
        extern IVGEffect VGCore.IVGEffectControlPath.Parent
        {
            // Parent is the Effect that owns this control path.
            [MethodImpl(MethodImplOptions.InternalCall)]
            [return: MarshalAs(UnmanagedType.Interface)]
            get;
        }

        /// <summary>The Effects property gets an Effects collection object containing specificeffects applied to the object.</summary>
        extern IVGEffects VGCore.IVGEffectControlPath.Effects
        {
            // Collection of the effects driven by this path, which may hold more than the parent
            // effect.
            [MethodImpl(MethodImplOptions.InternalCall)]
            [return: MarshalAs(UnmanagedType.Interface)]
            get;
        }

        #endregion

    }
}
