/*
 * Wraps COM objects for text columns, frames, lines, paragraphs, words, tab positions and texture
 * fill properties, so that managed code can call them through the VGCore interfaces. None of the
 * members has a managed body. Each is extern with InternalCall, and the runtime forwards the call
 * to the underlying COM object. On the way, strings are marshaled as BSTRs, object values as
 * VARIANTs and returned objects as interface pointers. The text collections share one shape:
 * Count, an indexer or item getter, First, Last, All, and an enumerator bridged to IEnumerator.
 * The classes declare no fields, so all state lives in the COM object.
 */
namespace QuasaVia {
    using System;
    using System.Collections;
    using System.Reflection;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;
    using VGCore;
    
    
    /// <summary>
    /// TypeLibType 2 is the FCanCreate flag and ClassInterface 0 is None, so no class interface is
    /// generated and callers reach members through the implemented interfaces. With ComImport and
    /// the Guid, new on this class asks COM to create the object with that class id.
    /// </summary>
    [TypeLibType(((short)(2)))]
    [ClassInterface(((short)(0)))]
    [Guid("4A11006E-2109-4B5D-BC63-17AE8914E384")]
    [ComImport()]
    public class TextColumnsClass : IDrawTextColumns, TextColumns, IVGTextColumns, IEnumerable {
        
        /// <summary>
        /// DispId -4 is DISPID_NEWENUM, the id COM clients use to request an enumerator. The custom
        /// marshaler wraps the returned IEnumVARIANT as an IEnumerator, which is what lets foreach
        /// walk the collection through IEnumerable.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(-4)]
        [return: MarshalAs(UnmanagedType.CustomMarshaler, MarshalType="System.Runtime.InteropServices.CustomMarshalers.EnumeratorToEnumVariantMarshaler, Cu" +
            "stomMarshalers, Version=2.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3" +
            "a")]
        public virtual extern IEnumerator GetEnumerator();
        
