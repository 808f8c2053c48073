/*
 * Wraps a COM symbol definition. The class holds no fields, and each extern member is forwarded by
 * the runtime to the COM object. Edit-mode switching, deletion, copying, duplication and link
 * handling are therefore kept entirely on the COM side. The operations appear twice, as public
 * virtual methods and as explicit VGCore.IVGSymbolDefinition members, so callers holding either
 * interface type reach them. Strings cross the boundary as BSTRs and object results as interface
 * pointers.
 */
namespace QuasaVia {
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;
    
    
    [TypeLibType(((short)(2)))]
    [Guid("7C0B0068-3868-4EDF-A3D8-D8AF05B9DFC0")]
    [ClassInterface(ClassInterfaceType.None)]
    [ComImport()]
    public class SymbolDefinitionClass : IDrawSymbolDefinition, SymbolDefinition, VGCore.IVGSymbolDefinition {
        
        // Methods
        [DispId(1610743824)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void EnterEditMode();

        /// <summary>
        /// EnterEditMode and LeaveEditMode take no arguments and return nothing; any state or
        /// pairing between them lives in the COM object, since this class keeps none.
        /// </summary>
        [DispId(1610743825)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void LeaveEditMode();

        [DispId(1610743826)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void Delete();

        [DispId(1610743827)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void Copy();

        /// <summary>
        /// Name is marked Optional and marshalled as a BSTR, so callers may leave it out; the
        /// result is wrapped as a SymbolDefinition interface.
        /// </summary>
        [DispId(1610743828)]
        [return: MarshalAs(UnmanagedType.Interface)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern SymbolDefinition Duplicate([In()] [Optional()] [MarshalAs(UnmanagedType.BStr)] string Name);

        [DispId(1610743829)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void BreakLink();

        [DispId(1610743830)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void UpdateLinks();

        /// <summary>
        /// LibraryPath is sent to COM as an in-only BSTR and is not checked here.
        /// </summary>
        [DispId(1610743831)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void FixLink([In()] [MarshalAs(UnmanagedType.BStr)] string LibraryPath);

        // Properties
        extern string VGCore.IVGSymbolDefinition.Name {
            // Name and Description are read-write. The getter converts the returned BSTR to a .NET
            // string, and the setter marshals the assigned string as an in-only BSTR.
            [return: MarshalAs(UnmanagedType.BStr)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            get;
            [MethodImpl(MethodImplOptions.InternalCall)]
            [param: In()]
            [param: MarshalAs(UnmanagedType.BStr)]
            set;
        }
        
        extern string VGCore.IVGSymbolDefinition.Description {
            [return: MarshalAs(UnmanagedType.BStr)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            get;
            [MethodImpl(MethodImplOptions.InternalCall)]
            [param: In()]
            [param: MarshalAs(UnmanagedType.BStr)]
            set;
        }

        /// <summary>
        /// The boolean properties from Linked through Editable are read-only, and every read is a
        /// fresh COM call with nothing cached, so two reads can differ if the COM state changes
        /// between them.
        /// </summary>
        extern bool VGCore.IVGSymbolDefinition.Linked {
            [MethodImpl(MethodImplOptions.InternalCall)]
            get;
        }

        extern string VGCore.IVGSymbolDefinition.LinkLibraryPath {
            [return: MarshalAs(UnmanagedType.BStr)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            get;
        }

        extern bool VGCore.IVGSymbolDefinition.Nested {
            [MethodImpl(MethodImplOptions.InternalCall)]
            get;
        }

        extern bool VGCore.IVGSymbolDefinition.HasLinks {
            [MethodImpl(MethodImplOptions.InternalCall)]
            get;
        }

        extern bool VGCore.IVGSymbolDefinition.IsLinkBroken {
            [MethodImpl(MethodImplOptions.InternalCall)]
            get;
        }

        extern bool VGCore.IVGSymbolDefinition.IsLinkUpdated {
            [MethodImpl(MethodImplOptions.InternalCall)]
            get;
        }

        extern bool VGCore.IVGSymbolDefinition.HasBrokenLinks {
            [MethodImpl(MethodImplOptions.InternalCall)]
            get;
        }

        extern bool VGCore.IVGSymbolDefinition.HasUpdatedLinks {
            [MethodImpl(MethodImplOptions.InternalCall)]
            get;
        }

        /// <summary>
        /// NestedSymbols returns a collection interface of definitions rather than a single one,
        /// using the same collection type as SymbolDefinitionsClass implements.
        /// </summary>
        extern VGCore.IVGSymbolDefinitions VGCore.IVGSymbolDefinition.NestedSymbols {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [return: MarshalAs(UnmanagedType.Interface)]
            get;
        }

        extern bool VGCore.IVGSymbolDefinition.Editable {
            [MethodImpl(MethodImplOptions.InternalCall)]
            get;
        }

        /// <summary>
        /// InstanceCount returns a plain int straight from COM, while Instances below returns a
        /// VGCore.IVGShapeRange wrapper.
        /// </summary>
        extern int VGCore.IVGSymbolDefinition.InstanceCount {
            [MethodImpl(MethodImplOptions.InternalCall)]
            get;
        }

        extern VGCore.IVGShapeRange VGCore.IVGSymbolDefinition.Instances {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [return: MarshalAs(UnmanagedType.Interface)]
            get;
        }

        /// <summary>
        /// The explicit methods from here down make these operations callable through a
        /// VGCore.IVGSymbolDefinition reference; unlike the public ones they carry no DispId
        /// attribute.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        extern void VGCore.IVGSymbolDefinition.EnterEditMode();

        [MethodImpl(MethodImplOptions.InternalCall)]
        extern void VGCore.IVGSymbolDefinition.LeaveEditMode();

        [MethodImpl(MethodImplOptions.InternalCall)]
        extern void VGCore.IVGSymbolDefinition.Delete();

        [MethodImpl(MethodImplOptions.InternalCall)]
        extern void VGCore.IVGSymbolDefinition.Copy();

        /// <summary>
        /// This explicit Duplicate returns VGCore.IVGSymbolDefinition, whereas the public overload
        /// returns SymbolDefinition; its optional Name is handled the same way.
        /// </summary>
        [return: MarshalAs(UnmanagedType.Interface)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        extern VGCore.IVGSymbolDefinition VGCore.IVGSymbolDefinition.Duplicate([In()] [Optional()] [MarshalAs(UnmanagedType.BStr)] string Name);

        [MethodImpl(MethodImplOptions.InternalCall)]
        extern void VGCore.IVGSymbolDefinition.BreakLink();

        [MethodImpl(MethodImplOptions.InternalCall)]
        extern void VGCore.IVGSymbolDefinition.UpdateLinks();

        [MethodImpl(MethodImplOptions.InternalCall)]
        extern void VGCore.IVGSymbolDefinition.FixLink([In()] [MarshalAs(UnmanagedType.BStr)] string LibraryPath);
        
        /// <summary>
        /// Type exists only as an explicit VGCore member, with no public counterpart, and returns a
        /// VGCore.cdrSymbolType value.
        /// </summary>
        extern VGCore.cdrSymbolType VGCore.IVGSymbolDefinition.Type {
            [MethodImpl(MethodImplOptions.InternalCall)]
            get;
        }
    }
}
