/// <summary>
/// Thrown where no algorithm of the name asked for is known.
/// </summary>
internal sealed class UnknownAlgorithmException : System.ArgumentException
{
	public UnknownAlgorithmException(string message) : base(message)
	{
	}
}
