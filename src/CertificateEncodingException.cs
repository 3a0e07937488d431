using System;

/// <summary>
/// Thrown where a certificate cannot be encoded or its parts cannot be read back.
/// </summary>
internal sealed class CertificateEncodingException : System.Security.Cryptography.CryptographicException
{
	public CertificateEncodingException(string message) : base(message)
	{
	}

	public CertificateEncodingException(string message, Exception inner) : base(message, inner)
	{
	}
}
