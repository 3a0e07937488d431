/// <summary>
/// Triple DES (DESede) on 8-byte blocks with a 16 or 24-byte key.
/// </summary>
internal sealed class AltEngine : EcbEngine
{
	public AltEngine() : base(System.Security.Cryptography.TripleDES.Create())
	{
	}

	public override string GetName()
	{
		return "DESede";
	}
}
