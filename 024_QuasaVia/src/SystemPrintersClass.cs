/*
 * Wraps a COM printer collection whose class Guid is from a different family than the other
 * wrappers; the runtime forwards each extern call to COM.
 */
namespace QuasaVia {
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;
    
    
    [TypeLibType(((short)(2)))]
    [Guid("0A9F0001-6A30-4FB2-B515-6E646D903999")]
    [ClassInterface(ClassInterfaceType.None)]
    [ComImport()]
    public class SystemPrintersClass : VGCore.IPrnVBAPrinters, SystemPrinters {

        // Methods
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(0)]
        [SpecialName()]
        [return: MarshalAs(UnmanagedType.Interface)]
        public virtual extern VGCore.IPrnVBAPrinter get_Item([In()] int nIndex);

        /// <summary>
        /// SpecialName marks get_Item, get_Count and get_Default as accessor-style methods, and
        /// DispId 0 on get_Item makes it the default member for late-bound callers.
        /// </summary>
        [DispId(1)]
        [SpecialName()]
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern int get_Count();

        [DispId(2)]
        [SpecialName()]
        [return: MarshalAs(UnmanagedType.Interface)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern VGCore.IPrnVBAPrinter get_Default();
    }
}
