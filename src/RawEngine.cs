/// <summary>
/// AES (FIPS-197) on 16-byte blocks with a 16, 24 or 32-byte key.
/// </summary>
internal sealed class RawEngine : EcbEngine
{
	public RawEngine() : base(System.Security.Cryptography.Aes.Create())
	{
	}

	public override string GetName()
	{
		return "AES";
	}
}
