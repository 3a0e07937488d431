using System;

/// <summary>
/// Thrown where a certificate or revocation-list store holds what it must not.
/// </summary>
internal sealed class CertStoreException : Exception
{
	public CertStoreException(string message) : base(message)
	{
	}
}
