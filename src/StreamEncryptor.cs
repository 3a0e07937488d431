using System.IO;

internal sealed class StreamEncryptor
{
    private int bufferSize;

    public StreamEncryptor()
    {
    }

    public void SetBufferSize(int size)
    {
        bufferSize = size;
    }

    /// <summary>
    /// Uses the plain data content type as the inner content type.
    /// </summary>
    public Stream EncryptWithDefault(Stream output, string compressionOid)
    {
        return EncryptWithKey(output, ContentTypes.Data.GetId(), compressionOid);
    }

    public Stream EncryptWithKey(Stream output, string contentOid, string compressionOid)
    {
        // Nesting order is outer sequence, compressed data with tag 0, then content; the output
        // stream of each feeds the next.
        SequenceGenerator outer = new SequenceGenerator(output);
        outer.AddObject(ContentTypes.CompressedData);

        SequenceGenerator compressed = new SequenceGenerator(outer.GetRawOutputStream(), 0, true);
        // Compressed-data version is always 0.
        compressed.AddObject(new CountValue(0));
        compressed.AddObject(new AlgorithmParameters(new Expression2(StringTable.GetString2(1267755513))));

        SequenceGenerator content = new SequenceGenerator(compressed.GetRawOutputStream());
        content.AddObject(new Expression2(contentOid));

        // The octet stream uses the configured buffer size; 0 unless SetBufferSize was called.
        Stream octets = DataAdapter.CreateOctetOutputStream(content.GetRawOutputStream(), 0, true, bufferSize);
        // Bytes go through deflate into the octet stream; the wrapper keeps the generators that
        // enclose it.
        return new EncryptingStream(new DeflaterStream(octets, -1), outer, compressed, content);
    }

    private sealed class EncryptingStream : BaseOutputStream
    {
        private DeflaterStream output;
        private SequenceGenerator outer;
        private SequenceGenerator compressed;
        private SequenceGenerator content;

        internal EncryptingStream(DeflaterStream output, SequenceGenerator outer, SequenceGenerator compressed, SequenceGenerator content)
        {
            this.output = output;
            this.outer = outer;
            this.compressed = compressed;
            this.content = content;
        }

        public override void WriteByte(byte value)
        {
            output.WriteByte(value);
        }

        public override void Write(byte[] buffer, int offset, int count)
        {
            output.Write(buffer, offset, count);
        }
    }
}
