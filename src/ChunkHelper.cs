using System;

/// <summary>
/// The cipher of an encrypted workbook's records, for the parts that decrypt or encrypt their own
/// records as they go (a TXO's text, a data validation): whoever reads or writes such a workbook
/// record by record sets its RC4 stream (Stream2, kept at the record's position) with Use and lets
/// go of it with Release. Without one, records stay as they are.
/// </summary>
internal static class ChunkHelper
{
    [ThreadStatic]
    private static Stream2 cipher;

    public static void Use(Stream2 stream)
    {
        cipher = stream;
    }

    public static void Release()
    {
        cipher = null;
    }

    /// <summary>Decrypts a record body that was read.</summary>
    public static void Decode(RecordBuilder record)
    {
        Apply(record, 0);
    }

    /// <summary>Encrypts a record that was built, after its 4-byte header.</summary>
    public static void Encode(RecordBuilder record)
    {
        Apply(record, 4);
    }

    private static void Apply(RecordBuilder record, int start)
    {
        if (cipher == null || record.aehq() <= start)
        {
            return;
        }
        byte[] bytes = record.ToArray();
        byte[] body = new byte[bytes.Length - start];
        Buffer.BlockCopy(bytes, start, body, 0, body.Length);
        cipher.Write(body, body.Length);
        Buffer.BlockCopy(body, 0, bytes, start, body.Length);
        record.alwb();
        foreach (byte b in bytes)
        {
            record.aehp(b);
        }
    }
}
