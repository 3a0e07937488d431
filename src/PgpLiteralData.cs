using System;
using System.IO;

/// <summary>
/// Literal OpenPGP data: the file's name, its modification time and its bytes.
/// </summary>
internal sealed class PgpLiteralData : ItemListBase
{
	private readonly LiteralDataPacket data;

	public PgpLiteralData(PictureSettings input)
	{
		data = (LiteralDataPacket)input.ReadPacket();
	}

	public string GetFileName()
	{
		return data.GetFileName();
	}

	public DateTime GetModificationTime()
	{
		return data.GetModificationTime();
	}

	public Stream GetInputStream()
	{
		return data.GetInputStream();
	}
}
