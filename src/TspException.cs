using System;

/// <summary>
/// Thrown where a time-stamp (RFC 3161) cannot be made or is not valid.
/// </summary>
internal sealed class TspException : Exception
{
	public TspException(string message) : base(message)
	{
	}

	public TspException(string message, Exception innerException) : base(message, innerException)
	{
	}
}
