/// <summary>
/// Cipher parameters (usually a KeyMaterial) together with an initialisation vector.
/// </summary>
internal sealed class ParametersWithIV : Element
{
	private readonly Element key;

	private readonly byte[] iv;

	public ParametersWithIV(Element key, byte[] iv)
	{
		this.key = key;
		this.iv = (byte[])iv.Clone();
	}

	public Element GetKey()
	{
		return key;
	}

	public byte[] GetIV()
	{
		return (byte[])iv.Clone();
	}
}
