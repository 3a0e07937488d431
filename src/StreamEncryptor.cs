/*
 * Returns a stream whose bytes are deflated and written inside nested generators. The outer
 * generator writes the CompressedData content type, the next a version 0 and an algorithm
 * identifier, the next the inner content type, and the innermost the octets. Callers write their
 * data to the returned stream and must dispose it to close every level.
 */
using System.IO;

internal sealed class StreamEncryptor
{
    /// <summary>
    /// Passed to the octet stream, and 0 unless SetBufferSize is called before EncryptWithKey.
    /// </summary>
    private int bufferSize;

    public StreamEncryptor()
    {
    }

    public void SetBufferSize(int size)
    {
        bufferSize = size;
    }

    public Stream EncryptWithDefault(Stream output, string compressionOid)
    {
        // Uses the Data content type as the inner content type.
        return EncryptWithKey(output, ContentTypes.Data.GetId(), compressionOid);
    }

    public Stream EncryptWithKey(Stream output, string contentOid, string compressionOid)
    {
        BufferedPassthroughStream outer = new BufferedPassthroughStream(output);
        outer.Write(ContentTypes.CompressedData);

        // Each generator writes into the Contents stream of the one outside it, so the nesting
        // follows the order of creation.
        BufferedPassthroughStream compressed = new BufferedPassthroughStream(outer.Contents(), 0, true);
        compressed.Write(new CountValue(0));
        compressed.Write(new AlgorithmParameters(new Expression2(StringTable.GetString2(1267755513))));

        BufferedPassthroughStream content = new BufferedPassthroughStream(compressed.Contents());
        content.Write(new Expression2(contentOid));

        Stream octets = DataAdapter.CreateOctetOutputStream(content.Contents(), 0, true, bufferSize);
        // The generators are handed to the returned stream so that it can finish them on dispose.
        return new EncryptingStream(new DeflaterStream(octets, -1), outer, compressed, content);
    }

    private sealed class EncryptingStream : BaseOutputStream
    {
        private DeflaterStream output;
        private BufferedPassthroughStream outer;
        private BufferedPassthroughStream compressed;
        private BufferedPassthroughStream content;

        internal EncryptingStream(DeflaterStream output, BufferedPassthroughStream outer, BufferedPassthroughStream compressed, BufferedPassthroughStream content)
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

        /// <summary>
        /// Finishes the compressed octets, then the generators from the inside out.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && output != null)
            {
                // The deflater is closed first so its last compressed bytes reach the octets
                // before the generators end.
                output.Dispose();
                content.Finish();
                compressed.Finish();
                outer.Finish();
                // Clearing output makes a second dispose skip the finishing steps.
                output = null;
            }
            base.Dispose(disposing);
        }
    }
}
