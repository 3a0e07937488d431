/// <summary>
/// Writes the big-endian integers of TLS record headers into a byte array.
/// </summary>
internal static class ByteWriter
{
	/// <summary>
	/// The 64-bit sequence number, eight bytes.
	/// </summary>
	public static void Write(long value, byte[] buffer, int offset)
	{
		for (int i = 0; i < 8; i++)
		{
			buffer[offset + i] = (byte)(value >> (56 - 8 * i));
		}
	}

	public static void Write(byte value, byte[] buffer, int offset)
	{
		buffer[offset] = value;
	}

	/// <summary>
	/// A 16-bit length, two bytes.
	/// </summary>
	public static void Write(int value, byte[] buffer, int offset)
	{
		buffer[offset] = (byte)(value >> 8);
		buffer[offset + 1] = (byte)value;
	}

	/// <summary>
	/// The protocol version of TLS 1.0, 3.1.
	/// </summary>
	public static void WriteVersion(byte[] buffer, int offset)
	{
		buffer[offset] = 3;
		buffer[offset + 1] = 1;
	}
}
