using System;

/// <summary>
/// Thrown where a certificate cannot be parsed.
/// </summary>
internal sealed class dxa : System.Security.Cryptography.CryptographicException
{
	public dxa(string message) : base(message)
	{
	}
}
