/*
 * Declares managed wrappers for COM classes that the runtime binds to by CLSID: text collections
 * of columns, frames, lines, paragraphs, ranges, tab positions and words, plus a collection of
 * texture fill properties and a single property. Every member is extern and runtime-implemented,
 * so no C# body runs; the CLR forwards each call to the COM object and marshals arguments and
 * results across the boundary. Each class implements its VGCore interface explicitly, so those
 * members are reachable only through a cast to that interface, while the public virtual members
 * are called on the class directly. Enumeration comes from the COM object's IEnumVARIANT, which a
 * standard custom marshaler turns into IEnumerator so foreach works on every collection class
 * here.
 */
using System.Collections;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace QuasaVia
{

    /// <summary>
    /// ComImport with a Guid means that constructing this class asks COM to create the object with
    /// that CLSID instead of running a managed constructor. ClassInterfaceType.None means no class
    /// interface is generated, so clients reach the object only through the interfaces listed.
    /// </summary>
    [ComImport()]
    [Guid("7C0B006E-3868-4EDF-A3D8-D8AF05B9DFC0")]
    [TypeLibType(2)]
    [ClassInterface(ClassInterfaceType.None)]
    public class TextColumnsClass : IDrawTextColumns, TextColumns, VGCore.IVGTextColumns, IEnumerable
    {
        /// <summary>
        /// DispId -4 is the standard DISPID_NEWENUM that late-bound clients ask for to get an
        /// enumerator. The custom marshaler wraps the returned IEnumVARIANT as an IEnumerator,
        /// which satisfies IEnumerable so foreach over the class works.
        /// </summary>
        [MethodImplAttribute(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        [DispId(-4)]
        [return: MarshalAs(UnmanagedType.CustomMarshaler, MarshalType = "System.Runtime.InteropServices.CustomMarshalers.EnumeratorToEnumVariantMarshaler, CustomMarshalers, Version=4.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a")]
        public virtual extern IEnumerator GetEnumerator();

        /// <summary>
        /// The explicit VGCore version uses the same marshaler, so enumerating through the
        /// interface yields the same kind of IEnumerator as the public method.
        /// </summary>
        [MethodImplAttribute(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        [return: MarshalAs(UnmanagedType.CustomMarshaler, MarshalType = "System.Runtime.InteropServices.CustomMarshalers.EnumeratorToEnumVariantMarshaler, CustomMarshalers, Version=4.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a")]
        extern IEnumerator VGCore.IVGTextColumns.GetEnumerator();
        /// <summary>
        /// Count is marked optional with a default of 1, so a late-bound caller that passes only
        /// Index gets Count as 1. The result is marshaled back as an interface pointer and arrives
        /// as a VGCore.IVGTextRange reference.
        /// </summary>
        extern VGCore.IVGTextRange VGCore.IVGTextColumns.this[[In] int Index, [Optional, DefaultParameterValue(1), In] int Count]
        {
            [MethodImplAttribute(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
            [return: MarshalAs(UnmanagedType.Interface)]
            get;
        }
        /// <summary>
        /// The class has no fields, so nothing is cached on the managed side; each read of Count,
        /// All, First or Last goes to the COM object again.
        /// </summary>
        extern int VGCore.IVGTextColumns.Count
        {
            [MethodImplAttribute(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
            get;
        }
        extern VGCore.IVGTextRange VGCore.IVGTextColumns.All
        {
            [MethodImplAttribute(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
            [return: MarshalAs(UnmanagedType.Interface)]
            get;
        }
        extern VGCore.IVGTextRange VGCore.IVGTextColumns.First
        {
            [MethodImplAttribute(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
            [return: MarshalAs(UnmanagedType.Interface)]
            get;
        }
        extern VGCore.IVGTextRange VGCore.IVGTextColumns.Last
        {
            [MethodImplAttribute(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
            [return: MarshalAs(UnmanagedType.Interface)]
            get;
        }
    }

    /// <summary>
    /// Follows the same pattern as the columns class, except that single items come back as
    /// VGCore.IVGTextFrame and ranges are fetched through a get_Range method rather than an
    /// indexer.
    /// </summary>
    [ComImport()]
    [TypeLibType(2)]
    [ClassInterface(ClassInterfaceType.None)]
    [Guid("7C0B0070-3868-4EDF-A3D8-D8AF05B9DFC0")]
    public class TextFramesClass : IDrawTextFrames, TextFrames, VGCore.IVGTextFrames, IEnumerable
    {
        [MethodImplAttribute(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        [DispId(-4)]
        [return: MarshalAs(UnmanagedType.CustomMarshaler, MarshalType = "System.Runtime.InteropServices.CustomMarshalers.EnumeratorToEnumVariantMarshaler, CustomMarshalers, Version=4.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a")]
        public virtual extern IEnumerator GetEnumerator();

        /// <summary>
        /// get_Range is declared as a method, not an indexer, so callers pass Index and the
        /// optional Count as ordinary arguments; Count defaults to 1. The DispId has to match the
        /// member's dispatch ID on the COM server for late-bound calls to reach it.
        /// </summary>
        [MethodImplAttribute(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        [DispId(1610743811)]
        [return: MarshalAs(UnmanagedType.Interface)]
        public virtual extern TextRange get_Range([In] int Index, [Optional, DefaultParameterValue(1), In] int Count);

        [MethodImplAttribute(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        [return: MarshalAs(UnmanagedType.CustomMarshaler, MarshalType = "System.Runtime.InteropServices.CustomMarshalers.EnumeratorToEnumVariantMarshaler, CustomMarshalers, Version=4.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a")]
        extern IEnumerator VGCore.IVGTextFrames.GetEnumerator();

        /// <summary>
        /// Item access takes one Index and returns one frame. Range access, by contrast, takes a
        /// start index and a count.
        /// </summary>
        [MethodImplAttribute(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        [return: MarshalAs(UnmanagedType.Interface)]
        extern VGCore.IVGTextFrame VGCore.IVGTextFrames.get_Item([In] int Index);
        extern int VGCore.IVGTextFrames.Count
        {
            [MethodImplAttribute(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
            get;
        }
        /// <summary>
        /// Mirrors the public get_Range with the same optional Count of 1, but it returns the
        /// VGCore.IVGTextRange interface type instead of TextRange.
        /// </summary>
        [MethodImplAttribute(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        [return: MarshalAs(UnmanagedType.Interface)]
        extern VGCore.IVGTextRange VGCore.IVGTextFrames.get_Range([In] int Index, [Optional, DefaultParameterValue(1), In] int Count);
        /// <summary>
        /// All, First and Last are read-only. First and Last return frame objects, while All
        /// returns a text range.
        /// </summary>
        extern VGCore.IVGTextRange VGCore.IVGTextFrames.All
        {
            [MethodImplAttribute(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
            [return: MarshalAs(UnmanagedType.Interface)]
            get;
        }
        extern VGCore.IVGTextFrame VGCore.IVGTextFrames.First
        {
            [MethodImplAttribute(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
            [return: MarshalAs(UnmanagedType.Interface)]
            get;
        }
        extern VGCore.IVGTextFrame VGCore.IVGTextFrames.Last
        {
            [MethodImplAttribute(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
            [return: MarshalAs(UnmanagedType.Interface)]
            get;
        }
    }

    /// <summary>
    /// Same shape as the columns class: enumeration, a two-argument range indexer, Count, and the
    /// All, First and Last ranges.
    /// </summary>
    [ComImport()]
    [Guid("7C0B0071-3868-4EDF-A3D8-D8AF05B9DFC0")]
    [TypeLibType(2)]
    [ClassInterface(ClassInterfaceType.None)]
    public class TextLinesClass : IDrawTextLines, TextLines, VGCore.IVGTextLines, IEnumerable
    {
        [MethodImplAttribute(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        [DispId(-4)]
        [return: MarshalAs(UnmanagedType.CustomMarshaler, MarshalType = "System.Runtime.InteropServices.CustomMarshalers.EnumeratorToEnumVariantMarshaler, CustomMarshalers, Version=4.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a")]
        public virtual extern IEnumerator GetEnumerator();

        [MethodImplAttribute(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        [return: MarshalAs(UnmanagedType.CustomMarshaler, MarshalType = "System.Runtime.InteropServices.CustomMarshalers.EnumeratorToEnumVariantMarshaler, CustomMarshalers, Version=4.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a")]
        extern IEnumerator VGCore.IVGTextLines.GetEnumerator();
        /// <summary>
        /// Returns a text range, not a line object; Count defaults to 1 when the caller omits it.
        /// </summary>
        extern VGCore.IVGTextRange VGCore.IVGTextLines.this[[In] int Index, [Optional, DefaultParameterValue(1), In] int Count]
        {
            [MethodImplAttribute(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
            [return: MarshalAs(UnmanagedType.Interface)]
            get;
        }
        extern int VGCore.IVGTextLines.Count
        {
            [MethodImplAttribute(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
            get;
        }
        extern VGCore.IVGTextRange VGCore.IVGTextLines.All
        {
            [MethodImplAttribute(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
            [return: MarshalAs(UnmanagedType.Interface)]
            get;
        }
        extern VGCore.IVGTextRange VGCore.IVGTextLines.First
        {
            [MethodImplAttribute(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
            [return: MarshalAs(UnmanagedType.Interface)]
            get;
        }
        extern VGCore.IVGTextRange VGCore.IVGTextLines.Last
        {
            [MethodImplAttribute(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
            [return: MarshalAs(UnmanagedType.Interface)]
            get;
        }
    }

    /// <summary>
    /// Same shape as the lines class. Paragraph access goes through a range-returning indexer with
    /// an optional Count.
    /// </summary>
    [ComImport()]
    [TypeLibType(2)]
    [Guid("7C0B0072-3868-4EDF-A3D8-D8AF05B9DFC0")]
    [ClassInterface(ClassInterfaceType.None)]
    public class TextParagraphsClass : IDrawTextParagraphs, TextParagraphs, VGCore.IVGTextParagraphs, IEnumerable
    {
        [MethodImplAttribute(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        [DispId(-4)]
        [return: MarshalAs(UnmanagedType.CustomMarshaler, MarshalType = "System.Runtime.InteropServices.CustomMarshalers.EnumeratorToEnumVariantMarshaler, CustomMarshalers, Version=4.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a")]
        public virtual extern IEnumerator GetEnumerator();

        [MethodImplAttribute(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        [return: MarshalAs(UnmanagedType.CustomMarshaler, MarshalType = "System.Runtime.InteropServices.CustomMarshalers.EnumeratorToEnumVariantMarshaler, CustomMarshalers, Version=4.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a")]
        extern IEnumerator VGCore.IVGTextParagraphs.GetEnumerator();
        /// <summary>
        /// As in the other text collections, the indexer yields a VGCore.IVGTextRange, and Count is
        /// 1 when not supplied.
        /// </summary>
        extern VGCore.IVGTextRange VGCore.IVGTextParagraphs.this[[In] int Index, [Optional, DefaultParameterValue(1), In] int Count]
        {
            [MethodImplAttribute(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
            [return: MarshalAs(UnmanagedType.Interface)]
            get;
        }
        extern int VGCore.IVGTextParagraphs.Count
        {
            [MethodImplAttribute(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
            get;
        }
        extern VGCore.IVGTextRange VGCore.IVGTextParagraphs.All
        {
            [MethodImplAttribute(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
            [return: MarshalAs(UnmanagedType.Interface)]
            get;
        }
        extern VGCore.IVGTextRange VGCore.IVGTextParagraphs.First
        {
            [MethodImplAttribute(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
            [return: MarshalAs(UnmanagedType.Interface)]
            get;
        }
        extern VGCore.IVGTextRange VGCore.IVGTextParagraphs.Last
        {
            [MethodImplAttribute(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
            [return: MarshalAs(UnmanagedType.Interface)]
            get;
        }
    }

    /// <summary>
    /// Unlike the other text collections, the indexer takes only an Index with no Count. The class
    /// also adds Reverse, which returns another ranges collection from the COM side.
    /// </summary>
    [ComImport()]
    [ClassInterface(ClassInterfaceType.None)]
    [TypeLibType(2)]
    [Guid("7C0B009E-3868-4EDF-A3D8-D8AF05B9DFC0")]
    public class TextRangesClass : IDrawTextRanges, TextRanges, VGCore.IVGTextRanges, IEnumerable
    {
        [MethodImplAttribute(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        [DispId(-4)]
        [return: MarshalAs(UnmanagedType.CustomMarshaler, MarshalType = "System.Runtime.InteropServices.CustomMarshalers.EnumeratorToEnumVariantMarshaler, CustomMarshalers, Version=4.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a")]
        public virtual extern IEnumerator GetEnumerator();

        /// <summary>
        /// The public Reverse is typed as TextRanges, and the explicit one below as
        /// VGCore.IVGTextRanges. Both are runtime calls, and any result is produced by the COM
        /// object.
        /// </summary>
        [MethodImplAttribute(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        [return: MarshalAs(UnmanagedType.Interface)]
        [DispId(1610743813)]
        public virtual extern TextRanges Reverse();

        [MethodImplAttribute(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        [return: MarshalAs(UnmanagedType.CustomMarshaler, MarshalType = "System.Runtime.InteropServices.CustomMarshalers.EnumeratorToEnumVariantMarshaler, CustomMarshalers, Version=4.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a")]
        extern IEnumerator VGCore.IVGTextRanges.GetEnumerator();
        /// <summary>
        /// Takes a single Index and returns one VGCore.IVGTextRange.
        /// </summary>
        extern VGCore.IVGTextRange VGCore.IVGTextRanges.this[[In] int Index]
        {
            [MethodImplAttribute(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
            [return: MarshalAs(UnmanagedType.Interface)]
            get;
        }
        extern int VGCore.IVGTextRanges.Count
        {
            [MethodImplAttribute(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
            get;
        }
        extern VGCore.IVGTextRange VGCore.IVGTextRanges.First
        {
            [MethodImplAttribute(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
            [return: MarshalAs(UnmanagedType.Interface)]
            get;
        }
        extern VGCore.IVGTextRange VGCore.IVGTextRanges.Last
        {
            [MethodImplAttribute(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
            [return: MarshalAs(UnmanagedType.Interface)]
            get;
        }
        /// <summary>
        /// Explicit counterpart of the public Reverse, reached only by casting to
        /// VGCore.IVGTextRanges.
        /// </summary>
        [MethodImplAttribute(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        [return: MarshalAs(UnmanagedType.Interface)]
        extern VGCore.IVGTextRanges VGCore.IVGTextRanges.Reverse();
    }

    /// <summary>
    /// This collection can be changed: besides enumeration, indexing and Count, it offers Clear,
    /// Add and AddEvery, and read-write LeaderSpacing and LeaderCharacter properties.
    /// </summary>
    [ComImport()]
    [ClassInterface(ClassInterfaceType.None)]
    [TypeLibType(2)]
    [Guid("7C0B008F-3868-4EDF-A3D8-D8AF05B9DFC0")]
    public class TextTabPositionsClass : IDrawTextTabPositions, TextTabPositions, VGCore.IVGTextTabPositions, IEnumerable
    {
        [MethodImplAttribute(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        [DispId(-4)]
        [return: MarshalAs(UnmanagedType.CustomMarshaler, MarshalType = "System.Runtime.InteropServices.CustomMarshalers.EnumeratorToEnumVariantMarshaler, CustomMarshalers, Version=4.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a")]
        public virtual extern IEnumerator GetEnumerator();

        /// <summary>
        /// There is a public Clear here and an explicit VGCore Clear further down; both are runtime
        /// calls into the COM object.
        /// </summary>
        [MethodImplAttribute(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        [DispId(1610743815)]
        public virtual extern void Clear();

        /// <summary>
        /// Late-bound callers that omit Alignment get cdrTextTabLeft, and those that omit Leadered
        /// get false. The result is marshaled as an interface pointer and returned as a
        /// TextTabPosition reference.
        /// </summary>
        [MethodImplAttribute(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        [DispId(1610743816)]
        [return: MarshalAs(UnmanagedType.Interface)]
        public virtual extern TextTabPosition Add([In] double Position, [Optional, DefaultParameterValue(cdrTextTabAlignment.cdrTextTabLeft), In] cdrTextTabAlignment Alignment, [Optional, DefaultParameterValue(false), In] bool Leadered);

        /// <summary>
        /// Takes the same parameters with the same defaults as Add, but returns nothing.
        /// </summary>
        [MethodImplAttribute(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        [DispId(1610743817)]
        public virtual extern void AddEvery([In] double Position, [Optional, DefaultParameterValue(cdrTextTabAlignment.cdrTextTabLeft), In] cdrTextTabAlignment Alignment, [Optional, DefaultParameterValue(false), In] bool Leadered);
        /// <summary>
        /// Indexed by a single int and returns a VGCore.IVGTextTabPosition.
        /// </summary>
        extern VGCore.IVGTextTabPosition VGCore.IVGTextTabPositions.this[[In] int Index]
        {
            [MethodImplAttribute(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
            [return: MarshalAs(UnmanagedType.Interface)]
            get;
        }
        extern int VGCore.IVGTextTabPositions.Count
        {
            [MethodImplAttribute(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
            get;
        }
        [MethodImplAttribute(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        [return: MarshalAs(UnmanagedType.CustomMarshaler, MarshalType = "System.Runtime.InteropServices.CustomMarshalers.EnumeratorToEnumVariantMarshaler, CustomMarshalers, Version=4.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a")]
        extern IEnumerator VGCore.IVGTextTabPositions.GetEnumerator();
        /// <summary>
        /// Both accessors go straight to the COM object. The setter's parameter is marked In, so
        /// the value is passed only toward COM.
        /// </summary>
        extern int VGCore.IVGTextTabPositions.LeaderSpacing
        {
            [MethodImplAttribute(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
            get;
            [MethodImplAttribute(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
            [param: In]
            set;
        }
        /// <summary>
        /// Marshaled as a BSTR both ways: the getter turns the returned BSTR into a managed string,
        /// and the setter converts the assigned string into a BSTR.
        /// </summary>
        extern string VGCore.IVGTextTabPositions.LeaderCharacter
        {
            [MethodImplAttribute(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
            [MethodImplAttribute(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
            [param: In, MarshalAs(UnmanagedType.BStr)]
            set;
        }
        /// <summary>
        /// Explicit VGCore Clear, reached through a cast to VGCore.IVGTextTabPositions.
        /// </summary>
        [MethodImplAttribute(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        extern void VGCore.IVGTextTabPositions.Clear();

        /// <summary>
        /// A second public Add overload that takes VGCore.cdrTextTabAlignment and uses C# default
        /// values: the enum cast from 0 and false. The compiler picks between this overload and the
        /// earlier one by which enum type the caller passes for Alignment.
        /// </summary>
        [MethodImplAttribute(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        [return: MarshalAs(UnmanagedType.Interface)]
        public virtual extern VGCore.IVGTextTabPosition Add([In] double Position, [In] VGCore.cdrTextTabAlignment Alignment = (VGCore.cdrTextTabAlignment)0, [In] bool Leadered = false);

        /// <summary>
        /// AddEvery overload using VGCore.cdrTextTabAlignment, with the same C# defaults as the Add
        /// just above.
        /// </summary>
        [MethodImplAttribute(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        public virtual extern void AddEvery([In] double Position, [In] VGCore.cdrTextTabAlignment Alignment = (VGCore.cdrTextTabAlignment)0, [In] bool Leadered = false);
    }

    /// <summary>
    /// Same shape as the lines and paragraphs classes. Word access returns text ranges through an
    /// indexer with an optional Count of 1.
    /// </summary>
    [ComImport()]
    [TypeLibType(2)]
    [Guid("7C0B0077-3868-4EDF-A3D8-D8AF05B9DFC0")]
    [ClassInterface(ClassInterfaceType.None)]
    public class TextWordsClass : IDrawTextWords, TextWords, VGCore.IVGTextWords, IEnumerable
    {
        [MethodImplAttribute(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        [DispId(-4)]
        [return: MarshalAs(UnmanagedType.CustomMarshaler, MarshalType = "System.Runtime.InteropServices.CustomMarshalers.EnumeratorToEnumVariantMarshaler, CustomMarshalers, Version=4.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a")]
        public virtual extern IEnumerator GetEnumerator();

        [MethodImplAttribute(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        [return: MarshalAs(UnmanagedType.CustomMarshaler, MarshalType = "System.Runtime.InteropServices.CustomMarshalers.EnumeratorToEnumVariantMarshaler, CustomMarshalers, Version=4.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a")]
        extern IEnumerator VGCore.IVGTextWords.GetEnumerator();
        /// <summary>
        /// Returns a VGCore.IVGTextRange; a caller that omits Count gets 1.
        /// </summary>
        extern VGCore.IVGTextRange VGCore.IVGTextWords.this[[In] int Index, [Optional, DefaultParameterValue(1), In] int Count]
        {
            [MethodImplAttribute(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
            [return: MarshalAs(UnmanagedType.Interface)]
            get;
        }
        extern int VGCore.IVGTextWords.Count
        {
            [MethodImplAttribute(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
            get;
        }
        extern VGCore.IVGTextRange VGCore.IVGTextWords.All
        {
            [MethodImplAttribute(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
            [return: MarshalAs(UnmanagedType.Interface)]
            get;
        }
        extern VGCore.IVGTextRange VGCore.IVGTextWords.First
        {
            [MethodImplAttribute(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
            [return: MarshalAs(UnmanagedType.Interface)]
            get;
        }
        extern VGCore.IVGTextRange VGCore.IVGTextWords.Last
        {
            [MethodImplAttribute(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
            [return: MarshalAs(UnmanagedType.Interface)]
            get;
        }
    }

    /// <summary>
    /// A read-only collection with Count, enumeration, and an indexer keyed by a VARIANT rather
    /// than an int.
    /// </summary>
    [ComImport()]
    [ClassInterface(ClassInterfaceType.None)]
    [TypeLibType(2)]
    [Guid("7C0B0075-3868-4EDF-A3D8-D8AF05B9DFC0")]
    public class TextureFillPropertiesClass : IDrawTextureFillProperties, TextureFillProperties, VGCore.IVGTextureFillProperties, IEnumerable
    {
        [MethodImplAttribute(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        [DispId(-4)]
        [return: MarshalAs(UnmanagedType.CustomMarshaler, MarshalType = "System.Runtime.InteropServices.CustomMarshalers.EnumeratorToEnumVariantMarshaler, CustomMarshalers, Version=4.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a")]
        public virtual extern IEnumerator GetEnumerator();
        extern int VGCore.IVGTextureFillProperties.Count
        {
            [MethodImplAttribute(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
            get;
        }
        /// <summary>
        /// IndexOrName is an object marshaled as UnmanagedType.Struct, which is a VARIANT. A caller
        /// can therefore pass any value the VARIANT marshaler accepts, and the COM object decides
        /// how to interpret it.
        /// </summary>
        extern VGCore.IVGTextureFillProperty VGCore.IVGTextureFillProperties.this[[In, MarshalAs(UnmanagedType.Struct)] object IndexOrName]
        {
            [MethodImplAttribute(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
            [return: MarshalAs(UnmanagedType.Interface)]
            get;
        }
        /// <summary>
        /// The explicit enumerator uses the same EnumVARIANT-to-IEnumerator marshaler as the public
        /// GetEnumerator.
        /// </summary>
        [MethodImplAttribute(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        [return: MarshalAs(UnmanagedType.CustomMarshaler, MarshalType = "System.Runtime.InteropServices.CustomMarshalers.EnumeratorToEnumVariantMarshaler, CustomMarshalers, Version=4.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a")]
        extern IEnumerator VGCore.IVGTextureFillProperties.GetEnumerator();
    }

    /// <summary>
    /// A single property object, not a collection, so it does not implement IEnumerable.
    /// DefaultMember("Value") marks Value as the default member, which is what reflection's
    /// InvokeMember and late-bound callers use when no member name is given.
    /// </summary>
    [ComImport()]
    [Guid("7C0B0076-3868-4EDF-A3D8-D8AF05B9DFC0")]
    [ClassInterface(ClassInterfaceType.None)]
    [TypeLibType(2)]
    [DefaultMember("Value")]
    public class TextureFillPropertyClass : IDrawTextureFillProperty, TextureFillProperty, VGCore.IVGTextureFillProperty
    {
        /// <summary>
        /// Name is read-only and returned as a BSTR, which becomes a managed string. Type below is
        /// likewise read-only and returns a VGCore.cdrTexturePropertyType value.
        /// </summary>
        extern string VGCore.IVGTextureFillProperty.Name
        {
            [MethodImplAttribute(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
        }
        extern VGCore.cdrTexturePropertyType VGCore.IVGTextureFillProperty.Type
        {
            [MethodImplAttribute(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
            get;
        }
        /// <summary>
        /// Value crosses the boundary as a VARIANT in both directions. Which value types the setter
        /// accepts is decided by the COM object.
        /// </summary>
        extern object VGCore.IVGTextureFillProperty.Value
        {
            [MethodImplAttribute(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
            [return: MarshalAs(UnmanagedType.Struct)]
            get;
            // The setter's parameter is marked In and marshaled as a VARIANT, so the assigned
            // object is converted and sent only toward the COM side.
            [MethodImplAttribute(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
            [param: In]
            [param: MarshalAs(UnmanagedType.Struct)]
            set;
        }
    }

}
