using System.IO;

/// <summary>
/// Content for a CMS generator held as bytes: it can be read or written any number of times.
/// </summary>
internal sealed class CmsByteArrayContent : IStreamHolder
{
	private readonly byte[] bytes;

	public CmsByteArrayContent(byte[] bytes)
	{
		this.bytes = bytes;
	}

	public Stream GetStream()
	{
		return new MemoryStream(bytes, false);
	}

	/// <summary>
	/// Writes the content to output.
	/// </summary>
	public void SetStream(Stream output)
	{
		output.Write(bytes, 0, bytes.Length);
	}

	public object GetStreamObject()
	{
		return bytes.Clone();
	}
}
