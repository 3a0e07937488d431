using System;

/// <summary>
/// Base of the serializable exceptions that carry only a message.
/// </summary>
[Serializable]
internal class TokenBase : Exception
{
    public TokenBase()
    {
    }

    public TokenBase(string message)
        : base(message)
    {
    }

    public TokenBase(string message, Exception innerException)
        : base(message, innerException)
    {
    }
}
