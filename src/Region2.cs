/*
 * Reads a TrueType font held whole in a byte array: big-endian integers, the table directory of
 * one face, and a character-to-glyph map built from the cmap table. Every offset these methods
 * take or return is an absolute position in the array, so GetTables' offsets feed straight into
 * GetCharacterGlyphs and the integer readers.
 */
using System;
using System.Collections.Generic;
using System.Text;

/// <summary>
/// A TrueType (or OpenType with TrueType outlines) font program read for subsetting: its tables
/// (of one face of a collection), its glyph locations and its character map.
/// </summary>
internal sealed class Region2
{
    /// <summary>
    /// The whole font file; every offset below indexes into it.
    /// </summary>
    private readonly byte[] data;

    public Region2(byte[] data)
    {
        this.data = data;
    }

    public byte[] GetData()
    {
        return data;
    }

    public int ReadUInt16(int offset)
    {
        // Big-endian, as TrueType stores integers: bytes 0x01 0x2C give 300.
        return (data[offset] << 8) | data[offset + 1];
    }

    public short ReadInt16(int offset)
    {
        // Reinterprets the 16 bits as signed, so 0xFFFE gives -2.
        return (short)ReadUInt16(offset);
    }

    public uint ReadUInt32(int offset)
    {
        return (uint)((data[offset] << 24) | (data[offset + 1] << 16) | (data[offset + 2] << 8) | data[offset + 3]);
    }

    /// <summary>
    /// The tables of the face whose table directory is at faceOffset (0 for a single font): tag →
    /// (offset, length).
    /// </summary>
    public SortedDictionary<string, KeyValuePair<int, int>> GetTables(int faceOffset)
    {
        SortedDictionary<string, KeyValuePair<int, int>> tables = new SortedDictionary<string, KeyValuePair<int, int>>(StringComparer.Ordinal);
        // numTables sits at byte 4 of the table directory; 16-byte records follow from byte 12,
        // each holding tag, checksum, offset and length.
        int count = ReadUInt16(faceOffset + 4);
        for (int i = 0; i < count; i++)
        {
            int record = faceOffset + 12 + 16 * i;
            string tag = Encoding.ASCII.GetString(data, record, 4);
            // Offsets are taken as stored, counted from the start of the file. Ordinal sorting
            // orders tags such as "OS/2" and "cvt " by their bytes, and a repeated tag keeps its
            // last record.
            tables[tag] = new KeyValuePair<int, int>((int)ReadUInt32(record + 8), (int)ReadUInt32(record + 12));
        }
        return tables;
    }

    /// <summary>
    /// The glyph of each character the Unicode subtable of 'cmap' maps (format 4, or 12 for
    /// characters beyond the basic plane).
    /// </summary>
    public Dictionary<int, int> GetCharacterGlyphs(int cmap)
    {
        Dictionary<int, int> map = new Dictionary<int, int>();
        // The cmap header holds the subtable count at +2, then 8-byte encoding records from +4;
        // each record's subtable offset counts from the start of cmap.
        int count = ReadUInt16(cmap + 2);
        int format4 = -1, format12 = -1;
        for (int i = 0; i < count; i++)
        {
            int record = cmap + 4 + 8 * i;
            int platform = ReadUInt16(record);
            int encoding = ReadUInt16(record + 2);
            int table = cmap + (int)ReadUInt32(record + 4);
            int format = ReadUInt16(table);
            // Takes the Unicode platform with any encoding, or the Windows platform with encoding
            // 0 or 1; a later matching record replaces an earlier one.
            if (format == 4 && (platform == 0 || platform == 3 && (encoding == 1 || encoding == 0)))
            {
                format4 = table;
            }
            else if (format == 12 && (platform == 0 || platform == 3 && encoding == 10))
            {
                format12 = table;
            }
        }
        // When a format 12 subtable was found, only its map is returned and any format 4 subtable
        // is not read.
        if (format12 >= 0)
        {
            int groups = (int)ReadUInt32(format12 + 12);
            for (int g = 0; g < groups; g++)
            {
                int group = format12 + 16 + 12 * g;
                uint start = ReadUInt32(group);
                uint end = ReadUInt32(group + 4);
                uint glyph = ReadUInt32(group + 8);
                // Each group maps its characters to consecutive glyphs, so start 0x20, end 0x22
                // and glyph 3 give 0x20→3, 0x21→4, 0x22→5; at most 65536 characters are taken from
                // one group.
                for (uint c = start; c <= end && c - start < 0x10000; c++)
                {
                    map[(int)c] = (int)(glyph + c - start);
                }
            }
            return map;
        }
        if (format4 < 0)
        {
            return map;
        }
        // segCountX2 at +6 is halved; endCode starts at +14, then come a 2-byte pad, startCode,
        // idDelta and idRangeOffset, each segCount entries long.
        int segments = ReadUInt16(format4 + 6) / 2;
        int ends = format4 + 14;
        int starts = ends + 2 * segments + 2;
        int deltas = starts + 2 * segments;
        int rangeOffsets = deltas + 2 * segments;
        for (int s = 0; s < segments; s++)
        {
            int end = ReadUInt16(ends + 2 * s);
            int start = ReadUInt16(starts + 2 * s);
            int delta = ReadInt16(deltas + 2 * s);
            int rangeOffset = ReadUInt16(rangeOffsets + 2 * s);
            // Character 0xFFFF, the usual final segment, is never mapped.
            for (int c = start; c <= end && c != 0xFFFF; c++)
            {
                int glyph;
                if (rangeOffset == 0)
                {
                    // The delta wraps modulo 65536: character 65 with delta -29 gives glyph 36.
                    glyph = (c + delta) & 0xFFFF;
                }
                else
                {
                    // idRangeOffset counts bytes from the segment's own idRangeOffset entry, so
                    // the glyph index is found from that entry's address plus 2 bytes a character.
                    int at = rangeOffsets + 2 * s + rangeOffset + 2 * (c - start);
                    // A position beyond the data reads as glyph 0.
                    glyph = at + 1 < data.Length ? ReadUInt16(at) : 0;
                    if (glyph != 0)
                    {
                        glyph = (glyph + delta) & 0xFFFF;
                    }
                }
                // Glyph 0 means no glyph, so such characters stay out of the map.
                if (glyph != 0)
                {
                    map[c] = glyph;
                }
            }
        }
        return map;
    }
}
