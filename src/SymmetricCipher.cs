using System;
using System.Runtime.InteropServices;
using System.Security.Cryptography;

//
// Summary:
//     Represents the abstract class from which all implementations of symmetric algorithms
//     must inherit.
[ComVisible(true)]
public abstract class SymmetricCipher : System.Security.Cryptography.SymmetricAlgorithm
{
	/// <summary>
	/// Initializes a new instance of the <see cref="SymmetricCipher"/> class.
	/// </summary>
	protected SymmetricCipher()
	{
		// Defaults equal the only legal sizes set below: a 256-bit key, a 64-bit block and an
		// 8-bit feedback size.
		KeySizeValue = 256;
		BlockSizeValue = 64;
		FeedbackSizeValue = 8;
		LegalKeySizesValue = new KeySizes[1];
		// Minimum and maximum are both 256 with a step of zero, so 256 bits (32 bytes) is the only
		// key length the setter accepts.
		LegalKeySizesValue[0] = new KeySizes(256, 256, 0);
		LegalBlockSizesValue = new KeySizes[1];
		LegalBlockSizesValue[0] = new KeySizes(64, 64, 0);
	}


	/// <summary>
	/// Creates the default cryptographic object used to perform the symmetric algorithm.
	/// </summary>
	/// <returns>A cryptographic object.</returns>
	public static SymmetricCipher Create()
	{
		SymmetricCipher cipher = CreateByName(StringTable.GetString2(1268171233));
		return cipher;
	}


	/// <summary>
	/// Creates a cryptographic object to perform the specified symmetric algorithm.
	/// </summary>
	/// <param name="algName">The name of the specific implementation to use.</param>
	/// <returns>A cryptographic object.</returns>
	public static SymmetricCipher CreateByName(System.String algName)
	{
		// CryptoConfig.CreateFromName returns null for an unknown name, and the cast lets that
		// null through; a registered name of an unrelated type throws InvalidCastException.
		SymmetricCipher cipher = (SymmetricCipher)System.Security.Cryptography.CryptoConfig.CreateFromName(algName);
		return cipher;
	}

	/// <summary>
	/// Gets or sets the secret key for the symmetric algorithm.
	/// </summary>
	/// <returns>The secret key to use for the symmetric algorithm.</returns>
	/// <exception cref="System.ArgumentNullException">value is null.</exception>
	/// <exception cref="System.Security.Cryptography.CryptographicException">value is not a valid key size for the algorithm.</exception>
	public override byte[] Key
	{
		get
		{
			// The key is generated on first read, so reading Key before setting it never returns
			// null.
			bool isMissing = this.KeyValue == null;
			if (isMissing)
			{
				GenerateKey();
			}
			// A copy is returned so callers cannot alter the stored key through the array they
			// receive.
			byte[] key = (byte[])KeyValue.Clone();
			return key;
		}
		set
		{
			bool isNull = (value == null);
			if (isNull)
			{
				throw new ArgumentNullException(StringTable.GetString2(1268171206));
			}
			// The check is in bits: a 32-byte array gives 256 and passes, while 31 bytes give 248
			// and throw.
			bool isInvalid = !ValidKeySize(value.Length * 8);
			if (isInvalid)
			{
				throw new CryptographicException(StringTable.GetString2(1268171196));
			}

			// The caller's array is copied, so later writes to it do not change the key.
			KeyValue = (byte[])value.Clone();
		}
	}

}
