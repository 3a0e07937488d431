using System;
using System.Text;

/// <summary>
/// The TLS 1.0 block cipher record protection (RFC 2246, 6.2.3.2 and 6.3): the key block comes
/// from the master secret by the PRF with "key expansion"; a record gets its MAC, then padding (a
/// random number of extra blocks, each pad byte the pad length), then CBC encryption.
/// </summary>
internal sealed class BlockCipher : IImageTransform
{
	private readonly IRecordSink context;

	private readonly IDigestCalculator encryptCipher;

	private readonly IDigestCalculator decryptCipher;

	private readonly RecordProtector writeMac;

	private readonly RecordProtector readMac;

	public BlockCipher(IRecordSink context, IDigestCalculator encryptCipher, IDigestCalculator decryptCipher, IByteSink writeDigest, IByteSink readDigest, int cipherKeySize)
	{
		this.context = context;
		this.encryptCipher = encryptCipher;
		this.decryptCipher = decryptCipher;
		int encryptBlock = encryptCipher.GetBlockSize();
		int decryptBlock = decryptCipher.GetBlockSize();
		int size = 2 * cipherKeySize + writeDigest.Capacity() + readDigest.Capacity() + encryptBlock + decryptBlock;
		Scope parameters = context.GetScope();
		byte[] seed = new byte[parameters.GetServerRandom().Length + parameters.GetClientRandom().Length];
		parameters.GetServerRandom().CopyTo(seed, 0);
		parameters.GetClientRandom().CopyTo(seed, parameters.GetServerRandom().Length);
		byte[] keyBlock = Prf(parameters.GetMasterSecret(), "key expansion", seed, size);
		int offset = 0;
		writeMac = new RecordProtector(writeDigest, keyBlock, offset, writeDigest.Capacity());
		offset += writeDigest.Capacity();
		readMac = new RecordProtector(readDigest, keyBlock, offset, readDigest.Capacity());
		offset += readDigest.Capacity();
		KeyMaterial encryptKey = new KeyMaterial(keyBlock, offset, cipherKeySize);
		offset += cipherKeySize;
		KeyMaterial decryptKey = new KeyMaterial(keyBlock, offset, cipherKeySize);
		offset += cipherKeySize;
		byte[] encryptIV = new byte[encryptBlock];
		Array.Copy(keyBlock, offset, encryptIV, 0, encryptBlock);
		offset += encryptBlock;
		byte[] decryptIV = new byte[decryptBlock];
		Array.Copy(keyBlock, offset, decryptIV, 0, decryptBlock);
		encryptCipher.Begin(true, new ParametersWithIV(encryptKey, encryptIV));
		decryptCipher.Begin(false, new ParametersWithIV(decryptKey, decryptIV));
	}

	/// <summary>
	/// The TLS 1.0 PRF: P_MD5 of the secret's first half XOR P_SHA1 of its second half (the halves
	/// share the middle byte of an odd length), each over label + seed.
	/// </summary>
	internal static byte[] Prf(byte[] secret, string label, byte[] seed, int size)
	{
		byte[] labelSeed = new byte[label.Length + seed.Length];
		Encoding.ASCII.GetBytes(label).CopyTo(labelSeed, 0);
		seed.CopyTo(labelSeed, label.Length);
		int half = (secret.Length + 1) / 2;
		byte[] s1 = new byte[half];
		byte[] s2 = new byte[half];
		Array.Copy(secret, 0, s1, 0, half);
		Array.Copy(secret, secret.Length - half, s2, 0, half);
		byte[] md5 = PHash(SystemDigest.Md5(), s1, labelSeed, size);
		byte[] sha1 = PHash(SystemDigest.Sha1(), s2, labelSeed, size);
		for (int i = 0; i < size; i++)
		{
			md5[i] ^= sha1[i];
		}
		return md5;
	}

