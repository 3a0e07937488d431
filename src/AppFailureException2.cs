/*
 * Sealed exception subtype of OperationFailedException whose constructors pass any message and
 * inner exception to the base.
 */
using System;

internal sealed class AppFailureException2 : OperationFailedException
{
	public AppFailureException2()
	{
	}

	public AppFailureException2(string message) : base(message)
	{
	}

	public AppFailureException2(string message, Exception innerException) : base(message, innerException)
	{
	}
}
