// Stand-in for the drawing program's own type library types that the QuasaVia coclasses (010/014/024_QuasaVia) implement
// or name in namespace QuasaVia (IDraw* interfaces not in 014/024, the coclass interfaces, enums), a host program's
// that cannot be had. Each interface declares the members those classes implement for it; a coclass interface extends
// its class's default interface; types only named are empty. No COM object stands behind them here.
namespace QuasaVia
{
    using System;
    using System.Collections;
    using System.Runtime.InteropServices;
    using VGCore;

    /// <summary>
    /// Unlike the type library's interop interfaces, these carry no ComImport or Guid attribute, so
    /// a runtime COM object cannot be cast to them. Only managed classes that implement them can
    /// stand behind these names.
    /// </summary>
    public interface Documents : IDrawDocuments { }
    public interface EPS : IDrawEPS { }
    public interface EdgeSnapPoint : IDrawEdgeSnapPoint { }
    public interface Effect : IDrawEffect { }
    public interface EffectControlPath : IDrawEffectControlPath { }
    public interface EffectCustomDistortion : IVGEffectCustomDistortion { }
    public interface EffectPushPullDistortion : IDrawEffectPushPullDistortion { }
    public interface EffectTwisterDistortion : IDrawEffectTwisterDistortion { }
    public interface IDrawDocuments : IEnumerable
    {
        new IEnumerator GetEnumerator();
    }
    public interface IDrawEPS
    {
        void ResetCropEnvelope();
    }
    public interface IDrawEdgeSnapPoint { }
    public interface IDrawEffect
    {
        void Clear();
        ShapeRange Separate();
    }
    public interface IDrawEffectControlPath { }
    public interface IDrawEffectPushPullDistortion { }
    public interface IDrawEffectTwisterDistortion { }
    public interface IDrawStructOpenOptions { }
    public interface IDrawStructPasteOptions { }
    public interface IDrawStyle
    {
        Array GetAllPropertyNames();
        Array GetOverridePropertyNames();
        bool IsPropertyInherited([In, MarshalAs(UnmanagedType.BStr)] string Name);
        object GetProperty([In, MarshalAs(UnmanagedType.BStr)] string Name);
        void SetProperty([In, MarshalAs(UnmanagedType.BStr)] string Name, [MarshalAs(UnmanagedType.Struct), In] object Value);
        bool ClearProperty([In, MarshalAs(UnmanagedType.BStr)] string Name);
        string ToString();
        bool StringAssign([In, MarshalAs(UnmanagedType.BStr)] string StyleString);
        string GetPropertyAsString([In, MarshalAs(UnmanagedType.BStr)] string Name);
        bool SetPropertyAsString([MarshalAs(UnmanagedType.BStr), In] string Name, [MarshalAs(UnmanagedType.BStr), In] string Value);
        bool Rename([In, MarshalAs(UnmanagedType.BStr)] string NewName);
        bool SetBasedOn([In, MarshalAs(UnmanagedType.BStr)] string NewParent);
        bool Delete();
    }
    public interface IDrawStyleCharacter { }
    public interface IDrawStyleFrame { }
    public interface IDrawStyleParagraph { }
    public interface IDrawSubPaths : IEnumerable
    {
        new IEnumerator GetEnumerator();
    }
    public interface IDrawSymbol
    {
        ShapeRange RevertToShapes();
    }
    public interface IDrawSymbolDefinition
    {
        void EnterEditMode();
        void LeaveEditMode();
        void Delete();
        void Copy();
        SymbolDefinition Duplicate([In] [Optional] [MarshalAs(UnmanagedType.BStr)] string Name);
        void BreakLink();
        void UpdateLinks();
        void FixLink([In] [MarshalAs(UnmanagedType.BStr)] string LibraryPath);
    }
    public interface IDrawSymbolDefinitions : IEnumerable
    {
        new IEnumerator GetEnumerator();
    }
    public interface IDrawSymbolLibraries : IEnumerable
    {
        SymbolLibrary Add([In] [MarshalAs(UnmanagedType.BStr)] string FileName, [In] bool CopyLocally = false);
        int AddFromFolder([In] [MarshalAs(UnmanagedType.BStr)] string Folder, [In] bool Recursive = false, [In] bool CopyLocally = false);
        new IEnumerator GetEnumerator();
    }
    public interface IDrawSymbolLibrary
    {
        void Delete();
        void PurgeUnusedSymbols();
        SymbolDefinition Paste([In] [Optional] [MarshalAs(UnmanagedType.BStr)] string Name);
    }
    public interface IDrawTextCharacters : IEnumerable
    {
        new IEnumerator GetEnumerator();
    }
    public interface IDrawTextColumns : IEnumerable
    {
        new IEnumerator GetEnumerator();
    }
    public interface IDrawTextFrames : IEnumerable
    {
        new IEnumerator GetEnumerator();
        TextRange get_Range([In] int Index, [Optional, DefaultParameterValue(1), In] int Count);
    }
    public interface IDrawTextLines : IEnumerable
    {
        new IEnumerator GetEnumerator();
    }
    public interface IDrawTextParagraphs : IEnumerable
    {
        new IEnumerator GetEnumerator();
    }
    public interface IDrawTextRanges : IEnumerable
    {
        new IEnumerator GetEnumerator();
        TextRanges Reverse();
    }
    public interface IDrawTextTabPositions : IEnumerable
    {
        new IEnumerator GetEnumerator();
        void Clear();
        TextTabPosition Add([In] double Position, [Optional, DefaultParameterValue(cdrTextTabAlignment.cdrTextTabLeft), In] cdrTextTabAlignment Alignment, [Optional, DefaultParameterValue(false), In] bool Leadered);
        void AddEvery([In] double Position, [Optional, DefaultParameterValue(cdrTextTabAlignment.cdrTextTabLeft), In] cdrTextTabAlignment Alignment, [Optional, DefaultParameterValue(false), In] bool Leadered);
    }
    public interface IDrawTextWords : IEnumerable
    {
        new IEnumerator GetEnumerator();
    }
    public interface IDrawTextureFillProperties : IEnumerable
    {
        new IEnumerator GetEnumerator();
    }
    public interface IDrawTextureFillProperty { }
    public interface StructImportCropOptions : IStructImportCropOptions { }
    public interface StructImportResampleOptions : IStructImportResampleOptions { }
    public interface StructOpenOptions : IDrawStructOpenOptions { }
    public interface StructPasteOptions : IDrawStructPasteOptions { }
    public interface Style : IDrawStyle { }
    public interface StyleCharacter : IDrawStyleCharacter { }
    public interface StyleFrame : IDrawStyleFrame { }
    public interface StyleParagraph : IDrawStyleParagraph { }
    public interface SubPaths : IDrawSubPaths { }
    public interface Symbol : IDrawSymbol { }
    public interface SymbolDefinition : IDrawSymbolDefinition { }
    public interface SymbolDefinitions : IDrawSymbolDefinitions { }
    public interface SymbolLibraries : IDrawSymbolLibraries { }
    public interface SymbolLibrary : IDrawSymbolLibrary { }
    public interface SystemPrinters : IPrnVBAPrinters { }
    public interface TextCharacters : IDrawTextCharacters { }
    public interface TextColumns : IDrawTextColumns { }
    public interface TextFrames : IDrawTextFrames { }
    public interface TextLines : IDrawTextLines { }
    public interface TextParagraphs : IDrawTextParagraphs { }
    public interface TextRanges : IDrawTextRanges { }
    public interface TextTabPositions : IDrawTextTabPositions { }
    public interface TextWords : IDrawTextWords { }
    public interface TextureFillProperties : IDrawTextureFillProperties { }
    public interface TextureFillProperty : IDrawTextureFillProperty { }
    public interface TrapLayer : IPrnVBATrapLayer { }
    public interface TrapLayers : IPrnVBATrapLayers { }

    // Only named by the classes (an enum holds just the member named as a default value).
    public interface Layer { }
    public interface Rect { }
    public interface Shape { }
    public interface ShapeRange { }
    public interface SnapPoint { }
    public interface SnapPointRange { }
    public interface TextRange { }
    public interface TextTabPosition { }
    public enum cdrObjectSnapPointType { }
    public enum cdrPointType { }
    public enum cdrReferencePoint { }
    public enum cdrShapeType { cdrNoShape = 0 }
    public enum cdrTextTabAlignment { cdrTextTabLeft = 0 }
    public enum cdrTriState { cdrUndefined = 0 }
}
