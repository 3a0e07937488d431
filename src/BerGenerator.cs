using System.IO;

/// <summary>
/// Writes one constructed ASN.1 value in BER's indefinite-length form, as the contents arrive: a
/// header with the length byte 0x80, the contents, then two zero bytes (four when the value is
/// wrapped in an explicit tag).
/// </summary>
internal class BerGenerator
{
	protected readonly Stream output;

	private readonly bool tagged;

	private readonly bool isExplicit;

	private readonly int tagNo;

	public BerGenerator(Stream output)
	{
		this.output = output;
	}

	/// <summary>
	/// Wraps the value in the context tag [tagNo], explicitly or in place of its own tag.
	/// </summary>
	public BerGenerator(Stream output, int tagNo, bool isExplicit)
	{
		this.output = output;
		tagged = true;
		this.tagNo = tagNo;
		this.isExplicit = isExplicit;
	}

	public virtual void Write(Expression value)
	{
		new CipherState(output).WriteExpression(value);
	}

	/// <summary>
	/// The stream that takes the raw contents between header and end.
	/// </summary>
	public virtual Stream Contents()
	{
		return output;
	}

	public virtual void Finish()
	{
		output.WriteByte(0);
		output.WriteByte(0);
		if (tagged && isExplicit)
		{
			output.WriteByte(0);
			output.WriteByte(0);
		}
	}

	private void WriteHeader(int tag)
	{
		output.WriteByte((byte)tag);
		output.WriteByte(0x80);
	}

	/// <summary>
	/// Writes the header for a value of the given tag (0x30 for a SEQUENCE).
	/// </summary>
	protected void mem(int tag)
	{
		if (!tagged)
		{
			WriteHeader(tag);
			return;
		}
		int contextTag = tagNo | 0x80;
		if (isExplicit)
		{
			WriteHeader(contextTag | 0x20);
			WriteHeader(tag);
		}
		else
		{
			WriteHeader((tag & 0x20) != 0 ? contextTag | 0x20 : contextTag);
		}
	}
}
