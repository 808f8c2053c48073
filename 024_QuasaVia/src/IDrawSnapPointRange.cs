/*
 * Declares a COM-imported snap point collection that can be enumerated with foreach. It can be
 * edited by adding a SnapPoint, or by removing one by index or by a reference string, and searched
 * by that same string. It can also be acted on as a group through move, delete, selection and
 * direction calls. Add, Remove and RemoveByReference report their outcome as a bool, so callers
 * should check the result. All of the work happens in the external COM object, reached through the
 * runtime's interop layer.
 */
namespace QuasaVia
{
    [global::System.Runtime.InteropServices.ComImportAttribute()] [global::System.Runtime.InteropServices.GuidAttribute("398C009D-8583-4382-B9A1-4BDF347594AC")] [global::System.Runtime.InteropServices.TypeLibTypeAttribute(((short)(4160)))] 
    public interface IDrawSnapPointRange : global::System.Collections.IEnumerable
    {
        /// <summary>
        /// Move and Delete are declared before GetEnumerator here, unlike in the other collection
        /// interfaces; since declaration order sets vtable slots, that placement must be kept.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)] [global::System.Runtime.InteropServices.DispIdAttribute(1610743810)] void Move([global::System.Runtime.InteropServices.InAttribute()] double OffsetX, [global::System.Runtime.InteropServices.InAttribute()] double OffsetY);
        
        [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)] [global::System.Runtime.InteropServices.DispIdAttribute(1610743811)] void Delete();
        
        /// <summary>
        /// As in the other collections, DispId -4 together with the enumerator marshaler turns the
        /// COM enumerator into an IEnumerator for foreach.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)] [global::System.Runtime.InteropServices.DispIdAttribute(-4)] [return: global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.CustomMarshaler, MarshalType = "System.Runtime.InteropServices.CustomMarshalers.EnumeratorToEnumVariantMarshaler, CustomMarshalers, Version=4.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a")]  new global::System.Collections.IEnumerator GetEnumerator();
        
        /// <summary>
        /// The SnapPoint crosses as a COM interface pointer, and the bool result is the only signal
        /// of whether it was added.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)] [global::System.Runtime.InteropServices.DispIdAttribute(1610743813)] bool Add([global::System.Runtime.InteropServices.InAttribute()] [global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.Interface)] QuasaVia.SnapPoint SnapPoint);
        
        /// <summary>
        /// Removes by integer position, whereas RemoveByReference and Find key on a BSTR reference
        /// string.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)] [global::System.Runtime.InteropServices.DispIdAttribute(1610743814)] bool Remove([global::System.Runtime.InteropServices.InAttribute()] int Index);
        
        [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)] [global::System.Runtime.InteropServices.DispIdAttribute(1610743815)] bool RemoveByReference([global::System.Runtime.InteropServices.InAttribute()] [global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.BStr)] string ReferenceData);
        
        /// <summary>
        /// Looks up one snap point by the same kind of string that RemoveByReference takes,
        /// returning it as a SnapPoint wrapper.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)] [global::System.Runtime.InteropServices.DispIdAttribute(1610743816)] [return: global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.Interface)]  QuasaVia.SnapPoint Find([global::System.Runtime.InteropServices.InAttribute()] [global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.BStr)] string ReferenceData);
        
        /// <summary>
        /// CreateSelection, AddToSelection and RemoveFromSelection take no arguments and act on the
        /// whole range at once.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)] [global::System.Runtime.InteropServices.DispIdAttribute(1610743817)] void CreateSelection();
        
        [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)] [global::System.Runtime.InteropServices.DispIdAttribute(1610743818)] void AddToSelection();
        
        [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)] [global::System.Runtime.InteropServices.DispIdAttribute(1610743819)] void RemoveFromSelection();
        
        /// <summary>
        /// Both arguments are Optional: omitting Direction sends -9999 and omitting UsesDirection
        /// sends cdrTriState.cdrUndefined, so ChangeDirection() with no arguments passes exactly
        /// those two values.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)] [global::System.Runtime.InteropServices.DispIdAttribute(1610743820)] void ChangeDirection([global::System.Runtime.InteropServices.InAttribute()] [global::System.Runtime.InteropServices.OptionalAttribute()] [global::System.Runtime.InteropServices.DefaultParameterValueAttribute(-9999d)] double Direction, [global::System.Runtime.InteropServices.InAttribute()] [global::System.Runtime.InteropServices.OptionalAttribute()] [global::System.Runtime.InteropServices.DefaultParameterValueAttribute(QuasaVia.cdrTriState.cdrUndefined)] QuasaVia.cdrTriState UsesDirection);
        
        /// <summary>
        /// Applies a single bool to the whole range.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)] [global::System.Runtime.InteropServices.DispIdAttribute(1610743821)] void SetAutoSnap([global::System.Runtime.InteropServices.InAttribute()] bool AutoSnap);
    }
}
