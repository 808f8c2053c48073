namespace QuasaVia
{
    using System;
    using System.Collections;
    using System.Diagnostics.CodeAnalysis;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;
    using System.Runtime.InteropServices.ComTypes;
    using Microsoft.Win32;
    using VGCore;


    /// <summary>
    /// COM coclass wrapper; the runtime creates instances through the class Guid, so every member
    /// must stay extern with InternalCall and no body, or the type will not load.
    /// </summary>
    [ComImport]
    [Guid("7C0B001B-3868-4EDF-A3D8-D8AF05B9DFC0")]
    [ClassInterface(ClassInterfaceType.None)]
    [TypeLibType(TypeLibTypeFlags.FCanCreate)]
    public class DocumentsClass : IDrawDocuments, Documents, VGCore.IVGDocuments, IEnumerable
    {
        #region Methods

        /// <summary>The GetEnumerator method gets an enumerator which can be used to traverse the collection.</summary>
        /// <dispid>DISPID_NEWENUM</dispid>
        /// <return_type>IUnknown*</return_type>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(-4)]
        [return: MarshalAs(UnmanagedType.CustomMarshaler, MarshalType = "System.Runtime.InteropServices.CustomMarshalers.EnumeratorToEnumVariantMarshaler, CustomMarshalers, Version=4.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a")]
        public virtual extern IEnumerator GetEnumerator();

        /// <summary>
        /// Explicit implementation of the VGCore interface routes to the same native enumerator;
        /// the custom marshaler turns the returned IEnumVARIANT into an IEnumerator so foreach
        /// works.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.CustomMarshaler, MarshalType = "System.Runtime.InteropServices.CustomMarshalers.EnumeratorToEnumVariantMarshaler, CustomMarshalers, Version=4.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a")]
        extern IEnumerator VGCore.IVGDocuments.GetEnumerator();
        #endregion

        #region Properties

        /// <summary>The Application property gets the Application object.</summary>
        extern IVGApplication VGCore.IVGDocuments.Application
        {
            // Marshaled as an interface pointer, so the caller receives a runtime callable wrapper
            // around the live application object.
            [MethodImpl(MethodImplOptions.InternalCall)]
            [return: MarshalAs(UnmanagedType.Interface)]
            get;
        }

        /// <summary>The Parent property gets the Application object.</summary>
        extern IVGApplication VGCore.IVGDocuments.Parent
        {
            // Parent and Application both return the application object for this collection.
            [MethodImpl(MethodImplOptions.InternalCall)]
            [return: MarshalAs(UnmanagedType.Interface)]
            get;
        }

        /// <summary>The Count property gets a value that represents the number of items in the collection.</summary>
        extern int VGCore.IVGDocuments.Count
        {
            // Reflects the documents open at the moment of the call; cache it only while no
            // document is opened or closed.
            [MethodImpl(MethodImplOptions.InternalCall)]
            get;
        }

        /// <summary>The Item property gets a specific item in the collection by its index.</summary>
        extern IVGDocument VGCore.IVGDocuments.this[[In] int Index]
        {
            // Index is passed through unchanged, so its base and its bounds are decided by the
            // native collection.
            [MethodImpl(MethodImplOptions.InternalCall)]
            [return: MarshalAs(UnmanagedType.Interface)]
            get;
        }

        #endregion

    }
}
