using System;
using System.IO;

/// <summary>
/// A write-only stream that passes every byte on to the stream it wraps.
/// </summary>
internal class OutputStreamBase : Stream
{
	protected readonly Stream output;

	public OutputStreamBase(Stream output)
	{
		this.output = output;
	}

	public override bool CanRead
	{
		get { return false; }
	}

	public override bool CanSeek
	{
		get { return false; }
	}

	public override bool CanWrite
	{
		get { return true; }
	}

	public override long Length
	{
		get { throw new NotSupportedException(); }
	}

	public override long Position
	{
		get { throw new NotSupportedException(); }
		set { throw new NotSupportedException(); }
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

	public override int Read(byte[] buffer, int offset, int count)
	{
		throw new NotSupportedException();
	}

	public override long Seek(long offset, SeekOrigin origin)
	{
		throw new NotSupportedException();
	}

	public override void SetLength(long value)
	{
		throw new NotSupportedException();
	}
}
