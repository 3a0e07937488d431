/*
 * Works out table column widths on a ParserState, whose cells grid holds one row per table row:
 * cells[row, 0].mode is that row's cell count, and cells 1..mode hold the cell records. Most
 * passes scan every cell and match others by span, or by span and count, to share declared widths,
 * fill unset ones and turn widths into running edges. FitColumnsToWidth fits a CellStyle column
 * array to the table width (state.firstIndex) and then copies the results back into the cells
 * through CopyColumnWidths. GDI+ text measurement supplies width estimates, and WriteColumnMarkup
 * emits the column's alignment and border output.
 */
using System.Collections;
using System.Collections.Generic;
using System.Drawing;

internal sealed partial class RtfConverter
{
	/// <summary>
	/// Gives every cell that has the same span one shared width. A cell with a declared width
	/// (firstValue not -1) that is no wider than the current value takes over, and after that only
	/// larger widths replace it. Example: A is 400 and auto, B is 300 and declared, both with span
	/// 2. Starting from A, B sets width to 300 and hasFixed, so both end at 300.
	/// </summary>
	private void ResolveCellWidths(ParserState state)
	{
		for (int row = 0; row < state.depth; row++)
		{
			for (int col = 1; col < state.cells[row, 0].mode + 1; col++)
			{
				bool hasFixed = false;
				int span = state.cells[row, col].span;
				int width = state.cells[row, col].firstIndex;
				int matches = 0;
				// The scan covers every row, including the cell itself, so the result does not
				// depend on where the matching cells sit.
				for (int otherRow = 0; otherRow < state.depth; otherRow++)
				{
					for (int otherCol = 1; otherCol < state.cells[otherRow, 0].mode + 1; otherCol++)
					{
						if (span != state.cells[otherRow, otherCol].span)
						{
							continue;
						}
						matches++;
						if (hasFixed)
						{
							if (width <= state.cells[otherRow, otherCol].firstIndex)
							{
								width = state.cells[otherRow, otherCol].firstIndex;
							}
						}
						else if (width >= state.cells[otherRow, otherCol].firstIndex && state.cells[otherRow, otherCol].firstValue != -1f)
						{
							width = state.cells[otherRow, otherCol].firstIndex;
							hasFixed = true;
						}
						else if (width < state.cells[otherRow, otherCol].firstIndex && state.cells[otherRow, otherCol].firstValue == -1f)
						{
							width = state.cells[otherRow, otherCol].firstIndex;
						}
					}
				}
				if (matches <= 0)
				{
					continue;
				}
				// The write-back starts at the current row, so matching cells in earlier rows keep
				// the values they already had.
				for (int otherRow = row; otherRow < state.depth; otherRow++)
				{
					for (int otherCol = 1; otherCol < state.cells[otherRow, 0].mode + 1; otherCol++)
					{
						if (span == state.cells[otherRow, otherCol].span)
						{
							state.cells[otherRow, otherCol].firstIndex = width;
						}
					}
				}
			}
		}
	}

	/// <summary>
	/// For each cell, finds the best declared width among the cells with the same span and count,
	/// and copies it to the ones still unset. Twips is the starting unit, so a percent value is
	/// accepted only while nothing has been found yet.
	/// </summary>
	private void DistributeWidths(ref ParserState state)
	{
		for (int row = 0; row < state.depth; row++)
		{
			for (int col = 1; col < state.cells[row, 0].mode + 1; col++)
			{
				int span = state.cells[row, col].span;
				int count = state.cells[row, col].count;
				HorizontalAlign unit = HorizontalAlign.Twips;
				float width = FindBestWidth(state, span, count, false, ref unit);
				if (width > 0f)
				{
					ApplyWidth(state, span, count, width, unit);
				}
			}
		}
	}

	/// <summary>
	/// Caps the table width at maxWidth and writes it into the last cell of every row, the slot at
	/// index mode.
	/// </summary>
	private void CapWidth(ref ParserState state, int maxWidth)
	{
		int row = 0;
		if (state.firstIndex > maxWidth)
		{
			state.firstIndex = maxWidth;
		}
		for (row = 0; row < state.depth; row++)
		{
			state.cells[row, state.cells[row, 0].mode].firstIndex = state.firstIndex;
		}
	}

