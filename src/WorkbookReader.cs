using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

/// <summary>
/// Reads an Excel 95 or 97-2003 workbook (.xls) into an empty DocumentHost. The file is a compound
/// file ([MS-CFB]) whose "Workbook" stream (BIFF8) or "Book" stream (BIFF5) holds the BIFF records;
/// a bare record stream is read too. A workbook that its FILEPASS record marks as encrypted is
/// decrypted with the password (BIFF8's RC4 scheme, DigestStream; Excel's own default password when
/// none is given). The globals give the date system, protection, fonts, cell formats (font and
/// borders), sheets, shared strings, external sheets and defined names; each worksheet's substream
/// gives its cells: values, formulas (with their last result where the tokens cannot be rebuilt),
/// formats and merged areas.
/// </summary>
internal sealed class WorkbookReader
{
    /// <summary>The password Excel encrypts with when the user gave none ([MS-XLS] FilePass).</summary>
    private const string DefaultPassword = "VelvetSweatshop";

    private const int Bof = 0x809, Eof = 0x0A, ContinueRecord = 0x3C, FilePass = 0x2F;

    /// <summary>The line styles of a BIFF border (0 to 13) as a style and a weight.</summary>
    internal static readonly int[,] LineStyles =
    {
        { (int)PrimaryPayload.xlLineStyleNone, (int)SecondaryPayload.xlThin },
        { (int)PrimaryPayload.xlContinuous, (int)SecondaryPayload.xlThin },
        { (int)PrimaryPayload.xlContinuous, (int)SecondaryPayload.xlMedium },
        { (int)PrimaryPayload.xlDash, (int)SecondaryPayload.xlThin },
        { (int)PrimaryPayload.xlDot, (int)SecondaryPayload.xlThin },
        { (int)PrimaryPayload.xlContinuous, (int)SecondaryPayload.xlThick },
        { (int)PrimaryPayload.xlDouble, (int)SecondaryPayload.xlThick },
        { (int)PrimaryPayload.xlContinuous, (int)SecondaryPayload.xlHairline },
        { (int)PrimaryPayload.xlDash, (int)SecondaryPayload.xlMedium },
        { (int)PrimaryPayload.xlDashDot, (int)SecondaryPayload.xlThin },
        { (int)PrimaryPayload.xlDashDot, (int)SecondaryPayload.xlMedium },
        { (int)PrimaryPayload.xlDashDotDot, (int)SecondaryPayload.xlThin },
        { (int)PrimaryPayload.xlDashDotDot, (int)SecondaryPayload.xlMedium },
        { (int)PrimaryPayload.xlSlantDashDot, (int)SecondaryPayload.xlMedium },
    };

    private static readonly string[] ErrorTexts = { "#NULL!", "#DIV/0!", "#VALUE!", "#REF!", "#NAME?", "#NUM!", "#N/A" };

    private static readonly int[] ErrorCodes = { 0x00, 0x07, 0x0F, 0x17, 0x1D, 0x24, 0x2A };

    /// <summary>One record: its type and its body.</summary>
    private sealed class Record
    {
        public int Type;
        public RecordBuilder Body;
    }

    private readonly DocumentHost host;

    private readonly List<Record> records = new List<Record>();

    private readonly Dictionary<int, int> indexByOffset = new Dictionary<int, int>();

    /// <summary>The font table index of each FONT record (the file numbers them without 4).</summary>
    private readonly List<int> fonts = new List<int>();

    /// <summary>The format of each XF record.</summary>
    private readonly List<int> formats = new List<int>();

    /// <summary>The string table index of each shared string.</summary>
    private readonly List<int> strings = new List<int>();

    /// <summary>The stream offset and the sheet of each BOUNDSHEET record that is a worksheet.</summary>
    private readonly List<KeyValuePair<int, Cell2>> worksheets = new List<KeyValuePair<int, Cell2>>();

    /// <summary>Whether each SUPBOOK record is this workbook's own.</summary>
    private readonly List<bool> ownBooks = new List<bool>();

    private int version;

    private Encoding codePage = Encoding.GetEncoding(28591);

    private InstructionDecoder decoder;

    private int activeTab = -1;

    private int externSheets;

    private WorkbookReader(DocumentHost host)
    {
        this.host = host;
    }

