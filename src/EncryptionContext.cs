using System;
using System.Security.Cryptography;

/// <summary>
/// A source of random numbers for keys, padding and signatures. It is a Random, so callers that
/// take a Random accept it, but every byte comes from the system's cryptographic generator.
/// </summary>
internal class EncryptionContext : Random
{
	private readonly RandomNumberGenerator generator = RandomNumberGenerator.Create();

	public EncryptionContext()
	{
	}

	public override void NextBytes(byte[] buffer)
	{
		generator.GetBytes(buffer);
	}

	/// <summary>
	/// Fills buffer[offset .. offset + length) and leaves the rest as it is.
	/// </summary>
	public void NextBytes(byte[] buffer, int offset, int length)
	{
		byte[] random = new byte[length];
		generator.GetBytes(random);
		Array.Copy(random, 0, buffer, offset, length);
	}

	public override int Next()
	{
		return (int)(NextUInt() & int.MaxValue);
	}

	protected override double Sample()
	{
		// 53 random bits give every double in [0, 1) that the format can hold at that spacing.
		return ((ulong)NextUInt() << 21 ^ NextUInt() >> 11) / (double)(1UL << 53);
	}

	private uint NextUInt()
	{
		byte[] four = new byte[4];
		generator.GetBytes(four);
		return BitConverter.ToUInt32(four, 0);
	}
}
