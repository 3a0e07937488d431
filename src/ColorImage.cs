using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text;

/// <summary>
/// A PDF object. abeh() tells its kind; a content-stream operator is kind 200.
/// </summary>
internal abstract class ColorImage
{
    public const int BooleanKind = 1;
    public const int NumberKind = 2;
    public const int StringKind = 3;
    public const int NameKind = 4;
    public const int ArrayKind = 5;
    public const int DictionaryKind = 6;
    public const int StreamKind = 7;
    public const int ReferenceKind = 8;
    public const int OperatorKind = 200;

    public abstract int abeh();

    /// <summary>A string object.</summary>
    public bool abek() { return abeh() == StringKind; }

    public bool IsName() { return abeh() == NameKind; }

    /// <summary>An array object.</summary>
    public bool abem() { return abeh() == ArrayKind; }

    public bool IsNumber() { return abeh() == NumberKind; }

    /// <summary>The length in bytes of a string object; 0 for every other kind.</summary>
    public virtual int alja() { return 0; }
}

internal sealed class BooleanObject : ColorImage
{
    private readonly bool value;

    public BooleanObject(bool value) { this.value = value; }

    public override int abeh() { return BooleanKind; }

    public bool jbx() { return value; }

    public override string ToString() { return value ? "true" : "false"; }
}

internal sealed class PdfNumber : ColorImage
{
    private readonly double value;

    public PdfNumber(double value) { this.value = value; }

    public override int abeh() { return NumberKind; }

    public int IntValue() { return (int)Math.Round(value); }

    public float FloatValue() { return (float)value; }

    public override string ToString() { return value.ToString(CultureInfo.InvariantCulture); }
}

/// <summary>
/// A PDF string object: its bytes as written, after escapes and hex digits are read.
/// </summary>
internal sealed class PdfStream : ColorImage
{
    private readonly byte[] bytes;

    public PdfStream(byte[] bytes) { this.bytes = bytes; }

    public override int abeh() { return StringKind; }

    public byte[] __n085d2b813388c3d40397da8d() { return bytes; }

    /// <summary>True when the string holds at least one byte.</summary>
    public bool alps() { return bytes.Length > 0; }

    public override int alja() { return bytes.Length; }

    public override string ToString() { return Encoding.GetEncoding(28591).GetString(bytes); }
}

internal sealed class ArrayObject : ColorImage
{
    private readonly List<ColorImage> items;

    public ArrayObject(List<ColorImage> items) { this.items = items; }

    public override int abeh() { return ArrayKind; }

    public int Count() { return items.Count; }

    /// <summary>The item at index, with an indirect reference resolved.</summary>
    public ColorImage this[int index]
    {
        get { return PageSource.Resolve(items[index]); }
    }

    public PdfNumber GetNumber(int index) { return this[index] as PdfNumber; }

    public float[] ToFloats()
    {
        float[] result = new float[items.Count];
        for (int i = 0; i < result.Length; i++)
        {
            PdfNumber number = GetNumber(i);
            result[i] = number == null ? 0f : number.FloatValue();
        }
        return result;
    }
}

/// <summary>
/// A PDF dictionary. Get gives an entry as written; the typed getters resolve indirect
/// references and give null where the entry is missing or of another kind.
/// </summary>
internal class Host : ColorImage
{
    protected readonly Dictionary<string, ColorImage> entries;

    public Host(Dictionary<string, ColorImage> entries) { this.entries = entries; }

    public override int abeh() { return DictionaryKind; }

    public ColorImage Get(ColorTables key)
    {
        ColorImage value;
        return entries.TryGetValue(key.ToString(), out value) ? value : null;
    }

    /// <summary>The entry with an indirect reference resolved.</summary>
    public ColorImage aihm(ColorTables key) { return PageSource.Resolve(Get(key)); }

    public Host GetDictionary(ColorTables key) { return aihm(key) as Host; }

    public ArrayObject GetArray(ColorTables key) { return aihm(key) as ArrayObject; }

    public PdfNumber GetNumber(ColorTables key) { return aihm(key) as PdfNumber; }

    /// <summary>The name entry.</summary>
    public ColorTables aiht(ColorTables key) { return aihm(key) as ColorTables; }

    /// <summary>The boolean entry.</summary>
    public BooleanObject aihu(ColorTables key) { return aihm(key) as BooleanObject; }

    public IEnumerable<string> Keys() { return entries.Keys; }

    internal void Set(string key, ColorImage value) { entries[key] = value; }
}

/// <summary>
/// A PDF stream: its dictionary and its bytes as stored, before the filters are undone.
/// </summary>
internal sealed class ContentStream : Host
{
    private readonly byte[] rawData;

    public ContentStream(Dictionary<string, ColorImage> entries, byte[] rawData) : base(entries)
    {
        this.rawData = rawData;
    }

    public override int abeh() { return StreamKind; }

    internal byte[] GetRawData() { return rawData; }
}

/// <summary>
/// An indirect reference, resolved through the document it was read from.
/// </summary>
internal sealed class PdfReference : ColorImage
{
    private readonly PageSource owner;
    private readonly UglyToad.PdfPig.Core.IndirectReference reference;

    public PdfReference(PageSource owner, UglyToad.PdfPig.Core.IndirectReference reference)
    {
        this.owner = owner;
        this.reference = reference;
    }

    public override int abeh() { return ReferenceKind; }

    internal ColorImage Resolve() { return owner.Load(reference); }
}

/// <summary>
/// An operator of a content stream or a CMap, or any other bare word.
/// </summary>
internal sealed class PdfOperator : ColorImage
{
    private readonly string text;

    public PdfOperator(string text) { this.text = text; }

    public override int abeh() { return OperatorKind; }

    public override string ToString() { return text; }
}