    /// <summary>
    /// Reads the workbook in file into host, which must be empty. expected, when not null, is the
    /// only format accepted. Returns 1, -1 when the file is no workbook this reader knows (or not
    /// of the expected format), -2 when the password does not open it.
    /// </summary>
    public static int Read(DocumentHost host, Stream file, string password, BiffVersion? expected)
    {
        byte[] stream = OpenWorkbookStream(file);
        if (stream == null)
        {
            return -1;
        }
        WorkbookReader reader = new WorkbookReader(host);
        int status = reader.LoadRecords(stream, password);
        if (status != 1)
        {
            return status;
        }
        if (reader.records.Count == 0 || reader.records[0].Type != Bof || reader.records[0].Body.aehq() < 4)
        {
            return -1;
        }
        reader.version = reader.records[0].Body.alwn(0);
        if (reader.version != (int)BiffVersion.Biff5 && reader.version != (int)BiffVersion.Biff8)
        {
            return -1;
        }
        if (expected.HasValue && (int)expected.Value != reader.version)
        {
            return -1;
        }
        reader.decoder = new InstructionDecoder(host.Functions, host.Sheets.GetObserver());
        reader.ReadGlobals();
        foreach (KeyValuePair<int, Cell2> sheet in reader.worksheets)
        {
            int index;
            if (reader.indexByOffset.TryGetValue(sheet.Key, out index))
            {
                reader.ReadSheet(index, sheet.Value);
            }
        }
        if (reader.activeTab >= 0 && reader.activeTab < host.Sheets.GetCount())
        {
            host.Sheets.RefreshAll();
            host.Sheets[reader.activeTab + 1].Select();
        }
        return 1;
    }

    /// <summary>
    /// The workbook stream of a compound file, or the bytes themselves when they start with a BOF
    /// record; null for anything else.
    /// </summary>
    private static byte[] OpenWorkbookStream(Stream file)
    {
        MemoryStream copy = new MemoryStream();
        file.CopyTo(copy);
        byte[] bytes = copy.ToArray();
        if (bytes.Length >= 4 && bytes[0] == 0x09 && (bytes[1] == 0x08 || bytes[1] == 0x04 || bytes[1] == 0x02 || bytes[1] == 0x00))
        {
            return bytes;
        }
        if (bytes.Length < 8 || bytes[0] != 0xD0 || bytes[1] != 0xCF || bytes[2] != 0x11 || bytes[3] != 0xE0)
        {
            return null;
        }
        copy.Position = 0;
        using (OpenMcdf.RootStorage root = OpenMcdf.RootStorage.Open(copy))
        {
            foreach (string name in new[] { "Workbook", "WORKBOOK", "Book", "BOOK" })
            {
                OpenMcdf.CfbStream stream;
                if (root.TryOpenStream(name, out stream))
                {
                    using (stream)
                    {
                        MemoryStream data = new MemoryStream();
                        stream.CopyTo(data);
                        return data.ToArray();
                    }
                }
            }
        }
        return null;
    }

    /// <summary>
    /// Splits the stream into records, decrypting each body after FILEPASS. Record headers, the
    /// records [MS-XLS] leaves in the clear and the stream position of BOUNDSHEET are not
    /// encrypted, but they count in the position of the keystream.
    /// </summary>
    private int LoadRecords(byte[] data, string password)
    {
        DigestStream cipher = null;
        int position = 0;
        while (position + 4 <= data.Length)
        {
            int type = data[position] | data[position + 1] << 8;
            int size = data[position + 2] | data[position + 3] << 8;
            size = Math.Min(size, data.Length - position - 4);
            byte[] body = new byte[size];
            Buffer.BlockCopy(data, position + 4, body, 0, size);
            if (cipher != null)
            {
                cipher.Advance(4);
                if (type == Bof || type == FilePass || type == 0x194 || type == 0x195 || type == 0xE1 || type == 0x196 || type == 0x138)
                {
                    cipher.Advance(size);
                }
                else if (type == 0x85 && size >= 4)
                {
                    cipher.Advance(4);
                    byte[] rest = new byte[size - 4];
                    Buffer.BlockCopy(body, 4, rest, 0, rest.Length);
                    cipher.Write(rest, rest.Length);
                    Buffer.BlockCopy(rest, 0, body, 4, rest.Length);
                }
                else
                {
                    cipher.Write(body, size);
                }
            }
            else if (type == FilePass)
            {
                // Only RC4 (type 1, version 1) is known; XOR obfuscation and CryptoAPI are not.
                if (size < 54 || body[0] != 1 || body[1] != 0 || body[2] != 1 || body[3] != 0)
                {
                    return -1;
                }
                cipher = new DigestStream();
                if (cipher.Start(body, password ?? DefaultPassword) != 1)
                {
                    return -2;
                }
                cipher.Advance(position + 4 + size);
            }
            Record record = new Record();
            record.Type = type;
            record.Body = ToRecord(body, 0, size);
            indexByOffset[position] = records.Count;
            records.Add(record);
            position += 4 + size;
        }
        return 1;
    }

