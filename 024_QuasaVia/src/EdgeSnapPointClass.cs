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
    /// Snap point on a curve edge, read-only; a position is given by the pair SegmentIndex plus
    /// SegmentOffset.
    /// </summary>
    [ComImport]
    [ClassInterface(ClassInterfaceType.None)]
    [Guid("7C0B00A6-3868-4EDF-A3D8-D8AF05B9DFC0")]
    [TypeLibType(TypeLibTypeFlags.FCanCreate)]
    public class EdgeSnapPointClass : IDrawEdgeSnapPoint, EdgeSnapPoint, VGCore.IVGEdgeSnapPoint
    {
        #region Properties

        /// <summary>The SegmentIndex property gets the zero-based index of the curvesegment where the object is currently snapped; The segment's position is based onthe control points; Together with the SegmentOffset it uniquely identifies a positionon the curve.</summary>
        extern int VGCore.IVGEdgeSnapPoint.SegmentIndex
        {
            // Zero-based, so the third segment is index 2.
            [MethodImpl(MethodImplOptions.InternalCall)]
            get;
        }

        /// <summary>The SegmentOffset property gets the offset of the snap point relative tothe segment index; A 0.0 value indicates the snap point is directly on the first pointof the segment; A 1.0 indicates the snap point is directly on the last point of thesegment.</summary>
        extern double VGCore.IVGEdgeSnapPoint.SegmentOffset
        {
            // Fraction along the segment: 0.5 is halfway between its first and last point.
            [MethodImpl(MethodImplOptions.InternalCall)]
            get;
        }

        #endregion

    }
}
