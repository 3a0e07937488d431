using System.IO;

/// <summary>
/// Writes a DocumentHost as an Excel 97-2003 workbook (.xls), the counterpart of WorkbookReader:
/// a compound file whose "Workbook" stream holds the BIFF8 records. The globals are BOF, CODEPAGE,
/// WINDOW1 (ItemList2), DATEMODE, a FONT for each font of the font table, the 15 style XFs and
/// an XF for each cell format (CellFormats writes format n as XF 15 + n), the Normal STYLE, the
/// BOUNDSHEETs (Cell2), SUPBOOK and EXTERNSHEET (ItemList2, RangeIndex), the NAMEs
/// (TextMeasurer), the SST and EXTSST (SymbolTable) and EOF; each worksheet's substream (Cell2)
/// follows.
/// </summary>
internal static class WorkbookWriter
{
    private const BiffVersion Version = BiffVersion.Biff8;

    /// <summary>The largest record body of BIFF8; a longer string table goes on in CONTINUE records.</summary>
    private const int MaxRecordSize = 8224;

    /// <summary>The automatic colour of a border, as BIFF8 numbers it.</summary>
    private const int AutomaticColor = 64;

    public static void Write(DocumentHost host, Stream file)
    {
        ItemList2 sheets = host.Sheets;
        sheets.ApplyEncoding(Version);
        host.aeah.AssignIndices();
        ContextMap fonts = host.aeai.hst();

        RecordWriter head = new RecordWriter();
        RecordBuilder record = head.hrl(20);
        record.aehp(0x809, 16);
        record.aehq((int)Version);
        record.aehq(0x0005);
        record.aehq(0x0DBB);
        record.aehq(0x07CC);
        record.aehp(0);
        record.aehp(0x0106);
        head.ahmm(record);
        Short(head, 0x42, 1200);
        sheets.WriteItemView(head, Version);
        Short(head, 0x22, host.aeal);
        for (int i = 0; i < fonts.Count; i++)
        {
            WriteFont(head, fonts[i]);
        }
        for (int i = 0; i < 15; i++)
        {
            WriteFormat(head, host.aeai, -1, 0);
        }
        for (int format = 0; format < host.aeai.Count; format++)
        {
            WriteFormat(head, host.aeai, format, fonts.ahuq(host.aeai.ahne(format)));
        }
        record = head.hrl(8);
        record.aehp(0x293, 4);
        record.aehq(0x8000);
        record.aehp((byte)0);
        record.aehp((byte)0xFF);
        head.ahmm(record);

        RecordWriter tail = new RecordWriter();
        sheets.WriteItem(tail, Version);
        sheets.WriteStrings(tail, Version);
        uint entries = SizeOf(head) + sheets.ComputeRecordSize(Version);
        host.aeah.WriteTable(tail, entries + SizeOf(tail), MaxRecordSize, fonts);
        record = tail.hrl(4);
        record.aehp(0x0A, 0);
        tail.ahmm(record);
        sheets.SetWidths(Version, entries + SizeOf(tail));

        RecordWriter book = new RecordWriter();
        book.hrl(head);
        sheets.WriteRows(book, Version, 0);
        book.hrl(tail);
        for (int i = 1; i <= sheets.GetCount(); i++)
        {
            sheets[i].WriteTo(book);
        }
        MemoryStream workbook = new MemoryStream();
        book.WriteTo(workbook);
        using (OpenMcdf.RootStorage root = OpenMcdf.RootStorage.Create(file, OpenMcdf.Version.V3, OpenMcdf.StorageModeFlags.LeaveOpen))
        using (OpenMcdf.CfbStream stream = root.CreateStream("Workbook"))
        {
            workbook.WriteTo(stream);
        }
    }

    private static uint SizeOf(RecordWriter writer)
    {
        uint size = 0;
        for (int i = 0; i < writer.hrm(); i++)
        {
            size += writer[i].aehq();
        }
        return size;
    }

    /// <summary>A record whose body is one 2-byte value.</summary>
    private static void Short(RecordWriter writer, int type, int value)
    {
        RecordBuilder record = writer.hrl(6);
        record.aehp(type, 2);
        record.aehq(value);
        writer.ahmm(record);
    }

    /// <summary>
    /// A FONT record: height, options (bold 1, italic 2, strikeout 8, outline 16, shadow 32),
    /// colour, weight, escapement, underline, family, character set and the name.
    /// </summary>
    private static void WriteFont(RecordWriter writer, StoredValue font)
    {
        int body = 16 + font.name.Length * 2;
        RecordBuilder record = writer.hrl(4 + body);
        record.aehp(0x31, body);
        record.aehq(font.height);
        record.aehq((font.bold ? 1 : 0) | (font.italic ? 2 : 0) | (font.strikeout ? 8 : 0) | (font.outline ? 16 : 0) | (font.shadow ? 32 : 0));
        record.aehq(font.color);
        record.aehq(font.bold ? 700 : 400);
        record.aehq(font.escapement);
        record.aehp(font.underline);
        record.aehp(font.family);
        record.aehp(font.charSet);
        record.aehp((byte)0);
        record.aehp((byte)font.name.Length);
        record.aehp((byte)1);
        record.aehq(font.name);
        writer.ahmm(record);
    }

    /// <summary>
    /// An XF record: a style XF (format -1) of the given font, or the cell XF of format with its
    /// font and borders.
    /// </summary>
    private static void WriteFormat(RecordWriter writer, CellFormats formats, int format, int font)
    {
        uint lines = 0;
        uint colors = 0;
        if (format >= 0)
        {
            int[] line = new int[CellFormats.BorderCount];
            int[] color = new int[CellFormats.BorderCount];
            for (int border = 0; border < CellFormats.BorderCount; border++)
            {
                line[border] = LineCode(formats.GetBorder(format, border, CellFormats.Style), formats.GetBorder(format, border, CellFormats.Weight));
                int entry = formats.GetBorder(format, border, CellFormats.Color);
                color[border] = entry >= 8 && entry <= 63 ? entry : AutomaticColor;
            }
            lines = (uint)(line[0] | line[1] << 4 | line[2] << 8 | line[3] << 12 | color[0] << 16 | color[1] << 23);
            colors = (uint)(color[2] | color[3] << 7);
            int diagonal = line[4] > 0 ? 4 : line[5] > 0 ? 5 : -1;
            if (diagonal >= 0)
            {
                lines |= (line[4] > 0 ? 0x40000000u : 0) | (line[5] > 0 ? 0x80000000u : 0);
                colors |= (uint)(color[diagonal] << 14 | line[diagonal] << 21);
            }
        }
        RecordBuilder record = writer.hrl(24);
        record.aehp(0xE0, 20);
        record.aehq(font);
        record.aehq(0);
        record.aehq(format < 0 ? 0xFFF5 : 0x0001);
        record.aehp((byte)0x20);
        record.aehp((byte)0);
        record.aehp((byte)0);
        record.aehp((byte)(format >= 0 ? 0xF8 : 0));
        record.aehq(lines);
        record.aehq(colors);
        record.aehq(AutomaticColor | (AutomaticColor + 1) << 7);
        writer.ahmm(record);
    }

    /// <summary>The BIFF line style (0 to 13) of a border's style and weight, or 0 (none).</summary>
    private static int LineCode(int style, int weight)
    {
        for (int code = 1; code < WorkbookReader.LineStyles.GetLength(0); code++)
        {
            if (WorkbookReader.LineStyles[code, 0] == style && WorkbookReader.LineStyles[code, 1] == weight)
            {
                return code;
            }
        }
        return 0;
    }
}