    private static RecordBuilder ToRecord(byte[] data, int offset, int count)
    {
        RecordBuilder record = new RecordBuilder(count);
        for (int i = 0; i < count; i++)
        {
            record.aehp(data[offset + i]);
        }
        return record;
    }

    /// <summary>The bodies of the CONTINUE records that follow record index.</summary>
    private List<RecordBuilder> Continuations(int index)
    {
        List<RecordBuilder> parts = new List<RecordBuilder>();
        for (int i = index + 1; i < records.Count && records[i].Type == ContinueRecord; i++)
        {
            parts.Add(records[i].Body);
        }
        return parts;
    }

    private bool Biff8
    {
        get { return version >= (int)BiffVersion.Biff8; }
    }

    private void ReadGlobals()
    {
        for (int i = 1; i < records.Count; i++)
        {
            RecordBuilder body = records[i].Body;
            switch (records[i].Type)
            {
                case Eof:
                    return;
                case Bof:
                    i = SkipSubstream(i);
                    break;
                case 0x22:
                    host.aeal = body.alwn(0) & 1;
                    break;
                case 0x12:
                    host.Protection = body.alwn(0);
                    break;
                case 0x42:
                    ReadCodePage(body.alwn(0));
                    break;
                case 0x31:
                    ReadFont(body);
                    break;
                case 0xE0:
                    ReadFormat(body);
                    break;
                case 0x3D:
                    activeTab = body.alwn(10);
                    break;
                case 0x85:
                    ReadSheetEntry(records[i]);
                    break;
                case 0xFC:
                    ReadStrings(body, Continuations(i));
                    break;
                case 0x1AE:
                    // This workbook's own SUPBOOK holds its sheet count and the marker 0x0401.
                    ownBooks.Add(body.aehq() == 4 && body.alwn(2) == 0x0401);
                    break;
                case 0x17:
                    ReadExternSheet(body);
                    break;
                case 0x18:
                    ReadName(body);
                    break;
            }
        }
    }

    /// <summary>The index of the EOF that closes the substream whose BOF is at index.</summary>
    private int SkipSubstream(int index)
    {
        int depth = 0;
        for (int i = index; i < records.Count; i++)
        {
            if (records[i].Type == Bof)
            {
                depth++;
            }
            else if (records[i].Type == Eof && --depth == 0)
            {
                return i;
            }
        }
        return records.Count;
    }

    private void ReadCodePage(int page)
    {
        if (page == 1200 || page == 0x8000 || page == 0x8001)
        {
            return;
        }
        try
        {
            codePage = Encoding.GetEncoding(page == 0x8000 ? 10000 : page);
        }
        catch (Exception e) when (e is ArgumentException || e is NotSupportedException)
        {
            // Unknown code pages keep Latin-1.
        }
    }

    /// <summary>A string of the record at position: its length (1 or 2 bytes), then the characters.</summary>
    private string ReadString(RecordBuilder body, ref int position, bool shortLength)
    {
        if (Biff8)
        {
            return body.aehq(ref position, shortLength, true);
        }
        int count = shortLength ? body.alwo(position) : body.alwn(position);
        position += shortLength ? 1 : 2;
        string text = ReadBytes(body, position, count);
        position += count;
        return text;
    }

    private string ReadBytes(RecordBuilder body, int position, int count)
    {
        byte[] bytes = new byte[count];
        for (int i = 0; i < count; i++)
        {
            bytes[i] = body.alwo(position + i);
        }
        return codePage.GetString(bytes);
    }

