using System.Text;

/// <summary>
/// UTF-8 text entry stored under the user id key.
/// </summary>
internal sealed class TextBlob : SerializableElement
{
    private readonly byte[] bytes;

    public TextBlob(PictureSettings source)
    {
        bytes = source.GetBytes();
    }

    public TextBlob(string text)
    {
        // Text must not be null, because Encoding.GetBytes throws ArgumentNullException for a null
        // string.
        bytes = Encoding.UTF8.GetBytes(text);
    }

    public string Text()
    {
        return Encoding.UTF8.GetString(bytes, 0, bytes.Length);
    }

    public override void WriteTo(DigestWriter writer)
    {
        // Always written under the user id key, whichever constructor was used.
        writer.WriteEntry(HashingConstants.UserId, bytes, true);
    }
}
