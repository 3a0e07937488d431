using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.IO;

internal interface IRecordSource
{
    IRecord GetRecord();
}

internal interface IEventSink
{
    void Notify();
}

internal interface IRecord
{
    bool IsActive();
    object GetValue();
    void Reset();
}

internal enum ResolutionUnit : int
{
    Unknown = 0,
    DotsInch = 1,
    DotsCm = 2,
}

internal struct IntSize
{
    public int Width;
    public int Height;
}

internal struct CellPosition
{
    public int Row;
    public int Column;
    public CellContent Content;
}


/// <summary>
/// These are bit values meant to be combined. For example, CData | Closed is 5.
/// </summary>
[Flags]
internal enum NodeFlags2 : int
{
    CData = 1,
    Empty = 2,
    Closed = 4,
    CanOverlap = 8,
}

internal interface IFilterNode : IFrameSink, IMetricSet
{
    int FindIndex(int index);
    int FindIndexInRange(int start, int end);
    Fragment2 ResolveItem(int index, Fragment2 item);
    Fragment2 SetItem(int index, Fragment2 item);
}

internal interface ISharedNode : IStreamProvider
{
    IStreamProvider GetSourceNode();
}

internal interface ITableLookup
{
    ICollection LookupCollection(ICopyable source);
}

internal delegate void ShortPairHandler(out ushort first, out ushort second);

internal delegate Color ColorProvider(int index);

/// <summary>
/// A handler must assign all eight out values on every path before it returns.
/// </summary>
internal delegate void ConversionHandler(ushort left, ushort top, double width, double height, out ushort x1, out ushort y1, out ushort x2, out ushort y2, out ushort x3, out ushort y3, out ushort x4, out ushort y4);

internal interface IIndexMapper
{
    int MapIndex(int index);
}

internal interface ICellVisitor
{
    void Visit(CellNode node);
    void Visit(RowNode node);
}

internal delegate string LabelFormatter(int index);

internal enum FillPattern : byte
{
    xlPatternNone = 0,
    xlPatternSolid = 1,
    /// <summary>
    /// This has the same value as xlPatternSolid. Both cannot be case labels in one switch, and
    /// ToString may return either name.
    /// </summary>
    xlPatternAutomatic = 1,
    xlPatternGray50 = 2,
    xlPatternGray75 = 3,
    xlPatternGray25 = 4,
    xlPatternHorizontal = 5,
    xlPatternVertical = 6,
    xlPatternDown = 7,
    xlPatternUp = 8,
    xlPatternChecker = 9,
    xlPatternSemiGray75 = 10,
    xlPatternLightHorizontal = 11,
    xlPatternLightVertical = 12,
    xlPatternLightDown = 13,
    xlPatternLightUp = 14,
    xlPatternGrid = 15,
    xlPatternCrissCross = 16,
    xlPatternGray16 = 17,
    xlPatternGray8 = 18,
}

internal enum ReadingOrder : byte
{
    xlContext = 0,
    xlLTR = 1,
    xlRTL = 2,
}

internal enum ImportSource : byte
{
    /// <summary>
    /// The values are reversed from declaration order, so default(ImportSource) is xlR1C1.
    /// </summary>
    xlA1 = 1,
    xlR1C1 = 0,
}

internal interface IValidator
{
    bool Validate(ValidationItem[] items);
}

internal interface ISpaceWriter : IRangeChecker, IMetricSet
{
    void WriteSpaces(int count);
}

internal delegate void GeometryCallback(ushort x1, ushort y1, ushort x2, ushort y2, double dx, double dy, bool relative, out ushort newX1, out ushort newY1, out ushort newX2, out ushort newY2);

internal delegate void PointTransformHandler(ushort x1, ushort y1, ushort x2, ushort y2, ushort x3, ushort y3, ushort x4, ushort y4, bool inverse, out double x, out double y);

internal delegate void CompletionHandler();

internal delegate void ItemAddedHandler(CollectionItem item, RecordBuilder builder);

internal delegate void ItemStateHandler(CollectionItem item, bool state);

/// <summary>
/// With several handlers subscribed, each one receives the same ref cancel and sees what the
/// previous handler set.
/// </summary>
internal delegate void CancellableStateHandler(CollectionItem item, bool state, ref bool cancel);

/// <summary>
/// Overload resolution picks by argument type. SetValue(1) goes to the int form, while
/// SetValue(1.0) and float arguments go to the double form.
/// </summary>
internal interface PrintSettingsBase
{
    void SetValue(PaperOrientation orientation);
    void SetValue(PrintScaling scaling);
    void SetValue(FirstPageNumber firstPage);
    void SetValue(double value);
    void SetRange(double value);
    void SetOffset(double value);
    void SetAlignment(double value);
    void SetMargin(double value);
    void SetEnabled(double value);
    void SetValue(string value);
    void SetRange(string value);
    void SetOffset(string value);
    void SetAlignment(string value);
    void SetMargin(string value);
    void SetEnabled(string value);
    void SetValue(bool value);
    void SetRange(bool value);
    void SetValue(int value);
    void SetRange(int value);
    void SetOffset(int value);
    void SetOffset(bool value);
    void SetAlignment(bool value);
    void SetMargin(bool value);
    void SetHeader(string value);
    void SetLabel(string value);
    void SetText(string value);
    void SetAlignment(int value);
    void SetValue(int first, int second);
    void SetMargin(int value);
    void SetRange(int first, int second);
    void SetValue(int left, int top, int right, int bottom);
    void SetEnabled(bool value);
    bool IsEnabled();
    void SetHeader(bool value);
    bool IsVisible();
    void SetLabel(bool value);
}

