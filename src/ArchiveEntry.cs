/*
 * Reads font metrics from the font's bytes held in memory. It first maps each table tag to its
 * offset, then reads names, style bits and metrics from those tables, dividing each metric by
 * unitsPerEm to give a fraction of the em. The factories load a file, copy a stream into a
 * temporary file, or split a collection into one instance per face, with every face sharing the
 * same bytes. __nba565e66bae363baa696e103 reads the widths, vertical metrics and character map
 * together. Every member that needs them calls it first, so a lazily made instance loads on first
 * use.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Text;
using System.IO;
using System.Text;

/// <summary>
/// The metrics of a TrueType or OpenType font file (or one face of a collection), read from its
/// tables: the family and style from 'name' and 'head', the vertical metrics from 'hhea', and
/// the widths through 'cmap' and 'hmtx'. A font read on demand reads its widths on first use.
/// A font that is not installed (a custom font, or one from a stream) draws through a private
/// font collection.
/// </summary>
internal sealed class ArchiveEntry: FontMetrics
{
    private readonly string path;
    private readonly byte[] data;
    private readonly bool isPrivate;
    /// <summary>
    /// The keys are four-character tags and the values are absolute offsets into data, so the same
    /// lookup works for each face of a collection.
    /// </summary>
    private readonly Dictionary<string, int> tables = new Dictionary<string, int>();
    private string family;
    private string styledName;
    private bool bold;
    private bool italic;
    /// <summary>
    /// Stays 1000 only until the constructor reads the value from 'head'.
    /// </summary>
    private int unitsPerEm = 1000;
    private int ascender;
    private int descender;
    private int lineGap;
    /// <summary>
    /// Null until the widths are read, and doubles as the flag that they have been loaded.
    /// </summary>
    private ushort[] advances;
    private Dictionary<int, int> glyphs;
    private Font privateFont;
    private PrivateFontCollection collection;
    private readonly int faceOffset;

    private ArchiveEntry(string path, byte[] data, int face, bool lazy, bool isPrivate, string familyName)
    {
        this.path = path;
        this.data = data;
        this.isPrivate = isPrivate;
        faceOffset = face;
        // The table directory holds the table count at +4, then 16-byte records from +12, each
        // with its table offset at +8.
        int count = ReadUInt16(face + 4);
        for (int i = 0; i < count; i++)
        {
            int record = face + 12 + 16 * i;
            tables[Encoding.ASCII.GetString(data, record, 4)] = (int)ReadUInt32(record + 8);
        }
        int head = Table("head");
        unitsPerEm = ReadUInt16(head + 18);
        // In macStyle, bit 0 means bold and bit 1 means italic.
        int macStyle = ReadUInt16(head + 44);
        bold = (macStyle & 1) != 0;
        italic = (macStyle & 2) != 0;
        // Name ID 1 is the family name. Name ID 6 is the PostScript name, and the family is used
        // when it is absent.
        family = familyName ?? ReadName(1);
        styledName = ReadName(6) ?? family;
        if (!lazy)
        {
            __nba565e66bae363baa696e103();
        }
    }

    /// <summary>A font from a stream, named familyName.</summary>
    public static FontMetrics afgk(Stream stream, string familyName)
    {
        MemoryStream copy = new MemoryStream();
        stream.CopyTo(copy);
        // The bytes are written to a randomly named temporary file because GetFont loads a private
        // font from a path.
        string file = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N") + ".ttf");
        File.WriteAllBytes(file, copy.ToArray());
        return new ArchiveEntry(file, copy.ToArray(), 0, false, true, familyName);
    }

    /// <summary>A font file; familyName, where given, replaces the file's own family name.</summary>
    public static FontMetrics afgk(string path, bool lazy, bool isCustom, string familyName)
    {
        // isCustom becomes isPrivate, so GetFont loads this file itself instead of asking the base
        // class.
        return new ArchiveEntry(path, File.ReadAllBytes(path), 0, lazy, isCustom, familyName);
    }

    /// <summary>Each face of a font collection (.ttc) file.</summary>
    public static IEnumerable<FontMetrics> amcl(string path, bool lazy, bool isCustom, string familyName)
    {
        byte[] bytes = File.ReadAllBytes(path);
        if (Encoding.ASCII.GetString(bytes, 0, 4) != "ttcf")
        {
            throw new InvalidDataException(path);
        }
        // The face count is a big-endian 32-bit value at offset 8. The face offsets follow from
        // offset 12, four bytes each.
        int count = (bytes[8] << 24) | (bytes[9] << 16) | (bytes[10] << 8) | bytes[11];
        List<FontMetrics> faces = new List<FontMetrics>();
        for (int i = 0; i < count; i++)
        {
            int offset = 12 + 4 * i;
            // Every face is built now, not on enumeration, and all faces share the one byte array.
            faces.Add(new ArchiveEntry(path, bytes, (bytes[offset] << 24) | (bytes[offset + 1] << 16) | (bytes[offset + 2] << 8) | bytes[offset + 3], lazy, isCustom, familyName));
        }
        return faces;
    }

    private int ReadUInt16(int offset)
    {
        return (data[offset] << 8) | data[offset + 1];
    }

    private short ReadInt16(int offset)
    {
        // Reinterprets the big-endian value as signed, so 0xFFF0 becomes -16.
        return (short)ReadUInt16(offset);
    }

    private uint ReadUInt32(int offset)
    {
        return (uint)((data[offset] << 24) | (data[offset + 1] << 16) | (data[offset + 2] << 8) | data[offset + 3]);
    }

    private int Table(string tag)
    {
        int offset;
        if (!tables.TryGetValue(tag, out offset))
        {
            // A missing table that the caller requires, such as 'cmap', throws
            // InvalidDataException naming the tag.
            throw new InvalidDataException(tag);
        }
        return offset;
    }

    /// <summary>An English name of the 'name' table, or null.</summary>
    private string ReadName(int nameId)
    {
        int table;
        // Without a 'name' table this gives null, so the family stays null unless familyName was
        // given.
        if (!tables.TryGetValue("name", out table)) return null;
        int count = ReadUInt16(table + 2);
        int strings = table + ReadUInt16(table + 4);
        string found = null;
        for (int i = 0; i < count; i++)
        {
            // Each 12-byte name record holds the platform, then the language at +4, the name ID at
            // +6, the length at +8 and the offset into string storage at +10.
            int record = table + 6 + 12 * i;
            int platform = ReadUInt16(record);
            int language = ReadUInt16(record + 4);
            if (ReadUInt16(record + 6) != nameId) continue;
            int length = ReadUInt16(record + 8);
            int offset = strings + ReadUInt16(record + 10);
            // A Windows record is decoded as UTF-16BE. A US English one replaces whatever was
            // found before, and another language is used only if nothing has been found yet. A Mac
            // record is decoded as ASCII and used only as the last resort.
            if (platform == 3 && (language == 0x409 || found == null))
            {
                found = Encoding.BigEndianUnicode.GetString(data, offset, length);
            }
            else if (platform == 1 && found == null)
            {
                found = Encoding.ASCII.GetString(data, offset, length);
            }
        }
        return found;
    }

    /// <summary>Reads the vertical metrics, the widths and the character map.</summary>
    public override void __nba565e66bae363baa696e103()
    {
        // advances is assigned last, so if a step in between throws, the instance stays unloaded
        // and the next call tries again.
        if (advances != null) return;
        int hhea = Table("hhea");
        ascender = ReadInt16(hhea + 4);
        descender = ReadInt16(hhea + 6);
        lineGap = ReadInt16(hhea + 8);
        // numberOfHMetrics sits at +34. Each 'hmtx' record is 4 bytes with the advance width
        // first, and only the advances are kept.
        int metrics = ReadUInt16(hhea + 34);
        int hmtx = Table("hmtx");
        ushort[] widths = new ushort[metrics];
        for (int i = 0; i < metrics; i++) widths[i] = (ushort)ReadUInt16(hmtx + 4 * i);
        glyphs = ReadCharacterMap();
        advances = widths;
    }

    /// <summary>The Unicode subtable (format 4) of 'cmap', as character → glyph.</summary>
    private Dictionary<int, int> ReadCharacterMap()
    {
        Dictionary<int, int> map = new Dictionary<int, int>();
        int cmap = Table("cmap");
        int count = ReadUInt16(cmap + 2);
        int subtable = -1;
        for (int i = 0; i < count; i++)
        {
            int record = cmap + 4 + 8 * i;
            int platform = ReadUInt16(record);
            int encoding = ReadUInt16(record + 2);
            int offset = cmap + (int)ReadUInt32(record + 4);
            // Accepts format 4 subtables under the Unicode platform or under Windows encodings 0
            // and 1. The loop stops at the first Windows 1, and otherwise keeps the last subtable
            // accepted.
            if (ReadUInt16(offset) == 4 && (platform == 0 || (platform == 3 && (encoding == 1 || encoding == 0))))
            {
                subtable = offset;
                if (platform == 3 && encoding == 1) break;
            }
        }
        if (subtable < 0) return map;
        // segCountX2 is at +6. After it come the end codes, a two-byte pad, the start codes, the
        // deltas and the range offsets.
        int segments = ReadUInt16(subtable + 6) / 2;
        int ends = subtable + 14;
        int starts = ends + 2 * segments + 2;
        int deltas = starts + 2 * segments;
        int rangeOffsets = deltas + 2 * segments;
        for (int s = 0; s < segments; s++)
        {
            int end = ReadUInt16(ends + 2 * s);
            int start = ReadUInt16(starts + 2 * s);
            int delta = ReadInt16(deltas + 2 * s);
            int rangeOffset = ReadUInt16(rangeOffsets + 2 * s);
            // Character 0xFFFF closes the last segment and is never mapped.
            for (int c = start; c <= end && c != 0xFFFF; c++)
            {
                int glyph;
                if (rangeOffset == 0)
                {
                    // For a segment starting at 65 with delta -29, 'A' (65) maps to glyph 36. The
                    // mask wraps the sum modulo 65536.
                    glyph = (c + delta) & 0xFFFF;
                }
                else
                {
                    // The range offset counts bytes from its own slot to the entry in the glyph
                    // index array. An entry beyond the data reads as 0.
                    int at = rangeOffsets + 2 * s + rangeOffset + 2 * (c - start);
                    glyph = at + 1 < data.Length ? ReadUInt16(at) : 0;
                    if (glyph != 0) glyph = (glyph + delta) & 0xFFFF;
                }
                // Glyph 0 is the missing glyph and is not stored.
                if (glyph != 0) map[c] = glyph;
            }
        }
        return map;
    }

    public override string FamilyName()
    {
        return family;
    }

    public override string StyledName()
    {
        return styledName;
    }

    public override double Ascent()
    {
        __nba565e66bae363baa696e103();
        return (double)ascender / unitsPerEm;
    }

    public override double Descent()
    {
        __nba565e66bae363baa696e103();
        return (double)descender / unitsPerEm;
    }

    public override double LineSpacing()
    {
        __nba565e66bae363baa696e103();
        // The descender is normally negative, so subtracting it adds its size. For example,
        // ascender 1854, descender -434, gap 67 and 2048 units give 2355/2048 ≈ 1.15.
        return (double)(ascender - descender + lineGap) / unitsPerEm;
    }

    public override bool IsItalic()
    {
        return italic;
    }

    public override bool IsBold()
    {
        return bold;
    }

    public override int[] CharacterWidths(int code)
    {
        // The first element is always 0.
        return new int[] { 0, GetCharacterWidth(code) };
    }

    /// <summary>The advance of the character's glyph in thousandths of the em; 0 where the font has none.</summary>
    public override int GetCharacterWidth(int code)
    {
        __nba565e66bae363baa696e103();
        int glyph;
        if (!glyphs.TryGetValue(code, out glyph) || advances.Length == 0) return 0;
        // Glyphs past the last 'hmtx' entry take the last advance. An advance of 1139 at 2048
        // units per em gives 1139000/2048 = 556 by integer division.
        return advances[Math.Min(glyph, advances.Length - 1)] * 1000 / unitsPerEm;
    }

    public override Font GetFont()
    {
        if (!isPrivate)
        {
            return base.GetFont();
        }
        if (privateFont == null)
        {
            collection = new PrivateFontCollection();
            // The collection and font are created on first call and cached for later calls.
            collection.AddFontFile(path);
            FontStyle style = (bold ? FontStyle.Bold : FontStyle.Regular) | (italic ? FontStyle.Italic : FontStyle.Regular);
            FontFamily fontFamily = collection.Families[0];
            // Falls back to Regular when the family lacks the bold or italic style. The size is 1
            // point.
            privateFont = new Font(fontFamily, 1f, fontFamily.IsStyleAvailable(style) ? style : FontStyle.Regular, GraphicsUnit.Point);
        }
        return privateFont;
    }

    /// <summary>The offset of the face's table directory in a font collection; 0 for a single font.</summary>
    public int GetFlags()
    {
        return faceOffset;
    }

    private bool HasTable(string tag)
    {
        return tables.ContainsKey(tag);
    }

    public override int[] GetRange(int code)
    {
        __nba565e66bae363baa696e103();
        int glyph;
        // Returns null for a character the map lacks.
        return glyphs.TryGetValue(code, out glyph) ? new int[] { glyph } : null;
    }

    public override CharacterMap GetCharacterMap()
    {
        __nba565e66bae363baa696e103();
        CharacterMap map = new CharacterMap();
        foreach (KeyValuePair<int, int> entry in glyphs)
        {
            // Several characters can map to one glyph, and only the first one the enumeration
            // reaches is kept.
            if (!map.Contains(entry.Value))
            {
                map[entry.Value] = entry.Key;
            }
        }
        return map;
    }

    public override byte[] GetRawData()
    {
        return data;
    }

    /// <summary>
    /// The licence ('OS/2' fsType) allows embedding unless it is restricted (bit 1).
    /// </summary>
    public override bool CanEmbed()
    {
        // fsType is at +8 of 'OS/2'. A font with no 'OS/2' table may always be embedded.
        return !HasTable("OS/2") || (ReadUInt16(Table("OS/2") + 8) & 0x0002) == 0;
    }

    /// <summary>A symbol font (its 'cmap' has no Unicode map) needs Unicode text.</summary>
    public override bool NeedsUnicode()
    {
        __nba565e66bae363baa696e103();
        // True whenever the character map read is empty.
        return glyphs.Count == 0;
    }

    /// <summary>The glyph box of the 'head' table.</summary>
    public override LayoutRect GetBounds()
    {
        int head = Table("head");
        double xMin = (double)ReadInt16(head + 36) / unitsPerEm;
        double yMin = (double)ReadInt16(head + 38) / unitsPerEm;
        double xMax = (double)ReadInt16(head + 40) / unitsPerEm;
        double yMax = (double)ReadInt16(head + 42) / unitsPerEm;
        // The rectangle's top is yMax and its height, yMin - yMax, is negative.
        return new LayoutRect(xMin, yMax, xMax - xMin, yMin - yMax);
    }

    /// <summary>The cap height of 'OS/2' (version 2 and later).</summary>
    public override double GetCapHeight()
    {
        if (HasTable("OS/2"))
        {
            int os2 = Table("OS/2");
            // sCapHeight, at +88, exists only from version 2 of 'OS/2'.
            if (ReadUInt16(os2) >= 2)
            {
                return (double)ReadInt16(os2 + 88) / unitsPerEm;
            }
        }
        return base.GetCapHeight();
    }

    public override double GetItalicAngle()
    {
        if (!HasTable("post"))
        {
            return base.GetItalicAngle();
        }
        int post = Table("post");
        // italicAngle is 16.16 fixed-point. For example, -12.5 is stored as -13 with fraction
        // 0x8000, giving -13 + 0.5; the result is then divided by 1000.
        double angle = ReadInt16(post + 4) + ReadUInt16(post + 6) / 65536d;
        return angle / 1000d;
    }

    public override double GetUnderlinePosition()
    {
        return HasTable("post") ? (double)ReadInt16(Table("post") + 8) / unitsPerEm : base.GetUnderlinePosition();
    }

    public override double GetUnderlineThickness()
    {
        // The thickness is at least one font unit.
        return HasTable("post") ? Math.Max(1, (int)ReadInt16(Table("post") + 10)) / (double)unitsPerEm : base.GetUnderlineThickness();
    }

    public override double GetStrikeoutPosition()
    {
        // In 'OS/2', yStrikeoutPosition is at +28 and yStrikeoutSize is at +26.
        return HasTable("OS/2") ? (double)ReadInt16(Table("OS/2") + 28) / unitsPerEm : base.GetStrikeoutPosition();
    }

    public override double GetStrikeoutThickness()
    {
        return HasTable("OS/2") ? Math.Max(1, (int)ReadInt16(Table("OS/2") + 26)) / (double)unitsPerEm : base.GetStrikeoutThickness();
    }
}
