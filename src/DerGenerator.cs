using System.IO;

/// <summary>
/// Base of the generators that gather a value's contents first and then write it in DER, with its
/// definite length.
/// </summary>
internal abstract class DerGenerator
{
	protected readonly Stream output;

	private readonly bool tagged;

	private readonly bool isExplicit;

	private readonly int tagNo;

	protected DerGenerator(Stream output)
	{
		this.output = output;
	}

	/// <summary>
	/// Wraps the value in the context tag [tagNo], explicitly or in place of its own tag.
	/// </summary>
	protected DerGenerator(Stream output, int tagNo, bool isExplicit)
	{
		this.output = output;
		tagged = true;
		this.tagNo = tagNo;
		this.isExplicit = isExplicit;
	}

	public abstract void Write(Expression value);

	public abstract Stream Contents();

	public abstract void Finish();

	/// <summary>
	/// Writes tag, length and contents to the output, inside the context tag where there is one.
	/// </summary>
	internal void ret(int tag, byte[] contents)
	{
		CipherState writer = new CipherState(output);
		if (!tagged)
		{
			writer.WriteBlob(tag, contents);
		}
		else if (isExplicit)
		{
			MemoryStream inner = new MemoryStream();
			new CipherState(inner).WriteBlob(tag, contents);
			writer.WriteBlob(tagNo | 0x80 | 0x20, inner.ToArray());
		}
		else
		{
			writer.WriteBlob((tag & 0x20) != 0 ? tagNo | 0x80 | 0x20 : tagNo | 0x80, contents);
		}
	}
}
