/*
 * Maps OpenPGP symmetric cipher and hash algorithm values to the algorithm names used to create
 * ciphers and digests, and gives each cipher's key length. Each of the three methods throws
 * MissingPropertyException for a value it has no case for.
 */
using System;

/// <summary>
/// The names and key sizes of OpenPGP's algorithms, as CipherUtilities and DigestUtilities know them.
/// </summary>
internal static class AlgorithmNames
{
	public static string GetName(CipherAlgorithm algorithm)
	{
		switch (algorithm)
		{
		// The Null cipher has no name and gives null instead of throwing.
		case CipherAlgorithm.Null:
			return null;
		case CipherAlgorithm.TripleDes:
			return "DESEDE";
		case CipherAlgorithm.Idea:
			return "IDEA";
		case CipherAlgorithm.Cast5:
			return "CAST5";
		case CipherAlgorithm.Blowfish:
			return "Blowfish";
		case CipherAlgorithm.Safer:
			return "SAFER";
		case CipherAlgorithm.Des:
			return "DES";
		// The three AES sizes share one name, and GetKeySize tells them apart.
		case CipherAlgorithm.Aes128:
		case CipherAlgorithm.Aes192:
		case CipherAlgorithm.Aes256:
			return "AES";
		case CipherAlgorithm.Twofish:
			return "Twofish";
		}
		throw new MissingPropertyException("unknown symmetric algorithm: " + algorithm);
	}

	public static string GetName(DigestAlgorithm algorithm)
	{
		switch (algorithm)
		{
		case DigestAlgorithm.Sha1:
			return "SHA1";
		case DigestAlgorithm.MD2:
			return "MD2";
		case DigestAlgorithm.MD5:
			return "MD5";
		case DigestAlgorithm.RipeMD160:
			return "RIPEMD160";
		case DigestAlgorithm.Sha224:
			return "SHA224";
		case DigestAlgorithm.Sha256:
			return "SHA256";
		case DigestAlgorithm.Sha384:
			return "SHA384";
		case DigestAlgorithm.Sha512:
			return "SHA512";
		}
		throw new MissingPropertyException("unknown hash algorithm tag in GetDigestName: " + algorithm);
	}

	/// <summary>
	/// The key size in bits.
	/// </summary>
	public static int GetKeySize(CipherAlgorithm algorithm)
	{
		switch (algorithm)
		{
		// A DES key is counted with its parity bits, so it is 64 bits rather than 56.
		case CipherAlgorithm.Des:
			return 64;
		case CipherAlgorithm.Idea:
		case CipherAlgorithm.Cast5:
		case CipherAlgorithm.Blowfish:
		case CipherAlgorithm.Safer:
		case CipherAlgorithm.Aes128:
			return 128;
		// Triple DES is counted as three 64-bit DES keys, which gives 192 bits.
		case CipherAlgorithm.TripleDes:
		case CipherAlgorithm.Aes192:
			return 192;
		case CipherAlgorithm.Aes256:
		case CipherAlgorithm.Twofish:
			return 256;
		}
		throw new MissingPropertyException("unknown symmetric algorithm: " + algorithm);
	}
}
