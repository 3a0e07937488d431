
/// <summary>
/// Holds a list of rectangular row/column ranges, their combined bounds and a list of blocks. The
/// ranges and flags are loaded from one record by Read, and blocks are added by ReadBlock.
/// DeleteRow, DeleteColumn and DeleteRegion cut an area out of every range, keeping only the
/// leftover pieces. DeleteRegionInSegments does the same but can keep the cut-out part. WriteTo
/// writes the ranges back as one record followed by each block. Every change to ranges must end
/// with UpdateBounds, because IsEmpty and the delete methods only check bounds.
/// </summary>
internal sealed class SegmentList
{
	/// <summary>
	/// Null whenever ranges is empty; otherwise built from every range by UpdateBounds, and cached
	/// until the next recompute.
	/// </summary>
	private SegmentRange bounds;

	private System.Collections.ArrayList ranges;

	private System.Collections.ArrayList blocks;

	/// <summary>
	/// Only the low bit is kept on Read.
	/// </summary>
	private ushort flags;

	internal SegmentList()
	{
		bounds = null;
		ranges = new System.Collections.ArrayList();
		blocks = new System.Collections.ArrayList();
	}

	/// <summary>
	/// Rebuilds bounds from scratch: it starts from a copy of the first range and calls advk with
	/// each later range.
	/// </summary>
	private void UpdateBounds()
	{
		bounds = null;

		var len = ranges.Count;
		if (len > 0)
		{
			for (int i = 0; i < len; i++)
			{
				if (bounds != null)
				{
					bounds.advk(this[i]);
				}
				else
				{
					bounds = new SegmentRange(this[i]);
				}
			}
		}
	}

	public bool IsEmpty()
	{
		bool result = bounds == null;
		return result;
	}

	[System.Runtime.CompilerServices.IndexerName("agzb")]
	public SegmentRange this[int index]
	{
		get
		{
			return ranges[index] != null ? (SegmentRange)ranges[index] : null;
		}
	}

	private void AddBlock(BlockInfo block)
	{
		blocks.Add(block);
	}

	/// <summary>
	/// Leaves bounds stale; callers must run UpdateBounds afterwards, as Read does.
	/// </summary>
	private void AddRange(SegmentRange range)
	{
		ranges.Add(range);
	}

	/// <summary>
	/// Returns false with rest null when range.alst fails. Otherwise rest gets the parts of range
	/// outside the area, in this order: rows above, columns to the right, rows below, then columns
	/// to the left. Each part is cut from what earlier steps left, so no two parts overlap. A
	/// negative bound means that side is open. Example: rows 0-9 and cols 0-9 with row_from =
	/// row_to = 5 and both columns -1 gives rows 0-4 and rows 6-9, and row 5 is dropped.
	/// </summary>
	private bool Split(
		SegmentRange range,
		int row_from,
		int col_from,
		int row_to,
		int col_to,
		ref System.Collections.ArrayList rest
	)
	{
		bool cross = false;
		rest = null;

		int cross_from = 0;

		if (range.alst(row_from, col_from, row_to, col_to))
		{
			cross = true;
			rest = new System.Collections.ArrayList();

			int row1, row2, col1, col2;

			row1 = range.advk();
			row2 = range.advl();
			col1 = range.advm();
			col2 = range.advn();

			if (row_from >= 0 && row_from > row1)
			{
				rest.Add(new SegmentRange(row1, col1, row_from - 1, col2));
				row1 = row_from;
				cross_from++;
			}

			if (col_to >= 0 && row1 <= row2 && col_to < col2)
			{
				rest.Add(new SegmentRange(row1, col_to + 1, row2, col2));
				col2 = col_to;
				cross_from++;
			}

			if (row_to >= 0 && row_to < row2 && row1 <= row2 && col1 <= col2)
			{
				rest.Add(new SegmentRange(row_to + 1, col1, row2, col2));
				row2 = row_to;
				cross_from++;
			}

			if (
				col_from >= 0 &&
				col_from > col1 &&
				row1 <= row2 &&
				col1 <= col2
			)
			{
				rest.Add(new SegmentRange(row1, col1, row2, col_from - 1));
			}
		}

		return (cross);
	}

