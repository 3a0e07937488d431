using System;

/// <summary>
/// Base of the application's own exceptions.
/// </summary>
internal class BaseAppException : Exception
{
    public BaseAppException()
    {
    }

    public BaseAppException(string message)
        : base(message)
    {
    }

    public BaseAppException(string message, Exception innerException)
        : base(message, innerException)
    {
    }
}
