/*
 * Managed COM wrappers for VGCore's trap layers and their collection: each class is imported by
 * its Guid, has no method bodies, and passes every call to the COM object through the VGCore
 * interfaces it implements. A caller reads Count from TrapLayersClass, gets a layer through
 * get_Item, and then reads or sets its density, trap type and order.
 */
namespace QuasaVia {
    using System;
    using System.Collections;
    using System.Reflection;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;
    using VGCore;
    
    /// <summary>
    /// ComImport with ClassInterfaceType.None makes the runtime create the registered COM class of
    /// this Guid and expose only the implemented interfaces, with no generated class interface.
    /// </summary>
    [Guid("0A9F000E-6A30-4FB2-B515-6E646D903999")]
    [ClassInterface(ClassInterfaceType.None)]
    [ComImport()]
    [TypeLibType(((short)2))]
    public class TrapLayerClass : VGCore.IPrnVBATrapLayer, TrapLayer {
        
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1)]
        [SpecialName()]
        public virtual extern VGCore.PrnPlateType get_Type();
        
        /// <summary>
        /// The BSTR result is marshalled into a managed string.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.BStr)]
        [DispId(2)]
        [SpecialName()]
        public virtual extern string get_Color();
        
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(3)]
        [SpecialName()]
        public virtual extern double get_Density();
        
        /// <summary>
        /// This setter shares DispId 3 with get_Density, so on the dispatch side both are the one
        /// Density property.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(3)]
        [SpecialName()]
        public virtual extern void set_Density([In()] double pVal);
        
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(4)]
        [SpecialName()]
        public virtual extern VGCore.PrnTrapType get_TrapType();
        
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(4)]
        [SpecialName()]
        public virtual extern void set_TrapType([In()] VGCore.PrnTrapType pVal);
        
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(5)]
        [SpecialName()]
        public virtual extern int get_Order();
        
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(5)]
        [SpecialName()]
        public virtual extern void set_Order([In()] int pVal);
    }
    
    [Guid("0A9F000D-6A30-4FB2-B515-6E646D903999")]
    [ClassInterface(ClassInterfaceType.None)]
    [ComImport()]
    [TypeLibType(((short)(2)))]
    public class TrapLayersClass : VGCore.IPrnVBATrapLayers, TrapLayers {
        
        [MethodImpl(MethodImplOptions.InternalCall)]
        [SpecialName()]
        [DispId(1)]
        public virtual extern int get_Count();
        
        /// <summary>
        /// The layer comes back as a COM interface pointer typed IPrnVBATrapLayer, not as
        /// TrapLayerClass.
        /// </summary>
        [DispId(2)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        [SpecialName()]
        [return: MarshalAs(UnmanagedType.Interface)]
        public virtual extern VGCore.IPrnVBATrapLayer get_Item([In()] int Index);
    }
}
