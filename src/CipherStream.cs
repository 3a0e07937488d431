using System;
using System.IO;

/// <summary>
/// Reads a stream through a cipher: the bytes read are what the cipher gives for the stream's
/// bytes, its final block at the stream's end.
/// </summary>
internal sealed class CipherStream : ReadOnlyStream
{
	private readonly Stream input;

	private readonly BufferBase cipher;

	private byte[] buffer;

	private int position;

	private bool ended;

	public CipherStream(Stream input, BufferBase cipher)
	{
		this.input = input;
		this.cipher = cipher;
	}

	private bool Fill()
	{
		byte[] chunk = new byte[4096];
		while (!ended)
		{
			int read = input.Read(chunk, 0, chunk.Length);
			byte[] output;
			if (read < 1)
			{
				ended = true;
				output = cipher.FinishBytes();
			}
			else
			{
				output = cipher.ProcessBytes(chunk, 0, read);
			}
			if (output != null && output.Length > 0)
			{
				buffer = output;
				position = 0;
				return true;
			}
		}
		return false;
	}

	public override int Read(byte[] destination, int offset, int count)
	{
		if (count == 0 || ((buffer == null || position >= buffer.Length) && !Fill()))
		{
			return 0;
		}
		int length = Math.Min(count, buffer.Length - position);
		Array.Copy(buffer, position, destination, offset, length);
		position += length;
		return length;
	}

	public override int ReadByte()
	{
		if ((buffer == null || position >= buffer.Length) && !Fill())
		{
			return -1;
		}
		return buffer[position++];
	}
}
