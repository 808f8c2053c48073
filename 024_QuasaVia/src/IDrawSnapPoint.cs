/*
 * Declares a COM-imported interface for a single snap point that the external COM object lets
 * callers read and write as a pair of doubles, select, delete or move. Every member is an
 * InternalCall, so none of this runs in managed code.
 */
namespace QuasaVia
{
    [global::System.Runtime.InteropServices.ComImportAttribute()] [global::System.Runtime.InteropServices.GuidAttribute("398C0053-8583-4382-B9A1-4BDF347594AC")] [global::System.Runtime.InteropServices.TypeLibTypeAttribute(((short)(4160)))] 
    public interface IDrawSnapPoint
    {
        /// <summary>
        /// Both coordinates come back through out parameters in one call, so callers need two local
        /// variables rather than a return value.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)] [global::System.Runtime.InteropServices.DispIdAttribute(1610743819)] void GetPosition(out double PositionX, out double PositionY);
        
        /// <summary>
        /// Takes the coordinates in the same order, X then Y, in which GetPosition hands them out.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)] [global::System.Runtime.InteropServices.DispIdAttribute(1610743825)] void SetPosition([global::System.Runtime.InteropServices.InAttribute()] double PositionX, [global::System.Runtime.InteropServices.InAttribute()] double PositionY);
        
        [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)] [global::System.Runtime.InteropServices.DispIdAttribute(1610743828)] void CreateSelection();
        
        [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)] [global::System.Runtime.InteropServices.DispIdAttribute(1610743834)] void Delete();
        
        [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)] [global::System.Runtime.InteropServices.DispIdAttribute(1610743835)] void Move([global::System.Runtime.InteropServices.InAttribute()] double OffsetX, [global::System.Runtime.InteropServices.InAttribute()] double OffsetY);
    }
}
