/// <summary>
/// Thrown where a key is given for the wrong use, such as a public key for signing.
/// </summary>
internal sealed class KeyUsageException : System.Security.Cryptography.CryptographicException
{
	public KeyUsageException(string message) : base(message)
	{
	}
}
