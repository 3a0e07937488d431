using System;

/// <summary>
/// Thrown where a certificate cannot be parsed.
/// </summary>
internal sealed class CertificateParsingException : System.Security.Cryptography.CryptographicException
{
	public CertificateParsingException(string message) : base(message)
	{
	}
}
