/*
 * Represents an ASN.1 BOOLEAN by two shared instances, True and False, behind a private
 * constructor, so every factory returns one of the two and equality compares the held flag.
 */
using System;

/// <summary>
/// An ASN.1 BOOLEAN. DER writes true as FF and false as 00; BER reads any non-zero byte as true.
/// </summary>
internal sealed class BooleanValue : Node2
{
	public static readonly BooleanValue False = new BooleanValue(false);

	public static readonly BooleanValue True = new BooleanValue(true);

	private readonly bool value;

	private BooleanValue(bool value)
	{
		this.value = value;
	}

	internal static BooleanValue FromContents(byte[] contents)
	{
		if (contents.Length != 1)
		{
			throw new ArgumentException("byte value should have 1 byte in it", "contents");
		}
		return contents[0] != 0 ? True : False;
	}

	public static BooleanValue abhn(bool value)
	{
		return value ? True : False;
	}

	public static BooleanValue GetInstance(object obj)
	{
		// Null passes through as null; anything other than a BooleanValue throws
		// ArgumentException.
		if (obj == null || obj is BooleanValue)
		{
			return (BooleanValue)obj;
		}
		throw new ArgumentException("illegal object in GetInstance: " + obj.GetType().Name, "obj");
	}

	public bool IsTrue()
	{
		return value;
	}

	internal override void EncodeTo(CipherState output)
	{
		// Tag 1 is the universal BOOLEAN tag; the content is a single byte.
		output.WriteBlob(1, new byte[] { value ? (byte)0xFF : (byte)0 });
	}

	protected override bool ContentEquals(Node2 other)
	{
		BooleanValue that = other as BooleanValue;
		return that != null && value == that.value;
	}

	protected override int ComputeHashCode()
	{
		return value.GetHashCode();
	}

	public override string ToString()
	{
		return value ? "TRUE" : "FALSE";
	}
}
