/*
 * Exception type that only passes its message to the base Exception.
 */
using System;

internal sealed class DecodeException : Exception
{
	public DecodeException(string A_1) : base(A_1)
	{
	}
}
