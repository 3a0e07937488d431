/*
 * Writes a font as a chain of objects through a PdfWriter and turns entries into two-byte codes.
 * RegisterIndex looks up each entry's code in the source and records code to entry in charMap, and
 * EncodeIndices calls it for every entry it encodes. WriteTo later reads charMap to emit the top
 * dictionary, an optional mapping stream, a descendant dictionary with per-run widths, a
 * descriptor and the font data stream. For a subset, registration must therefore happen before
 * WriteTo.
 */
using System;
using System.Text;

internal sealed class RangeListWriter : RecordBase2 {
    /// <summary>
    /// Keys are codes and values are the entries registered under them. Run detection treats keys
    /// as consecutive in the order GetKeys returns them.
    /// </summary>
    private CharacterMap charMap;

    /// <summary> Instantiates a new writer.
    /// 
    /// </summary>
    /// <param name="outCSiz">Number of entries.
    /// 
    /// </param>
    /// <param name="hs">The font metrics.
    /// </param>
    public RangeListWriter(int outCSiz, FontMetrics hs) : base(outCSiz, hs) {
        charMap = new CharacterMap();
    }

    /// <summary>
    /// Formats a single code.
    /// </summary>
    private string FormatCode(int i) {
        string code = StringTable.GetString2(1267857842) + i.ToString(StringTable.GetString2(1268133376)) + StringTable.GetString2(1267797810);
        
        return code;
    }

    /// <summary>
    /// Writes the code mapping object.
    /// </summary>
    private void WriteMapping(PdfWriter fi, int pos) {
        var chansel = charMap.GetKeys();
        var chUrl = new StringBuilder(StringTable.GetString2(1268133887));
        chUrl.AppendLine();
        chUrl.AppendLine(StringTable.GetString2(1268133844));
        chUrl.AppendLine(StringTable.GetString2(1268133816));
        chUrl.AppendLine(StringTable.GetString2(1268133800));
        chUrl.AppendLine(StringTable.GetString2(1268133779));
        chUrl.AppendLine(StringTable.GetString2(1268133727));
        chUrl.AppendLine(StringTable.GetString2(1268133717));
        chUrl.AppendLine(StringTable.GetString2(1268133677));
        chUrl.AppendLine(StringTable.GetString2(1268133655));
        // The first and last keys bound the range line. WriteTo calls this only when the map has
        // entries, so index 0 exists.
        chUrl.AppendLine(String.Format(StringTable.GetString2(1268132083), new Object[] { chansel[0], chansel[chansel.Length - 1] }));
        chUrl.AppendLine(StringTable.GetString2(1268132059));
        // count the runs of consecutive codes
        int pos1, pos2;
        string writestr;
        // The first pass only counts runs of keys that each differ by one, because the count line
        // must precede the run lines. For keys 3,4,5,9, pos2 stops at 3 and then at 4, so i ends
        // at 2.
        int i = 0;
        pos2 = 0;
        while (pos2 < chansel.Length) {
            for (pos2++; pos2 < chansel.Length; pos2++) {
                if (chansel[pos2 - 1] != chansel[pos2] - 1) {
                    break;
                }
            }
            i++;
        }
        chUrl.AppendLine(i.ToString() + (StringTable.GetString2(1268132035)));
        pos2 = 0;
        while (pos2 < chansel.Length) {
            // pos1 marks a run's first key and pos2 ends one past its last. Keys 3,4,5 give one
            // line naming 3 and 5, followed by the three mapped values.
            pos1 = pos2++;
            for (; pos2 < chansel.Length; pos2++) {
                if (chansel[pos2 - 1] != chansel[pos2] - 1) {
                    break;
                }
            }
            writestr = FormatCode(chansel[pos1]) +
            StringTable.GetString2(1267884061) + FormatCode(chansel[pos2 - 1]) + 
            StringTable.GetString2(1268132023);
            for (int j = pos1; j < pos2; j++) {
                writestr += FormatCode(charMap[chansel[j]]);
                if (j == pos2 - 1) {
                    writestr += StringTable.GetString2(1267922171);
                } else {
                    writestr += StringTable.GetString2(1267884061);
                }
            }         
            chUrl.AppendLine(writestr);
        }
        chUrl.AppendLine(StringTable.GetString2(1268145392));
        chUrl.AppendLine(StringTable.GetString2(1268132014));
        chUrl.AppendLine(StringTable.GetString2(1268131992));
        chUrl.AppendLine(StringTable.GetString2(1267767886));
        fi.WriteStreamObject(pos, Encoding.ASCII.GetBytes(chUrl.ToString().ToCharArray()));
    }
    
