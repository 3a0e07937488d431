/// <summary>
/// Cipher parameters together with the random source that the cipher is to use.
/// </summary>
internal sealed class ElementWrapper2 : Element
{
	private readonly Element inner;

	private readonly EncryptionContext random;

	public ElementWrapper2(Element inner, EncryptionContext random)
	{
		this.inner = inner;
		this.random = random;
	}

	public Element GetInner()
	{
		return inner;
	}

	public EncryptionContext GetRandom()
	{
		return random;
	}
}
