/*
 * Sealed exception with no state of its own; each constructor hands its arguments to
 * ChainedException2.
 */
using System;

internal sealed class OperationException2 : ChainedException2
{
    public OperationException2()
    {

    }

    public OperationException2(string message) : base(message)
    {
    }

    public OperationException2(string message, Exception innerException) : base(message, innerException)
    {
    }
}
