/// <summary>Thrown where an ASN.1 object read from a stream is malformed.</summary>
internal sealed class FormatErrorException : System.InvalidOperationException
{
    public FormatErrorException(string message)
        : base(message)
    {
    }
}
