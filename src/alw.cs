/// <summary>
/// Thrown where no algorithm of the name asked for is known.
/// </summary>
internal sealed class alw : System.ArgumentException
{
	public alw(string message) : base(message)
	{
	}
}
