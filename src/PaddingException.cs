/// <summary>
/// Thrown where decrypted data does not carry the padding or check bytes it must.
/// </summary>
internal sealed class PaddingException : System.Security.Cryptography.CryptographicException
{
	public PaddingException(string message) : base(message)
	{
	}
}