	/// <summary>
	/// Turns each row's widths into running right edges, where each cell adds the already summed
	/// edge before it. Example: 100, 200, 300 become 100, 300, 600. A single-cell row takes the
	/// whole table width.
	/// </summary>
	private void AccumulateWidths(ref ParserState state)
	{
		int row = 0;
		int col = 0;
		int previous = 0;
		for (row = 0; row < state.depth; row++)
		{
			col = 1;
			previous = 0;
			while (col < state.cells[row, 0].mode + 1)
			{
				if (state.cells[row, 0].mode == 1)
				{
					state.cells[row, col].firstIndex = state.firstIndex;
				}
				else
				{
					state.cells[row, col].firstIndex += previous;
				}
				previous = state.cells[row, col].firstIndex;
				col++;
			}
		}
	}

	/// <summary>
	/// Converts the float rawLeft and rawTop into the integer unitLeft and unitTop through
	/// Checksums.uyo. Zero or negative inputs give 0.
	/// </summary>
	private void RoundWidths(ref ParserState state)
	{
		int row = 0;
		int col = 0;
		for (row = 0; row < state.depth; row++)
		{
			for (col = 1; col < state.cells[row, 0].mode + 1; col++)
			{
				if (state.cells[row, col].rawLeft > 0f)
				{
					state.cells[row, col].unitLeft = Checksums.uyo((double)state.cells[row, col].rawLeft);
				}
				else
				{
					state.cells[row, col].unitLeft = 0;
				}
				if (state.cells[row, col].rawTop > 0f)
				{
					state.cells[row, col].unitTop = Checksums.uyo((double)state.cells[row, col].rawTop);
				}
				else
				{
					state.cells[row, col].unitTop = 0;
				}
				// Keeps unitTop at least as large as unitLeft. Example: rawLeft 120 and rawTop 80
				// leave unitTop equal to unitLeft.
				bool flag = state.cells[row, col].unitTop < state.cells[row, col].unitLeft;
				if (flag)
				{
					state.cells[row, col].unitTop = state.cells[row, col].unitLeft;
				}
			}
		}
	}

	/// <summary>
	/// Returns the largest firstValue among cells with this span and count, or -1 if none is
	/// larger. The unit is passed by ref and reports which unit won. Values in different units are
	/// compared as raw numbers.
	/// </summary>
	private float FindBestWidth(ParserState state, int span, int count, bool includeRaw, ref HorizontalAlign unit)
	{
		int row = 0;
		int col = 0;
		float best = -1f;
		for (row = 0; row < state.depth; row++)
		{
			for (col = 1; col < state.cells[row, 0].mode + 1; col++)
			{
				if (state.cells[row, col].span != span || state.cells[row, col].count != count)
				{
					continue;
				}
				if (state.cells[row, col].firstUnit == HorizontalAlign.Percent)
				{
					// A percent only counts while no value is held yet or a percent already leads.
					// Example: 50%, then 70 twips, then 80%: the result is 70 twips, because once
					// twips leads, later percents are ignored.
					if (best == -1f || unit == HorizontalAlign.Percent)
					{
						if (best < state.cells[row, col].firstValue)
						{
							best = state.cells[row, col].firstValue;
							unit = HorizontalAlign.Percent;
						}
					}
				}
				else if (state.cells[row, col].firstUnit == HorizontalAlign.Twips)
				{
					if (best < state.cells[row, col].firstValue)
					{
						best = state.cells[row, col].firstValue;
						unit = HorizontalAlign.Twips;
					}
					// With includeRaw, rawLeft can raise the result without changing the unit.
					if (includeRaw)
					{
						if (best < state.cells[row, col].rawLeft)
						{
							best = state.cells[row, col].rawLeft;
						}
					}
				}
			}
		}
		return best;
	}

	/// <summary>
	/// Returns the largest span in any cell. It starts from 1, so an empty table gives 1.
	/// </summary>
	private int FindMaxSpan(ParserState state)
	{
		int row = 0;
		int col = 0;
		int result = 1;
		for (row = 0; row < state.depth; row++)
		{
			for (col = 1; col < state.cells[row, 0].mode + 1; col++)
			{
				if (state.cells[row, col].span > result)
				{
					result = state.cells[row, col].span;
				}
			}
		}
		return result;
	}

