using System;

/// <summary>
/// Thrown where a certificate cannot be encoded or its parts cannot be read back.
/// </summary>
internal sealed class ckt : System.Security.Cryptography.CryptographicException
{
	public ckt(string message) : base(message)
	{
	}

	public ckt(string message, Exception inner) : base(message, inner)
	{
	}
}
