using System;

/// <summary>
/// Thrown when a signature property that must be present is missing.
/// </summary>
internal sealed class MissingPropertyException : Exception
{
    public MissingPropertyException(string message)
        : base(message)
    {
    }

    public MissingPropertyException(string message, Exception innerException)
        : base(message, innerException)
    {
    }
}
