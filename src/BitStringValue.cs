/*
 * Holds a non-negative big number and writes it as a 16-bit bit length followed by its magnitude
 * bytes; the stream constructor reads the same layout back.
 */
using System;

internal sealed class BitStringValue : Encodable
{
	private readonly BigNumber value;
	public BitStringValue(PictureSettings @in)
	{
		if (@in == null)
		{
			throw new System.ArgumentNullException(StringTable.GetString2(1267759550));
		}

		int intLen;
		// Two bytes, high byte first, give the bit count, and storage rounds up to whole bytes, so
		// 9 bits read (9+7)/8 = 2 bytes.
		intLen = @in.ReadByte() << 8 | (int) (@in.ReadByte());
		byte[] res = new byte[(intLen + 7) / 8];
		@in.ReadFully(res);
		value = new BigNumber(1, res);
	}

	public BitStringValue(BigNumber @in)
	{
		if (@in == null)
		{
			throw new System.ArgumentNullException(StringTable.GetString2(1267759531));
		}

		if (@in.GetSign() < 0)
		{
			throw new System.ArgumentException(StringTable.GetString2(1267759520), StringTable.GetString2(1267759490));
		}

		value = @in;
	}

	public BigNumber GetValue()
	{
		return value;
	}

	public override void WriteTo(DigestWriter stream)
	{
		stream.WriteShort((short)(value.BitLength()));
		stream.WriteBytes(value.GetMagnitude());
	}

    internal static void WriteValue(DigestWriter stream, BigNumber v)
    {
        stream.WriteShort((short)v.BitLength());
        stream.WriteBytes(v.GetMagnitude());
    }
}
