/*
 * Base for ciphers that hold a key, an IV and a block size and build Element transforms through
 * abstract factory methods. Initialize rejects a null key or IV and stores what ArrayCopier.ajjz
 * returns for each, and the getters hand out ajjz results of the stored arrays. Static helpers
 * turn text into bytes through BaseEncoder.ikq, UTF-8 or big-endian UTF-16.
 */
using System;
using System.Text;

internal abstract class SymmetricCipherBase
{
	protected byte[] keyBytes;

	protected byte[] ivBytes;

	protected int blockSize;

	public abstract Element CreateTransform(int size);

	public abstract Element CreateTransformFromText(string text, int size);

	public abstract Element CreateTransformSized(int keySize, int ivSize);

	public abstract Element CreateTransformFromTextSized(string text, int keySize, int ivSize);

	public abstract Element CreateKeyTransform(int size);

	protected SymmetricCipherBase()
	{
	}

	public virtual void Initialize(byte[] key, byte[] iv, int size)
	{
		bool flag = key == null;
		if (flag)
		{
			throw new ArgumentNullException(StringTable.GetString2(1267740202));
		}
		bool flag2 = iv == null;
		if (flag2)
		{
			throw new ArgumentNullException(StringTable.GetString2(1267740199));
		}
		keyBytes = ArrayCopier.ajjz(key);
		ivBytes = ArrayCopier.ajjz(iv);
		blockSize = size;
	}

	public virtual byte[] GetKey()
	{
		byte[] result = ArrayCopier.ajjz(keyBytes);
		return result;
	}

	public byte[] GetKeyCopy()
	{
		byte[] result = GetKey();
		return result;
	}

	public virtual byte[] GetIv()
	{
		byte[] result = ArrayCopier.ajjz(ivBytes);
		return result;
	}

	public byte[] GetIvCopy()
	{
		byte[] result = GetIv();
		return result;
	}

	public virtual int GetBlockSize()
	{
		int result = blockSize;
		return result;
	}

	public static byte[] EncodeText(char[] text)
	{
		byte[] @byte = BaseEncoder.ikq(text);
		return @byte;
	}

	public static byte[] EncodeText(string text)
	{
		byte[] @byte = BaseEncoder.ikq(text);
		return @byte;
	}

	public static byte[] ToUtf8Bytes(char[] text)
	{
		byte[] result = Encoding.UTF8.GetBytes(text);
		return result;
	}

	public static byte[] ToUtf8Bytes(string text)
	{
		byte[] result = Encoding.UTF8.GetBytes(text);
		return result;
	}

	public static byte[] EncodeBigEndianUnicodeNoPad(char[] text)
	{
		byte[] result = EncodeBigEndianUnicode(text, false);
		return result;
	}

	public static byte[] EncodeBigEndianUnicode(char[] text, bool padEmpty)
	{
		bool flag = text.Length < 1;
		byte[] result;
		if (flag)
		{
			// Empty input gives two zero bytes when padEmpty is set, otherwise an empty array.
			result = new byte[padEmpty ? 2 : 0];
		}
		else
		{
			// One extra char of room leaves two zero bytes at the end: "AB" gives 00 41 00 42 00
			// 00.
			byte[] array = new byte[(text.Length + 1) * 2];
			Encoding.BigEndianUnicode.GetBytes(text, 0, text.Length, array, 0);
			result = array;
		}
		return result;
	}
}
