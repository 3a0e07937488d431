using System.IO;

/// <summary>
/// Writes OpenPGP objects and packets (RFC 4880) to a stream: big-endian numbers, and packets with
/// their header in the old format (tag in bits 5-2, a one, two or four-byte length) or the new one
/// (tag in bits 5-0, a one, two or five-byte length).
/// </summary>
internal sealed class DigestWriter : BaseOutputStream
{
	private readonly Stream output;

	public DigestWriter(Stream output)
	{
		this.output = output;
	}

	public override void WriteByte(byte value)
	{
		output.WriteByte(value);
	}

	public override void Write(byte[] buffer, int offset, int count)
	{
		output.Write(buffer, offset, count);
	}

	public void WriteBytes(byte[] bytes)
	{
		output.Write(bytes, 0, bytes.Length);
	}

	public void WriteShort(short value)
	{
		output.WriteByte((byte)(value >> 8));
		output.WriteByte((byte)value);
	}

	public void WriteObject(Encodable value)
	{
		value.WriteTo(this);
	}

	public void WriteObject(SerializableElement packet)
	{
		packet.WriteTo(this);
	}

	/// <summary>
	/// Writes a packet of the given tag with body as its contents.
	/// </summary>
	public void WriteEntry(HashingConstants tag, byte[] body, bool oldFormat)
	{
		long length = body.Length;
		if (oldFormat)
		{
			int header = 0x80 | (int)tag << 2;
			if (length <= 0xFF)
			{
				WriteByte((byte)header);
				WriteByte((byte)length);
			}
			else if (length <= 0xFFFF)
			{
				WriteByte((byte)(header | 0x01));
				WriteShort((short)length);
			}
			else
			{
				WriteByte((byte)(header | 0x02));
				WriteInt(length);
			}
		}
		else
		{
			WriteByte((byte)(0xC0 | (int)tag));
			if (length < 192)
			{
				WriteByte((byte)length);
			}
			else if (length <= 8383)
			{
				length -= 192;
				WriteByte((byte)((length >> 8) + 192));
				WriteByte((byte)length);
			}
			else
			{
				WriteByte(0xFF);
				WriteInt(length);
			}
		}
		WriteBytes(body);
	}

	private void WriteInt(long value)
	{
		WriteByte((byte)(value >> 24));
		WriteByte((byte)(value >> 16));
		WriteByte((byte)(value >> 8));
		WriteByte((byte)value);
	}
}
