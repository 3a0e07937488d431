/*
 * Adapts a .NET HashAlgorithm to the IByteSink digest interface. Write and WriteRange feed bytes
 * through TransformBlock. Read finishes the computation and copies the digest out, then calls
 * Reset, which disposes the algorithm and builds a fresh one from the stored factory so the same
 * object can hash the next message. The factory methods fix each algorithm's name and block
 * length.
 */
using System;

/// <summary>
/// A message digest that the .NET Framework computes (MD5, SHA-1, SHA-2, RIPEMD-160), fed
/// incrementally: Read finishes the digest and starts a new one.
/// </summary>
internal sealed class SystemDigest : IByteSink
{
	private readonly string name;

	/// <summary>
	/// Kept so that Reset can replace the disposed algorithm with a new instance.
	/// </summary>
	private readonly Func<System.Security.Cryptography.HashAlgorithm> create;

	/// <summary>
	/// Block length in bytes, as returned by GetByteLength: 64 for MD5, SHA-1, SHA-256 and
	/// RIPEMD-160, and 128 for SHA-384 and SHA-512.
	/// </summary>
	private readonly int byteLength;

	private System.Security.Cryptography.HashAlgorithm hash;

	private SystemDigest(string name, Func<System.Security.Cryptography.HashAlgorithm> create, int byteLength)
	{
		this.name = name;
		this.create = create;
		this.byteLength = byteLength;
		hash = create();
	}

	public static SystemDigest Md5()
	{
		return new SystemDigest("MD5", System.Security.Cryptography.MD5.Create, 64);
	}

	public static SystemDigest Sha1()
	{
		return new SystemDigest("SHA-1", System.Security.Cryptography.SHA1.Create, 64);
	}

	public static SystemDigest Sha256()
	{
		return new SystemDigest("SHA-256", System.Security.Cryptography.SHA256.Create, 64);
	}

	public static SystemDigest Sha384()
	{
		return new SystemDigest("SHA-384", System.Security.Cryptography.SHA384.Create, 128);
	}

	public static SystemDigest Sha512()
	{
		return new SystemDigest("SHA-512", System.Security.Cryptography.SHA512.Create, 128);
	}

	public static SystemDigest Ripemd160()
	{
		return new SystemDigest("RIPEMD160", () => new System.Security.Cryptography.RIPEMD160Managed(), 64);
	}

	public string Name
	{
		get { return name; }
	}

	public int Capacity()
	{
		// HashSize is in bits, so SHA-256 gives 256 / 8 = 32 bytes.
		return hash.HashSize / 8;
	}

	public int GetByteLength()
	{
		return byteLength;
	}

	public void Write(byte value)
	{
		hash.TransformBlock(new byte[] { value }, 0, 1, null, 0);
	}

	public void WriteRange(byte[] buffer, int offset, int count)
	{
		hash.TransformBlock(buffer, offset, count, null, 0);
	}

	public int Read(byte[] buffer, int offset)
	{
		// Closes the computation with an empty final block. The buffer needs room for the whole
		// digest from offset, for example 20 bytes for SHA-1.
		hash.TransformFinalBlock(new byte[0], 0, 0);
		byte[] digest = hash.Hash;
		Array.Copy(digest, 0, buffer, offset, digest.Length);
		Reset();
		return digest.Length;
	}

	public void Reset()
	{
		hash.Dispose();
		hash = create();
	}
}
