using System;

/// <summary>
/// Thrown where an OCSP response cannot be read.
/// </summary>
internal sealed class ane : Exception
{
	public ane(string message, Exception innerException) : base(message, innerException)
	{
	}
}
