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
    /// Wrapper for an embedded PostScript object; members are bound by the interface layout and
    /// dispatch ids, so their order and attributes must not change.
    /// </summary>
    [ComImport]
    [Guid("7C0B009A-3868-4EDF-A3D8-D8AF05B9DFC0")]
    [TypeLibType(TypeLibTypeFlags.FCanCreate)]
    [ClassInterface(ClassInterfaceType.None)]
    public class EPSClass : IDrawEPS, EPS, VGCore.IVGEPS
    {
        #region Methods

        /// <summary>The ResetCropEnvelope method resets the crop envelope of the EPS object.</summary>
        /// <dispid>1610743812</dispid>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1610743812)]
        public virtual extern void ResetCropEnvelope();

        /// <summary>The ResetCropEnvelope method resets the crop envelope of the EPS object.</summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        extern void VGCore.IVGEPS.ResetCropEnvelope();
        #endregion

        #region Properties

        /// <summary>The PreviewBitmap property gets a Bitmap object that represents the macintosh header bitmap.</summary>
        extern IVGBitmap VGCore.IVGEPS.PreviewBitmap
        {
            // Returned as an interface pointer to the native bitmap object.
            [MethodImpl(MethodImplOptions.InternalCall)]
            [return: MarshalAs(UnmanagedType.Interface)]
            get;
        }

        /// <summary>The Data property gets an array of bytes that represents the EPS in byte format.</summary>
        extern Array VGCore.IVGEPS.Data
        {
            // The array comes back from a SAFEARRAY whose element type and bounds are set by the
            // native side, so check its rank and lower bound before indexing.
            [MethodImpl(MethodImplOptions.InternalCall)]
            get;
        }

        /// <summary>The DataAsString property gets the EPS data in an associated array as a string.</summary>
        extern string VGCore.IVGEPS.DataAsString
        {
            // BStr marshaling copies the native string into a managed string; later changes to the
            // object are not reflected in it.
            [MethodImpl(MethodImplOptions.InternalCall)]
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
        }

        /// <summary>The CropEnvelope property gets a Curve object that represents the crop envelope of the object.</summary>
        extern IVGCurve VGCore.IVGEPS.CropEnvelope
        {
            // The crop envelope is a curve object; ResetCropEnvelope restores it, and
            // CropEnvelopeModified reports whether it differs.
            [MethodImpl(MethodImplOptions.InternalCall)]
            [return: MarshalAs(UnmanagedType.Interface)]
            get;
        }

        /// <summary>The CropEnvelopeModified property gets a Boolean value indicating whether the EPS crop envelope has been modified.</summary>
        extern bool VGCore.IVGEPS.CropEnvelopeModified
        {
            // Use this before ResetCropEnvelope to skip a reset that would change nothing.
            [MethodImpl(MethodImplOptions.InternalCall)]
            get;
        }

        /// <summary>The BoundingBoxPath property gets a Curve object that represents the bounding box of the object.</summary>
        extern IVGCurve VGCore.IVGEPS.BoundingBoxPath
        {
            // Bounding box as a curve, separate from the crop envelope.
            [MethodImpl(MethodImplOptions.InternalCall)]
            [return: MarshalAs(UnmanagedType.Interface)]
            get;
        }

        /// <summary>The LinkFileName property gets or sets the filename to which the postscript data should linkto when exporting a CDR document.</summary>
        extern string VGCore.IVGEPS.LinkFileName
        {
            // Getter and setter both marshal as BStr, so null and empty strings cross the boundary
            // as native BSTR values.
            [MethodImpl(MethodImplOptions.InternalCall)]
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
            // The value is an input-only parameter; the native object keeps its own copy.
            [MethodImpl(MethodImplOptions.InternalCall)]
            [param: In]
            [param: MarshalAs(UnmanagedType.BStr)]
            set;
        }

        /// <summary>The DCSFileNames properties gets an array of Strings — corresponding to all of the eps priview file nameswhich are opened in the document.</summary>
        extern Array VGCore.IVGEPS.DCSFileNames
        {
            // Array of strings from a SAFEARRAY; its bounds come from the native side.
            [MethodImpl(MethodImplOptions.InternalCall)]
            get;
        }

        #endregion

    }
}
