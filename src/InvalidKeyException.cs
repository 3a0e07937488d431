/// <summary>
/// Thrown where a cipher is given a key of the wrong kind.
/// </summary>
internal sealed class InvalidKeyException : System.Exception
{
	public InvalidKeyException(string message) : base(message)
	{
	}
}