	/// <summary>
	/// Reads the corners before the outer split, then clips them to the area to get the overlap.
	/// The overlap is added back to rest only when part.advk(lr, rb) returns true.
	/// </summary>
	private bool Split(
		SegmentRange range,
		int row_from,
		int col_from,
		int row_to,
		int col_to,
		int lr,
		int rb,
		ref System.Collections.ArrayList rest
	)
	{
		int row1 = range.advk();

		int row2 = range.advl();

		int col1 = range.advm();
		int col2 = range.advn();

		var cross = Split(range, row_from, col_from, row_to, col_to, ref rest);

		if (cross)
		{
			if (row_from >= 0 && row1 < row_from)
			{
				row1 = row_from;
			}

			if (row_to >= 0 && row2 > row_to)
			{
				row2 = row_to;
			}

			if (col_from >= 0 && col1 < col_from)
			{
				col1 = col_from;
			}

			if (col_to >= 0 && col2 > col_to)
			{
				col2 = col_to;
			}

			if (col1 <= col2 && row1 <= row2)
			{
				SegmentRange part = new SegmentRange(row1, col1, row2, col2);

				if (part.advk(lr, rb))
				{
					rest.Add(part);
				}
				else
				{
					part = null;
				}
			}
		}

		bool result = cross;
		return result;
	}

	internal void DeleteColumn(int uic)
	{
		// Passes -1 as row_from and row_to, so only the second and fourth bounds limit the region.
		DeleteRegion(-1, uic, -1, uic);
	}

	/// <summary>
	/// Negative column bounds leave the row cut open on both sides.
	/// </summary>
	internal void DeleteRow(int sic)
	{
		DeleteRegion(sic, -1, sic, -1);
	}

	internal void DeleteRegion(
		int row_from,
		int col_from,
		int row_to,
		int col_to
	)
	{
		System.Collections.ArrayList rest = null;
		System.Collections.ArrayList bhb;

		if (!IsEmpty())
		{
			// Skips the whole pass when the area fails the bounds test.
			if (bounds.alst(row_from, col_from, row_to, col_to))
			{
				bhb = new System.Collections.ArrayList();
				int vsc = ranges.Count;
				// Walks backwards, so bhb ends up in reverse order, with each range's pieces
				// grouped together.
				for (int i = vsc - 1; i >= 0; i--)
				{
					if (Split(this[i], row_from, col_from, row_to, col_to, ref rest))
					{
						int next_i = rest.Count;
						if (next_i > 0)
						{
							for (int j = 0; j < next_i; j++)
							{
								bhb.Add(rest[j]);
								rest[j] = null;
							}
						}
						ranges[i] = null;
						rest = null;
					}
					else
					{
						bhb.Add(ranges[i]);
						ranges[i] = null;
					}
				}

				ranges = null;
				ranges = bhb;
				UpdateBounds();
			}
		}
	}

	internal void DeleteRegionInSegments(
		int row_from,
		int col_from,
		int row_to,
		int col_to,
		int lr,
		int rb
	)
	{
		System.Collections.ArrayList rest = null;
		System.Collections.ArrayList bhb;

		if (!IsEmpty())
		{
			if (bounds.alst(row_from, col_from, row_to, col_to))
			{
				bhb = new System.Collections.ArrayList();
				int vsc = ranges.Count;
				for (int i = vsc - 1; i >= 0; i--)
				{
					if (
						Split(this[i], row_from, col_from, row_to, col_to, lr, rb, ref rest)
					)
					{
						int next_i = rest.Count;
						if (next_i > 0)
						{
							for (int j = 0; j < next_i; j++)
							{
								bhb.Add(rest[j]);
								rest[j] = null;
							}
						}

						ranges[i] = null;
						rest = null;
					}
					else
					{
						bhb.Add(ranges[i]);
						ranges[i] = null;
					}
				}

				ranges = null;
				ranges = bhb;
				UpdateBounds();
			}
		}
	}

