/*
 * Declares a COM-imported collection interface whose calls the runtime forwards to an external COM
 * object instead of running managed code. Callers can walk the collection with foreach through the
 * marshaled enumerator. They can also ask it for grouped results: Range and AllExcluding take an
 * index array, All takes nothing, and FindShape and FindShapes take optional search criteria. Each
 * result comes back as a COM interface pointer wrapped as ShapeRange or Shape, so further work on
 * a result is again a COM call.
 */
namespace QuasaVia
{
    /// <summary>
    /// The Guid is the interface identifier the runtime uses when it queries the COM object for
    /// this interface, so it must match the COM side exactly; ComImport means no managed class
    /// implements these methods.
    /// </summary>
    [global::System.Runtime.InteropServices.ComImportAttribute()] [global::System.Runtime.InteropServices.GuidAttribute("398C0052-8583-4382-B9A1-4BDF347594AC")] [global::System.Runtime.InteropServices.TypeLibTypeAttribute(((short)(4160)))] 
    public interface IDrawShapes : global::System.Collections.IEnumerable
    {
        /// <summary>
        /// DispId -4 is the standard COM identifier for the new-enumerator member, and the custom
        /// marshaler wraps the returned IEnumVARIANT as an IEnumerator, which lets foreach work
        /// over the collection; new hides the inherited IEnumerable method so that this marshaled
        /// one is used.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)] [global::System.Runtime.InteropServices.DispIdAttribute(-4)] [return: global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.CustomMarshaler, MarshalType = "System.Runtime.InteropServices.CustomMarshalers.EnumeratorToEnumVariantMarshaler, CustomMarshalers, Version=4.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a")]  new global::System.Collections.IEnumerator GetEnumerator();
        
        /// <summary>
        /// IndexArray is passed by ref, so the caller must supply an array variable rather than an
        /// expression.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)] [global::System.Runtime.InteropServices.DispIdAttribute(1610743813)] [return: global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.Interface)]  QuasaVia.ShapeRange Range([global::System.Runtime.InteropServices.InAttribute()] ref global::System.Object[] IndexArray);
        
        /// <summary>
        /// In a ComImport interface the declaration order decides which vtable slot each method
        /// calls, so inserting, removing or reordering members here would send calls to the wrong
        /// COM method.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)] [global::System.Runtime.InteropServices.DispIdAttribute(1610743814)] [return: global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.Interface)]  QuasaVia.ShapeRange All();
        
        /// <summary>
        /// Uses the same ref object[] parameter as Range, so the caller must again pass an array
        /// variable, and the result is a COM-backed ShapeRange.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)] [global::System.Runtime.InteropServices.DispIdAttribute(1610743815)] [return: global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.Interface)]  QuasaVia.ShapeRange AllExcluding([global::System.Runtime.InteropServices.InAttribute()] ref global::System.Object[] IndexArray);
        
        /// <summary>
        /// Every parameter is Optional, so C# callers may omit any of them: Type falls back to
        /// cdrShapeType.cdrNoShape, StaticID to 0 and Recursive to true. The two string parameters
        /// have no default value, so they arrive as null and are marshaled as BSTR; for example,
        /// FindShape(Recursive: false) sends a null Name, cdrNoShape, 0, false and a null Query.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)] [global::System.Runtime.InteropServices.DispIdAttribute(1610743816)] [return: global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.Interface)]  QuasaVia.Shape FindShape([global::System.Runtime.InteropServices.InAttribute()] [global::System.Runtime.InteropServices.OptionalAttribute()] [global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.BStr)] string Name, [global::System.Runtime.InteropServices.InAttribute()] [global::System.Runtime.InteropServices.OptionalAttribute()] [global::System.Runtime.InteropServices.DefaultParameterValueAttribute(QuasaVia.cdrShapeType.cdrNoShape)] QuasaVia.cdrShapeType Type, [global::System.Runtime.InteropServices.InAttribute()] [global::System.Runtime.InteropServices.OptionalAttribute()] [global::System.Runtime.InteropServices.DefaultParameterValueAttribute(((int)(0)))] int StaticID, [global::System.Runtime.InteropServices.InAttribute()] [global::System.Runtime.InteropServices.OptionalAttribute()] [global::System.Runtime.InteropServices.DefaultParameterValueAttribute(true)] bool Recursive, [global::System.Runtime.InteropServices.InAttribute()] [global::System.Runtime.InteropServices.OptionalAttribute()] [global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.BStr)] string Query);
        
        /// <summary>
        /// Takes the same criteria as FindShape except StaticID, with the same defaults, and
        /// returns a ShapeRange instead of a single Shape.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)] [global::System.Runtime.InteropServices.DispIdAttribute(1610743817)] [return: global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.Interface)]  QuasaVia.ShapeRange FindShapes([global::System.Runtime.InteropServices.InAttribute()] [global::System.Runtime.InteropServices.OptionalAttribute()] [global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.BStr)] string Name, [global::System.Runtime.InteropServices.InAttribute()] [global::System.Runtime.InteropServices.OptionalAttribute()] [global::System.Runtime.InteropServices.DefaultParameterValueAttribute(QuasaVia.cdrShapeType.cdrNoShape)] QuasaVia.cdrShapeType Type, [global::System.Runtime.InteropServices.InAttribute()] [global::System.Runtime.InteropServices.OptionalAttribute()] [global::System.Runtime.InteropServices.DefaultParameterValueAttribute(true)] bool Recursive, [global::System.Runtime.InteropServices.InAttribute()] [global::System.Runtime.InteropServices.OptionalAttribute()] [global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.BStr)] string Query);
    }
}
