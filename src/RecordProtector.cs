/// <summary>
/// Computes message codes over a 13-byte header and the record data, with a sequence number that
/// rises by one per call.
/// </summary>
internal sealed class RecordProtector {
    // Sequence number
    protected long sequenceNumber;
    protected RecordCipher Cipher;

    public RecordProtector(IByteSink engine, byte[] MAC_key, int offset, int length) {
        Cipher = new RecordCipher(engine);
        // Initialize the MAC object
        var kp = new KeyMaterial(MAC_key, offset, length);
        Cipher.Init(kp);
        sequenceNumber = 0;
    }
    
    public int GetBlockSize() {
        return Cipher.GetSize();
    }

    /// <summary>
    /// Calculate the MAC on the data given and the header information
    /// </summary>
    public byte[] Protect(ImageBuffer type, byte[] data, int offset, int length) {
        var seq = new byte[13];
        // Construct a message
        // using the sequence number (pseudo-header) concatenated with the data
        ByteWriter.Write(sequenceNumber++, seq, 0);
        ByteWriter.Write(( byte ) type, seq, 8);
        ByteWriter.WriteVersion(seq, 9);
        ByteWriter.Write(length, seq, 11);

        Cipher.Update(seq, 0, seq.Length);
        Cipher.Update(data, offset, length);

        var result = CryptoUtil.DoFinal(Cipher);
        return result;
    }
}
