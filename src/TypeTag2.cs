/*
 * Stores an ENUMERATED as its content bytes, built from an int, a BigNumber or raw contents, and
 * writes them under tag 10. Equality and hashing compare those bytes.
 */
using System;

/// <summary>
/// An ASN.1 ENUMERATED: an integer that names one of a fixed set of choices.
/// </summary>
internal class TypeTag2 : Node2
{
	private readonly byte[] bytes;

	public TypeTag2(int value)
	{
		bytes = CountValue.ToContents(new System.Numerics.BigInteger(value));
	}

	public TypeTag2(BigNumber value)
	{
		bytes = value.ToBytes();
	}

	internal TypeTag2(byte[] contents)
	{
		// Empty contents are rejected, since an ENUMERATED needs at least one content byte.
		if (contents.Length == 0)
		{
			throw new ArgumentException("malformed enumerated", "contents");
		}
		bytes = contents;
	}

	public static TypeTag2 afvc(object obj)
	{
		// Only null or an existing instance passes; every other object throws.
		if (obj == null || obj is TypeTag2)
		{
			return (TypeTag2)obj;
		}
		throw new ArgumentException("illegal object in GetInstance: " + obj.GetType().Name, "obj");
	}

	public BigNumber afvc()
	{
		return new BigNumber(bytes);
	}

	internal override void EncodeTo(CipherState output)
	{
		output.WriteBlob(10, bytes);
	}

	protected override bool ContentEquals(Node2 other)
	{
		TypeTag2 that = other as TypeTag2;
		return that != null && ArrayCopier.AreEqual(bytes, that.bytes);
	}

	protected override int ComputeHashCode()
	{
		return ArrayCopier.GetHashCode(bytes);
	}

	public override string ToString()
	{
		return afvc().ToString();
	}
}
