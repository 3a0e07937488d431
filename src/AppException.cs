/*
 * Sealed exception whose constructors forward the message and inner exception unchanged to
 * BaseAppException.
 */
using System;

internal sealed class AppException : BaseAppException
{
    public AppException()
    {
    }

    public AppException(string text)
        : base(text)
    {
    }

    public AppException(string text, Exception exception)
        : base(text, exception)
    {
    }
}
