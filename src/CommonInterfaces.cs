/*
 * Declares delegates, a struct and interfaces with no bodies, so all behaviour comes from the
 * types that implement them.
 */
using System;
using System.Collections;
using System.IO;

internal delegate Cell5 IntPairHandler(int first, int second);
internal struct Constants
{
    public static readonly int Threshold;
}
internal interface IIndexedCollection
{
    /// <summary>
    /// IndexerName keeps the compiled indexer named Item, which other .NET languages use to reach
    /// it.
    /// </summary>
    [System.Runtime.CompilerServices.IndexerName("Item")]
    int this[int index]
    {
        get;
    }
    int Size();
}
internal interface IStreamFilter
{
    /// <summary>
    /// Both members take and return a Stream, so filters can be chained by feeding one result into
    /// the next.
    /// </summary>
    Stream Filter(Stream input);
    Stream Restore(Stream input);
}
internal interface IRenderer
{
    void Render(Credential credential);
    void Begin();
    void RenderStream(Stream stream);
    void RenderElement(ElementNode2 element);
    void End();
    void RenderResult(ISigner signer);
    /// <summary>
    /// Overloads Begin; callers pick this one by passing a Stream.
    /// </summary>
    void Begin(Stream stream);
}
internal interface IBlockDecoder
{
    byte[] Decode(EncryptionContext context, HashAlgorithm algorithm, byte[] data);
}
internal interface IWriter
{
    void Write(int value);
    void Write(byte[] buffer);
    void Write(byte[] buffer, int offset, int count);
}
public delegate void ProgressCallback();
internal interface IChecksumCalculator
{
    int Crc();
    int CrcBlock(byte[] input, int offset, int count, byte[] output, int outputOffset);
    int Digest();
    int DigestBlock(byte[] input, int offset, int count, byte[] output, int outputOffset);
}
internal interface IToggle
{
    bool IsEnabled();
    void SetEnabled(bool enabled);
}
