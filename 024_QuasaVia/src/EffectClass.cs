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
    /// Wrapper for one applied effect; the typed accessors below expose the matching effect kind,
    /// so check Type before choosing one.
    /// </summary>
    [ComImport]
    [Guid("7C0B001C-3868-4EDF-A3D8-D8AF05B9DFC0")]
    [TypeLibType(TypeLibTypeFlags.FCanCreate)]
    [ClassInterface(ClassInterfaceType.None)]
    public class EffectClass : IDrawEffect, Effect, VGCore.IVGEffect
    {
        #region Methods

        /// <summary>The Clear method deletes the effect automatically.</summary>
        /// <dispid>1610743823</dispid>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1610743823)]
        public virtual extern void Clear();

        /// <summary>The Separate method breaks the effect object into its components, including the source,control, and shapes that are created by the effect.</summary>
        /// <dispid>1610743824</dispid>
        /// <param_direction>out,retval</param_direction>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1610743824)]
        [return: MarshalAs(UnmanagedType.Interface)]
        public virtual extern ShapeRange Separate();

        /// <summary>
        /// Explicit interface version of Clear, bound to the same native method as the public one.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        extern void VGCore.IVGEffect.Clear();

        /// <summary>
        /// Returns the VGCore shape range interface; the public Separate returns the ShapeRange
        /// type for callers of the class itself.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.Interface)]
        extern IVGShapeRange VGCore.IVGEffect.Separate();
        #endregion

        #region Properties

        /// <summary>The Application method gets the Application object.</summary>
        extern IVGApplication VGCore.IVGEffect.Application
        {
            // Interface pointer to the application owning this effect.
            [MethodImpl(MethodImplOptions.InternalCall)]
            [return: MarshalAs(UnmanagedType.Interface)]
            get;
        }

        /// <summary>The Parent property gets the parent object</summary>
        extern IVGEffects VGCore.IVGEffect.Parent
        {
            // Parent is the Effects collection holding this effect, not the shape it is applied
            // to.
            [MethodImpl(MethodImplOptions.InternalCall)]
            [return: MarshalAs(UnmanagedType.Interface)]
            get;
        }

        /// <summary>The Type method gets the type of effect applied to the object.</summary>
        extern cdrEffectType VGCore.IVGEffect.Type
        {
            // Read this to decide which of the typed effect properties applies.
            [MethodImpl(MethodImplOptions.InternalCall)]
            get;
        }

        /// <summary>The Blend method retrieves a EffectBlend object that has properties and methods that apply to blend effects.</summary>
        extern IVGEffectBlend VGCore.IVGEffect.Blend
        {
            // Blend view of the effect; meaningful only when Type reports a blend.
            [MethodImpl(MethodImplOptions.InternalCall)]
            [return: MarshalAs(UnmanagedType.Interface)]
            get;
        }

        /// <summary>The ControlPath method retrieves a Controlpath object whose properties and methods control the path of the effect.</summary>
        extern IVGEffectControlPath VGCore.IVGEffect.ControlPath
        {
            // Control path shared with other effects; see EffectControlPath.Effects for the
            // effects that use it.
            [MethodImpl(MethodImplOptions.InternalCall)]
            [return: MarshalAs(UnmanagedType.Interface)]
            get;
        }

        /// <summary>The Extrude property obtains an EffectExtrude object that has properties and methods that apply to Extrude effects.</summary>
        extern IVGEffectExtrude VGCore.IVGEffect.Extrude
        {
            // Extrude view; meaningful only for extrude effects.
            [MethodImpl(MethodImplOptions.InternalCall)]
            [return: MarshalAs(UnmanagedType.Interface)]
            get;
        }

        /// <summary>The Envelope property gets a EffectEnvelopeobject that has properties and methods that apply to Envelope effects.</summary>
        extern IVGEffectEnvelope VGCore.IVGEffect.Envelope
        {
            // Envelope view; meaningful only for envelope effects.
            [MethodImpl(MethodImplOptions.InternalCall)]
            [return: MarshalAs(UnmanagedType.Interface)]
            get;
        }

        /// <summary>The TextOnPath property gets a EffectTextOnPathobject that has properties and methods that apply to text on a path effects.</summary>
        extern IVGEffectTextOnPath VGCore.IVGEffect.TextOnPath
        {
            // Text-on-path view; meaningful only for that effect kind.
            [MethodImpl(MethodImplOptions.InternalCall)]
            [return: MarshalAs(UnmanagedType.Interface)]
            get;
        }

        /// <summary>The DropShadow property gets a EffectDropShadowobject that has properties and methods that apply to drop shadow effects.</summary>
        extern IVGEffectDropShadow VGCore.IVGEffect.DropShadow
        {
            // Drop shadow view; meaningful only for drop shadow effects.
            [MethodImpl(MethodImplOptions.InternalCall)]
            [return: MarshalAs(UnmanagedType.Interface)]
            get;
        }

        /// <summary>The Contour property gets a EffectContourobject that has properties and methods that apply to Contour effects.</summary>
        extern IVGEffectContour VGCore.IVGEffect.Contour
        {
            // Contour view; meaningful only for contour effects.
            [MethodImpl(MethodImplOptions.InternalCall)]
            [return: MarshalAs(UnmanagedType.Interface)]
            get;
        }

        /// <summary>The Distortion property returns an EffectDistortion object.</summary>
        extern IVGEffectDistortion VGCore.IVGEffect.Distortion
        {
            // Distortion view; its push-pull and twister parts have their own wrappers.
            [MethodImpl(MethodImplOptions.InternalCall)]
            [return: MarshalAs(UnmanagedType.Interface)]
            get;
        }

        /// <summary>The Lens property returns an EffectLens object.</summary>
        extern IVGEffectLens VGCore.IVGEffect.Lens
        {
            // Lens view; meaningful only for lens effects.
            [MethodImpl(MethodImplOptions.InternalCall)]
            [return: MarshalAs(UnmanagedType.Interface)]
            get;
        }

        /// <summary>The Perspective property returns an EffectPerspective object.</summary>
        extern IVGEffectPerspective VGCore.IVGEffect.Perspective
        {
            // Perspective view; meaningful only for perspective effects.
            [MethodImpl(MethodImplOptions.InternalCall)]
            [return: MarshalAs(UnmanagedType.Interface)]
            get;
        }

        /// <summary>The Clones property gets a Effects collection object that represents theclones which were created as the result of either the Repeat and Distort or Cloneeffects.</summary>
        extern IVGEffects VGCore.IVGEffect.Clones
        {
            // Clones created from this effect, returned as an Effects collection.
            [MethodImpl(MethodImplOptions.InternalCall)]
            [return: MarshalAs(UnmanagedType.Interface)]
            get;
        }

        /// <summary>The CloneParent property gets an Effect object which is the parent of thecurrent effect which is applied to the clone object.</summary>
        extern IVGEffect VGCore.IVGEffect.CloneParent
        {
            // On a clone, the effect it was cloned from; pairs with Clones.
            [MethodImpl(MethodImplOptions.InternalCall)]
            [return: MarshalAs(UnmanagedType.Interface)]
            get;
        }

        /// <summary>The Custom property gets a CustomEffect object that contains properties and methods that apply to custom effects.</summary>
        extern IVGCustomEffect VGCore.IVGEffect.Custom
        {
            // Custom effect view; meaningful only for custom effects.
            [MethodImpl(MethodImplOptions.InternalCall)]
            [return: MarshalAs(UnmanagedType.Interface)]
            get;
        }

        #endregion

    }
}
