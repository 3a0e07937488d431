using System;

/// <summary>
/// Thrown where an OCSP response cannot be read.
/// </summary>
internal sealed class OcspException : Exception
{
	public OcspException(string message, Exception innerException) : base(message, innerException)
	{
	}
}