	/// <summary>
	/// P_hash: HMAC(secret, A(i) + seed) for A(0) = seed, A(i) = HMAC(secret, A(i-1)).
	/// </summary>
	private static byte[] PHash(IByteSink digest, byte[] secret, byte[] seed, int size)
	{
		RecordCipher mac = new RecordCipher(digest);
		mac.Init(new KeyMaterial(secret));
		byte[] output = new byte[size];
		byte[] a = seed;
		for (int position = 0; position < size;)
		{
			mac.Update(a, 0, a.Length);
			a = CryptoUtil.DoFinal(mac);
			mac.Update(a, 0, a.Length);
			mac.Update(seed, 0, seed.Length);
			byte[] chunk = CryptoUtil.DoFinal(mac);
			int length = Math.Min(chunk.Length, size - position);
			Array.Copy(chunk, 0, output, position, length);
			position += length;
		}
		return output;
	}

	public byte[] Apply(ImageBuffer type, byte[] plaintext, int offset, int length)
	{
		int blockSize = encryptCipher.GetBlockSize();
		int macSize = writeMac.GetBlockSize();
		int minPadding = blockSize - (length + macSize + 1) % blockSize;
		int maxExtraBlocks = (255 - minPadding) / blockSize;
		int padding = minPadding + Math.Min(LowestBitSet(context.GetContext().Next()), maxExtraBlocks) * blockSize;
		int total = length + macSize + padding + 1;
		byte[] output = new byte[total];
		Array.Copy(plaintext, offset, output, 0, length);
		byte[] mac = writeMac.Protect(type, plaintext, offset, length);
		Array.Copy(mac, 0, output, length, mac.Length);
		for (int i = length + mac.Length; i < total; i++)
		{
			output[i] = (byte)padding;
		}
		for (int i = 0; i < total; i += blockSize)
		{
			encryptCipher.Compute(output, i, output, i);
		}
		return output;
	}

	/// <summary>
	/// Every pad byte must equal the pad length and the MAC must match, else a fatal alert.
	/// </summary>
	public byte[] ApplyInverse(ImageBuffer type, byte[] ciphertext, int offset, int length)
	{
		int blockSize = decryptCipher.GetBlockSize();
		int macSize = readMac.GetBlockSize();
		if (length < Math.Max(blockSize, macSize + 1))
		{
			throw new UnsupportedCipherException(ErrorCode.DecodeError);
		}
		if (length % blockSize != 0)
		{
			throw new UnsupportedCipherException(ErrorCode.DecryptionFailed);
		}
		for (int i = 0; i < length; i += blockSize)
		{
			decryptCipher.Compute(ciphertext, offset + i, ciphertext, offset + i);
		}
		int last = offset + length - 1;
		byte padByte = ciphertext[last];
		int padding = padByte;
		if (padding > length - macSize - 1)
		{
			throw new UnsupportedCipherException(ErrorCode.DecryptionFailed);
		}
		int difference = 0;
		for (int i = last - padding; i < last; i++)
		{
			difference |= ciphertext[i] ^ padByte;
		}
		if (difference != 0)
		{
			throw new UnsupportedCipherException(ErrorCode.DecryptionFailed);
		}
		int plaintextLength = length - macSize - padding - 1;
		byte[] mac = readMac.Protect(type, ciphertext, offset, plaintextLength);
		for (int i = 0; i < macSize; i++)
		{
			difference |= mac[i] ^ ciphertext[offset + plaintextLength + i];
		}
		if (difference != 0)
		{
			throw new UnsupportedCipherException(ErrorCode.BadRecordMac);
		}
		byte[] plaintext = new byte[plaintextLength];
		Array.Copy(ciphertext, offset, plaintext, 0, plaintextLength);
		return plaintext;
	}

	/// <summary>
	/// The count of low zero bits (32 for 0): a geometric choice of extra padding blocks.
	/// </summary>
	private static int LowestBitSet(int x)
	{
		if (x == 0)
		{
			return 32;
		}
		int n = 0;
		while ((x & 1) == 0)
		{
			n++;
			x >>= 1;
		}
		return n;
	}
}