    /// <summary>
    /// Writes the font data object.
    /// </summary>
    private void WriteFontData(PdfWriter fi, int pos) {
        // Flags come from the source only when it is an ArchiveEntry; any other source gives 0.
        int csb = (GetSource() is ArchiveEntry ? (GetSource() as ArchiveEntry).GetFlags() : 0);
        bool subsampled = IsSubset() || (csb != 0 && GetSource() is ArchiveEntry);
        // Data is re-encoded through RegionCoder, keeping only the entries in charMap, when
        // writing a subset or when the archive entry has nonzero flags. Otherwise the raw data is
        // written unchanged.
        if (subsampled) {
            var csubsamp = new Region2(GetSource().GetRawData());
            var chansel = new System.Collections.Generic.HashSet<int>(charMap.GetValues());
            var csbo = new RegionCoder(csubsamp, chansel, csb, true, true);
            fi.WriteStreamObject(pos, csbo.Encode());
        } else {
            fi.WriteStreamObject(pos, GetSource().GetRawData());
        }
    }
    
    /// <summary>Builds the list of values for the runs of consecutive codes.
    /// </summary>
    private string BuildRangeList() {
        var chansel = charMap.GetKeys();
        var sb = new StringBuilder();
        sb.Append('[');
        int pos1;
        int pos2 = 0;
        while (pos2 < chansel.Length) {
            // Runs are split the same way as in WriteMapping. Each run contributes its first key,
            // then the source width of each key's mapped entry, so keys 3,4,5,9 yield a group of
            // three widths and a group of one.
            pos1 = pos2++;
            for (; pos2 < chansel.Length; pos2++) {
                if (chansel[pos2 - 1] != chansel[pos2] - 1) {
                    break;
                }
            }
            var text = StringTable.GetString2(1267884061) + chansel[pos1] + 
            StringTable.GetString2(1268132023);
            for (int i = pos1; i < pos2; i++) {
                text += GetSource().GetCharacterWidth(charMap[chansel[i]]);
                if (i == pos2 - 1) {
                    text += StringTable.GetString2(1267922171);
                } else {
                    text += StringTable.GetString2(1267884061);
                }
            }
            sb.Append(text);
        }
        sb.Append(StringTable.GetString2(1268131948));
        string res = sb.ToString();
        
        return res;
    }

    /// <summary>
    /// Registers the index for the given entry and returns it.
    /// </summary>
    public override int RegisterIndex(int chan) {
        int csb;
        // The code is the first element of the source's range for the entry. A later entry with
        // the same code replaces the earlier one in charMap. A null range returns 0 and records
        // nothing.
        var csbo = GetSource().GetRange(chan);
        if (csbo!=null) {
            csb = csbo[0];
            charMap[csb]=chan;
        } else {
            csb = 0;
        }
        return csb;
    }

    /// <summary>
    /// Encodes the indices of the given entries as two bytes each.
    /// </summary>
    public override byte[] EncodeIndices(int[] chans) {
        var bytes = new byte[chans.Length * 2];
        int pos2 = 0;
        int pos = 0;
        while (pos2 < chans.Length) {
            var bitd = RegisterIndex(chans[pos2]);
            // Each code is stored high byte first, and only its low 16 bits survive: 0x0123 gives
            // 0x01,0x23 and 0x10005 gives 0x00,0x05. Every call also registers the entry.
            bytes[pos] = ( byte ) (bitd >> 8);
            bytes[pos + 1] = ( byte ) (bitd);
            pos2++;
            pos += 2;
        }
        return bytes;
    }
    
