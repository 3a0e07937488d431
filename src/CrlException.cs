using System;

/// <summary>
/// A revocation list or one of its entries could not be read or encoded.
/// </summary>
internal sealed class CrlException : System.Security.Cryptography.CryptographicException
{
	public CrlException(string message) : base(message)
	{
	}

	public CrlException(string message, Exception inner) : base(message, inner)
	{
	}
}
