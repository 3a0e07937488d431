using System.Collections.Generic;
using Xunit;

public class DrawingTests
{
    private static ChunkOwner Drawing() => new ChunkOwner(new Host3(new ContextMap()), null, null, null, null, null, null, null, 0);

    // A sheet's records as they are read: each BIFF record of what was written, split into type and
    // body, and grouped with the CONTINUE records after it.
    private static List<KeyValuePair<int, RecordWriter>> Read(RecordWriter written)
    {
        var groups = new List<KeyValuePair<int, RecordWriter>>();
        for (int i = 0; i < written.hrm(); i++)
        {
            byte[] bytes = written[i].ToArray();
            var body = new RecordBuilder(bytes.Length);
            for (int j = 4; j < bytes.Length; j++) body.aehp(bytes[j]);
            int type = bytes[0] | bytes[1] << 8;
            if (type != 0x3C) groups.Add(new KeyValuePair<int, RecordWriter>(type, new RecordWriter()));
            groups[groups.Count - 1].Value.ahmm(body);
        }
        return groups;
    }

    [Fact]
    public void NoteWrittenToDrawingRecordsReadsBackAndMovesWithDeletedRows()
    {
        ChunkOwner drawing = Drawing();
        drawing.AddTextBox(4, 2).SetText("Check");
        drawing.RecomputeOffsets();
        var written = new RecordWriter();
        drawing.WriteShapeRecord(written, 256, false);
        drawing.WriteShapeCollection(written, 0x600);

        // The note's shape container goes on past its MSODRAWING record (its text box comes in
        // the next one, after the OBJ record), so the parser must carry it over.
        ChunkOwner read = Drawing();
        foreach (var group in Read(written))
        {
            RecordBuilder first = group.Value[0];
            switch (group.Key)
            {
                case 0xEC: read.RegisterHandler(group.Value); break;
                case 0x5D: Assert.Equal(1, read.DispatchRecord(group.Value)); break;
                case 0x1B6: Assert.Equal(1, read.DispatchToShape(group.Value, false)); break;
                case 0x1C: Assert.Equal(1, read.DispatchTextShape(first.alwn(6), first.alwn(0), first.alwn(2), first.alwn(4), "")); break;
            }
        }
        Assert.Equal(1, read.GetItems().oad());
        var note = Assert.IsType<TextShape>(read.GetItems()[0]);
        Assert.Equal(25, note.ahzj());
        Assert.Equal("Check", note.aiax());
        Assert.Equal(4, note.Row);
        Assert.Equal(2, note.aiaw());
        Assert.Equal(3, note.ahzm().rwc());
        Assert.Equal(3, note.ahzm().rwe());

        // Deleting rows 1..2 moves the box from row 3 to row 1; deleting columns past it does not.
        read.ShiftRows(1, 0, 2, 255, true);
        Assert.Equal(1, note.ahzm().rwc());
        read.ShiftRows(0, 5, 65535, 6, false);
        Assert.Equal(3, note.ahzm().rwe());
    }
}
