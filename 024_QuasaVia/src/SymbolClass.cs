/*
 * Wraps a COM symbol object; the runtime forwards each extern member to COM, and the
 * VGCore.IVGSymbol members are explicit, so they show only through that interface.
 */
namespace QuasaVia {
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;
    
    
    [TypeLibType(((short)(2)))]
    [Guid("7C0B0067-3868-4EDF-A3D8-D8AF05B9DFC0")]
    [ClassInterface(ClassInterfaceType.None)]
    [ComImport()]
    public class SymbolClass : IDrawSymbol, Symbol, VGCore.IVGSymbol {
        
        // Methods
        [DispId(1610743809)]
        [return: MarshalAs(UnmanagedType.Interface)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern ShapeRange RevertToShapes();

        // Properties
        extern VGCore.IVGSymbolDefinition VGCore.IVGSymbol.Definition {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [return: MarshalAs(UnmanagedType.Interface)]
            get;
        }

        /// <summary>
        /// RevertToShapes is declared twice, once public returning ShapeRange and once explicit
        /// returning VGCore.IVGShapeRange, so it can be called through either interface type.
        /// </summary>
        [return: MarshalAs(UnmanagedType.Interface)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        extern VGCore.IVGShapeRange VGCore.IVGSymbol.RevertToShapes();
    }
}