        /// <summary>
        /// Explicit implementation, reachable only through an IVGTextColumns reference. It uses the
        /// same enumerator marshaling as the public GetEnumerator above.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.CustomMarshaler, MarshalType="System.Runtime.InteropServices.CustomMarshalers.EnumeratorToEnumVariantMarshaler, Cu" +
            "stomMarshalers, Version=2.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3" +
            "a")]
        extern IEnumerator IVGTextColumns.GetEnumerator();

        /// <summary>
        /// The indexer takes Index plus an optional Count that defaults to 1, so a one-argument
        /// call such as cols[2] sends Index 2 and Count 1 to the COM getter. The result is always a
        /// single IVGTextRange, not a list.
        /// </summary>
        extern IVGTextRange IVGTextColumns.this[[In()] int Index, [In()] int Count = 1] {
            // MarshalAs Interface makes the runtime return the COM interface pointer wrapped in a
            // runtime callable wrapper typed as IVGTextRange.
            [MethodImpl(MethodImplOptions.InternalCall)]
            [return: MarshalAs(UnmanagedType.Interface)]
            get;
        }

        /// <summary>
        /// Count has no backing field, so each read is a call into the COM object and reflects its
        /// current state.
        /// </summary>
        extern int IVGTextColumns.Count {
            [MethodImpl(MethodImplOptions.InternalCall)]
            get;
        }

        /// <summary>
        /// All, First and Last all return IVGTextRange, the same type as the indexer, so callers
        /// use one set of range members whichever slice they ask for.
        /// </summary>
        extern IVGTextRange IVGTextColumns.All {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [return: MarshalAs(UnmanagedType.Interface)]
            get;
        }

        extern IVGTextRange IVGTextColumns.First {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [return: MarshalAs(UnmanagedType.Interface)]
            get;
        }

        extern IVGTextRange IVGTextColumns.Last {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [return: MarshalAs(UnmanagedType.Interface)]
            get;
        }
    }
    
    /// <summary>
    /// Unlike the other text collections, frames return items as IVGTextFrame through get_Item,
    /// First and Last. Ranges are reached separately through get_Range and All.
    /// </summary>
    [TypeLibType(((short)(2)))]
    [ClassInterface(((short)(0)))]
    [Guid("4A110070-2109-4B5D-BC63-17AE8914E384")]
    [ComImport()]
    public class TextFramesClass : IDrawTextFrames, TextFrames, IVGTextFrames, IEnumerable {
        
        /// <summary>
        /// Same DISPID_NEWENUM enumerator pattern as the other collections, giving foreach support
        /// over the frames.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(-4)]
        [return: MarshalAs(UnmanagedType.CustomMarshaler, MarshalType="System.Runtime.InteropServices.CustomMarshalers.EnumeratorToEnumVariantMarshaler, Cu" +
            "stomMarshalers, Version=2.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3" +
            "a")]
        public virtual extern IEnumerator GetEnumerator();
        
        /// <summary>
        /// get_Range is public, carries SpecialName and has an explicit DispId, so late-bound
        /// callers reach it by that id. Count defaults to 1, so get_Range(i) sends Index i and
        /// Count 1.
        /// </summary>
        [DispId(1610743811)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.Interface)]
        [SpecialName()]
        public virtual extern TextRange get_Range([In()] int Index, [In()] int Count = 1);

        [MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.CustomMarshaler, MarshalType="System.Runtime.InteropServices.CustomMarshalers.EnumeratorToEnumVariantMarshaler, Cu" +
            "stomMarshalers, Version=2.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a" +
            "")]
        extern IEnumerator IVGTextFrames.GetEnumerator();

        /// <summary>
        /// get_Item takes only Index, with no Count, and returns one IVGTextFrame rather than a
        /// range.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.Interface)]
        [SpecialName()]
        extern IVGTextFrame IVGTextFrames.get_Item([In()] int Index);

        extern int IVGTextFrames.Count {
            [MethodImpl(MethodImplOptions.InternalCall)]
            get;
        }

        /// <summary>
        /// Interface counterpart of the public get_Range, with the same Index and optional Count,
        /// but typed IVGTextRange instead of TextRange.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.Interface)]
        [SpecialName()]
        extern IVGTextRange IVGTextFrames.get_Range([In()] int Index, [In()] int Count = 1);

        extern IVGTextRange IVGTextFrames.All {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [return: MarshalAs(UnmanagedType.Interface)]
            get;
        }

        /// <summary>
        /// First and Last return IVGTextFrame while All returns IVGTextRange, matching the split
        /// between get_Item and get_Range.
        /// </summary>
        extern IVGTextFrame IVGTextFrames.First {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [return: MarshalAs(UnmanagedType.Interface)]
            get;
        }

        extern IVGTextFrame IVGTextFrames.Last {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [return: MarshalAs(UnmanagedType.Interface)]
            get;
        }
    }
    
    /// <summary>
    /// Same layout as TextColumnsClass but over lines: the indexer, Count, All, First and Last all
    /// go straight to the COM object.
    /// </summary>
    [TypeLibType(((short)(2)))]
    [ClassInterface(((short)(0)))]
    [Guid("4A110071-2109-4B5D-BC63-17AE8914E384")]
    [ComImport()]
    public class TextLinesClass : IDrawTextLines, TextLines, IVGTextLines, IEnumerable {
        
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(-4)]
        [return: MarshalAs(UnmanagedType.CustomMarshaler, MarshalType="System.Runtime.InteropServices.CustomMarshalers.EnumeratorToEnumVariantMarshaler, Cu" +
            "stomMarshalers, Version=2.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3" +
            "a")]
        public virtual extern IEnumerator GetEnumerator();
        
        [MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.CustomMarshaler, MarshalType="System.Runtime.InteropServices.CustomMarshalers.EnumeratorToEnumVariantMarshaler, Cu" +
            "stomMarshalers, Version=2.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3" +
            "a")]
        extern IEnumerator IVGTextLines.GetEnumerator();

        /// <summary>
        /// As with columns, Count defaults to 1, and the call yields one IVGTextRange covering the
        /// requested lines.
        /// </summary>
        extern IVGTextRange IVGTextLines.this[[In()] int Index, [In()] int Count = 1] {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [return: MarshalAs(UnmanagedType.Interface)]
            get;
        }

        extern int IVGTextLines.Count {
            [MethodImpl(MethodImplOptions.InternalCall)]
            get;
        }

        extern IVGTextRange IVGTextLines.All {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [return: MarshalAs(UnmanagedType.Interface)]
            get;
        }

        extern IVGTextRange IVGTextLines.First {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [return: MarshalAs(UnmanagedType.Interface)]
            get;
        }

        extern IVGTextRange IVGTextLines.Last {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [return: MarshalAs(UnmanagedType.Interface)]
            get;
        }
    }
    
    /// <summary>
    /// Same layout as the column and line wrappers, applied to paragraphs.
    /// </summary>
    [TypeLibType(((short)(2)))]
    [ClassInterface(((short)(0)))]
    [Guid("4A110072-2109-4B5D-BC63-17AE8914E384")]
    [ComImport()]
    public class TextParagraphsClass : IDrawTextParagraphs, TextParagraphs, IVGTextParagraphs, IEnumerable {
        
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(-4)]
        [return: MarshalAs(UnmanagedType.CustomMarshaler, MarshalType="System.Runtime.InteropServices.CustomMarshalers.EnumeratorToEnumVariantMarshaler, Cu" +
            "stomMarshalers, Version=2.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3" +
            "a")]
        public virtual extern IEnumerator GetEnumerator();
        
        [MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.CustomMarshaler, MarshalType="System.Runtime.InteropServices.CustomMarshalers.EnumeratorToEnumVariantMarshaler, Cu" +
            "stomMarshalers, Version=2.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3" +
            "a")]
        extern IEnumerator IVGTextParagraphs.GetEnumerator();

        /// <summary>
        /// Index and the optional Count (default 1) are both passed to the COM getter, and the
        /// result is a single IVGTextRange.
        /// </summary>
        extern IVGTextRange IVGTextParagraphs.this[[In()] int Index, [In()] int Count = 1] {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [return: MarshalAs(UnmanagedType.Interface)]
            get;
        }

        extern int IVGTextParagraphs.Count {
            [MethodImpl(MethodImplOptions.InternalCall)]
            get;
        }

        extern IVGTextRange IVGTextParagraphs.All {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [return: MarshalAs(UnmanagedType.Interface)]
            get;
        }

        extern IVGTextRange IVGTextParagraphs.First {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [return: MarshalAs(UnmanagedType.Interface)]
            get;
        }

        extern IVGTextRange IVGTextParagraphs.Last {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [return: MarshalAs(UnmanagedType.Interface)]
            get;
        }
    }
    
    /// <summary>
    /// Unlike the range collections, this one changes state. Clear, Add and AddEvery alter the tab
    /// stops held by the COM object, and LeaderSpacing and LeaderCharacter are read-write
    /// properties on the whole collection.
    /// </summary>
    [TypeLibType(((short)(2)))]
    [ClassInterface(((short)(0)))]
    [Guid("4A11008F-2109-4B5D-BC63-17AE8914E384")]
    [ComImport()]
    public class TextTabPositionsClass : IDrawTextTabPositions, TextTabPositions, IVGTextTabPositions, IEnumerable {
        
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(-4)]
        [return: MarshalAs(UnmanagedType.CustomMarshaler, MarshalType="System.Runtime.InteropServices.CustomMarshalers.EnumeratorToEnumVariantMarshaler, Cu" +
            "stomMarshalers, Version=2.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3" +
            "a")]
        public virtual extern IEnumerator GetEnumerator();
        
        /// <summary>
        /// Public Clear, bound by DispId for late-bound callers. It takes no arguments and returns
        /// nothing, so any effect is visible only through later reads such as Count.
        /// </summary>
        [DispId(1610743815)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void Clear();
        
        /// <summary>
        /// With only Position given, Add sends cdrTextTabLeft and Leadered false, so Add(10) is the
        /// same call as Add(10, cdrTextTabLeft, false). The result comes back as a TextTabPosition
        /// interface.
        /// </summary>
        [DispId(1610743816)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.Interface)]
        public virtual extern TextTabPosition Add([In()] double Position, [In()] cdrTextTabAlignment Alignment = cdrTextTabAlignment.cdrTextTabLeft, [In()] bool Leadered = false);
        
        /// <summary>
        /// AddEvery takes the same arguments and defaults as Add but returns nothing, so this call
        /// gives the caller no handle to what it creates.
        /// </summary>
        [DispId(1610743817)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void AddEvery([In()] double Position, [In()] cdrTextTabAlignment Alignment = cdrTextTabAlignment.cdrTextTabLeft, [In()] bool Leadered = false);
        
        /// <summary>
        /// This indexer takes only Index, with no Count, and returns a single IVGTextTabPosition
        /// rather than a range.
        /// </summary>
        extern IVGTextTabPosition IVGTextTabPositions.this[[In()] int Index] {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [return: MarshalAs(UnmanagedType.Interface)]
            get;
        }

        extern int IVGTextTabPositions.Count {
            [MethodImpl(MethodImplOptions.InternalCall)]
            get;
        }

        [MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.CustomMarshaler, MarshalType="System.Runtime.InteropServices.CustomMarshalers.EnumeratorToEnumVariantMarshaler, Cu" +
            "stomMarshalers, Version=2.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3" +
            "a")]
        extern IEnumerator IVGTextTabPositions.GetEnumerator();

        /// <summary>
        /// LeaderSpacing has a getter and a setter, and each set passes the int straight to the COM
        /// object.
        /// </summary>
        extern int IVGTextTabPositions.LeaderSpacing {
            [MethodImpl(MethodImplOptions.InternalCall)]
            get;
            [MethodImpl(MethodImplOptions.InternalCall)]
            [param: In()]
            set;
        }

        /// <summary>
        /// LeaderCharacter is a string marshaled as a BSTR in both directions, so the type itself
        /// does not limit the value to one character.
        /// </summary>
        extern string IVGTextTabPositions.LeaderCharacter {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
            [MethodImpl(MethodImplOptions.InternalCall)]
            [param: In()]
            [param: MarshalAs(UnmanagedType.BStr)]
            set;
        }

        /// <summary>
        /// Explicit IVGTextTabPositions.Clear sits alongside the public Clear. Both are extern and
        /// reach the COM object.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        extern void IVGTextTabPositions.Clear();

        [MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.Interface)]
        public virtual extern IVGTextTabPosition Add([In()] double Position, [In()] VGCore.cdrTextTabAlignment Alignment = VGCore.cdrTextTabAlignment.cdrTextTabLeft, [In()] bool Leadered = false);

        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void AddEvery([In()] double Position, [In()] VGCore.cdrTextTabAlignment Alignment = VGCore.cdrTextTabAlignment.cdrTextTabLeft, [In()] bool Leadered = false);
    }
    
    [TypeLibType(((short)(2)))]
    [ClassInterface(((short)(0)))]
    [Guid("4A110077-2109-4B5D-BC63-17AE8914E384")]
    [ComImport()]
    public class TextWordsClass : IDrawTextWords, TextWords, IVGTextWords, IEnumerable {
        
        /// <summary>
        /// Same enumerator pattern as the other text collections, here over words.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(-4)]
        [return: MarshalAs(UnmanagedType.CustomMarshaler, MarshalType="System.Runtime.InteropServices.CustomMarshalers.EnumeratorToEnumVariantMarshaler, Cu" +
            "stomMarshalers, Version=2.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3" +
            "a")]
        public virtual extern IEnumerator GetEnumerator();
        
        [MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.CustomMarshaler, MarshalType="System.Runtime.InteropServices.CustomMarshalers.EnumeratorToEnumVariantMarshaler, Cu" +
            "stomMarshalers, Version=2.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3" +
            "a")]
        extern IEnumerator IVGTextWords.GetEnumerator();

        /// <summary>
        /// Same Index and optional Count (default 1) scheme as columns, lines and paragraphs,
        /// returning one IVGTextRange.
        /// </summary>
        extern IVGTextRange IVGTextWords.this[[In()] int Index, [In()] int Count = 1] {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [return: MarshalAs(UnmanagedType.Interface)]
            get;
        }

        extern int IVGTextWords.Count {
            [MethodImpl(MethodImplOptions.InternalCall)]
            get;
        }

        extern IVGTextRange IVGTextWords.All {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [return: MarshalAs(UnmanagedType.Interface)]
            get;
        }

        extern IVGTextRange IVGTextWords.First {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [return: MarshalAs(UnmanagedType.Interface)]
            get;
        }

        extern IVGTextRange IVGTextWords.Last {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [return: MarshalAs(UnmanagedType.Interface)]
            get;
        }
    }
    
    /// <summary>
    /// A smaller collection than the text ones: it has Count, an indexer and enumerators, but no
    /// First, Last or All. This wrapper exposes nothing that adds or removes items.
    /// </summary>
    [Guid("4A110075-2109-4B5D-BC63-17AE8914E384")]
    [ClassInterface(ClassInterfaceType.None)]
    [ComImport()]
    [TypeLibType(((short)2))]
    public class TextureFillPropertiesClass : IDrawTextureFillProperties, TextureFillProperties, IVGTextureFillProperties, IEnumerable {
        
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(-4)]
        [return: MarshalAs(UnmanagedType.CustomMarshaler, MarshalType="System.Runtime.InteropServices.CustomMarshalers.EnumeratorToEnumVariantMarshaler, Cu" +
            "stomMarshalers, Version=2.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3" +
            "a")]
        public virtual extern IEnumerator GetEnumerator();
        
        extern int IVGTextureFillProperties.Count {
            [MethodImpl(MethodImplOptions.InternalCall)]
            get;
        }

        /// <summary>
        /// IndexOrName is an object marshaled as a VARIANT (UnmanagedType.Struct), so one parameter
        /// can carry an integer or a string. Which kinds the COM object accepts is decided on its
        /// side.
        /// </summary>
        extern IVGTextureFillProperty IVGTextureFillProperties.this[[In()] [MarshalAs(UnmanagedType.Struct)] object IndexOrName] {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [return: MarshalAs(UnmanagedType.Interface)]
            get;
        }

        /// <summary>
        /// Explicit enumerator for IVGTextureFillProperties, marshaled like the public
        /// GetEnumerator.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.CustomMarshaler, MarshalType="System.Runtime.InteropServices.CustomMarshalers.EnumeratorToEnumVariantMarshaler, Cu" +
            "stomMarshalers, Version=2.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3" +
            "a")]
        extern IEnumerator IVGTextureFillProperties.GetEnumerator();
    }
    
    /// <summary>
    /// DefaultMember("Value") makes Value the default member for late-bound callers that use the
    /// object without naming a property. Unlike the collections above, this class is not
    /// IEnumerable.
    /// </summary>
    [Guid("4A110076-2109-4B5D-BC63-17AE8914E384")]
    [DefaultMember("Value")]
    [ComImport()]
    [ClassInterface(ClassInterfaceType.None)]
    [TypeLibType(((short)2))]
    public class TextureFillPropertyClass : IDrawTextureFillProperty, TextureFillProperty, IVGTextureFillProperty {
     
        /// <summary>
        /// Name and Type have getters only, so Value is the single writable member of a property.
        /// </summary>
        extern string IVGTextureFillProperty.Name {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
        }
        
        extern VGCore.cdrTexturePropertyType IVGTextureFillProperty.Type {
            [MethodImpl(MethodImplOptions.InternalCall)]
            get;
        }

        /// <summary>
        /// Value is an object marshaled as a VARIANT in both directions, so its runtime type
        /// depends on what the COM object returns. Type exposes a cdrTexturePropertyType alongside
        /// it that callers can read before setting a value.
        /// </summary>
        extern object IVGTextureFillProperty.Value {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [return: MarshalAs(UnmanagedType.Struct)]
            get;
            [MethodImpl(MethodImplOptions.InternalCall)]
            [param: In()]
            [param: MarshalAs(UnmanagedType.Struct)]
            set;
        }
    }
}
