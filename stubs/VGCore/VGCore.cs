// Stand-in for the drawing program's "VGCore" type library (its interop assembly), a host program's that cannot be had.
// Holds only what the QuasaVia coclasses (010/014/024_QuasaVia) implement or name: each interface declares the members
// those classes implement for it; types the classes only name are empty. No COM object stands behind them here.
namespace VGCore
{
    using System;
    using System.Collections;
    using System.Runtime.InteropServices;

    /// <summary>
    /// None of these interfaces carries the ComImport, Guid or interface-type attributes that the
    /// library's imported interfaces have, so no COM object can be cast to them here and a class
    /// implementing them works only as a plain .NET type.
    /// </summary>
    public interface IPrnVBAPrinters
    {
        IPrnVBAPrinter get_Item([In] int nIndex);
        int get_Count();
        IPrnVBAPrinter get_Default();
    }
    public interface IPrnVBATrapLayer
    {
        PrnPlateType get_Type();
        string get_Color();
        double get_Density();
        void set_Density([In] double pVal);
        PrnTrapType get_TrapType();
        void set_TrapType([In] PrnTrapType pVal);
        int get_Order();
        void set_Order([In] int pVal);
    }
    public interface IPrnVBATrapLayers
    {
        int get_Count();
        IPrnVBATrapLayer get_Item([In] int Index);
    }
    public interface IStructImportCropOptions
    {
        string get_FileName();
        int get_FilterID();
        int get_CustomData();
        int get_ImageWidth();
        int get_ImageHeight();
        int get_DpiX();
        int get_DpiY();
        int get_Width();
        void set_Width([In] int pVal);
        int get_Height();
        void set_Height([In] int pVal);
        int get_Left();
        void set_Left([In] int pVal);
        int get_Top();
        void set_Top([In] int pVal);
    }
    public interface IStructImportResampleOptions
    {
        string get_FileName();
        int get_FilterID();
        int get_CustomData();
        int get_Width();
        void set_Width([In] int pVal);
        int get_Height();
        void set_Height([In] int pVal);
        int get_DpiX();
        void set_DpiX([In] int pVal);
        int get_DpiY();
        void set_DpiY([In] int pVal);
    }
    public interface IVGDocuments : IEnumerable
    {
        /// <summary>
        /// Unlike the library's interop GetEnumerator, which is marshaled from the COM enumerator
        /// through a custom marshaler, this one has no marshaling attribute; the same holds for
        /// every GetEnumerator below.
        /// </summary>
        new IEnumerator GetEnumerator();
        IVGApplication Application { get; }
        IVGApplication Parent { get; }
        int Count { get; }
        IVGDocument this[[In] int Index] { get; }
    }
    public interface IVGEPS
    {
        void ResetCropEnvelope();
        IVGBitmap PreviewBitmap { get; }
        Array Data { get; }
        string DataAsString { get; }
        IVGCurve CropEnvelope { get; }
        bool CropEnvelopeModified { get; }
        IVGCurve BoundingBoxPath { get; }
        string LinkFileName { get; set; }
        Array DCSFileNames { get; }
    }
    public interface IVGEdgeSnapPoint
    {
        int SegmentIndex { get; }
        double SegmentOffset { get; }
    }
    public interface IVGEffect
    {
        void Clear();
        IVGShapeRange Separate();
        IVGApplication Application { get; }
        IVGEffects Parent { get; }
        cdrEffectType Type { get; }
        IVGEffectBlend Blend { get; }
        IVGEffectControlPath ControlPath { get; }
        IVGEffectExtrude Extrude { get; }
        IVGEffectEnvelope Envelope { get; }
        IVGEffectTextOnPath TextOnPath { get; }
        IVGEffectDropShadow DropShadow { get; }
        IVGEffectContour Contour { get; }
        IVGEffectDistortion Distortion { get; }
        IVGEffectLens Lens { get; }
        IVGEffectPerspective Perspective { get; }
        IVGEffects Clones { get; }
        IVGEffect CloneParent { get; }
        IVGCustomEffect Custom { get; }
    }
    public interface IVGEffectControlPath
    {
        IVGApplication Application { get; }
        IVGEffect Parent { get; }
        IVGEffects Effects { get; }
    }
    public interface IVGEffectCustomDistortion
    {
        string DistortionID { get; }
    }
    public interface IVGEffectPushPullDistortion
    {
        IVGApplication Application { get; }
        IVGEffectDistortion Parent { get; }
        int Amplitude { get; set; }
    }
    public interface IVGEffectTwisterDistortion
    {
        IVGApplication Application { get; }
        IVGEffectDistortion Parent { get; }
        double Angle { get; set; }
    }
    public interface IVGStructOpenOptions
    {
        int CodePage { get; set; }
        IVGStructColorConversionOptions ColorConversionOptions { get; }
    }
    public interface IVGStructPasteOptions
    {
        IVGStructColorConversionOptions ColorConversionOptions { get; }
    }
    public interface IVGStyle
    {
        string CategoryName { get; }
        Array GetAllPropertyNames();
        Array GetOverridePropertyNames();
        bool IsPropertyInherited([In, MarshalAs(UnmanagedType.BStr)] string Name);
        object GetProperty([In, MarshalAs(UnmanagedType.BStr)] string Name);
        void SetProperty([In, MarshalAs(UnmanagedType.BStr)] string Name, [MarshalAs(UnmanagedType.Struct), In] object Value);
        bool ClearProperty([MarshalAs(UnmanagedType.BStr), In] string Name);
        IVGStyleOutline Outline { get; }
        IVGStyleFill Fill { get; }
        IVGStyleCharacter Character { get; }
        IVGStyleParagraph Paragraph { get; }
        IVGStyleFrame Frame { get; }
        string Name { get; }
        string DisplayName { get; }
        bool IsStyleSet { get; }
        bool IsObjectDefaults { get; }
        string DisplayCategoryName { get; }
        IVGStyle BasedOn { get; }
        IVGStyles DerivedStyles { get; }
        string ToString();
        bool StringAssign([In, MarshalAs(UnmanagedType.BStr)] string StyleString);
        string GetPropertyAsString([In, MarshalAs(UnmanagedType.BStr)] string Name);
        bool SetPropertyAsString([MarshalAs(UnmanagedType.BStr), In] string Name, [In, MarshalAs(UnmanagedType.BStr)] string Value);
        bool Rename([MarshalAs(UnmanagedType.BStr), In] string NewName);
        bool SetBasedOn([In, MarshalAs(UnmanagedType.BStr)] string NewParent);
        bool Delete();
    }
    public interface IVGStyleCharacter
    {
        IVGStyle Style { get; }
    }
    public interface IVGStyleFrame
    {
        IVGStyle Style { get; }
    }
    public interface IVGStyleParagraph
    {
        IVGStyle Style { get; }
    }
    public interface IVGSubPaths : IEnumerable
    {
        IVGApplication Application { get; }
        IVGCurve Parent { get; }
        IVGSubPath this[[In] int Index] { get; }
        new IEnumerator GetEnumerator();
        int Count { get; }
        IVGSubPath First { get; }
        IVGSubPath Last { get; }
    }
    public interface IVGSymbol
    {
        IVGSymbolDefinition Definition { get; }
        IVGShapeRange RevertToShapes();
    }
    public interface IVGSymbolDefinition
    {
        string Name { get; set; }
        string Description { get; set; }
        bool Linked { get; }
        string LinkLibraryPath { get; }
        bool Nested { get; }
        bool HasLinks { get; }
        bool IsLinkBroken { get; }
        bool IsLinkUpdated { get; }
        bool HasBrokenLinks { get; }
        bool HasUpdatedLinks { get; }
        IVGSymbolDefinitions NestedSymbols { get; }
        bool Editable { get; }
        int InstanceCount { get; }
        IVGShapeRange Instances { get; }
        void EnterEditMode();
        void LeaveEditMode();
        void Delete();
        void Copy();
        IVGSymbolDefinition Duplicate([In] [Optional] [MarshalAs(UnmanagedType.BStr)] string Name);
        void BreakLink();
        void UpdateLinks();
        void FixLink([In] [MarshalAs(UnmanagedType.BStr)] string LibraryPath);
        cdrSymbolType Type { get; }
    }
    public interface IVGSymbolDefinitions : IEnumerable
    {
        IVGSymbolDefinition this[[In] [MarshalAs(UnmanagedType.Struct)] object IndexOrName] { get; }
        int Count { get; }
        new IEnumerator GetEnumerator();
    }
    public interface IVGSymbolLibraries : IEnumerable
    {
        IVGSymbolLibrary this[[In] [MarshalAs(UnmanagedType.Struct)] object IndexOrName] { get; }
        int Count { get; }
        IVGSymbolLibrary Add([In] [MarshalAs(UnmanagedType.BStr)] string FileName, [In] bool CopyLocally = false);
        int AddFromFolder([In] [MarshalAs(UnmanagedType.BStr)] string Folder, [In] bool Recursive = false, [In] bool CopyLocally = false);
        new IEnumerator GetEnumerator();
    }
    public interface IVGSymbolLibrary
    {
        IVGSymbolDefinitions Symbols { get; }
        string Name { get; }
        string FilePath { get; }
        bool ReadOnly { get; }
        void Delete();
        void PurgeUnusedSymbols();
        IVGSymbolDefinition Paste([In] [Optional] [MarshalAs(UnmanagedType.BStr)] string Name);
    }
    public interface IVGTextCharacters : IEnumerable
    {
        new IEnumerator GetEnumerator();
        IVGTextRange this[[In] int Index, [In] int Count = 1] { get; }
        int Count { get; }
        IVGTextRange All { get; }
        IVGTextRange First { get; }
        IVGTextRange Last { get; }
    }
    public interface IVGTextColumns : IEnumerable
    {
        new IEnumerator GetEnumerator();
        IVGTextRange this[[In] int Index, [Optional, DefaultParameterValue(1), In] int Count] { get; }
        int Count { get; }
        IVGTextRange All { get; }
        IVGTextRange First { get; }
        IVGTextRange Last { get; }
    }
    public interface IVGTextFrames : IEnumerable
    {
        new IEnumerator GetEnumerator();
        IVGTextFrame get_Item([In] int Index);
        int Count { get; }
        IVGTextRange get_Range([In] int Index, [Optional, DefaultParameterValue(1), In] int Count);
        IVGTextRange All { get; }
        IVGTextFrame First { get; }
        IVGTextFrame Last { get; }
    }
    public interface IVGTextLines : IEnumerable
    {
        new IEnumerator GetEnumerator();
        IVGTextRange this[[In] int Index, [Optional, DefaultParameterValue(1), In] int Count] { get; }
        int Count { get; }
        IVGTextRange All { get; }
        IVGTextRange First { get; }
        IVGTextRange Last { get; }
    }
    public interface IVGTextParagraphs : IEnumerable
    {
        new IEnumerator GetEnumerator();
        IVGTextRange this[[In] int Index, [Optional, DefaultParameterValue(1), In] int Count] { get; }
        int Count { get; }
        IVGTextRange All { get; }
        IVGTextRange First { get; }
        IVGTextRange Last { get; }
    }
    public interface IVGTextRanges : IEnumerable
    {
        new IEnumerator GetEnumerator();
        IVGTextRange this[[In] int Index] { get; }
        int Count { get; }
        IVGTextRange First { get; }
        IVGTextRange Last { get; }
        IVGTextRanges Reverse();
    }
    public interface IVGTextTabPositions : IEnumerable
    {
        IVGTextTabPosition this[[In] int Index] { get; }
        int Count { get; }
        new IEnumerator GetEnumerator();
        int LeaderSpacing { get; set; }
        string LeaderCharacter { get; set; }
        void Clear();
        IVGTextTabPosition Add([In] double Position, [In] cdrTextTabAlignment Alignment = cdrTextTabAlignment.cdrTextTabLeft, [In] bool Leadered = false);
        void AddEvery([In] double Position, [In] cdrTextTabAlignment Alignment = cdrTextTabAlignment.cdrTextTabLeft, [In] bool Leadered = false);
    }
    public interface IVGTextWords : IEnumerable
    {
        new IEnumerator GetEnumerator();
        IVGTextRange this[[In] int Index, [Optional, DefaultParameterValue(1), In] int Count] { get; }
        int Count { get; }
        IVGTextRange All { get; }
        IVGTextRange First { get; }
        IVGTextRange Last { get; }
    }
    public interface IVGTextureFillProperties : IEnumerable
    {
        int Count { get; }
        IVGTextureFillProperty this[[In, MarshalAs(UnmanagedType.Struct)] object IndexOrName] { get; }
        new IEnumerator GetEnumerator();
    }
    public interface IVGTextureFillProperty
    {
        string Name { get; }
        cdrTexturePropertyType Type { get; }
        object Value { get; set; }
    }

