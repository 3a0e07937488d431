using System.IO;

/// <summary>
/// One subpacket of a user attribute (RFC 4880, 5.12): its type (1 an image) and data.
/// </summary>
internal sealed class AttributeSubpacket
{
	private readonly int type;

	private readonly byte[] data;

	public AttributeSubpacket(int type, byte[] data)
	{
		this.type = type;
		this.data = data;
	}

	/// <summary>
	/// The subpacket with its length (one, two or five bytes, as packet lengths) and type.
	/// </summary>
	public void Encode(Stream output)
	{
		int length = data.Length + 1;
		if (length < 192)
		{
			output.WriteByte((byte)length);
		}
		else if (length <= 8383)
		{
			length -= 192;
			output.WriteByte((byte)((length >> 8) + 192));
			output.WriteByte((byte)length);
		}
		else
		{
			output.WriteByte(0xFF);
			output.WriteByte((byte)(length >> 24));
			output.WriteByte((byte)(length >> 16));
			output.WriteByte((byte)(length >> 8));
			output.WriteByte((byte)length);
		}
		output.WriteByte((byte)type);
		output.Write(data, 0, data.Length);
	}
}
