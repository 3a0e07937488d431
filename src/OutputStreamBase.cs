using System.IO;

/// <summary>
/// A write-only stream that passes every byte on to the stream it wraps.
/// </summary>
internal class OutputStreamBase : BaseOutputStream
{
	protected readonly Stream output;

	public OutputStreamBase(Stream output)
	{
		this.output = output;
	}

	public override void Write(byte[] buffer, int offset, int count)
	{
		output.Write(buffer, offset, count);
	}

	public override void WriteByte(byte value)
	{
		output.WriteByte(value);
	}

	public override void Flush()
	{
		output.Flush();
	}
}