	/// <summary>
	/// Fills only cells whose firstValue is still the -1 unset marker, so declared widths are never
	/// overwritten. Returns the width unchanged.
	/// </summary>
	private float ApplyWidth(ParserState state, int span, int count, float width, HorizontalAlign unit)
	{
		int row = 0;
		int col = 0;
		for (row = 0; row < state.depth; row++)
		{
			for (col = 1; col < state.cells[row, 0].mode + 1; col++)
			{
				if (state.cells[row, col].span != span || state.cells[row, col].count != count)
				{
					continue;
				}
				bool flag = state.cells[row, col].firstValue == -1f;
				if (flag)
				{
					state.cells[row, col].firstValue = width;
					state.cells[row, col].firstUnit = unit;
				}
			}
		}
		return width;
	}

	/// <summary>
	/// Raises each cell with a set width (firstValue 0 or more) to at least its unitLeft minimum.
	/// Unset cells are skipped.
	/// </summary>
	private void ClampToMinimum(ParserState state)
	{
		int row = 0;
		int col = 0;
		int width = 0;
		for (row = 0; row < state.depth; row++)
		{
			for (col = 1; col < state.cells[row, 0].mode + 1; col++)
			{
				if (state.cells[row, col].firstValue >= 0f)
				{
					width = state.cells[row, col].firstIndex;
					if (width < state.cells[row, col].unitLeft)
					{
						width = state.cells[row, col].unitLeft;
					}
					state.cells[row, col].firstIndex = width;
				}
			}
		}
	}

	/// <summary>
	/// Fits the column widths to the table width in three steps: grow if more than 50 short, shrink
	/// if over, then rescale to within 2% and enforce a minimum of 1. The table width is capped at
	/// maxWidth only after the first two steps.
	/// </summary>
	private void FitColumnsToWidth(ref ParserState state, ref CellStyle[] columns, int maxWidth)
	{
		int i = 0;
		int autoWidth = 0;
		int autoMinimum = 0;
		int reduced = 0;
		int variableWidth = 0;
		int fixedWidth = 0;
		float scale = 0f;
		int emptyCount = 0;
		int total = 0;
		for (i = 0; i < columns.Length; i++)
		{
			total += columns[i].firstIndex;
			if (columns[i].firstIndex < 1)
			{
				emptyCount++;
			}
		}
		// Growing case. Declared twips columns keep their width. The others are divided by scale,
		// so together they fill what remains after the fixed columns. Example: table 1000, fixed
		// 200, variable 100 and 200: scale is 300/800 = 0.375, giving 266 and 533.
		if (total + 50 < state.firstIndex)
		{
			variableWidth = 0;
			fixedWidth = 0;
			for (i = 0; i < columns.Length; i++)
			{
				if (columns[i].firstUnit == HorizontalAlign.Twips && columns[i].firstValue != -1f)
				{
					fixedWidth += columns[i].firstIndex;
				}
				else
				{
					variableWidth += columns[i].firstIndex;
				}
			}
			scale = (float)variableWidth / ((float)state.firstIndex - (float)fixedWidth);
			for (i = 0; i < columns.Length; i++)
			{
				if (columns[i].firstUnit == HorizontalAlign.Twips && columns[i].firstValue != -1f)
				{
					continue;
				}
				if (scale > 0f)
				{
					columns[i].firstIndex = (int)((float)columns[i].firstIndex / scale);
				}
				else if (emptyCount > 0 && columns[i].firstValue == -1f)
				{
					columns[i].firstIndex = (state.firstIndex - total) / emptyCount;
				}
			}
		}
		else if (total > state.firstIndex)
		{
			autoWidth = 0;
			autoMinimum = 0;
			for (i = 0; i < columns.Length; i++)
			{
				if (columns[i].firstValue == -1f)
				{
					autoWidth += columns[i].firstIndex;
					autoMinimum += columns[i].unitLeft;
				}
			}
			if (autoWidth > 0)
			{
				if (autoWidth > 0 && autoMinimum > 0)
				{
					for (i = 0; i < columns.Length; i++)
					{
						if (columns[i].firstValue == -1f)
						{
							reduced = columns[i].unitLeft;
							if (state.firstIndex > autoMinimum)
							{
								reduced = columns[i].unitLeft + (int)((float)columns[i].firstIndex / (float)total * (float)(state.firstIndex - autoMinimum));
							}
							if (reduced < columns[i].firstIndex)
							{
								columns[i].firstIndex = reduced;
							}
						}
					}
				}
				total = 0;
				for (i = 0; i < columns.Length; i++)
				{
					total += columns[i].firstIndex;
				}
				// If the columns still overflow after the auto columns shrink, every column is
				// scaled down by the same ratio.
				if (total > state.firstIndex)
				{
					scale = (float)total / (float)state.firstIndex;
					for (i = 0; i < columns.Length; i++)
					{
						columns[i].firstIndex = (int)((float)columns[i].firstIndex / scale);
					}
				}
			}
		}
		total = 0;
		for (i = 0; i < columns.Length; i++)
		{
			total += columns[i].firstIndex;
		}
		if (state.firstIndex > maxWidth)
		{
			state.firstIndex = maxWidth;
		}
		// Rescales all columns only when their sum differs from the table width by more than 2%.
		// Truncation can then leave a column at 0, which the next loop raises to 1.
		scale = (float)state.firstIndex / (float)total;
		if (scale > 1.02 || scale < 0.98)
		{
			for (i = 0; i < columns.Length; i++)
			{
				columns[i].firstIndex = (int)((float)columns[i].firstIndex * scale);
			}
		}
		for (i = 0; i < columns.Length; i++)
		{
			if (columns[i].firstIndex <= 0)
			{
				columns[i].firstIndex = 1;
			}
		}
		CopyColumnWidths(state, columns);
	}

