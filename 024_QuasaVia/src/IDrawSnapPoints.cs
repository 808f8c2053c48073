/*
 * Declares a COM-imported collection of snap points with several ways to get a single SnapPoint:
 * by a string ID, by a reference-point or object snap type, by nearest position, by segment index
 * and offset, or with no arguments. It also builds a SnapPointRange from an array of references,
 * creates user snap points at a position, and clears a selection. Results come back as COM
 * interface pointers wrapped as SnapPoint or SnapPointRange, so any further work on a result is
 * again a COM call.
 */
namespace QuasaVia
{
    [global::System.Runtime.InteropServices.ComImportAttribute()] [global::System.Runtime.InteropServices.GuidAttribute("398C0054-8583-4382-B9A1-4BDF347594AC")] [global::System.Runtime.InteropServices.TypeLibTypeAttribute(((short)(4160)))] 
    public interface IDrawSnapPoints : global::System.Collections.IEnumerable
    {
        /// <summary>
        /// DispId -4 and the enumerator marshaler make the collection usable with foreach, as in
        /// the other collection interfaces.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)] [global::System.Runtime.InteropServices.DispIdAttribute(-4)] [return: global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.CustomMarshaler, MarshalType = "System.Runtime.InteropServices.CustomMarshalers.EnumeratorToEnumVariantMarshaler, CustomMarshalers, Version=4.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a")]  new global::System.Collections.IEnumerator GetEnumerator();
        
        /// <summary>
        /// User, BBox and Object each map one key to one SnapPoint: a BSTR ID here, and an enum
        /// value in the next two.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)] [global::System.Runtime.InteropServices.DispIdAttribute(1610743813)] [return: global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.Interface)]  QuasaVia.SnapPoint User([global::System.Runtime.InteropServices.InAttribute()] [global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.BStr)] string ID);
        
        [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)] [global::System.Runtime.InteropServices.DispIdAttribute(1610743814)] [return: global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.Interface)]  QuasaVia.SnapPoint BBox([global::System.Runtime.InteropServices.InAttribute()] QuasaVia.cdrReferencePoint Type);
        
        /// <summary>
        /// Takes a cdrObjectSnapPointType where BBox takes a cdrReferencePoint; the two are
        /// distinct enum types, so a value of one cannot be passed to the other without a cast.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)] [global::System.Runtime.InteropServices.DispIdAttribute(1610743815)] [return: global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.Interface)]  QuasaVia.SnapPoint Object([global::System.Runtime.InteropServices.InAttribute()] QuasaVia.cdrObjectSnapPointType Type);
        
        /// <summary>
        /// TypeSet comes first and the position after it, given as two separate doubles rather than
        /// as a point type; the result is a single SnapPoint.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)] [global::System.Runtime.InteropServices.DispIdAttribute(1610743816)] [return: global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.Interface)]  QuasaVia.SnapPoint FindClosest([global::System.Runtime.InteropServices.InAttribute()] QuasaVia.cdrPointType TypeSet, [global::System.Runtime.InteropServices.InAttribute()] double PositionX, [global::System.Runtime.InteropServices.InAttribute()] double PositionY);
        
        /// <summary>
        /// References is passed by ref as an object array, so the caller must hold it in a
        /// variable; the result is a SnapPointRange.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)] [global::System.Runtime.InteropServices.DispIdAttribute(1610743817)] [return: global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.Interface)]  QuasaVia.SnapPointRange Range([global::System.Runtime.InteropServices.InAttribute()] ref object[] References);
        
        /// <summary>
        /// Direction and UseDirection are Optional with defaults of 0 and false, so
        /// AddUserSnapPoint(x, y) sends a Direction of 0 with UseDirection false.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)] [global::System.Runtime.InteropServices.DispIdAttribute(1610743818)] [return: global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.Interface)]  QuasaVia.SnapPoint AddUserSnapPoint([global::System.Runtime.InteropServices.InAttribute()] double PositionX, [global::System.Runtime.InteropServices.InAttribute()] double PositionY, [global::System.Runtime.InteropServices.InAttribute()] [global::System.Runtime.InteropServices.OptionalAttribute()] [global::System.Runtime.InteropServices.DefaultParameterValueAttribute(0d)] double Direction, [global::System.Runtime.InteropServices.InAttribute()] [global::System.Runtime.InteropServices.OptionalAttribute()] [global::System.Runtime.InteropServices.DefaultParameterValueAttribute(false)] bool UseDirection);
        
        /// <summary>
        /// Has an extra leading BSTR ID parameter compared with AddUserSnapPoint, and Direction and
        /// UseDirection keep the same defaults of 0 and false.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)] [global::System.Runtime.InteropServices.DispIdAttribute(1610743819)] [return: global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.Interface)]  QuasaVia.SnapPoint AddUserSnapPointEx([global::System.Runtime.InteropServices.InAttribute()] [global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.BStr)] string ID, [global::System.Runtime.InteropServices.InAttribute()] double PositionX, [global::System.Runtime.InteropServices.InAttribute()] double PositionY, [global::System.Runtime.InteropServices.InAttribute()] [global::System.Runtime.InteropServices.OptionalAttribute()] [global::System.Runtime.InteropServices.DefaultParameterValueAttribute(0d)] double Direction, [global::System.Runtime.InteropServices.InAttribute()] [global::System.Runtime.InteropServices.OptionalAttribute()] [global::System.Runtime.InteropServices.DefaultParameterValueAttribute(false)] bool UseDirection);
        
        /// <summary>
        /// Takes no arguments and returns nothing, so callers get no count or status back.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)] [global::System.Runtime.InteropServices.DispIdAttribute(1610743821)] void ClearSelection();
        
        /// <summary>
        /// The DispIds in this interface are not consecutive, and late-bound callers match members
        /// by these numbers, so each must stay as the COM type library defines it rather than be
        /// renumbered.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)] [global::System.Runtime.InteropServices.DispIdAttribute(1610743823)] [return: global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.Interface)]  QuasaVia.SnapPoint Edge([global::System.Runtime.InteropServices.InAttribute()] int SegmentIndex, [global::System.Runtime.InteropServices.InAttribute()] double SegmentOffset);
        
        /// <summary>
        /// Auto is the only SnapPoint getter here that takes no arguments.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)] [global::System.Runtime.InteropServices.DispIdAttribute(1610743824)] [return: global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.Interface)]  QuasaVia.SnapPoint Auto();
    }
}
