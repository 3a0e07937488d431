using System;

/// <summary>
/// The CMS enveloped-data helper: it makes the ciphers that an algorithm identifier names.
/// </summary>
internal sealed partial class CipherRegistry
{
	internal static readonly CipherRegistry kpu = new CipherRegistry();

	private CipherRegistry()
	{
	}

	/// <summary>
	/// The key wrap that a key-encryption algorithm identifier names: the AES key wrap (RFC 3394)
	/// for the three AES wrap identifiers; any other (no engine for it here) throws.
	/// </summary>
	internal StreamCipher aibi(string algorithm)
	{
		if (algorithm == AesOids.SubOid5Child5.GetId() || algorithm == AesOids.SubOid5Child12.GetId() || algorithm == AesOids.SubOid5Child19.GetId())
		{
			return new KeyWrapCipher(new RawEngine());
		}
		throw new ArgumentException("Wrapper " + algorithm + " not recognised.");
	}
}
