using System;
using System.Text;

/// <summary>
/// The literal data packet (RFC 4880, 5.9): the format ('b' binary, 't' text, 'u' UTF-8 text),
/// the file name, the modification time in seconds since 1970, then the data.
/// </summary>
internal sealed class LiteralDataPacket : PictureBase
{
	private readonly int format;

	private readonly byte[] fileName;

	private readonly long modificationTime;

	public LiteralDataPacket(PictureSettings input) : base(input)
	{
		format = input.ReadByte();
		fileName = new byte[input.ReadByte()];
		input.ReadFully(fileName);
		modificationTime = (uint)PictureSettings.ReadInt(input);
	}

	public string GetFileName()
	{
		return Encoding.UTF8.GetString(fileName);
	}

	public DateTime GetModificationTime()
	{
		return new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc).AddSeconds(modificationTime);
	}
}
