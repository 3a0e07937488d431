using System;

/// <summary>
/// Thrown where a CMS message cannot be read, built or decrypted.
/// </summary>
internal sealed class CmsException : Exception
{
	public CmsException(string message) : base(message)
	{
	}

	public CmsException(string message, Exception innerException) : base(message, innerException)
	{
	}
}