	/// <summary>
	/// Builds a list with one measured sample width per font in the context, at 12 points, in
	/// context order, so a font index can look up its width. If the context has no fonts,
	/// defaultFont is used.
	/// </summary>
	private void MeasureTextLines(DocumentContext2 context, ref ArrayList widths, ref Graphics graphics, string defaultFont)
	{
		float width = 15f;
		Font font = null;
		string familyName = string.Empty;
		FontStyle style = FontStyle.Regular;
		float size = 0f;
		StringFormat stringFormat = null;
		if (widths == null)
		{
			widths = new ArrayList();
		}
		widths.Clear();
		ArrayList fontNames = new ArrayList();
		for (int i = 0; i < context.unp(); i++)
		{
			fontNames.Add(context[i].xtg);
		}
		if (fontNames.Count == 0)
		{
			fontNames.Add(defaultFont);
		}
		for (int j = 0; j < fontNames.Count; j++)
		{
			familyName = (string)fontNames[j];
			size = 12f;
			font = null;
			// If the font cannot be created, a fallback family is tried. If that fails too, the
			// previous width (15 at first, otherwise the last measured one) is added, so the list
			// stays aligned with the fonts.
			try
			{
				font = new Font(familyName, size, style);
			}
			catch
			{
				try
				{
					font = new Font(StringTable.GetString2(1267805425), size, style);
				}
				catch
				{
					widths.Add(width);
					continue;
				}
			}
			stringFormat = new StringFormat();
			string text = StringTable.GetString2(1267809046);
			stringFormat.SetMeasurableCharacterRanges(new CharacterRange[1]
			{
				new CharacterRange(0, text.Length)
			});
			Region[] regions = graphics.MeasureCharacterRanges(text, font, new RectangleF(0f, 0f, 1000f, 1000f), stringFormat);
			width = regions[0].GetBounds(graphics).Width;
			widths.Add(width);
		}
	}

