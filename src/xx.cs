using System;

/// <summary>
/// Thrown where a time-stamp (RFC 3161) cannot be made or is not valid.
/// </summary>
internal sealed class xx : Exception
{
	public xx(string message) : base(message)
	{
	}

	public xx(string message, Exception innerException) : base(message, innerException)
	{
	}
}
