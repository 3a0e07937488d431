using System;

/// <summary>
/// Base of the faults a processing step reports.
/// </summary>
internal class FaultBase : Exception
{
    public FaultBase()
    {
    }

    public FaultBase(string message)
        : base(message)
    {
    }

    public FaultBase(string message, Exception innerException)
        : base(message, innerException)
    {
    }
}
