/*
 * Builds a BIFF8 workbook byte by byte inside a compound file and checks that the reader returns
 * its sheet name, cell values, formulas and cell format, and that hyperlinks written as records
 * read back the same. Every record is a two-byte type, a two-byte body length and the body, so
 * Record writes each body to a scratch stream first to learn its length.
 */
using System;
using System.IO;
using System.Text;
using Xunit;

public class XlsReaderTests
{
    private static void Record(BinaryWriter w, int type, Action<BinaryWriter> body)
    {
        var data = new MemoryStream();
        body(new BinaryWriter(data));
        w.Write((ushort)type);
        w.Write((ushort)data.Length);
        w.Write(data.ToArray());
    }

    /// <summary>
    /// BOF body: version 0x600 (BIFF8), the substream kind (5 for workbook globals, 0x10 for a
    /// worksheet) and 12 zero bytes.
    /// </summary>
    private static void Bof(BinaryWriter w, int kind) => Record(w, 0x809, b => { b.Write((ushort)0x600); b.Write((ushort)kind); b.Write(new byte[12]); });

    private static void Cell(BinaryWriter b, int row, int column) { b.Write((ushort)row); b.Write((ushort)column); b.Write((ushort)0); }

    // A1 * 2 as BIFF8 tokens: tRef A1 (relative), tInt 2, tMul.
    private static readonly byte[] Times2 = { 0x24, 0, 0, 0, 0xC0, 0x1E, 2, 0, 0x05 };

    /// <summary>
    /// FORMULA body: row, column, format index 0, the cached last result, option flags, a zero
    /// field and the token array with its length.
    /// </summary>
    private static void Formula(BinaryWriter w, int row, byte[] tokens, double last) => Record(w, 0x06, b =>
    {
        Cell(b, row, 0); b.Write(last); b.Write((ushort)0); b.Write(0); b.Write((ushort)tokens.Length); b.Write(tokens);
    });

    // A compound file whose Workbook stream holds a bold font, one cell format with a thin bottom
    // border, the sheet "Data" and two shared strings (the second split over a CONTINUE record that
    // switches to two-byte characters), then the sheet's number, RK, shared string and formulas.
    private static MemoryStream Workbook()
    {
        var sheet = new MemoryStream();
        var s = new BinaryWriter(sheet);
        Bof(s, 0x10);
        Record(s, 0x203, b => { Cell(b, 0, 0); b.Write(1.5); });
        // An RK value with bit 1 set holds an integer shifted left by 2, so 7 << 2 | 2 = 30
        // decodes to 7.0.
        Record(s, 0x27E, b => { Cell(b, 1, 0); b.Write(7 << 2 | 2); });
        Record(s, 0xFD, b => { Cell(b, 0, 1); b.Write(1); });
        // A1 holds 1.5, so A1 * 2 gives the 3.0 asserted below.
        Formula(s, 2, Times2, 0);
        // No shared formula record follows, so the cached 42 is the value the test expects back.
        Formula(s, 3, new byte[] { 0x01, 0, 0, 0, 0 }, 42);
        Record(s, 0x0A, b => { });

        var globals = new MemoryStream();
        var g = new BinaryWriter(globals);
        Bof(g, 5);
        // FONT body: height 200 in twentieths of a point, no options, colour 0x7FFF, weight 700
        // (bold), six bytes of further fields, then the name as a length, a compressed-flag byte
        // and ASCII.
        Record(g, 0x31, b => { b.Write((ushort)200); b.Write((ushort)0); b.Write((ushort)0x7FFF); b.Write((ushort)700); b.Write(new byte[6]); b.Write((byte)5); b.Write((byte)0); b.Write(Encoding.ASCII.GetBytes("Arial")); });
        // XF body: ten zero bytes select font 0 and format 0, then 1 << 12 puts line style 1
        // (thin) in the bottom border's four bits.
        Record(g, 0xE0, b => { b.Write(new byte[10]); b.Write(1 << 12); b.Write(8 << 7); b.Write((ushort)0); });
        // The BOUNDSHEET body starts with the sheet's BOF offset in the Workbook stream; that
        // field's position, past the 4-byte header, is kept so it can be patched once the globals'
        // length is known.
        long entry = globals.Length + 4;
        Record(g, 0x85, b => { b.Write(0); b.Write((ushort)0); b.Write((byte)4); b.Write((byte)0); b.Write(Encoding.ASCII.GetBytes("Data")); });
        Record(g, 0xFC, b => { b.Write(2); b.Write(2); b.Write((ushort)3); b.Write((byte)0); b.Write(Encoding.ASCII.GetBytes("abc")); b.Write((ushort)6); b.Write((byte)0); b.Write(Encoding.ASCII.GetBytes("Hel")); });
        // CONTINUE finishes the second string: its first byte 1 switches to two-byte characters,
        // so "lo!" follows as UTF-16 and the string reads "Hello!".
        Record(g, 0x3C, b => { b.Write((byte)1); b.Write(Encoding.Unicode.GetBytes("lo!")); });
        Record(g, 0x0A, b => { });
        globals.Position = entry;
        // The sheet stream is appended right after the globals, so its BOF starts at the globals'
        // length.
        g.Write((int)globals.Length);

        byte[] workbook = globals.ToArray();
        Array.Resize(ref workbook, workbook.Length + (int)sheet.Length);
        sheet.ToArray().CopyTo(workbook, globals.Length);
        var file = new MemoryStream();
        // LeaveOpen keeps the MemoryStream usable after the storage is disposed, so it can be
        // rewound and returned.
        using (var root = OpenMcdf.RootStorage.Create(file, OpenMcdf.Version.V3, OpenMcdf.StorageModeFlags.LeaveOpen))
        using (var stream = root.CreateStream("Workbook"))
            stream.Write(workbook, 0, workbook.Length);
        file.Position = 0;
        return file;
    }