    /// <summary> Writes the objects describing this font.
    /// 
    /// </summary> 
    /// <param name="fi">output to write to
    /// </param>
    public override void WriteTo(PdfWriter fi) {
        fi.BeginObject(GetObjectNumber());
        fi.BeginDictionary();
        // A non-subset writer replaces charMap with the source's full map, so all source codes are
        // listed instead of only registered ones.
        if (!IsSubset()) {
            charMap = GetSource().GetCharacterMap();
        }
        int cmappos = -1;
        // A mapping stream is reserved only when the options are unrestricted or forced and the
        // map is not empty. Otherwise cmappos stays -1, which suppresses both its reference and
        // WriteMapping.
        if ((!fi.GetOptions().IsRestricted()||fi.GetOptions().IsForced())&&charMap.GetCount()>0) {
            cmappos = fi.NextObjectNumber();
        }
        int bpcpos = fi.NextObjectNumber();
        
        // The name combines this object's number with the source name. Both dictionaries reuse it.
        var csb = StringTable.GetString2(1268131931) + GetObjectNumber().ToString() +
        StringTable.GetString2(1267884458) + GetSource().GetName();
        
        fi.WriteLine(StringTable.GetString2(1268131921));
        fi.WriteLine(StringTable.GetString2(1268131911));
        fi.WriteLine(StringTable.GetString2(1268131881) + csb);
        fi.WriteLine(StringTable.GetString2(1268131864));
        fi.WriteLine(StringTable.GetString2(1268131844) + bpcpos + 
        StringTable.GetString2(1268132322));
        if (cmappos > -1) {
            fi.WriteLine(
            StringTable.GetString2(1268132317) + cmappos +
            StringTable.GetString2(1268130627));
        }
        fi.EndDictionary();
        fi.EndObject();
        // The mapping stream is written only after the top object is closed, so objects never
        // nest.
        if (cmappos > -1) {
            WriteMapping(fi, cmappos);
        }
        fi.BeginObject(bpcpos);
        fi.BeginDictionary();
        fi.WriteLine(StringTable.GetString2(1268131921));
        fi.WriteLine(StringTable.GetString2(1268132291));
        fi.WriteLine(
        StringTable.GetString2(1268131881) + csb);
        fi.WriteLine(string.Format(StringTable.GetString2(1268132270),
        fi.EncodeStringValue(StringTable.GetString2(1268141818)),
        fi.EncodeStringValue(StringTable.GetString2(1268132204))));
        fi.WriteLine(StringTable.GetString2(1268132184));
        // The descriptor's number is reserved while this dictionary is still open, so it can be
        // referenced before the descriptor is written.
        int colrpos = fi.NextObjectNumber();
        fi.WriteLine(
        StringTable.GetString2(1268133584) + colrpos +
        StringTable.GetString2(1268130627));
        if (charMap.GetCount()>0) {
            fi.WriteLine(
            StringTable.GetString2(1268132155) +
            BuildRangeList());
        }
        fi.WriteLine(StringTable.GetString2(1268132145));
        fi.EndDictionary();
        fi.EndObject();
        fi.BeginObject(colrpos);
        fi.BeginDictionary();
        fi.WriteLine(StringTable.GetString2(1268133561));
        fi.WriteLine(StringTable.GetString2(1268132130) + 
        csb);
        fi.WriteLine(StringTable.GetString2(1268133515));
        var reptile = GetSource().GetBounds();
        // Bounds are scaled by 1000 and truncated toward zero by the cast, in the order left,
        // bottom, right, top. A left of -0.1234 becomes -123.
        fi.WriteLine(StringTable.GetString2(1268133499) + 
        string.Format(StringTable.GetString2(1268133481), new Object[] { (int) (reptile.Left * 1000),(int) (reptile.GetBottom() * 1000),(int) (reptile.GetRight() * 1000),(int) (reptile.Top * 1000) }) +
        StringTable.GetString2(1267922171));
        fi.WriteLine(
        StringTable.GetString2(1268133459) + ((int) (GetSource().Ascent()*1000)));
        fi.WriteLine(
        StringTable.GetString2(1268133452) + ((int) (GetSource().Descent()*1000)));
        fi.WriteLine(
        StringTable.GetString2(1268133436) + ((int) (GetSource().GetCapHeight()*1000)));
        fi.WriteLine(
        StringTable.GetString2(1268133410) + ((int) GetSource().GetStemV()));
        fi.WriteLine(
        StringTable.GetString2(1268133398) + ((int) (GetSource().GetItalicAngle()*1000)));
        // The font data number is referenced here, and its stream is written last, after the
        // descriptor closes.
        int fontFilePos = fi.NextObjectNumber();
        fi.WriteLine(
        StringTable.GetString2(1268132113) + fontFilePos +
        StringTable.GetString2(1268130627));
        fi.EndDictionary();
        fi.EndObject();
        WriteFontData(fi, fontFilePos);
    }
}