    /// <summary>
    /// A FONT record: height, option flags (italic 2, strikeout 8, outline 16, shadow 32), colour,
    /// weight (700 bold), escapement, underline, family, character set and name.
    /// </summary>
    private void ReadFont(RecordBuilder body)
    {
        StoredValue font = new StoredValue();
        font.height = body.alwn(0);
        int options = body.alwn(2);
        font.italic = (options & 2) != 0;
        font.strikeout = (options & 8) != 0;
        font.outline = (options & 16) != 0;
        font.shadow = (options & 32) != 0;
        font.color = body.alwn(4);
        font.bold = body.alwn(6) >= 700;
        font.escapement = body.alwn(8);
        font.underline = body.alwo(10);
        font.family = body.alwo(11);
        font.charSet = body.alwo(12);
        int position = 14;
        font.name = ReadString(body, ref position, true);
        fonts.Add(host.aeai.hst().Add(font));
    }

    /// <summary>
    /// An XF record: a cell's XF becomes the format with its font and borders; a style's XF the
    /// default format.
    /// </summary>
    private void ReadFormat(RecordBuilder body)
    {
        int format = 0;
        bool style = (body.alwn(4) & 4) != 0;
        if (!style)
        {
            int font = body.alwn(0);
            if (font >= 4)
            {
                font--;
            }
            if (font >= 0 && font < fonts.Count)
            {
                format = host.aeai.hst(format, fonts[font]);
            }
            int[] lines = new int[CellFormats.BorderCount];
            int[] colors = new int[CellFormats.BorderCount];
            if (Biff8)
            {
                uint first = body.alwf(10);
                uint second = body.alwf(14);
                lines[0] = (int)(first & 15);
                lines[1] = (int)(first >> 4 & 15);
                lines[2] = (int)(first >> 8 & 15);
                lines[3] = (int)(first >> 12 & 15);
                colors[0] = (int)(first >> 16 & 127);
                colors[1] = (int)(first >> 23 & 127);
                colors[2] = (int)(second & 127);
                colors[3] = (int)(second >> 7 & 127);
                int diagonal = (int)(second >> 21 & 15);
                int diagonalColor = (int)(second >> 14 & 127);
                if ((first & 0x40000000) != 0)
                {
                    lines[4] = diagonal;
                    colors[4] = diagonalColor;
                }
                if ((first & 0x80000000) != 0)
                {
                    lines[5] = diagonal;
                    colors[5] = diagonalColor;
                }
            }
            else
            {
                uint fill = body.alwf(8);
                uint sides = body.alwf(12);
                lines[3] = (int)(fill >> 22 & 7);
                colors[3] = (int)(fill >> 25 & 127);
                lines[2] = (int)(sides & 7);
                lines[0] = (int)(sides >> 3 & 7);
                lines[1] = (int)(sides >> 6 & 7);
                colors[2] = (int)(sides >> 9 & 127);
                colors[0] = (int)(sides >> 16 & 127);
                colors[1] = (int)(sides >> 23 & 127);
            }
            for (int border = 0; border < CellFormats.BorderCount; border++)
            {
                int line = lines[border];
                if (line <= 0 || line >= LineStyles.GetLength(0))
                {
                    continue;
                }
                format = host.aeai.SetBorder(format, border, CellFormats.Style, LineStyles[line, 0]);
                format = host.aeai.SetBorder(format, border, CellFormats.Weight, LineStyles[line, 1]);
                format = host.aeai.SetBorder(format, border, CellFormats.Color, PaletteEntry(colors[border]));
            }
        }
        formats.Add(format);
    }

    /// <summary>
    /// The palette entry a colour index of the file stands for: 8 to 63 as they are, 0 to 7 as the
    /// palette entries they repeat, the system colours as the automatic colour.
    /// </summary>
    private static int PaletteEntry(int color)
    {
        if (color < 8)
        {
            return color + 8;
        }
        return color <= 63 ? color : 0x7FFF;
    }

