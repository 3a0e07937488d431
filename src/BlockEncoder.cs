/*
 * Gathers blocks of coefficients from component sample rows and hands them, one group at a time,
 * to context.aemg.EncodeBlock. Blocks come straight from the rows in PassThrough, or from
 * whole-image buffers that are filled in a first pass (SaveAndPass) and read again later
 * (CrankDestination). With A_1 the constructor allocates those buffers; otherwise it builds the
 * ten-block scratch set and leaves wholeImage[0] null, and SetFormat checks this against the mode.
 * Call SetFormat before Validate; each Validate call then works through one row group and returns
 * false when EncodeBlock refuses a group, so the next call can resume there.
 */
using System;
using System.Collections;
using System.Collections.Generic;

internal sealed class BlockEncoder : IFormatSink
{
	private ResetMode bufferMode;

	private DecodeContext context;

	/// <summary>
	/// Index of the current row group, compared with context.aeln - 1 to find the last one;
	/// SetFormat zeroes it and each finished group adds one.
	/// </summary>
	private int rowNumber;

	/// <summary>
	/// Together with rowOffset, the place to resume in the group after EncodeBlock returned false;
	/// StartRow zeroes both.
	/// </summary>
	private int columnOffset;

	private int rowOffset;

	private int rowsInGroup;

	/// <summary>
	/// Ten slots, so the blocks gathered for one EncodeBlock call must number at most ten.
	/// </summary>
	private Coefficient[][] blockBuffer = new Coefficient[10][];

	private WholeImageArray<Coefficient>[] wholeImage = new WholeImageArray<Coefficient>[10];

	public BlockEncoder(DecodeContext A_0, bool A_1)
	{
		context = A_0;
		int i;
		int num;
		int num2;
		Coefficient[] array;
		if (A_1)
		{
			for (i = 0; i < A_0.aekn; i++)
			{
				wholeImage[i] = BufferFactory.ajpy(ScanOrder.qxx(A_0.alxl()[i].GetLimit(), A_0.alxl()[i].GetOffset()), ScanOrder.qxx(A_0.alxl()[i].Columns, A_0.alxl()[i].GetLength()));
				wholeImage[i].trh(A_0);
			}
			return;
		}
		array = new Coefficient[10];
		for (int j = 0; j < 10; j++)
		{
			array[j] = new Coefficient();
		}
		for (num = 0; num < 10; num++)
		{
			// Slot num is the tail of the same ten blocks from block num on, so passing
			// blockBuffer[num3] lets the transform fill blocks from num3 onward.
			blockBuffer[num] = new Coefficient[10 - num];
			for (num2 = num; num2 < 10; num2++)
			{
				blockBuffer[num][num2 - num] = array[num2];
			}
		}
		wholeImage[0] = null;
	}

	public void SetFormat(ResetMode A_0)
	{
		rowNumber = 0;
		StartRow();
		switch (A_0)
		{
		case ResetMode.PassThrough:
			if (wholeImage[0] != null)
			{
				context.tlv(ErrorCode2.BadBufferMode);
			}
			break;
		case ResetMode.SaveAndPass:
			if (wholeImage[0] == null)
			{
				context.tlv(ErrorCode2.BadBufferMode);
			}
			break;
		case ResetMode.CrankDestination:
			if (wholeImage[0] == null)
			{
				context.tlv(ErrorCode2.BadBufferMode);
			}
			break;
		default:
			context.tlv(ErrorCode2.BadBufferMode);
			break;
		}
		bufferMode = A_0;
	}

	public bool Validate(byte[][][] A_0)
	{
		switch (bufferMode)
		{
		case ResetMode.PassThrough:
			return EncodeData(A_0);
		case ResetMode.SaveAndPass:
			return EncodeFirstPass(A_0);
		case ResetMode.CrankDestination:
			return EncodeOutput();
		default:
			return false;
		}
	}

	private bool EncodeData(byte[][][] A_0)
	{
		int num = context.aelq - 1;
		int num2 = context.aeln - 1;
		for (int i = rowOffset; i < rowsInGroup; i++)
		{
			for (int j = columnOffset; j <= num; j++)
			{
				int num3 = 0;
				for (int k = 0; k < context.aelo; k++)
				{
					CodecState state = context.alxl()[context.aelp[k]];
					// The last column takes state.Scale blocks instead of state.Threshold; for
					// example, Threshold 2 and Scale 1 leave one block to pad.
					int num4 = ((j < num) ? state.Threshold : state.Scale);
					int num5 = j * state.Bias;
					int num6 = i * 8;
					for (int l = 0; l < state.Quality; l++)
					{
						// Block rows past state.Tolerance in the last row group get no samples, so
						// all their blocks are padding.
						if (rowNumber < num2 || i + l < state.Tolerance)
						{
							context.aemf.__n2bd3a4e650f1c233ac21cc13(state.GetWeight(), A_0[state.GetPosition()], blockBuffer[num3], num6, num5, num4);
							if (num4 < state.Threshold)
							{
								// Padding blocks are cleared, then take element [0] from the block
								// before them.
								for (int m = 0; m < state.Threshold - num4; m++)
								{
									Array.Clear(blockBuffer[num3 + num4][m].kme, 0, blockBuffer[num3 + num4][m].kme.Length);
								}
								for (int n = num4; n < state.Threshold; n++)
								{
									blockBuffer[num3 + n][0][0] = blockBuffer[num3 + n - 1][0][0];
								}
							}
						}
						else
						{
							for (int num7 = 0; num7 < state.Threshold; num7++)
							{
								Array.Clear(blockBuffer[num3][num7].kme, 0, blockBuffer[num3][num7].kme.Length);
							}
							for (int num8 = 0; num8 < state.Threshold; num8++)
							{
								blockBuffer[num3 + num8][0][0] = blockBuffer[num3 - 1][0][0];
							}
						}
						num3 += state.Threshold;
						num6 += 8;
					}
				}
				if (!context.aemg.EncodeBlock(blockBuffer))
				{
					// The position is kept so the same group is gathered again and offered again
					// on the next call.
					rowOffset = i;
					columnOffset = j;
					return false;
				}
			}
			columnOffset = 0;
		}
		rowNumber++;
		StartRow();
		return true;
	}

