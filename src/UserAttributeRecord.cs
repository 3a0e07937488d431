/*
 * Reads a user attribute packet body as a run of subpackets until the input runs out, then writes
 * them back as one entry through a digest writer. Each subpacket's length header counts its type
 * byte plus its data.
 */
using System.Collections;
using System.IO;

/// <summary>
/// The user attribute packet (RFC 4880, 5.12): a run of subpackets, each its length, type and data.
/// </summary>
internal sealed class UserAttributeRecord : SerializableElement
{
	private readonly AttributeSubpacket[] subpackets;

	public UserAttributeRecord(PictureSettings input)
	{
		IList list = Platform.CreateArrayList();
		int first;
		while ((first = input.ReadByte()) >= 0)
		{
			int length;
			if (first < 192)
			{
				length = first;
			}
			else if (first <= 223)
			{
				// A two-byte length: for example, first 223 and next 255 give (31 << 8) + 255 +
				// 192 = 8383.
				length = ((first - 192) << 8) + input.ReadByte() + 192;
			}
			else if (first == 255)
			{
				length = PictureSettings.ReadInt(input);
			}
			else
			{
				throw new IOException("unrecognised length reading user attribute sub packet");
			}
			int type = input.ReadByte();
			// The type byte was already read, so the data is one byte shorter than the length.
			byte[] data = new byte[length - 1];
			input.ReadFully(data);
			list.Add(new AttributeSubpacket(type, data));
		}
		subpackets = new AttributeSubpacket[list.Count];
		list.CopyTo(subpackets, 0);
	}

	public UserAttributeRecord(AttributeSubpacket[] subpackets)
	{
		this.subpackets = subpackets;
	}

	public AttributeSubpacket[] GetSubpackets()
	{
		return subpackets;
	}

	public override void WriteTo(DigestWriter writer)
	{
		MemoryStream body = new MemoryStream();
		foreach (AttributeSubpacket subpacket in subpackets)
		{
			subpacket.Encode(body);
		}
		writer.WriteEntry(HashingConstants.UserAttribute, body.ToArray(), false);
	}
}