	internal int WriteTo(BiffVersion version, RecordWriter g, WriteContext start, int bp)
	{
		// 18 bytes of fixed header plus 8 per range; for example, 3 ranges give 42, and the length
		// field holds 38.
		int tl = 18;
		int z = 0;

		int vsc = ranges.Count;
		int blockCount = blocks.Count;

		z = 0;

		// Nothing is written, and 0 is returned, unless there is at least one range and at least
		// one block.
		if (vsc <= 0)
		{
			tl = 0;
		}

		if (blockCount <= 0)
		{
			tl = 0;
		}

		if (tl > 0)
		{
			try
			{
				tl += (vsc * 8);
				RecordBuilder v1 = new RecordBuilder(tl);

				v1.aehq(432);
				v1.aehq(tl - 4);
				v1.aehq(blockCount);
				v1.aehp(flags);
				bounds.advk(v1);
				v1.aehq(vsc);
				int i;
				for (i = 0; i < vsc; i++)
				{
					this[i].advk(v1);
				}
				g.ahmm(v1);

				z += tl;
				v1 = null;
			}
			finally
			{
			}

			// A negative block result turns the whole return value into -1.
			int written = WriteBlocks(version, g, start, bp);
			if (written >= 0)
			{
				z += written;
			}
			else
			{
				z = -1;
			}
		}

		int result = z;
		return result;
	}

	internal int Read(RecordWriter group)
	{
		int v = 0;

		// Only a group where hrm() returns 1 is parsed; any other group is ignored, but 1 is still
		// returned.
		if (group.hrm() == 1)
		{
			RecordBuilder g = group[0];

			flags = (ushort)(g.alwn(2) & 1);
			v = 12;
			// The range count sits at offset 12, and the 8-byte entries start at 14. Each entry is
			// stored as first row, last row, first column, last column, then reordered for the
			// constructor.
			int count = g.alwn(v);
			v += 2;
			if (count > 0)
			{
				for (int i = 0; i < count; i++)
				{
					int rowFirst = g.alwn(v);
					int rowLast = g.alwn(v + 2);
					int colFirst = g.alwn(v + 4);
					int colLast = g.alwn(v + 6);
					SegmentRange range = new SegmentRange(rowFirst, colFirst, rowLast, colLast);
					AddRange(range);
					v += 8;
				}
			}
			UpdateBounds();
		}

		return (1);
	}

	/// <summary>
	/// Returns the sum of the block results, which is 0 when there are no blocks. Null entries are
	/// skipped. The first negative result stops the loop and is returned as it is.
	/// </summary>
	internal int WriteBlocks(BiffVersion version, RecordWriter g, WriteContext start, int bp)
	{
		int result = 1;

		int bjm = 0;
		int bjd = blocks.Count;

		if (bjd > 0)
		{
			int i = 0;

			for (i = 0; i < bjd; i++)
			{
				BlockInfo block = (BlockInfo)blocks[i];
				if (block != null)
				{
					var mis = block.slp(version, g, start, bp);
					if (mis >= 0)
					{
						bjm += mis;
					}
					else
					{
						result = mis;
					}
				}

				if (result != 1)
				{
					break;
				}
			}
		}
		int total = result == 1 ? bjm : result;
		return total;
	}

	internal int ReadBlock(RecordWriter g, WriteContext bp)
	{
		if (g.hrm() == 1)
		{
			BlockInfo block = new BlockInfo();
			// The block is kept only when slp returns exactly 1.
			int mis = block.slp(g, bp);
			if (mis == 1)
			{
				AddBlock(block);
			}
			else
			{
				block = null;
			}
		}

		return (1);
	}

}
