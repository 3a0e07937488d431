/*
 * Wraps a source reader with an encrypted flag and a position, and passes those values to the
 * reader when opening streams or reading a data node.
 */
using System.IO;



internal sealed class StreamWrapper : ICounted
{
	private bool encrypted;
	private int position;
	private SourceReader reader;
	[System.Obsolete]
	internal StreamWrapper(int type, int position, Stream @in):this((type & 32) != 0, position, new SourceReader(@in))
	{
	}
	internal StreamWrapper(bool encrypted, int position, SourceReader @in)
	{
		this.encrypted = encrypted;
		this.position = position;
		this.reader = @in;
	}
	public bool IsEnabled()
	{
		return encrypted;
	}
	[System.Runtime.CompilerServices.SpecialName]
	public int GetCount()
	{
		return position;
	}
	public IStreamProvider GetItem(int pos, bool rd)
	{
		if (!rd)
		{
			return reader.OpenStream(encrypted, pos);
		}
		else
		{
			// Read mode is only allowed when encrypted; otherwise an IOException is thrown.
			if (!encrypted)
			{
				throw new System.IO.IOException(StringTable.GetString2(1267938194));
			}
			return reader.__n6776d609ad09e1c65cc6f2d5();
		}
	}
	public Node2 GetStreamSource()
	{
		try
		{
			return reader.ReadData(encrypted, position);
		}
		catch (System.IO.IOException e)
		{
			// IO failures are rethrown as a format error that keeps only the message.
			throw new FormatErrorException(e.Message);
		}
	}
}