    /// <summary>
    /// A BOUNDSHEET record: the sheet's stream position, visibility, type and name. Every entry
    /// becomes a sheet, so that sheet positions stay those formulas refer to; only worksheets
    /// (type 0) have their cells read.
    /// </summary>
    private void ReadSheetEntry(Record record)
    {
        RecordBuilder body = record.Body;
        int offset = (int)body.alwf(0);
        int state = body.alwo(4);
        int type = body.alwo(5);
        int position = 6;
        string name = ReadString(body, ref position, true);
        Cell2 sheet = host.Sheets.AddItem();
        if (name.Length > 0)
        {
            sheet.SetText(name);
        }
        if (state != 0)
        {
            sheet.SetHidden(true);
        }
        if (type == 0)
        {
            worksheets.Add(new KeyValuePair<int, Cell2>(offset, sheet));
        }
    }

    /// <summary>
    /// The SST record and its CONTINUE records: the shared strings. A string's characters may go
    /// on in the next CONTINUE record, which then starts with its own option byte (bit 0: two bytes
    /// a character).
    /// </summary>
    private void ReadStrings(RecordBuilder body, List<RecordBuilder> continuations)
    {
        List<RecordBuilder> parts = new List<RecordBuilder>();
        parts.Add(body);
        parts.AddRange(continuations);
        int part = 0;
        int position = 8;
        int count = (int)body.alwf(4);
        for (int n = 0; n < count; n++)
        {
            int length = ReadUInt16(parts, ref part, ref position);
            int options = ReadByte(parts, ref part, ref position);
            int runs = (options & 8) != 0 ? ReadUInt16(parts, ref part, ref position) : 0;
            int extension = 0;
            if ((options & 4) != 0)
            {
                extension = ReadUInt16(parts, ref part, ref position) | ReadUInt16(parts, ref part, ref position) << 16;
            }
            StringBuilder text = new StringBuilder(length);
            bool wide = (options & 1) != 0;
            while (text.Length < length)
            {
                if (position >= parts[part].aehq())
                {
                    part++;
                    position = 0;
                    if (part >= parts.Count)
                    {
                        break;
                    }
                    wide = (parts[part].alwo(0) & 1) != 0;
                    position = 1;
                    continue;
                }
                if (wide)
                {
                    text.Append((char)parts[part].alwn(position));
                    position += 2;
                }
                else
                {
                    text.Append((char)parts[part].alwo(position));
                    position += 1;
                }
            }
            Skip(parts, ref part, ref position, runs * 4 + extension);
            strings.Add(host.aeah.AppendEntry(new TrackedString(text.ToString())));
            if (part >= parts.Count)
            {
                break;
            }
        }
    }

    private static int ReadByte(List<RecordBuilder> parts, ref int part, ref int position)
    {
        while (part < parts.Count && position >= parts[part].aehq())
        {
            part++;
            position = 0;
        }
        if (part >= parts.Count)
        {
            return 0;
        }
        return parts[part].alwo(position++);
    }

    private static int ReadUInt16(List<RecordBuilder> parts, ref int part, ref int position)
    {
        return ReadByte(parts, ref part, ref position) | ReadByte(parts, ref part, ref position) << 8;
    }

    private static void Skip(List<RecordBuilder> parts, ref int part, ref int position, int count)
    {
        while (count > 0 && part < parts.Count)
        {
            int left = (int)parts[part].aehq() - position;
            if (count < left)
            {
                position += count;
                return;
            }
            count -= left;
            part++;
            position = 0;
        }
    }

    /// <summary>
    /// The EXTERNSHEET record. In BIFF8 it lists the sheet spans that 3-D references name (book,
    /// first and last sheet); each span of this workbook is stored under its number from 1, as the
    /// formula tokens find it. In BIFF5 there is one record a sheet, naming it.
    /// </summary>
    private void ReadExternSheet(RecordBuilder body)
    {
        RangeIndex index = host.Sheets.GetObserver();
        if (Biff8)
        {
            int count = body.alwn(0);
            for (int i = 0; i < count; i++)
            {
                int book = body.alwn(2 + i * 6);
                int first = body.alwn(4 + i * 6);
                int last = body.alwn(6 + i * 6);
                bool own = book < ownBooks.Count && ownBooks[book];
                if (own && first < 0xFFFE && last < 0xFFFE && last < host.Sheets.GetCount())
                {
                    index.InsertRange(i + 1, index.GetIndex().aide(), first + 1, last + 1);
                }
            }
            return;
        }
        externSheets++;
        int length = body.alwo(0);
        if (length > 0 && body.alwo(1) == 3)
        {
            Cell2 sheet = host.Sheets.FindByName(ReadBytes(body, 2, length - 1));
            if (sheet != null)
            {
                index.InsertRange(externSheets, index.GetIndex().aide(), sheet.GetPosition(), sheet.GetPosition());
            }
        }
    }

