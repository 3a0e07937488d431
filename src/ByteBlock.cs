using System;

/// <summary>
/// An ASN.1 BIT STRING: bytes, of which the last may leave its lowest bits unused (the pad
/// bits). The contents are the pad bit count, then the bytes.
/// </summary>
internal class ByteBlock : Node2
{
	private readonly byte[] data;

	private readonly int padBits;

	public ByteBlock(byte[] data) : this(data, 0)
	{
	}

	public ByteBlock(byte[] data, int padBits)
	{
		if (data == null)
		{
			throw new ArgumentNullException("data");
		}
		if (padBits < 0 || padBits > 7 || (padBits > 0 && data.Length == 0))
		{
			throw new ArgumentException("pad bits cannot be greater than 7 or less than 0", "padBits");
		}
		this.data = ArrayCopier.ajjz(data);
		this.padBits = padBits;
	}

	internal static ByteBlock FromContents(byte[] contents)
	{
		if (contents.Length < 1)
		{
			throw new ArgumentException("truncated BIT STRING detected", "contents");
		}
		byte[] data = new byte[contents.Length - 1];
		Array.Copy(contents, 1, data, 0, data.Length);
		return new ByteBlock(data, contents[0]);
	}

	public static ByteBlock GetInstance(object obj)
	{
		if (obj == null || obj is ByteBlock)
		{
			return (ByteBlock)obj;
		}
		throw new ArgumentException("illegal object in GetInstance: " + obj.GetType().Name, "obj");
	}

	/// <summary>
	/// A copy of the bytes.
	/// </summary>
	public byte[] scx()
	{
		return ArrayCopier.ajjz(data);
	}

	public int GetPadBits()
	{
		return padBits;
	}

	internal override void EncodeTo(CipherState output)
	{
		byte[] contents = new byte[data.Length + 1];
		contents[0] = (byte)padBits;
		Array.Copy(data, 0, contents, 1, data.Length);
		output.WriteBlob(3, contents);
	}

	protected override bool ContentEquals(Node2 other)
	{
		ByteBlock that = other as ByteBlock;
		return that != null && padBits == that.padBits && ArrayCopier.AreEqual(data, that.data);
	}

	protected override int ComputeHashCode()
	{
		return padBits ^ ArrayCopier.GetHashCode(data);
	}
}
