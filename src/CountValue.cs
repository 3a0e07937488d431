using System;

/// <summary>
/// An ASN.1 INTEGER. The value is kept as its DER contents: two's complement, big-endian, in the
/// fewest bytes.
/// </summary>
internal class CountValue : Node2
{
	private readonly byte[] bytes;

	public CountValue(int value)
	{
		bytes = ToContents(new System.Numerics.BigInteger(value));
	}

	public CountValue(BigNumber value)
	{
		if (value == null)
		{
			throw new ArgumentNullException("value");
		}
		bytes = value.ToBytes();
	}

	internal CountValue(byte[] contents)
	{
		if (contents.Length == 0)
		{
			throw new ArgumentException("malformed integer", "contents");
		}
		bytes = contents;
	}

	public static CountValue GetInstance(object obj)
	{
		if (obj == null || obj is CountValue)
		{
			return (CountValue)obj;
		}
		throw new ArgumentException("illegal object in GetInstance: " + obj.GetType().Name, "obj");
	}

	public static CountValue GetInstance(ExternalRef obj, bool explicitly)
	{
		Node2 inner = obj.GetObject();
		if (explicitly || inner is CountValue)
		{
			return GetInstance(inner);
		}
		return new CountValue(ByteSource.GetInstance(inner).GetOctets());
	}

	/// <summary>
	/// The signed value.
	/// </summary>
	public BigNumber GetValue()
	{
		return new BigNumber(bytes);
	}

	/// <summary>
	/// The contents read as an unsigned magnitude, for values that are positive by definition.
	/// </summary>
	public BigNumber abpl()
	{
		return new BigNumber(1, bytes);
	}

	internal override void EncodeTo(CipherState output)
	{
		output.WriteBlob(2, bytes);
	}

	protected override bool ContentEquals(Node2 other)
	{
		CountValue that = other as CountValue;
		return that != null && ArrayCopier.AreEqual(bytes, that.bytes);
	}

	protected override int ComputeHashCode()
	{
		return ArrayCopier.GetHashCode(bytes);
	}

	public override string ToString()
	{
		return GetValue().ToString();
	}

	internal static byte[] ToContents(System.Numerics.BigInteger value)
	{
		byte[] little = value.ToByteArray();
		Array.Reverse(little);
		return little;
	}
}