    /// <summary>
    /// A NAME record: options (bit 5 built-in), name and formula lengths, the sheet it is local to
    /// (its position from 1, 0 for the workbook), the name and the formula tokens. A built-in name
    /// of a sheet goes to the sheet's own names, the others to the workbook's.
    /// </summary>
    private void ReadName(RecordBuilder body)
    {
        int options = body.alwn(0);
        int length = body.alwo(3);
        int tokens = body.alwn(4);
        int local = body.alwn(8);
        int position = 14;
        string name;
        if (Biff8)
        {
            bool wide = (body.alwo(position) & 1) != 0;
            position++;
            name = wide ? body.aehr((uint)position, (uint)(length * 2)) : body.alwk((uint)position, (uint)length);
            position += wide ? length * 2 : length;
        }
        else
        {
            name = ReadBytes(body, position, length);
            position += length;
        }
        FormulaNode root = tokens > 0 ? decoder.Decode(body, ref position, tokens, version) : null;
        string text = root == null ? string.Empty : new Formula(root).ToText(host, 0, 0);
        Cell2 sheet = local > 0 && local <= host.Sheets.GetCount() ? host.Sheets[local] : null;
        if ((options & 0x20) != 0 && name.Length > 0)
        {
            TextMeasurer table = sheet == null ? host.Measurer : sheet.GetDefinedNames();
            table.AddBuiltIn(name[0], text);
        }
        else
        {
            host.Measurer.Add(name, sheet == null ? 0 : sheet.GetId(), text);
        }
    }

    /// <summary>The cells of the worksheet whose BOF is at index, and whether it is selected.</summary>
    private void ReadSheet(int index, Cell2 sheet)
    {
        int end = SkipSubstream(index);
        for (int i = index + 1; i < end; i++)
        {
            RecordBuilder body = records[i].Body;
            switch (records[i].Type)
            {
                case Bof:
                    i = SkipSubstream(i);
                    break;
                case 0x203:
                    SetCell(sheet, body, body.alwe(6));
                    break;
                case 0x27E:
                    SetCell(sheet, body, Rk(body.alwf(6)));
                    break;
                case 0xBD:
                    ReadMultipleRk(sheet, body);
                    break;
                case 0xFD:
                    ReadSharedString(sheet, body);
                    break;
                case 0x204:
                case 0xD6:
                {
                    int position = 6;
                    SetCell(sheet, body, ReadString(body, ref position, false));
                    break;
                }
                case 0x205:
                    SetCell(sheet, body, body.alwo(7) == 0 ? (object)(body.alwo(6) != 0) : ErrorText(body.alwo(6)));
                    break;
                case 0x201:
                    SetFormat(sheet, body.alwn(0), body.alwn(2), body.alwn(4));
                    break;
                case 0xBE:
                    ReadMultipleBlank(sheet, body);
                    break;
                case 0x06:
                    i = ReadFormula(sheet, body, i);
                    break;
                case 0xE5:
                    ReadMergedCells(sheet, body);
                    break;
                case 0x23E:
                    if ((body.alwn(0) & 0x200) != 0)
                    {
                        sheet.SetSelected(true);
                    }
                    break;
            }
        }
    }

    /// <summary>
    /// An RK number: 30 bits of an integer (bit 1 set) or the high bits of a double, divided by 100
    /// when bit 0 is set.
    /// </summary>
    private static double Rk(uint rk)
    {
        double value;
        if ((rk & 2) != 0)
        {
            value = (int)rk >> 2;
        }
        else
        {
            value = BitConverter.Int64BitsToDouble((long)(rk & 0xFFFFFFFC) << 32);
        }
        return (rk & 1) != 0 ? value / 100 : value;
    }

    private static string ErrorText(int code)
    {
        int index = Array.IndexOf(ErrorCodes, code);
        return index < 0 ? ErrorTexts[2] : ErrorTexts[index];
    }

    private void SetFormat(Cell2 sheet, int row, int column, int xf)
    {
        int format = xf < formats.Count ? formats[xf] : 0;
        if (format != 0 || sheet.akis().pec(row, column) != null)
        {
            sheet.wne(row, column, format);
        }
    }

