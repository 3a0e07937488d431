/// <summary>
/// Reads the encrypted-content part of an enveloped message (CMS EncryptedContentInfo) from its
/// sequence: the content type, the content-encryption algorithm and the tagged encrypted content.
/// </summary>
internal sealed class Wrapper
{
    private readonly Expression2 contentType;
    private readonly AlgorithmParameters algorithm;
    private readonly ICounted content;

    public Wrapper(IChildProvider sequence)
    {
        contentType = (Expression2)sequence.GetChild();
        algorithm = AlgorithmParameters.GetInstance(sequence.GetChild().GetStreamSource());
        content = (ICounted)sequence.GetChild();
    }

    public Expression2 GetContentType()
    {
        return contentType;
    }

    public AlgorithmParameters GetAlgorithm()
    {
        return algorithm;
    }

    /// <summary>The encrypted content, read as the given tag.</summary>
    public IStreamProvider GetContent(int tag)
    {
        return content == null ? null : content.GetItem(tag, false);
    }
}
