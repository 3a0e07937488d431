/// <summary>
/// Thrown where an output buffer or a cipher's buffer has no room for the bytes.
/// </summary>
internal sealed class BufferOverflowException : System.Security.Cryptography.CryptographicException
{
	public BufferOverflowException(string message) : base(message)
	{
	}
}
