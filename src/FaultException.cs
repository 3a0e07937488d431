/// <summary>
/// Sealed internal fault type whose constructors pass an optional message and inner exception
/// straight to FaultBase.
/// </summary>
internal sealed class FaultException : FaultBase
{
    public FaultException ()
    {
    }
    
    public FaultException ( string message ) : base ( message )
    {
    }
    
    public FaultException ( string message, System.Exception innerException ) : base ( message, innerException )
    {
    }
}
