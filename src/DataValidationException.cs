/// <summary>
/// Thrown where decrypted OpenPGP data fails its check.
/// </summary>
internal sealed class DataValidationException : System.Exception
{
	public DataValidationException(string message) : base(message)
	{
	}
}
