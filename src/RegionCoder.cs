/*
 * Builds a standalone TrueType font from one face of a font file, keeping the outlines of the
 * requested characters' glyphs, of their composite components and of glyph 0, and leaving every
 * other glyph with no outline so glyph numbers do not change. Encode reads the directory, head,
 * maxp, loca and cmap through Region2, gathers the glyph set with AddComponents, and rewrites glyf
 * and loca, writing loca in the long format whatever the source used. It copies the other tables
 * it keeps, has Assemble lay out the file, and writes head's checksum adjustment last, because
 * that value depends on every other byte.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

/// <summary>
/// Makes a subset of a TrueType font for embedding: a single font (of the face at faceOffset of a
/// collection) whose glyphs are those of the characters used, the glyphs they are composed of and
/// .notdef; every other glyph is left empty, so glyph numbers stay as they are (text is written
/// in glyph numbers). The hinting tables and the names stay where asked for.
/// </summary>
internal sealed class RegionCoder
{
    /// <summary>Tables a PDF reader does not need from an embedded TrueType font.</summary>
    private static readonly HashSet<string> Dropped = new HashSet<string> { "GPOS", "GSUB", "GDEF", "JSTF", "kern", "hdmx", "VDMX", "LTSH", "DSIG", "vhea", "vmtx", "PCLT" };

    /// <summary>
    /// Instruction tables, dropped unless keepHinting is set.
    /// </summary>
    private static readonly HashSet<string> Hinting = new HashSet<string> { "cvt ", "fpgm", "prep" };

    private readonly Region2 font;
    private readonly HashSet<int> characters;
    private readonly int faceOffset;
    private readonly bool keepHinting;
    private readonly bool keepNames;

    public RegionCoder(Region2 font, HashSet<int> characters, int faceOffset, bool keepHinting, bool keepNames)
    {
        this.font = font;
        this.characters = characters;
        this.faceOffset = faceOffset;
        this.keepHinting = keepHinting;
        this.keepNames = keepNames;
    }

    public byte[] Encode()
    {
        SortedDictionary<string, KeyValuePair<int, int>> tables = font.GetTables(faceOffset);
        // A face without head, maxp, loca, glyf or cmap throws KeyNotFoundException here or just
        // below.
        int head = tables["head"].Key;
        // indexToLocFormat sits at byte 50 of head: nonzero means 4-byte loca entries.
        bool longOffsets = font.ReadInt16(head + 50) != 0;
        // numGlyphs is at byte 4 of maxp; loca has one more entry than that, so the last entry
        // closes the final glyph.
        int glyphCount = font.ReadUInt16(tables["maxp"].Key + 4);
        int loca = tables["loca"].Key;
        int glyf = tables["glyf"].Key;
        int[] offsets = new int[glyphCount + 1];
        for (int i = 0; i <= glyphCount; i++)
        {
            // Short loca entries store half the offset, hence the doubling.
            offsets[i] = longOffsets ? (int)font.ReadUInt32(loca + 4 * i) : 2 * font.ReadUInt16(loca + 2 * i);
        }

        // Glyph 0 (.notdef) is always kept.
        HashSet<int> glyphs = new HashSet<int> { 0 };
        Dictionary<int, int> map = font.GetCharacterGlyphs(tables["cmap"].Key);
        foreach (int character in characters)
        {
            int glyph;
            // Characters without a glyph, or mapped past numGlyphs, add nothing.
            if (map.TryGetValue(character, out glyph) && glyph < glyphCount)
            {
                glyphs.Add(glyph);
            }
        }
        AddComponents(glyphs, glyf, offsets);

        MemoryStream newGlyf = new MemoryStream();
        byte[] newLoca = new byte[4 * (glyphCount + 1)];
        byte[] data = font.GetData();
        // A dropped or empty glyph writes no bytes, so its loca entry equals the next one. For
        // example, with glyph 0 kept at 20 bytes, glyph 1 dropped and glyph 2 kept at 14 bytes
        // padded to 16, loca reads 0, 20, 20, 36.
        for (int i = 0; i < glyphCount; i++)
        {
            WriteUInt32(newLoca, 4 * i, (uint)newGlyf.Length);
            int length = offsets[i + 1] - offsets[i];
            if (glyphs.Contains(i) && length > 0)
            {
                newGlyf.Write(data, glyf + offsets[i], length);
                while (newGlyf.Length % 4 != 0)
                {
                    newGlyf.WriteByte(0);
                }
            }
        }
        WriteUInt32(newLoca, 4 * glyphCount, (uint)newGlyf.Length);

        byte[] newHead = Slice(data, tables["head"]);
        // The checksum adjustment is zeroed so head's table checksum and the file checksum are
        // taken with it at zero, as the final adjustment requires.
        WriteUInt32(newHead, 8, 0);
        newHead[50] = 0;
        // indexToLocFormat becomes 1 to match the 4-byte loca built above.
        newHead[51] = 1;

        SortedDictionary<string, byte[]> output = new SortedDictionary<string, byte[]>(StringComparer.Ordinal);
        foreach (KeyValuePair<string, KeyValuePair<int, int>> table in tables)
        {
            // Tables are filtered by tag: the Dropped set always, hinting and name tables only
            // when not asked to keep them.
            if (Dropped.Contains(table.Key) || !keepHinting && Hinting.Contains(table.Key) || !keepNames && table.Key == "name")
            {
                continue;
            }
            switch (table.Key)
            {
                case "glyf":
                    output[table.Key] = newGlyf.ToArray();
                    break;
                case "loca":
                    output[table.Key] = newLoca;
                    break;
                case "head":
                    output[table.Key] = newHead;
                    break;
                default:
                    output[table.Key] = Slice(data, table.Value);
                    break;
            }
        }
        byte[] result = Assemble(output);
        // The whole font's checksum makes the head table's checksum adjustment.
        uint adjustment = unchecked(0xB1B0AFBA - Checksum(result, 0, result.Length));
        // head is always among the output tables, so FindTable finds it here.
        WriteUInt32(result, FindTable(result, "head") + 8, adjustment);
        return result;
    }

    /// <summary>
    /// Adds the glyphs the composite glyphs among glyphs are made of (and theirs, in turn).
    /// </summary>
    private void AddComponents(HashSet<int> glyphs, int glyf, int[] offsets)
    {
        // Starts from every glyph already chosen; glyphs.Add succeeds once per glyph, so each is
        // pushed at most once and components that refer back to each other cannot loop forever.
        Stack<int> pending = new Stack<int>(glyphs);
        while (pending.Count > 0)
        {
            int glyph = pending.Pop();
            // Less than the 10-byte glyph header means an empty glyph with nothing to follow.
            if (offsets[glyph + 1] - offsets[glyph] < 10)
            {
                continue;
            }
            int at = glyf + offsets[glyph];
            // A non-negative numberOfContours marks a simple glyph; only composites (negative)
            // list components.
            if (font.ReadInt16(at) >= 0)
            {
                continue;
            }
            // Component records start right after the 10-byte header.
            at += 10;
            int flags;
            do
            {
                flags = font.ReadUInt16(at);
                int component = font.ReadUInt16(at + 2);
                // Component numbers at or beyond numGlyphs are skipped.
                if (component < offsets.Length - 1 && glyphs.Add(component))
                {
                    pending.Push(component);
                }
                // Each record has flags and glyph index (4 bytes), then two arguments: words when
                // bit 0x0001 is set, bytes otherwise.
                at += 4 + ((flags & 0x0001) != 0 ? 4 : 2);
                // Then one transform at most: a single scale (0x0008, 2 bytes), an x and y scale
                // (0x0040, 4) or a 2×2 matrix (0x0080, 8). Bit 0x0020 means another record
                // follows.
                if ((flags & 0x0008) != 0)
                {
                    at += 2;
                }
                else if ((flags & 0x0040) != 0)
                {
                    at += 4;
                }
                else if ((flags & 0x0080) != 0)
                {
                    at += 8;
                }
            }
            while ((flags & 0x0020) != 0);
        }
    }

    private static byte[] Slice(byte[] data, KeyValuePair<int, int> table)
    {
        byte[] slice = new byte[table.Value];
        // A table that runs past the end of the data is filled out with zeros.
        Array.Copy(data, table.Key, slice, 0, Math.Min(table.Value, data.Length - table.Key));
        return slice;
    }

    /// <summary>
    /// A font file of the tables: the offset table, the table records in tag order, then the
    /// tables, each padded to four bytes.
    /// </summary>
    private static byte[] Assemble(SortedDictionary<string, byte[]> tables)
    {
        int count = tables.Count;
        int power = 1, log = 0;
        // Finds the largest power of two not above the table count: 11 tables give power 8 and log
        // 3, so searchRange is 128, entrySelector 3 and rangeShift 48.
        while (power * 2 <= count)
        {
            power *= 2;
            log++;
        }
        int header = 12 + 16 * count;
        int size = header;
        foreach (byte[] table in tables.Values)
        {
            // Each table starts on a 4-byte boundary; the array's zero bytes fill the padding.
            size += (table.Length + 3) & ~3;
        }
        byte[] result = new byte[size];
        // sfnt version 1.0, marking TrueType outlines.
        WriteUInt32(result, 0, 0x00010000);
        WriteUInt16(result, 4, count);
        WriteUInt16(result, 6, power * 16);
        WriteUInt16(result, 8, log);
        WriteUInt16(result, 10, count * 16 - power * 16);
        int record = 12;
        int offset = header;
        // SortedDictionary with the ordinal comparer yields the records in tag order.
        foreach (KeyValuePair<string, byte[]> table in tables)
        {
            Encoding.ASCII.GetBytes(table.Key, 0, 4, result, record);
            Array.Copy(table.Value, 0, result, offset, table.Value.Length);
            // The checksum covers only the table's bytes; a partial last word is padded with
            // zeros, the same as the padding in the file.
            WriteUInt32(result, record + 4, Checksum(result, offset, table.Value.Length));
            WriteUInt32(result, record + 8, (uint)offset);
            WriteUInt32(result, record + 12, (uint)table.Value.Length);
            record += 16;
            offset += (table.Value.Length + 3) & ~3;
        }
        return result;
    }

    private static int FindTable(byte[] font, string tag)
    {
        // Reads numTables back from the assembled header and returns the matching table's offset,
        // or -1.
        int count = (font[4] << 8) | font[5];
        for (int i = 0; i < count; i++)
        {
            int record = 12 + 16 * i;
            if (Encoding.ASCII.GetString(font, record, 4) == tag)
            {
                return (int)(((uint)font[record + 8] << 24) | ((uint)font[record + 9] << 16) | ((uint)font[record + 10] << 8) | font[record + 11]);
            }
        }
        return -1;
    }

    /// <summary>The sum of the data's big-endian 32-bit words (the last one padded with zeros).</summary>
    private static uint Checksum(byte[] data, int offset, int length)
    {
        uint sum = 0;
        // Words wrap around on overflow, as the TrueType checksum does.
        for (int i = 0; i < length; i += 4)
        {
            uint word = 0;
            for (int j = 0; j < 4; j++)
            {
                word = (word << 8) | (i + j < length ? data[offset + i + j] : (byte)0);
            }
            sum = unchecked(sum + word);
        }
        return sum;
    }

    private static void WriteUInt16(byte[] data, int offset, int value)
    {
        data[offset] = (byte)(value >> 8);
        data[offset + 1] = (byte)value;
    }

    private static void WriteUInt32(byte[] data, int offset, uint value)
    {
        data[offset] = (byte)(value >> 24);
        data[offset + 1] = (byte)(value >> 16);
        data[offset + 2] = (byte)(value >> 8);
        data[offset + 3] = (byte)value;
    }
}
