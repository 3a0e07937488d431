using System.IO;

/// <summary>
/// Reads ASN.1 objects from a stream: DER, and BER with definite or indefinite lengths. A
/// constructed tagged object with one element is read as explicit; the reader of the structure
/// reinterprets it where the tag is implicit.
/// </summary>
internal class BlobStream
{
	private readonly Stream input;

	private long position;

	public BlobStream(Stream input)
	{
		this.input = input;
	}

	public BlobStream(byte[] data) : this(new MemoryStream(data, false))
	{
	}

	public long Position
	{
		get { return position; }
	}

	/// <summary>
	/// The next object, or null at the end of the stream or at an end-of-contents marker.
	/// </summary>
	public Node2 pav()
	{
		int tag = ReadByteOrEnd();
		if (tag < 0)
		{
			return null;
		}
		if (tag == 0)
		{
			if (ReadByteOrEnd() != 0)
			{
				throw new IOException("malformed end-of-contents marker");
			}
			return null;
		}
		int tagNo = ReadTagNumber(tag);
		bool constructed = (tag & 0x20) != 0;
		int length = ReadLength();
		if (length < 0)
		{
			if (!constructed)
			{
				throw new IOException("indefinite length primitive encoding encountered");
			}
			return BuildConstructed(tag, tagNo, ReadAll(this), true);
		}
		byte[] contents = ReadFully(length);
		if (constructed)
		{
			if (tag == 0x30)
			{
				return __nd0692596b55aa6abac9a4f6c(new ContentsOctets(contents));
			}
			if (tag == 0x31)
			{
				return __nb3312c907a16ae79dfc7acff(new ContentsOctets(contents));
			}
			return BuildConstructed(tag, tagNo, ReadAll(contents), false);
		}
		return BuildPrimitive(tag, tagNo, contents);
	}

	/// <summary>
	/// Builds a definite-length SEQUENCE from its contents; a subclass may build it otherwise.
	/// </summary>
	internal virtual NodeWrapper __nd0692596b55aa6abac9a4f6c(ContentsOctets contents)
	{
		return new NodeWrapper(ReadAll(contents.akpz()));
	}

	/// <summary>
	/// Builds a definite-length SET from its contents, in the order read.
	/// </summary>
	internal virtual SetWrapper __nb3312c907a16ae79dfc7acff(ContentsOctets contents)
	{
		return new SetWrapper(ReadAll(contents.akpz()), false);
	}

	/// <summary>
	/// The objects that the contents of a constructed encoding hold.
	/// </summary>
	internal static NodeCollection2 ReadAll(byte[] contents)
	{
		return ReadAll(new BlobStream(contents));
	}

	private static NodeCollection2 ReadAll(BlobStream reader)
	{
		NodeCollection2 items = new NodeCollection2();
		Node2 item;
		while ((item = reader.pav()) != null)
		{
			items.Add(item);
		}
		return items;
	}

	private static Node2 BuildConstructed(int tag, int tagNo, NodeCollection2 items, bool indefinite)
	{
		if ((tag & 0xC0) != 0)
		{
			// A single element reads as an explicit tag; several as an implicit sequence.
			if (items.GetCount() == 1)
			{
				return new Descriptor(true, tagNo, items[0]);
			}
			return new Descriptor(false, tagNo, new NodeWrapper(items));
		}
		switch (tagNo)
		{
			case 16:
				return indefinite ? new SyntaxGroup(items) : new NodeWrapper(items);
			case 17:
				return new SetWrapper(items, false);
			case 4:
				// A constructed octet string is the concatenation of its segments.
				MemoryStream octets = new MemoryStream();
				foreach (Expression item in items)
				{
					byte[] segment = ByteSource.GetInstance(item).GetOctets();
					octets.Write(segment, 0, segment.Length);
				}
				return new CellRefHandle(octets.ToArray());
			default:
				throw new IOException("unknown constructed tag " + tagNo + " encountered");
		}
	}

	private static Node2 BuildPrimitive(int tag, int tagNo, byte[] contents)
	{
		if ((tag & 0xC0) != 0)
		{
			// The type of a primitive implicit tag is not known here; its octets are kept.
			return new Descriptor(false, tagNo, new CellRefHandle(contents));
		}
		switch (tagNo)
		{
			case 1:
				return BooleanValue.FromContents(contents);
			case 2:
				return new CountValue(contents);
			case 3:
				return ByteBlock.FromContents(contents);
			case 4:
				return new CellRefHandle(contents);
			case 5:
				return DescriptorDefaults.Empty2;
			case 6:
				return new Expression2(contents);
			case 10:
				return new TypeTag2(contents);
			case 12:
				return new Utf8Name(contents);
			case 19:
				return new StringLiteral(contents);
			case 20:
				return new Utf8Text(contents);
			case 22:
				return new PlainName(contents);
			case 23:
				return new UtcTimeValue(contents);
			case 24:
				return new GeneralizedTimeValue(contents);
			case 26:
				return new Utf16Name(contents);
			case 28:
				return new AsciiText(contents);
			case 30:
				return new ByteName(contents);
			default:
				throw new IOException("unknown tag " + tagNo + " encountered");
		}
	}

	private int ReadByteOrEnd()
	{
		int b = input.ReadByte();
		if (b >= 0)
		{
			position++;
		}
		return b;
	}

	private int ReadByteChecked()
	{
		int b = ReadByteOrEnd();
		if (b < 0)
		{
			throw new EndOfStreamException("EOF found inside tag value.");
		}
		return b;
	}

	/// <summary>
	/// Tag numbers of 31 and above follow the identifier byte in base-128 digits.
	/// </summary>
	private int ReadTagNumber(int tag)
	{
		int tagNo = tag & 0x1F;
		if (tagNo == 0x1F)
		{
			tagNo = 0;
			int b = ReadByteChecked();
			if ((b & 0x7F) == 0)
			{
				throw new IOException("corrupted stream - invalid high tag number found");
			}
			while ((b & 0x80) != 0)
			{
				tagNo = (tagNo | (b & 0x7F)) << 7;
				b = ReadByteChecked();
			}
			tagNo |= b & 0x7F;
		}
		return tagNo;
	}

	/// <summary>
	/// The length, or -1 for the indefinite form (0x80).
	/// </summary>
	private int ReadLength()
	{
		int length = ReadByteChecked();
		if (length == 0x80)
		{
			return -1;
		}
		if (length > 127)
		{
			int size = length & 0x7F;
			if (size > 4)
			{
				throw new IOException("DER length more than 4 bytes: " + size);
			}
			length = 0;
			for (int i = 0; i < size; i++)
			{
				length = (length << 8) + ReadByteChecked();
			}
			if (length < 0)
			{
				throw new IOException("corrupted stream - negative length found");
			}
		}
		return length;
	}

	private byte[] ReadFully(int length)
	{
		byte[] buffer = new byte[length];
		int done = 0;
		while (done < length)
		{
			int n = input.Read(buffer, done, length - done);
			if (n <= 0)
			{
				throw new EndOfStreamException("EOF encountered in middle of object");
			}
			done += n;
		}
		position += length;
		return buffer;
	}
}
