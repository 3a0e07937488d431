using System.Collections;

/// <summary>
/// Encrypted OpenPGP data with its session key packets: one entry per recipient, a
/// PublicKeyEncryptedData for a public-key session key; a passphrase session key stays its
/// packet (nothing here decrypts by passphrase).
/// </summary>
internal sealed class PgpEncryptedDataList : ItemListBase
{
	private readonly IList list = Platform.CreateArrayList();

	private readonly PictureBase data;

	public PgpEncryptedDataList(PictureSettings input)
	{
		while (input.NextTag() == HashingConstants.PublicKeyEncryptedSession || input.NextTag() == HashingConstants.SymmetricKeyEncryptedSessionKey)
		{
			list.Add(input.ReadPacket());
		}
		data = (PictureBase)input.ReadPacket();
		for (int i = 0; i != list.Count; i++)
		{
			if (list[i] is SessionKeyPacket)
			{
				list[i] = new PublicKeyEncryptedData((SessionKeyPacket)list[i], data);
			}
		}
	}

	public object this[int index]
	{
		get { return list[index]; }
	}

	public int Count
	{
		get { return list.Count; }
	}
}
