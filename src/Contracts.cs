/*
 * Declares internal interfaces, enums, structs and delegates shared across the program. The file
 * holds only declarations, the shapes that other code implements or passes around, and no behavior
 * of its own.
 */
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

/// <summary>
/// Zero means the unit is unknown, so a default value of this enum reads as Unknown.
/// </summary>
internal enum ResolutionUnit : int
{
    Unknown = 0,
    DotsInch = 1,
    DotsCm = 2,
}

/// <summary>
/// Plain mutable value type; a default IntSize has a Width and Height of 0.
/// </summary>
internal struct IntSize
{
    public int Width;
    public int Height;
}



/// <summary>
/// Values are distinct powers of two, so they combine with bitwise OR and are tested with a mask or
/// HasFlag; for example, Empty | Closed is 6.
/// </summary>
[Flags]
internal enum NodeFlags2 : int
{
    CData = 1,
    Empty = 2,
    Closed = 4,
    CanOverlap = 8,
}


internal interface ISharedNode : IStreamProvider
{
    IStreamProvider GetSourceNode();
}

internal interface ITableLookup
{
    ICollection LookupCollection(ICopyable source);
}

internal interface IIndexMapper
{
    int MapIndex(int index);
}


internal delegate string LabelFormatter(int index);

/// <summary>
/// Backed by a byte, so every value must fit in 0 to 255.
/// </summary>
internal enum FillPattern : byte
{
    xlPatternNone = 0,
    xlPatternSolid = 1,
    /// <summary>
    /// Shares value 1 with xlPatternSolid, so the two compare equal, and converting 1 back to a
    /// name may yield either one.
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


internal interface ISpaceWriter : IRangeChecker, IMetricSet
{
    void WriteSpaces(int count);
}




internal interface IColorPalette
{
    /// <summary>
    /// The indexer is read-write, so implementers must support replacing a color at an index as
    /// well as reading it.
    /// </summary>
    Color this[int index]
    {
        get;
        set;
    }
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


public enum EncodingStage : int
{
    NONE = 0,
    QUANT = 1,
    HUFF = 2,
}

/// <summary>
/// Numbers are sparse: 7 and 11 through 32843 have no member, so a value read from data may match
/// no name.
/// </summary>
public enum PhotometricInterpretation : int
{
    MINISWHITE = 0,
    MINISBLACK = 1,
    RGB = 2,
    PALETTE = 3,
    MASK = 4,
    SEPARATED = 5,
    YCBCR = 6,
    CIELAB = 8,
    ICCLAB = 9,
    ITULAB = 10,
    LOGL = 32844,
    LOGLUV = 32845,
}

/// <summary>
/// No member is 0, so default(ImageOrientation) holds no named value; the named members run from 1
/// to 8.
/// </summary>
public enum ImageOrientation : int
{
    TOPLEFT = 1,
    TOPRIGHT = 2,
    BOTRIGHT = 3,
    BOTLEFT = 4,
    LEFTTOP = 5,
    RIGHTTOP = 6,
    RIGHTBOT = 7,
    LEFTBOT = 8,
}

/// <summary>
/// UNKNOWN is 0, so it is also the default value.
/// </summary>
public enum PlanarConfiguration : int
{
    UNKNOWN = 0,
    CONTIG = 1,
    SEPARATE = 2,
}

/// <summary>
/// Also starts at 1, so a zero-initialized PredictorType is not NONE.
/// </summary>
public enum PredictorType : int
{
    NONE = 1,
    HORIZONTAL = 2,
    FLOATINGPOINT = 3,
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


