using System;
using System.IO;

/// <summary>
/// Helpers of the CMS generators.
/// </summary>
internal static class DataAdapter
{
	/// <summary>
	/// A stream that writes what it gets as a BER constructed OCTET STRING (in the context tag
	/// [tagNo] where tagged), in DER OCTET STRING chunks of bufferSize bytes (1000 for 0). Closing
	/// it writes the last chunk and the end of the value.
	/// </summary>
	public static Stream CreateOctetOutputStream(Stream output, int tagNo, bool isExplicit, int bufferSize)
	{
		return new OctetStream(new OctetGenerator(output, tagNo, isExplicit), bufferSize > 0 ? bufferSize : 1000);
	}

	/// <summary>
	/// The CMS ContentInfo that data holds.
	/// </summary>
	public static DataSource tvm(byte[] data)
	{
		return tvm(new MemoryStream(data, false));
	}

	/// <summary>
	/// The CMS ContentInfo read from input; a malformed one throws CmsException.
	/// </summary>
	public static DataSource tvm(Stream input)
	{
		try
		{
			return DataSource.GetInstance(new BlobStream(input).pav());
		}
		catch (IOException e)
		{
			throw new CmsException("IOException reading content.", e);
		}
		catch (InvalidCastException e)
		{
			throw new CmsException("Malformed content.", e);
		}
		catch (ArgumentException e)
		{
			throw new CmsException("Malformed content.", e);
		}
	}

	private sealed class OctetGenerator : BerGenerator
	{
		internal OctetGenerator(Stream output, int tagNo, bool isExplicit) : base(output, tagNo, isExplicit)
		{
			mem(0x24);
		}
	}

	private sealed class OctetStream : BaseOutputStream
	{
		private readonly BerGenerator generator;

		private readonly CipherState writer;

		private readonly byte[] chunk;

		private int filled;

		private bool closed;

		internal OctetStream(BerGenerator generator, int size)
		{
			this.generator = generator;
			writer = new CipherState(generator.Contents());
			chunk = new byte[size];
		}

		public override void WriteByte(byte value)
		{
			chunk[filled++] = value;
			if (filled == chunk.Length)
			{
				writer.WriteBlob(0x04, chunk);
				filled = 0;
			}
		}

		public override void Write(byte[] buffer, int offset, int count)
		{
			while (count > 0)
			{
				int part = Math.Min(count, chunk.Length - filled);
				Array.Copy(buffer, offset, chunk, filled, part);
				filled += part;
				offset += part;
				count -= part;
				if (filled == chunk.Length)
				{
					writer.WriteBlob(0x04, chunk);
					filled = 0;
				}
			}
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && !closed)
			{
				closed = true;
				if (filled != 0)
				{
					writer.WriteSegment(0x04, chunk, 0, filled);
				}
				generator.Finish();
			}
			base.Dispose(disposing);
		}
	}
}
