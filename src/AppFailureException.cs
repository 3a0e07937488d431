/*
 * A sealed exception type, visible only within its assembly, whose constructors pass message and
 * inner exception unchanged to Exception.
 */
using System;

internal sealed class AppFailureException : Exception
{
    public AppFailureException()
    {
    }

    public AppFailureException(string message)
        : base(message)
    {
    }

    public AppFailureException(string message, Exception innerException)
        : base(message, innerException)
    {
    }
}
