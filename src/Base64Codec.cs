/*
 * Encodes and decodes byte data through one shared DefaultCodec, typed as IStreamReader. Encoding
 * goes through ReadInto, byte-array decoding through ReadAhead, and string decoding through
 * ReadNamed. The array-returning methods gather output in a MemoryStream. The stream methods write
 * to the caller's stream and return the count the codec reports. The string encoders also pass the
 * encoded bytes through BaseEncoder.EncodeLower.
 */
using System.IO;

internal sealed class Base64Codec
{
	/// <summary>
	/// The constructor is private because every member is static.
	/// </summary>
	private Base64Codec()
	{
	}

	/// <summary>
	/// A single codec instance is shared by every call in the process.
	/// </summary>
	private static readonly IStreamReader theHexEncoder = new DefaultCodec();

	public static string EncodeToString(
        byte[]  data)
	{
	    // A null data array fails here on data.Length, before the codec is reached.
	    byte[] bytes = TransformRange(data, 0, data.Length);
		string hex = BaseEncoder.EncodeLower(bytes);
		return hex;
	}

	public static string EncodeRangeToString(
        byte[]  data,
        int     off,
        int     length)
	{
	    byte[] bytes = TransformRange(data, off, length);
		string hex = BaseEncoder.EncodeLower(bytes);
		return hex;
	}

	public static byte[] Transform(
		byte[]  data)
	{
		return TransformRange(data, 0, data.Length);
	}

	public static byte[] TransformRange(
        byte[]  data,
        int     off,
        int     length)
	{
		// The initial capacity assumes two output bytes per input byte. It is only a starting
		// size, and the stream grows if the output is longer.
		var bOut = new MemoryStream(length * 2);
		theHexEncoder.ReadInto(data, off, length, bOut);

		return bOut.ToArray();
	}

	public static int EncodeToStream(
        byte[]  data,
        Stream  outStr)
	{
		return theHexEncoder.ReadInto(data, 0, data.Length, outStr);
	}

	public static int EncodeRangeToStream(
        byte[]  data,
        int     off,
        int     length,
        Stream  outStr)
	{
		return theHexEncoder.ReadInto(data, off, length, outStr);
	}

	public static byte[] Decode(
        byte[] data)
	{
        // The starting capacity rounds half the input up. For example, 5 input bytes give a
        // capacity of 3.
        var bOut = new MemoryStream((data.Length + 1) / 2);
		theHexEncoder.ReadAhead(data, 0, data.Length, bOut);

		return bOut.ToArray();
	}

	public static byte[] DecodeString(
        string hexStr)
	{
        var bOut = new MemoryStream((hexStr.Length + 1) / 2);
		theHexEncoder.ReadNamed(hexStr, bOut);

		return bOut.ToArray();
	}

	public static int DecodeStringToStream(
        string  hexStr,
        Stream  outStr)
	{
		return theHexEncoder.ReadNamed(hexStr, outStr);
	}
}
