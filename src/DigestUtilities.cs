using System;

/// <summary>
/// Digests by name or object identifier, and the helpers that finish them.
/// </summary>
internal static class DigestUtilities
{
	/// <summary>
	/// A new digest for a name such as SHA-256 (case and the hyphen do not matter) or for its
	/// object identifier; any other throws ArgumentException.
	/// </summary>
	public static IByteSink ajca(string algorithm)
	{
		switch (algorithm.ToUpperInvariant().Replace("-", ""))
		{
		case "MD5":
		case "1.2.840.113549.2.5":
			return SystemDigest.Md5();
		case "SHA1":
		case "1.3.14.3.2.26":
			return SystemDigest.Sha1();
		case "SHA256":
		case "2.16.840.1.101.3.4.2.1":
			return SystemDigest.Sha256();
		case "SHA384":
		case "2.16.840.1.101.3.4.2.2":
			return SystemDigest.Sha384();
		case "SHA512":
		case "2.16.840.1.101.3.4.2.3":
			return SystemDigest.Sha512();
		case "RIPEMD128":
		case "1.3.36.3.2.2":
			return new Ripemd128Digest();
		case "RIPEMD160":
		case "1.3.36.3.2.1":
			return SystemDigest.Ripemd160();
		}
		throw new UnknownAlgorithmException("Digest " + algorithm + " not recognised.");
	}

	/// <summary>
	/// Finishes the digest and returns its value.
	/// </summary>
	public static byte[] prl(IByteSink digest)
	{
		byte[] result = new byte[digest.Capacity()];
		digest.Read(result, 0);
		return result;
	}

	/// <summary>
	/// The digest of input by the named algorithm.
	/// </summary>
	public static byte[] prl(string algorithm, byte[] input)
	{
		IByteSink digest = ajca(algorithm);
		digest.WriteRange(input, 0, input.Length);
		return prl(digest);
	}
}