    private void SetCell(Cell2 sheet, RecordBuilder body, object value)
    {
        int row = body.alwn(0);
        int column = body.alwn(2);
        Cell cell = sheet.akis().ped(row, column);
        string text = value as string;
        if (text != null)
        {
            // Text is stored as the string it is: no formula is read from a leading '='.
            cell.SetSharedString(sheet, new TrackedString(text));
        }
        else
        {
            cell.SetValue(sheet, value);
        }
        SetFormat(sheet, row, column, body.alwn(4));
    }

    private void ReadMultipleRk(Cell2 sheet, RecordBuilder body)
    {
        int row = body.alwn(0);
        int column = body.alwn(2);
        int count = ((int)body.aehq() - 6) / 6;
        for (int i = 0; i < count; i++)
        {
            Cell cell = sheet.akis().ped(row, column + i);
            cell.SetValue(sheet, Rk(body.alwf((uint)(4 + i * 6 + 2))));
            SetFormat(sheet, row, column + i, body.alwn(4 + i * 6));
        }
    }

    private void ReadMultipleBlank(Cell2 sheet, RecordBuilder body)
    {
        int row = body.alwn(0);
        int column = body.alwn(2);
        int count = ((int)body.aehq() - 6) / 2;
        for (int i = 0; i < count; i++)
        {
            SetFormat(sheet, row, column + i, body.alwn(4 + i * 2));
        }
    }

    /// <summary>
    /// A MERGECELLS record: each area (first and last row, first and last column) becomes a merged
    /// area, its first cell the one that holds the value.
    /// </summary>
    private static void ReadMergedCells(Cell2 sheet, RecordBuilder body)
    {
        for (int i = 0; i < body.alwn(0); i++)
        {
            int firstRow = body.alwn(2 + i * 8), lastRow = body.alwn(4 + i * 8);
            int firstColumn = body.alwn(6 + i * 8), lastColumn = body.alwn(8 + i * 8);
            sheet.akis().Merge(firstRow, firstColumn, lastRow - firstRow + 1, lastColumn - firstColumn + 1);
        }
    }

    private void ReadSharedString(Cell2 sheet, RecordBuilder body)
    {
        int index = (int)body.alwf(6);
        if (index < 0 || index >= strings.Count)
        {
            return;
        }
        int row = body.alwn(0);
        int column = body.alwn(2);
        sheet.akis().ped(row, column).SetStringIndex(sheet, strings[index]);
        SetFormat(sheet, row, column, body.alwn(4));
    }

    /// <summary>
    /// A FORMULA record: the cell, its last result (a double, or a marked string, boolean, error or
    /// empty text; a string result follows in a STRING record) and the tokens. The formula is kept
    /// where its tokens can be rebuilt into a tree; a shared or array formula, or tokens the decoder
    /// cannot read, leave the last result as the cell's value. Returns the last record read.
    /// </summary>
    private int ReadFormula(Cell2 sheet, RecordBuilder body, int index)
    {
        object result;
        if (body.alwn(12) == 0xFFFF)
        {
            switch (body.alwo(6))
            {
                case 0:
                    result = string.Empty;
                    if (index + 1 < records.Count && records[index + 1].Type == 0x207)
                    {
                        index++;
                        int position = 0;
                        result = ReadString(records[index].Body, ref position, false);
                    }
                    break;
                case 1:
                    result = body.alwo(8) != 0;
                    break;
                case 2:
                    result = ErrorText(body.alwo(8));
                    break;
                default:
                    result = string.Empty;
                    break;
            }
        }
        else
        {
            result = body.alwe(6);
        }
        int offset = 20;
        FormulaNode root = null;
        if (body.aehq() > (uint)offset + 2 && body.alwo(offset + 2) != 0x01)
        {
            root = decoder.Decode(body, ref offset, -1, version);
        }
        if (root != null)
        {
            int row = body.alwn(0);
            int column = body.alwn(2);
            sheet.akis().ped(row, column).SetFormula(sheet, new Formula(root));
            SetFormat(sheet, row, column, body.alwn(4));
        }
        else
        {
            SetCell(sheet, body, result);
        }
        return index;
    }
}
