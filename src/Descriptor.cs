/// <summary>
/// A DER context-tagged value.
/// </summary>
internal class Descriptor : ExternalRef
{
	/// <summary>
	/// Explicitly tagged.
	/// </summary>
	public Descriptor(int tagNo, Expression obj) : base(true, tagNo, obj)
	{
	}

	public Descriptor(bool explicitly, int tagNo, Expression obj) : base(explicitly, tagNo, obj)
	{
	}

	/// <summary>
	/// Explicit: the constructed context tag around the value's whole encoding. Implicit: the
	/// context tag takes the place of the value's own identifier byte and keeps its constructed
	/// bit. With nothing tagged, an empty explicit tag.
	/// </summary>
	internal override void EncodeTo(CipherState output)
	{
		if (obj == null)
		{
			output.WriteTaggedBlob(0xA0, tagNo, new byte[0]);
			return;
		}
		byte[] bytes = obj.GetEncoded();
		if (explicitly)
		{
			output.WriteTaggedBlob(0xA0, tagNo, bytes);
			return;
		}
		int start = 1;
		if ((bytes[0] & 0x1F) == 0x1F)
		{
			// Skip the value's own high tag number digits.
			while ((bytes[start] & 0x80) != 0)
			{
				start++;
			}
			start++;
		}
		output.WriteTagInt((bytes[0] & 0x20) | 0x80, tagNo);
		output.Write(bytes, start, bytes.Length - start);
	}
}
