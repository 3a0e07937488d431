/// <summary>
/// Reads bit fields from a byte array, taking bits from the low end of each byte upward; when a
/// field spans bytes, its earlier bits land in its higher positions. Any read at or past the end
/// returns 0, and Reset rewinds to the first bit.
/// </summary>
internal sealed class BitReader4
{
	private byte[] data;

	private int byteIndex;

	private int bitIndex;

	public BitReader4(byte[] data)
	{
		this.data = data;
		Reset();
	}

	public bool IsAtEnd()
	{
		bool result = byteIndex >= data.Length;
		return result;
	}

	public void Reset()
	{
		byteIndex = 0;
		bitIndex = 0;
	}

	public int ReadBits(int count)
	{
		int result;
		bool flag = IsAtEnd();
		if (flag)
		{
			result = 0;
		}
		else
		{
			bool flag2 = bitIndex + count <= 8;
			int num;
			if (flag2)
			{
				// Field inside one byte: byte 0xB4 with bitIndex 2 and count 3 gives (0xB4 >> 2) &
				// 7 = 5.
				num = ((data[byteIndex] >> bitIndex) & ((1 << count) - 1));
				bitIndex += count;
				bool flag3 = bitIndex > 7;
				if (flag3)
				{
					bitIndex = 0;
					byteIndex++;
				}
			}
			else
			{
				num = data[byteIndex] >> bitIndex;
				count -= 8 - bitIndex;
				bitIndex = 0;
				byteIndex++;
				while (count >= 8 && !IsAtEnd())
				{
					num = (num << 8) | ReadByte();
					count -= 8;
				}
				bool flag4 = count > 0 && !IsAtEnd();
				if (flag4)
				{
					num = ((num << count) | (data[byteIndex] & ((1 << count) - 1)));
					bitIndex = count;
				}
			}
			result = num;
		}
		return result;
	}

	public int ReadByte()
	{
		bool flag = !IsAtEnd();
		int result;
		if (flag)
		{
			bitIndex = 0;
			result = data[byteIndex++];
		}
		else
		{
			result = 0;
		}
		return result;
	}
}
