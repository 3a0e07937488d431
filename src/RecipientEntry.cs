using System.IO;

/// <summary>
/// One recipient of a CMS enveloped message: its identifier, the algorithm that protects the
/// content-encryption key for it, and the way it recovers that key. The content is then
/// decrypted with the key by the message's DocumentSourceBase.
/// </summary>
internal abstract class RecipientEntry
{
	private readonly DocumentSourceBase source;

	protected readonly Expression recipientId;

	protected readonly AlgorithmParameters keyEncryptionAlgorithm;

	protected readonly byte[] encryptedKey;

	/// <summary>
	/// From the fields that both key transport and key-encryption-key recipients have: the
	/// version, the identifier, the key-encryption algorithm and the encrypted key.
	/// </summary>
	protected RecipientEntry(ArgumentList info, DocumentSourceBase source)
	{
		this.source = source;
		recipientId = info[1];
		keyEncryptionAlgorithm = AlgorithmParameters.GetInstance(info[2]);
		encryptedKey = ByteSource.GetInstance(info[3]).GetOctets();
	}

	public Expression GetRecipientId()
	{
		return recipientId;
	}

	public AlgorithmParameters GetKeyEncryptionAlgorithm()
	{
		return keyEncryptionAlgorithm;
	}

	/// <summary>
	/// The content-encryption key that this recipient's key recovers.
	/// </summary>
	protected abstract KeyMaterial UnwrapKey(Element key);

	public IStreamSource GetContentStream(Element key)
	{
		return source.CreateSource(UnwrapKey(key));
	}

	/// <summary>
	/// The decrypted content.
	/// </summary>
	public byte[] GetContent(Element key)
	{
		using (Stream input = GetContentStream(key).Open())
		{
			MemoryStream output = new MemoryStream();
			StreamUtil.PipeAll(input, output);
			return output.ToArray();
		}
	}
}
