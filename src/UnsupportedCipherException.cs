/// <summary>
/// A fatal TLS alert: the connection cannot go on.
/// </summary>
internal sealed class UnsupportedCipherException : System.IO.IOException
{
	private readonly ErrorCode alert;

	public UnsupportedCipherException(ErrorCode alert) : base(alert.ToString())
	{
		this.alert = alert;
	}
}