	/// <summary>
	/// Estimates the width of a run of text. It returns 0 when chars.lfw is 0 or when no font can
	/// be created.
	/// </summary>
	private float ComputeColumnWidth(ref ArrayList widths, ShapeFormat format, DocumentContext2 context, CharList chars, float scale, Graphics graphics, string defaultFont)
	{
		float width = 0f;
		float result = 0f;
		if (chars.lfw == 0)
		{
			result = width;
		}
		else
		{
			float factor = 1f;
			// Estimate path. A factor is chosen by lfw, clamped to the range 1..15. Example: 3
			// gives 1.06 and 20 is clamped to 15, giving 0.96. The 12-point sample width for font
			// index spaceBefore is scaled by FontSize/12, the factor and scale.
			if (IsVerbose())
			{
				Dictionary<int, float> dictionary = new Dictionary<int, float>();
				dictionary.Add(1, 1.1f);
				dictionary.Add(2, 1.08f);
				dictionary.Add(3, 1.06f);
				dictionary.Add(4, 1.04f);
				dictionary.Add(5, 1.02f);
				dictionary.Add(6, 1.01f);
				dictionary.Add(7, 1.01f);
				dictionary.Add(8, 1.01f);
				dictionary.Add(9, 1.01f);
				dictionary.Add(10, 1.01f);
				dictionary.Add(11, 1f);
				dictionary.Add(12, 0.99f);
				dictionary.Add(13, 0.98f);
				dictionary.Add(14, 0.97f);
				dictionary.Add(15, 0.96f);
				int length = (chars.lfw <= 15) ? chars.lfw : 15;
				if (length < 1)
				{
					length = 1;
				}
				dictionary.TryGetValue(length, out factor);
				int index = 0;
				if (format.spaceBefore != 0)
				{
					index = format.spaceBefore;
				}
				// If the font index has no measured entry, width is still 0 at this point, so the
				// result is 0.
				if (index > widths.Count - 1)
				{
					width = width * format.FontSize / 10f * factor * scale;
				}
				else
				{
					width = (float)widths[index] * format.FontSize / 12f * factor * scale;
				}
				if (format.IsUnderlined)
				{
					width *= 1.35f;
				}
				else if (format.IsWrapped)
				{
					width *= 1.21f;
				}
				result = width;
			}
			else
			{
				string familyName = Checksums.uyo(format.spaceBefore, context);
				FontStyle style = FontStyle.Regular;
				if (format.IsWrapped)
				{
					style = FontStyle.Italic;
				}
				else if (format.IsUnderlined)
				{
					style = FontStyle.Bold;
				}
				float size = (float)format.FontSize;
				Font font = null;
				try
				{
					font = new Font(familyName, size, style);
				}
				catch
				{
					try
					{
						font = new Font(StringTable.GetString2(1267805425), size, style);
					}
					catch
					{
						return 0f;
					}
				}
				StringFormat stringFormat = new StringFormat();
				string text = chars.aidf();
				stringFormat.SetMeasurableCharacterRanges(new CharacterRange[1]
				{
					new CharacterRange(0, text.Length)
				});
				Region[] regions = graphics.MeasureCharacterRanges(text, font, new RectangleF(0f, 0f, 1000f, 1000f), stringFormat);
				RectangleF bounds = regions[0].GetBounds(graphics);
				width = bounds.Width + bounds.X;
				result = width;
			}
		}
		return result;
	}

	/// <summary>
	/// Copies each cell's width and unitLeft from column span − 1, so span acts as a 1-based index
	/// of the cell's last column.
	/// </summary>
	private void CopyColumnWidths(ParserState state, CellStyle[] columns)
	{
		int col = 0;
		for (int i = 0; i < state.depth; i++)
		{
			for (col = 1; col < state.cells[i, 0].mode + 1; col++)
			{
				state.cells[i, col].firstIndex = columns[state.cells[i, col].span - 1].firstIndex;
				state.cells[i, col].unitLeft = columns[state.cells[i, col].span - 1].unitLeft;
			}
		}
		int start = 0;
		int offset = 0;
		int count = 0;
		// A cell spanning count > 1 columns instead gets the sum of the count columns ending at
		// span. Example: span 4, count 2 sums columns 2 and 3. Indices outside the array stop the
		// sum early.
		for (int j = 0; j < state.depth; j++)
		{
			for (col = 1; col < state.cells[j, 0].mode + 1; col++)
			{
				if (state.cells[j, col].count <= 1)
				{
					continue;
				}
				count = state.cells[j, col].count;
				start = state.cells[j, col].span - count;
				state.cells[j, col].firstIndex = 0;
				offset = 0;
				while (offset < count && start > -1 && start + offset < columns.Length)
				{
					state.cells[j, col].firstIndex += columns[start + offset].firstIndex;
					offset++;
				}
			}
		}
	}

