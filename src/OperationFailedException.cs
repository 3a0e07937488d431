using System;

/// <summary>
/// Thrown where a cryptographic operation cannot be carried out, such as a key of the wrong kind.
/// </summary>
internal class OperationFailedException : Exception
{
	public OperationFailedException()
	{
	}

	public OperationFailedException(string message) : base(message)
	{
	}

	public OperationFailedException(string message, Exception innerException) : base(message, innerException)
	{
	}
}
