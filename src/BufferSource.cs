/*
 * Variant of BlobStream built from a byte array or a Stream. Its two overrides take the contents'
 * akpz() result and wrap it as a DER sequence node or a DER set node.
 */
using System.IO;

internal sealed class BufferSource : BlobStream
{
    public BufferSource(byte[] contentsToSign) : base(contentsToSign)
    {
    }

    public BufferSource(Stream contentStream) : base(contentStream)
    {
    }

    internal override NodeWrapper __nd0692596b55aa6abac9a4f6c(ContentsOctets namedParameters)
    {
        NodeWrapper result = new DerSequenceFromContents(namedParameters.akpz());
        return result;
    }

    internal override SetWrapper __nb3312c907a16ae79dfc7acff(ContentsOctets namedParameters)
    {
        SetWrapper result = new DerSetFromContents(namedParameters.akpz());
        return result;
    }
}