	/// <summary>
	/// Converts a width to the table's scale, with -1 meaning no width. Twips are capped at
	/// maxWidth. A percent over 100 gives maxWidth, 0 or less gives -1, and 25% of 8000 gives 2000.
	/// Points are multiplied by 1.3333 and not capped. Any other unit gives -1.
	/// </summary>
	private float ConvertWidthUnit(int value, HorizontalAlign unit, float maxWidth)
	{
		float result = 0f;
		if (unit == HorizontalAlign.Twips)
		{
			result = (((float)value > maxWidth) ? maxWidth : ((float)value));
		}
		else if (unit == HorizontalAlign.Percent)
		{
			if (value > 100)
			{
				result = maxWidth;
			}
			else
			{
				result = (value <= 0) ? (-1f) : (value * maxWidth / 100f);
			}
		}
		else
		{
			result = ((unit == HorizontalAlign.Points) ? (value * 1.3333f) : (-1f));
		}
		return result;
	}

	/// <summary>
	/// Sets the table width (firstIndex) from the declared width and stores the result of neu in
	/// secondIndex. A zero width gives 0, and an unset negative width takes neu's result.
	/// </summary>
	private void AssignColumnWidth(ref ParserState state, ref CellStyle[] columns, int maxWidth)
	{
		if (state.firstValue == 0f)
		{
			state.firstIndex = 0;
			state.secondIndex = neu(state, ref columns, maxWidth);
		}
		else if (state.firstValue > 0f)
		{
			if (state.firstUnit == HorizontalAlign.Twips)
			{
				// A twips width is capped at maxWidth only when IsTrusted() returns true.
				state.firstIndex = Checksums.uyo((double)state.firstValue);
				if (state.firstIndex > maxWidth && IsTrusted())
				{
					state.firstIndex = maxWidth;
				}
				state.secondIndex = neu(state, ref columns, state.firstIndex);
			}
			else if (state.firstUnit == HorizontalAlign.Percent)
			{
				if (state.firstValue > 100f)
				{
					state.firstValue = 100f;
				}
				// Integer division truncates. Example: maxWidth 9000 at 50% gives 4500. Afterwards
				// thirdIndex can widen the table beyond this.
				state.firstIndex = (int)(maxWidth * state.firstValue) / 100;
				if (state.firstIndex > maxWidth)
				{
					state.firstIndex = maxWidth;
				}
				state.secondIndex = neu(state, ref columns, state.firstIndex);
				if (state.thirdIndex > state.firstIndex)
				{
					state.firstIndex = state.thirdIndex;
				}
			}
		}
		else
		{
			state.secondIndex = neu(state, ref columns, maxWidth);
			state.firstIndex = state.secondIndex;
			if (state.firstIndex > maxWidth)
			{
				state.firstIndex = maxWidth;
			}
		}
	}

