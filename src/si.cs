using System;

/// <summary>
/// A revocation list or one of its entries could not be read or encoded.
/// </summary>
internal sealed class si : System.Security.Cryptography.CryptographicException
{
	public si(string message) : base(message)
	{
	}

	public si(string message, Exception inner) : base(message, inner)
	{
	}
}
