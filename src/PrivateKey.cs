/// <summary>
/// An OpenPGP private key: the key's id and the key itself.
/// </summary>
internal sealed class PrivateKey
{
	private readonly long keyId;

	private readonly HashAlgorithm key;

	public PrivateKey(long keyId, HashAlgorithm key)
	{
		if (!key.IsPrivate())
		{
			throw new System.ArgumentException("Expected a private key", "key");
		}
		this.keyId = keyId;
		this.key = key;
	}

	public long GetKeyId()
	{
		return keyId;
	}

	public HashAlgorithm GetKey()
	{
		return key;
	}
}