	/// <summary>
	/// Writes the column's opening output, alignment, caption and border sides. A GetRetries()
	/// value from 0 to 19 replaces nodeKind before it is written.
	/// </summary>
	private void WriteColumnMarkup(ref TextBuffer2 output, ref ParserState state, ColumnKind kind, LayoutMode mode, ColorTable colors)
	{
		if (GetRetries() > -1 && GetRetries() < 20)
		{
			state.nodeKind = GetRetries();
		}
		output.wsw(string.Format(StringTable.GetString2(1267854702), Checksums.uyo((double)state.nodeKind)));
		// A reading-direction marker is written only when the last entry in colors.vki is rtl.
		if (colors.vki.Count > 0)
		{
			if (colors.vki[colors.vki.Count - 1].Direction == ShapeFormat.ReadingDirection.rtl)
			{
				output.wsw(StringTable.GetString2(1267854685));
			}
		}
		if (!state.hasResult)
		{
			output.wsw(StringTable.GetString2(1267854656) + Checksums.uyo((double)state.isBuilt) + StringTable.GetString2(1267854642) + Checksums.uyo((double)state.isBuilt) + StringTable.GetString2(1267854636) + Checksums.uyo((double)state.isBuilt) + StringTable.GetString2(1267854622) + Checksums.uyo((double)state.isBuilt));
			if (!state.hasPending)
			{
				output.wsw(StringTable.GetString2(1267854600));
			}
			output.wsw(StringTable.GetString2(1267855077) + Checksums.uyo((double)state.nodeKind) + StringTable.GetString2(1267855062) + Checksums.uyo((double)state.nodeKind) + StringTable.GetString2(1267855047) + Checksums.uyo((double)state.nodeKind) + StringTable.GetString2(1267855024) + Checksums.uyo((double)state.nodeKind));
			if (!state.hasPending)
			{
				output.wsw(StringTable.GetString2(1267855009));
			}
		}
		// Only Center and Right get an alignment string. Any other direction writes nothing here.
		switch (state.direction)
		{
		case Anchor.Center:
			output.wsw(StringTable.GetString2(1267854962));
			break;
		case Anchor.Right:
			output.wsw(StringTable.GetString2(1267854958));
			break;
		}
		output.wsw(Caption);
		// ColumnKind selects which of the four side indices get borders. Lined uses all four,
		// OpenTop leaves out 0, OpenBottom leaves out 2, and Vertical keeps 1 and 3.
		if (Layout != CellLayoutMode.Column && !state.hasResult)
		{
			ArrayList sides = new ArrayList();
			switch (kind)
			{
			case ColumnKind.Lined:
				sides.Add(0);
				sides.Add(1);
				sides.Add(2);
				sides.Add(3);
				break;
			case ColumnKind.OpenTop:
				sides.Add(1);
				sides.Add(2);
				sides.Add(3);
				break;
			case ColumnKind.Vertical:
				sides.Add(1);
				sides.Add(3);
				break;
			case ColumnKind.OpenBottom:
				sides.Add(0);
				sides.Add(1);
				sides.Add(3);
				break;
			}
			int side = 0;
			for (int i = 0; i < sides.Count; i++)
			{
				side = (int)sides[i];
				// A side is written only if its kind is set, is not Single, and has a positive
				// weight.
				if (state.kinds[side] != 0 && state.kinds[side] != BorderKind2.Single && state.weights[side] > 0.0)
				{
					if (side == 0)
					{
						output.wsw(StringTable.GetString2(1267854938));
					}
					else if (side == 1)
					{
						output.wsw(StringTable.GetString2(1267854923));
					}
					else if (side == 2)
					{
						output.wsw(StringTable.GetString2(1267854916));
					}
					else
					{
						output.wsw(StringTable.GetString2(1267854901));
					}
					output.wsw(GetBorderStyleName(state.kinds[side]));
					int borderWidth = Checksums.uyo((double)(int)state.weights[side]);
					// A Triple border's width is halved. Any width over 75 is written as a fixed
					// string instead of a number.
					if (state.kinds[side] == BorderKind2.Triple)
					{
						borderWidth /= 2;
					}
					if (state.weights[side] > 0.0)
					{
						if (borderWidth > 75)
						{
							output.wsw(StringTable.GetString2(1267854886));
						}
						else
						{
							output.wsw(StringTable.GetString2(1267854871) + borderWidth);
						}
					}
					if (state.indices[side] >= 0 && state.weights[side] > 0.0)
					{
						// The indices entry is written 1-based, and only when it is 0 or greater.
						output.wsw(StringTable.GetString2(1267854850) + (state.indices[side] + 1));
					}
				}
			}
		}
	}

	/// <summary>
	/// Returns the secondValue of the last cell in the row whose secondUnit is 0 and whose value is
	/// above -1. If there is no such cell, -1 is passed to Checksums.uyo.
	/// </summary>
	private int ResolveFixedWidth(ref ParserState state, int row)
	{
		float width = -1f;
		for (int col = 1; col < state.cells[row, 0].mode + 1; col++)
		{
			if (state.cells[row, col].secondUnit == 0 && state.cells[row, col].secondValue > -1f)
			{
				width = state.cells[row, col].secondValue;
			}
		}
		return Checksums.uyo((double)width);
	}
}