    private static object Value(Cell2 sheet, int row, int column)
    {
        sheet.wnf(row, column, out object value);
        return value;
    }

    [Fact]
    public void XlsFileOpensWithItsSheetsStringsFormulasAndFormats()
    {
        IFileHandler opened = ListSeparatorConfig.CreateFromStream(Workbook());
        Assert.NotNull(opened);
        var host = (DocumentHost)opened;
        Assert.Equal(1, host.Sheets.GetCount());
        Cell2 sheet = host.Sheets[1];
        Assert.Equal("Data", sheet.GetName());
        Assert.Equal(1.5, Value(sheet, 0, 0));
        Assert.Equal(7.0, Value(sheet, 1, 0));
        Assert.Equal("Hello!", Value(sheet, 0, 1));
        // The formula is read back as a formula; the shared one (tExp) keeps its last result.
        Assert.Equal(3.0, Value(sheet, 2, 0));
        Assert.True(sheet.akis().pec(2, 0).IsFormula());
        Assert.Equal(42.0, Value(sheet, 3, 0));

        int format = sheet.wne(0, 0);
        Assert.True(host.aeai.hst()[host.aeai.ahne(format)].bold);
        Assert.Equal((int)PrimaryPayload.xlContinuous, host.aeai.GetBorder(format, 3, CellFormats.Style));

        // Anything that is no workbook opens nothing.
        Assert.Null(ListSeparatorConfig.CreateFromStream(new MemoryStream(Encoding.ASCII.GetBytes("not a workbook file"))));
    }

    [Fact]
    public void HyperlinksWriteTheirRecordsAndReadThemBack()
    {
        var host = new DocumentHost();
        Cell2 sheet = host.Sheets.AddItem();
        var links = new ItemCollection(sheet);
        RangeParser cells = sheet.__nf069bc66c85369ed707abe4d();
        links.AddItem(cells.__n97244e0ee6c7c9b3a5ae3e9c(2, 1, 3, 2), "http://example.org/a", "Top", "Open it", "Go");
        links.AddItem(cells.__n97244e0ee6c7c9b3a5ae3e9c(5, 1, 5, 1), "C:\\Data\\Caf\u00e9.xls", "", "", "");
        var written = new RecordWriter();
        links.WriteItems(written, BiffVersion.Biff8);
        Assert.Equal(3, written.hrm());

        var read = new ItemCollection(sheet);
        for (int i = 0; i < written.hrm(); i++)
        {
            byte[] bytes = written[i].ToArray();
            var body = new RecordBuilder(bytes.Length);
            // The first four bytes are the record's type and length, so only the body is copied
            // into the builder.
            for (int j = 4; j < bytes.Length; j++) body.aehp(bytes[j]);
            // The type is little-endian, so bytes[0] is its low byte; 0xB8 records go to
            // ReadRecord and all others to ReadSharedRecord.
            if (bytes[0] == 0xB8) read.ReadRecord(body); else read.ReadSharedRecord(body);
        }
        Item url = read[1], file = read[2];
        Assert.Equal(SegmentKind.Line3D, url.GetKind());
        Assert.Equal("http://example.org/a", url.GetAddress());
        Assert.Equal("Top", url.GetLocation());
        Assert.Equal("Go", url.GetText());
        Assert.Equal("Open it", url.__na86a8f2cbf0b0f6b9e026f25());
        Assert.Equal(2, url.__nc091ccff81e3d60985d926c3().GetRowCount());
        Assert.Equal(SegmentKind.List, file.GetKind());
        Assert.Equal("C:\\Data\\Caf\u00e9.xls", file.GetAddress());
        // Removing the rows of the first link leaves the second, now at position 1.
        read.RemoveWhere(cells.__n97244e0ee6c7c9b3a5ae3e9c(1, 1, 3, 256));
        Assert.Equal(1, read.Count());
        // Assert.Same checks the remaining item is the very object read before, not a copy.
        Assert.Same(file, read[1]);
    }
}
