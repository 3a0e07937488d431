using System;

/// <summary>
/// An ASN.1 BOOLEAN. DER writes true as FF and false as 00; BER reads any non-zero byte as true.
/// </summary>
internal sealed class del : Node2
{
	public static readonly del False = new del(false);

	public static readonly del True = new del(true);

	private readonly bool value;

	private del(bool value)
	{
		this.value = value;
	}

	internal static del FromContents(byte[] contents)
	{
		if (contents.Length != 1)
		{
			throw new ArgumentException("byte value should have 1 byte in it", "contents");
		}
		return contents[0] != 0 ? True : False;
	}

	public static del abhn(bool value)
	{
		return value ? True : False;
	}

	public static del GetInstance(object obj)
	{
		if (obj == null || obj is del)
		{
			return (del)obj;
		}
		throw new ArgumentException("illegal object in GetInstance: " + obj.GetType().Name, "obj");
	}

	public bool IsTrue()
	{
		return value;
	}

	internal override void EncodeTo(CipherState output)
	{
		output.WriteBlob(1, new byte[] { value ? (byte)0xFF : (byte)0 });
	}

	protected override bool ContentEquals(Node2 other)
	{
		del that = other as del;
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
