using System;

/// <summary>
/// A secret key's bytes, kept as a copy of what the caller gave.
/// </summary>
internal class KeyMaterial : Element
{
	private readonly byte[] key;

	public KeyMaterial(byte[] key) : this(key, 0, key.Length)
	{
	}

	public KeyMaterial(byte[] key, int offset, int length)
	{
		this.key = new byte[length];
		Array.Copy(key, offset, this.key, 0, length);
	}

	/// <summary>
	/// A copy of the key bytes.
	/// </summary>
	public byte[] rss()
	{
		return (byte[])key.Clone();
	}
}
