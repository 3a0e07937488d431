/// <summary>
/// Gathers rows eight at a time into per-block buffers, validating each full block before
/// advancing, until context.aeln blocks are done or rows run short.
/// </summary>
internal sealed class BlockDecoder
{
	private DecodeContext context;

	private int blockIndex;

	private int rowCount;

	private bool positionAdjusted;

	private byte[][][] buffers = new byte[10][][];

	public BlockDecoder(DecodeContext context)
	{
		this.context = context;
		for (int i = 0; i < context.aekn; i++)
		{
			buffers[i] = BufferFactory.ajpz(context.alxl()[i].GetLimit() * 8, context.alxl()[i].GetLength() * 8);
		}
	}

	public void Reset(ResetMode mode)
	{
		if (!context.aekv)
		{
			blockIndex = 0;
			rowCount = 0;
			positionAdjusted = false;
			if (mode != 0)
			{
				context.tlv(ErrorCode2.UnexpectedReset);
			}
		}
	}

	public void WriteBlock(byte[][] rows, ref int position, int count)
	{
		while (blockIndex < context.aeln)
		{
			if (rowCount < 8)
			{
				context.aema.fad(rows, ref position, count, buffers, ref rowCount, 8);
			}
			// Fewer than 8 rows means input ran out, so the partial count is kept for the next
			// call.
			if (rowCount != 8)
			{
				break;
			}
			if (!context.aemb.Validate(buffers))
			{
				// Position steps back only once across repeated failures, and the next block that
				// validates restores it.
				if (!positionAdjusted)
				{
					position--;
					positionAdjusted = true;
				}
				break;
			}
			if (positionAdjusted)
			{
				position++;
				positionAdjusted = false;
			}
			rowCount = 0;
			blockIndex++;
		}
	}
}