internal interface IColorPalette
{
    Color this[int index]
    {
        get;
        set;
    }
}

internal enum CellVerticalAlignment : byte
{
    xlVAlignTop = 0,
    xlVAlignCenter = 1,
    xlVAlignBottom = 2,
    xlVAlignJustify = 3,
    xlVAlignDistributed = 4,
}

internal enum CompressionMethod : int
{
    Uncompressed = 0,
    Zip = 1,
    ZLib = 2,
    BZip2 = 3,
}

internal interface IDescribable2
{
    string GetDescription();
}

internal interface ICipherEngine
{
    void Process(bool forEncryption);
    void Process(byte[][] input, int inputOffset, byte[][] output, int outputOffset, int count);
    void Process();
    void Reset();
}

/// <summary>
/// Copying this struct copies the array reference only, so both copies share the same Data bytes.
/// </summary>
internal struct DataChunk
{
    public Segment Segment;
    public int Offset;
    public byte[] Data;
}

public enum ColorMode2 : int
{
    RAW = 0,
    RGB = 1,
}

internal enum TokenType : int
{
    ST_NONE = 0,
    ST_IDENT = 1,
    ST_STRING = 2,
    ST_NUM = 3,
    ST_RANGE = 4,
    ST_3DRANGE = 5,
    ST_NAME3D = 6,
}

internal interface Canvas
{
    void Emit(int index, CharacterFormatting formatting, BindingHelper binding, LayoutRect bounds, Matrix2D transform);
    void Emit(Point3[] points, BorderStyle border, BrushInfo brush, Matrix2D transform);
    void Emit(PathSegmentList path, BorderStyle border, BrushInfo brush, Matrix2D transform);
    void Emit(PictureData picture, LayoutRect bounds, Matrix2D transform);
    void Emit(TreeNode node);
    void Emit(LayoutRect bounds, Matrix2D transform);
    void Emit(Point3[] points, Matrix2D transform);
    void Emit(PathSegmentList path, Matrix2D transform);
    void Emit();
}

internal interface IHashProvider
{
    byte[] GetHash();
}

internal interface IBorderProvider
{
    Alignment4? GetBorder(SautinSoft.Document.SingleBorderType borderType);
}

internal interface IBufferProcessor
{
    void Process(ProcessorParameters parameters);
    IByteSink Process();
    int Process(byte[] buffer, int offset, int count);
}

public enum EncodingStage : int
{
    NONE = 0,
    QUANT = 1,
    HUFF = 2,
}

public enum PhotometricInterpretation : int
{
    MINISWHITE = 0,
    MINISBLACK = 1,
    RGB = 2,
    PALETTE = 3,
    MASK = 4,
    SEPARATED = 5,
    YCBCR = 6,
    /// <summary>
    /// The value 7 is skipped. A cast of 7 yields an unnamed value.
    /// </summary>
    CIELAB = 8,
    ICCLAB = 9,
    ITULAB = 10,
    LOGL = 32844,
    LOGLUV = 32845,
}

public enum ImageOrientation : int
{
    /// <summary>
    /// Numbering starts at 1, so default(ImageOrientation) matches no member.
    /// </summary>
    TOPLEFT = 1,
    TOPRIGHT = 2,
    BOTRIGHT = 3,
    BOTLEFT = 4,
    LEFTTOP = 5,
    RIGHTTOP = 6,
    RIGHTBOT = 7,
    LEFTBOT = 8,
}

public enum PlanarConfiguration : int
{
    UNKNOWN = 0,
    CONTIG = 1,
    SEPARATE = 2,
}

public enum PredictorType : int
{
    /// <summary>
    /// No member is 0, so default(PredictorType) is not a named value.
    /// </summary>
    NONE = 1,
    HORIZONTAL = 2,
    FLOATINGPOINT = 3,
}

/// <summary>
/// A bare null argument matches both byte[] and IDictionary and does not compile, so it must be
/// cast.
/// </summary>
internal interface IDataWriter
{
    void Write(IRecordSink sink);
    void Write(byte[] data);
    void Write(SerializableObject value);
    void Write(SerializableValue value);
    void Write(bool value);
    void Write(IDictionary values);
}

internal interface IByteTransformer : ISigner
{
    byte[] Transform(byte[] data);
}

internal interface ICharSource
{
    char[] ReadChars();
}

internal delegate bool IndexPredicate(int index);


internal delegate int ComparisonHandler(int left, int right, object state);

internal delegate int ProgressCallback2(int progress, object state);

internal interface IResettable
{
    void Reset();
}

internal interface IOptionsParser
{
    EntryLookup ParseOptions(IDictionary options);
}

internal enum PackageEntryKind : int
{
    ContentType = 0,
    Digest = 1,
    Signature = 2,
    DigestAlgorithmIdentifier = 3,
}

internal interface DocumentSourceBase
{
    IStreamSource CreateSource(KeyMaterial key);
}


internal interface IStreamHolder2
{
    void Source(SourceDescriptor descriptor);
    SourceHandle Source();
}
