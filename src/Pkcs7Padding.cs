/// <summary>
/// Pads and checks PKCS#7-style padding in place. ReadBytes fills bytes from the offset to the end
/// with their count and returns it; offset 13 of 16 writes three 0x03. ReadBuffer throws
/// PaddingException unless the last byte is 1 to length and every padded byte matches it.
/// </summary>
sealed class Pkcs7Padding : ITextStream
{
    public Pkcs7Padding()
    {
    }

    public void SetSource(EncryptionContext input)
    {
    }

    public string ReadText => StringTable.GetString2(1267738432);

    public int ReadBytes(byte[] input, int inputOffset)
    {
        byte paddingByte = (byte)(input.Length - inputOffset);

        while (inputOffset < input.Length)
        {
            input[inputOffset] = paddingByte;
            inputOffset++;
        }

        return paddingByte;
    }

    public int ReadBuffer(byte[] input)
    {
        int padCount = input[input.Length - 1];

        if (padCount < 1 || padCount > input.Length)
            throw new PaddingException(StringTable.GetString2(1267738524));

        // check if the padding is correct
        for (int i = 1; i <= padCount; i++)
        {
            if (input[input.Length - i] != padCount)
                throw new PaddingException(StringTable.GetString2(1267738524));
        }

        return padCount;
    }
}
