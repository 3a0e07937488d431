using System;
using System.IO;

/// <summary>
/// Reads OpenPGP packets (RFC 4880, section 4) from a stream. NextTag looks at the tag of the next
/// packet without taking it; ReadPacket takes the whole packet (old or new format header, with a
/// one, two or four-byte length, partial body lengths, or to the end of the stream) and returns it
/// as the packet class of its tag.
/// </summary>
internal sealed class PictureSettings : ReadOnlyStream
{
	private readonly Stream input;

	private bool hasNext;

	private int next;

	private PictureSettings(Stream input)
	{
		this.input = input;
	}

	public static PictureSettings Wrap(Stream input)
	{
		return input as PictureSettings ?? new PictureSettings(input);
	}

	public override int ReadByte()
	{
		if (hasNext)
		{
			hasNext = false;
			return next;
		}
		return input.ReadByte();
	}

	public override int Read(byte[] buffer, int offset, int count)
	{
		if (!hasNext || count == 0)
		{
			return input.Read(buffer, offset, count);
		}
		if (next < 0)
		{
			return 0;
		}
		buffer[offset] = (byte)next;
		hasNext = false;
		return 1;
	}

	/// <summary>
	/// Fills the buffer, or throws EndOfStreamException where the stream ends first.
	/// </summary>
	public void ReadFully(byte[] buffer)
	{
		if (StreamUtil.ReadFully(this, buffer, 0, buffer.Length) < buffer.Length)
		{
			throw new EndOfStreamException();
		}
	}

	/// <summary>
	/// Everything up to the end of the stream.
	/// </summary>
	public byte[] GetBytes()
	{
		MemoryStream buffer = new MemoryStream();
		StreamUtil.PipeAll(this, buffer);
		return buffer.ToArray();
	}

	/// <summary>
	/// The tag of the next packet, left unread; -1 at the end of the stream.
	/// </summary>
	public HashingConstants NextTag()
	{
		if (!hasNext)
		{
			next = input.ReadByte();
			hasNext = true;
		}
		if (next < 0)
		{
			return (HashingConstants)(-1);
		}
		if ((next & 0x80) == 0)
		{
			throw new IOException("invalid header encountered");
		}
		return (HashingConstants)((next & 0x40) != 0 ? next & 0x3F : (next & 0x3F) >> 2);
	}

	/// <summary>
	/// The next packet, or null at the end of the stream.
	/// </summary>
	public Element2 ReadPacket()
	{
		int header = ReadByte();
		if (header < 0)
		{
			return null;
		}
		if ((header & 0x80) == 0)
		{
			throw new IOException("invalid header encountered");
		}
		HashingConstants tag;
		int bodyLength = 0;
		bool partial = false;
		if ((header & 0x40) != 0)
		{
			tag = (HashingConstants)(header & 0x3F);
			int first = ReadByte();
			if (first < 192)
			{
				bodyLength = first;
			}
			else if (first <= 223)
			{
				bodyLength = ((first - 192) << 8) + ReadByte() + 192;
			}
			else if (first == 255)
			{
				bodyLength = ReadInt(this);
			}
			else
			{
				partial = true;
				bodyLength = 1 << (first & 0x1F);
			}
		}
		else
		{
			tag = (HashingConstants)((header & 0x3F) >> 2);
			switch (header & 0x3)
			{
			case 0:
				bodyLength = ReadByte();
				break;
			case 1:
				bodyLength = ReadByte() << 8 | ReadByte();
				break;
			case 2:
				bodyLength = ReadInt(this);
				break;
			default:
				// Indeterminate: the packet runs to the end of the stream.
				partial = true;
				break;
			}
		}
		PictureSettings body = bodyLength == 0 && partial ? this : new PictureSettings(new PartialStream(this, partial, bodyLength));
		switch (tag)
		{
		case HashingConstants.PublicKeyEncryptedSession:
			return new SessionKeyPacket(body);
		case HashingConstants.Signature:
			return new SignatureRecord(body);
		case HashingConstants.SymmetricKeyEncryptedSessionKey:
			return new SymmetricSessionPacket(body);
		case HashingConstants.OnePassSignature:
			return new OnePassSignaturePacket(body);
		case HashingConstants.SecretKey:
			return new SecretKeyPacket(body);
		case HashingConstants.PublicKey:
			return new PublicKeyPacket(body);
		case HashingConstants.SecretSubkey:
			return new SecretSubkeyPacket(body);
		case HashingConstants.CompressedData:
			return new CompressedDataPacket(body);
		case HashingConstants.SymmetricKeyEncrypted:
			return new PictureLoader(body);
		case HashingConstants.Marker:
			return new MarkerPacket(body);
		case HashingConstants.LiteralData:
			return new LiteralDataPacket(body);
		case HashingConstants.Trust:
			return new TrustRecord(body);
		case HashingConstants.UserId:
			return new TextBlob(body);
		case HashingConstants.PublicSubkey:
			return new PublicSubkeyPacket(body);
		case HashingConstants.UserAttribute:
			return new UserAttributeRecord(body);
		case HashingConstants.SymmetricEncryptedIntegrityProtected:
			return new IntegrityPacket(body);
		case HashingConstants.ModificationDetectionCode:
			return new KeyedDigest(body);
		case HashingConstants.Experimental1:
		case HashingConstants.Experimental2:
		case HashingConstants.Experimental3:
		case HashingConstants.Experimental4:
			return new KeyedData(tag, body);
		default:
			throw new IOException("unknown packet type encountered: " + (int)tag);
		}
	}

	internal static int ReadInt(Stream input)
	{
		return input.ReadByte() << 24 | input.ReadByte() << 16 | input.ReadByte() << 8 | input.ReadByte();
	}

	/// <summary>
	/// One packet's body: its length, or a chain of partial body lengths (each part's length is
	/// read when the part before it ends, the last one a plain length).
	/// </summary>
	private sealed class PartialStream : ReadOnlyStream
	{
		private readonly Stream input;

		private bool partial;

		private int remaining;

		internal PartialStream(Stream input, bool partial, int length)
		{
			this.input = input;
			this.partial = partial;
			remaining = length;
		}

		public override int Read(byte[] buffer, int offset, int count)
		{
			do
			{
				if (remaining != 0)
				{
					int length = input.Read(buffer, offset, Math.Min(count, remaining));
					if (length < 1)
					{
						throw new EndOfStreamException("premature end of stream in PartialInputStream");
					}
					remaining -= length;
					return length;
				}
			}
			while (partial && ReadPartLength());
			return 0;
		}

		public override int ReadByte()
		{
			byte[] one = new byte[1];
			return Read(one, 0, 1) == 1 ? one[0] : -1;
		}

		private bool ReadPartLength()
		{
			int first = input.ReadByte();
			if (first < 0)
			{
				return false;
			}
			partial = false;
			if (first < 192)
			{
				remaining = first;
			}
			else if (first <= 223)
			{
				remaining = ((first - 192) << 8) + input.ReadByte() + 192;
			}
			else if (first == 255)
			{
				remaining = ReadInt(input);
			}
			else
			{
				partial = true;
				remaining = 1 << (first & 0x1F);
			}
			return true;
		}
	}
}
