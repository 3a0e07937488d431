/*
 * Parses a record whose body holds two 4-byte integers followed by a zero-terminated byte string,
 * and formats it for display with the text decoded as ASCII.
 */
using System;

internal sealed class NamedRecord : RecordBase
{
    public int RecordIndex;
    public int RecordOffset;
    public byte[] Text;

    /// <summary>
    /// Reads two integers at offset and offset+4, then copies bytes from offset+8 up to the first
    /// zero byte, which must exist in data; length does not bound the scan.
    /// </summary>
    protected internal NamedRecord(int type, byte[] data, int offset, int length) : base(type, data, offset, length)
    {
        RecordIndex = ByteReader.aixk(data, offset);
        offset += 4;
        RecordOffset = ByteReader.aixk(data, offset);
        offset += 4;
        int textLength = 0;
        while(data[offset+textLength] != 0)
            textLength++;
        Text = new byte[textLength];
        Array.Copy(data, offset, Text, 0, textLength);
    }

    public override string ToString()
    {
        // ASCII decoding turns bytes above 127 into question marks.
        string result = StringTable.GetString2(1267861625) +
            base.ToString() +
            StringTable.GetString2(1267861782) +
            System.Text.Encoding.ASCII.GetString(Text, 0, Text.Length) +
            StringTable.GetString2(1267861773);
        return result;
    }
}