	private bool EncodeFirstPass(byte[][][] A_0)
	{
		int num = context.aeln - 1;
		for (int i = 0; i < context.aekn; i++)
		{
			CodecState state = context.alxl()[i];
			Coefficient[][] array = wholeImage[i].tri(rowNumber * state.GetLength(), state.GetLength());
			int num2;
			if (rowNumber < num)
			{
				num2 = state.GetLength();
			}
			else
			{
				// In the last row group only Columns % GetLength() block rows hold data, or all of
				// them where the remainder is 0.
				num2 = state.Columns % state.GetLength();
				if (num2 == 0)
				{
					num2 = state.GetLength();
				}
			}
			int num3 = state.GetLimit();
			int num4 = state.GetOffset();
			// Rounds the block count up to a multiple of GetOffset(); for example, 13 blocks with
			// GetOffset() 2 give 13 % 2 = 1, so num5 = 2 - 1 = 1 extra block.
			int num5 = num3 % num4;
			if (num5 > 0)
			{
				num5 = num4 - num5;
			}
			for (int j = 0; j < num2; j++)
			{
				context.aemf.__n2bd3a4e650f1c233ac21cc13(state.GetWeight(), A_0[i], array[j], j * 8, 0, num3);
				if (num5 <= 0)
				{
					continue;
				}
				Array.Clear(array[j][num3].kme, 0, array[j][num3].kme.Length);
				short num6 = array[j][num3 - 1][0];
				for (int k = 0; k < num5; k++)
				{
					array[j][num3 + k][0] = num6;
				}
			}
			if (rowNumber == num)
			{
				num3 += num5;
				int num7 = num3 / num4;
				// Block rows missing from the last group are cleared; each run of num4 blocks
				// takes element [0] from the last block of the same run in the row above.
				for (int l = num2; l < state.GetLength(); l++)
				{
					for (int m = 0; m < num3; m++)
					{
						Array.Clear(array[l][m].kme, 0, array[l][m].kme.Length);
					}
					int num8 = 0;
					int num9 = 0;
					for (int n = 0; n < num7; n++)
					{
						short num10 = array[l - 1][num9 + num4 - 1][0];
						for (int num11 = 0; num11 < num4; num11++)
						{
							array[l][num8 + num11][0] = num10;
						}
						num8 += num4;
						num9 += num4;
					}
				}
			}
		}
		// The rows just saved are sent on at once, as in CrankDestination.
		return EncodeOutput();
	}

	private bool EncodeOutput()
	{
		// Four slots, so a scan may hold at most four components here.
		Coefficient[][][] array = new Coefficient[4][][];
		for (int i = 0; i < context.aelo; i++)
		{
			CodecState state = context.alxl()[context.aelp[i]];
			array[i] = wholeImage[state.GetPosition()].tri(rowNumber * state.GetLength(), state.GetLength());
		}
		int num = rowOffset;
		while (num < rowsInGroup)
		{
			int num2 = columnOffset;
			while (true)
			{
				if (num2 < context.aelq)
				{
					int num3 = 0;
					for (int j = 0; j < context.aelo; j++)
					{
						CodecState state2 = context.alxl()[context.aelp[j]];
						int num4 = num2 * state2.Threshold;
						for (int k = 0; k < state2.Quality; k++)
						{
							for (int l = 0; l < state2.Threshold; l++)
							{
								int num5 = array[j][k + num].Length;
								int num6 = num4 + l;
								// Each slot is rebuilt from the stored row starting at block num6,
								// so EncodeBlock works on the saved Coefficient objects
								// themselves.
								blockBuffer[num3] = new Coefficient[num5 - num6];
								for (int m = num6; m < num5; m++)
								{
									blockBuffer[num3][m - num6] = array[j][k + num][m];
								}
								num3++;
							}
						}
					}
					if (!context.aemg.EncodeBlock(blockBuffer))
					{
						rowOffset = num;
						columnOffset = num2;
						return false;
					}
					num2++;
					continue;
				}
				columnOffset = 0;
				num++;
				break;
			}
		}
		rowNumber++;
		StartRow();
		return true;
	}

	private void StartRow()
	{
		// With more than one component in the scan, a group is one row of units; with one, it is
		// GetLength() block rows, or Tolerance in the last group.
		if (context.aelo > 1)
		{
			rowsInGroup = 1;
		}
		else if (rowNumber < context.aeln - 1)
		{
			rowsInGroup = context.alxl()[context.aelp[0]].GetLength();
		}
		else
		{
			rowsInGroup = context.alxl()[context.aelp[0]].Tolerance;
		}
		columnOffset = 0;
		rowOffset = 0;
	}
}
