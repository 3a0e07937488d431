using System;

/// <summary>
/// Thrown where a CMS message cannot be read, built or decrypted.
/// </summary>
internal sealed class gs : Exception
{
	public gs(string message) : base(message)
	{
	}

	public gs(string message, Exception innerException) : base(message, innerException)
	{
	}
}