    // Only named by the classes (an enum holds just the member named as a default value).
    public interface IColorConversionHandler { }
    /// <summary>
    /// These interfaces declare no members here, while the library's interfaces of these names do,
    /// so no member can be reached through them against this stub.
    /// </summary>
    public interface IImportCropHandler { }
    public interface IImportResampleHandler { }
    public interface IPrnVBAPrinter { }
    public interface IVGApplication { }
    public interface IVGBitmap { }
    public interface IVGCurve { }
    public interface IVGCustomEffect { }
    public interface IVGDocument { }
    public interface IVGEffectBlend { }
    public interface IVGEffectContour { }
    public interface IVGEffectDistortion { }
    public interface IVGEffectDropShadow { }
    public interface IVGEffectEnvelope { }
    public interface IVGEffectExtrude { }
    public interface IVGEffectLens { }
    public interface IVGEffectPerspective { }
    public interface IVGEffectTextOnPath { }
    public interface IVGEffects { }
    public interface IVGShapeRange { }
    public interface IVGStructColorConversionOptions { }
    public interface IVGStyleFill { }
    public interface IVGStyleOutline { }
    public interface IVGStyles { }
    public interface IVGSubPath { }
    public interface IVGTextFrame { }
    public interface IVGTextRange { }
    public interface IVGTextTabPosition { }
    /// <summary>
    /// These enums have no named values, unlike the library's, so a value of them can only come
    /// from a cast or the default 0.
    /// </summary>
    public enum PrnPlateType { }
    public enum PrnTrapType { }
    public enum cdrEffectType { }
    public enum cdrSymbolType { }
    public enum cdrTexturePropertyType { }
    public enum cdrTextTabAlignment { cdrTextTabLeft = 0 }
}
