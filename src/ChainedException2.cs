/*
 * Declares an internal exception type whose three constructors pass their arguments unchanged to
 * Exception.
 */
using System;

internal class ChainedException2 : Exception
{
    public ChainedException2() : base()
    {
    }

    public ChainedException2(string message) : base(message)
    {
    }

    /// <summary>
    /// Keeps inner as InnerException, so the underlying cause travels with this exception.
    /// </summary>
    public ChainedException2(string message, Exception inner) : base(message, inner)
    {
    }
}
