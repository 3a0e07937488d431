/*
 * Treats a run of characters, given as a start position plus a length, inside the text of each
 * cell of a block supplied by a RangeParser. FillText, ClearText and ApplyStyle loop over every
 * row and column of the block and work on clones of the stored strings, while GetText, GetLength
 * and GetStyle read only the first cell. Subrange and the indexers cut narrower regions out of
 * this one using 1-based positions. The ICellValue members send formatting reads through GetStyle
 * and writes through ApplyStyle.
 */
using System;

internal sealed class CellRange : RangeBase, ICellValue
{
	/// <summary>The table cells.</summary>
	private CellTable cells;

	/// <summary>
	/// Defines the block: the row and column counts come from ilb and ilc, and the first row and
	/// column from ikx and ikz. Through ahtf it also gives the cells, the string table wls.aeah and
	/// the style tables wls.aeai.
	/// </summary>
	private RangeParser range;

	/// <summary>The starting character position of this region.</summary>
	private int start;

	/// <summary>The number of characters in this region, or -1 for the rest of the text.</summary>
	private int length;

	/// <summary>
	/// Indexed by a style value in GetStyle, and the source of the TypeTag members that the setters
	/// pass to ApplyStyle.
	/// </summary>
	private ContextMap styles;

	/// <summary>
	/// start must be 0 or more and length must be -1 or more, or this throws. With a null range,
	/// cells and styles stay null.
	/// </summary>
	public CellRange(RangeParser range, int start, int length)
	{
		this.range = range;

		if (start < 0)
		{
			throw new System.Exception(StringTable.GetString2(1268174475));
		}
		if (length < -1)
		{
			throw new System.Exception(StringTable.GetString2(1268174449));
		}

		if (this.range != null)
		{
			cells = this.range.ahtf().akis();
			styles = this.range.ahtf().wls.aeai.hst();
		}
		this.start = start;
		this.length = length;
	}

	/// <summary>
	/// A string cell changes only when its text is at least start characters long. Any other cell
	/// gets the whole new text, and only when start is 0. Empty text changes nothing, not even
	/// length.
	/// </summary>
	public void FillText(string text)
	{
		// If we are being handed the empty string, don't do anything.
		if (text != string.Empty)
		{
			int row, column;
			Cell cell;
			TrackedString updated;
			int firstRow;
			int firstColumn;
			TrackedString current;
			int rowCount;
			int columnCount;

			rowCount = range.ilb();
			columnCount = range.ilc();
			firstRow = range.ikx();
			firstColumn = range.ikz();

			for (row = 0; row < rowCount; row++)
			{
				for (column = 0; column < columnCount; column++)
				{
					if (start == 0)
					{
						cell = cells.ped(row + firstRow, column + firstColumn);
					}
					else
					{
						cell = cells.pec(row + firstRow, column + firstColumn);
					}

					if (null != cell)
					{
						updated = null;

						if (cell.IsStringIndex())
						{
							current = range.ahtf().wls.aeah[cell.GetValueIndex()];
							if (current.GetText().Length >= start)
							{
								// The stored text is cloned and the copy handed back through SetSharedString,
								// so the shared entry is never edited in place.
								updated = (TrackedString)current.Clone();
								updated.Replace(start, length, text);
							}
						}
						else if (start == 0)
						{
							updated = new TrackedString(text);
						}

						if (updated != null)
						{
							cell.SetSharedString(range.ahtf(), updated);
						}
					}
				}
			}

			// A bounded region now spans the inserted text; for example, length 3 becomes 2 after
			// writing "XY". A -1 region stays open-ended.
			if (length != -1)
			{
				length = text.Length;
			}
		}
	}

	/// <summary>
	/// Only string cells whose text extends past start are changed. Setting length to 0 afterwards
	/// empties the region, so GetText returns "" and a second call does nothing.
	/// </summary>
	public void ClearText()
	{
		if (length != 0)
		{
			int row, column;

			Cell cell;
			int count;
			TrackedString text;
			int textLength;
			TrackedString updated;

			int rowCount;
			int columnCount;
			int firstRow;
			int firstColumn;

			rowCount = range.ilb();
			columnCount = range.ilc();
			firstRow = range.ikx();
			firstColumn = range.ikz();

			for (row = 0; row < rowCount; row++)
			{
				for (column = 0; column < columnCount; column++)
				{
					cell = cells.pec(row + firstRow, column + firstColumn);

					if (cell != null)
					{
						if (cell.IsStringIndex())
						{
							text = range.ahtf().wls.aeah[cell.GetValueIndex()];
							if (text != null)
							{
								textLength = text.GetText().Length;

								if (start < textLength)
								{
									// Clamps the count to the text: with 10 characters, start 4
									// and length 8 or -1, 6 characters are removed.
									count = length;
									if (count == -1 || count > textLength - start)
									{
										count = textLength - start;
									}
									updated = (TrackedString)text.Clone();
									updated.RemoveRange(start, count); // could be zero length
									cell.SetSharedString(range.ahtf(), updated);
								}
							}
						}
					}
				}
			}

			length = 0;
		}
	}

	public ICellValue AsCellValue()
	{
		ICellValue value = this;
		return value;
	}

	public string GetText()
	{
		// Returns the text of the first cell.
		Cell cell;
		string text;
		string result;
		int firstRow;
		int firstColumn;

		if (length == 0)
		{
			result = string.Empty;
		}
		else
		{
			firstRow = range.ikx();
			firstColumn = range.ikz();
			cell = cells.pec(firstRow, firstColumn);

			result = string.Empty;

			if ((cell != null) && cell.IsStringIndex())
			{
				cell.ReadValue(range.ahtf(), out object content);
				text = (string)content;
				if (text.Length > start)
				{
					int count;

					count = length;
					// For example, "Hello world" with start 6 and length -1 gives count 5 and the
					// result "world". A missing or non-string cell, or text no longer than start,
					// gives "".
					if (count == -1 || count + start > text.Length)
					{
						count = text.Length - start;
					}

					if (count > 0)
					{
						result = text.Substring(start, count);
					}
				}
			}
		}

		return result;
	}

	/// <summary>
	/// Delegates to FillText, so empty text is ignored here too.
	/// </summary>
	public void WriteText(string text)
	{
		FillText(text);
	}

	/// <summary>
	/// Returns the actual length of the text. Accounts for the possibility of length not having been
	/// assigned and reconstitutes the length from the cell text.
	/// </summary>
	/// <returns>Length.</returns>
	public int GetLength()
	{
		int result;

		if (length == 0)
		{
			result = length;
		}
		else if ((range.ilb() == 1) && (range.ilc() == 1))
		{
			Cell cell;
			cell = cells.pec(range.ikx(), range.ikz());

			result = 0;

			if ((cell != null) && cell.IsStringIndex())
			{
				TrackedString text;

				text = range.ahtf().wls.aeah[cell.GetValueIndex()];
				if (text != null)
				{
					int textLength, count;
					textLength = text.GetText().Length;
					// For example, 8 characters with start 5 and length 10 or -1 gives 3. A start
					// past the end gives 0, as does a missing or non-string cell.
					count = (length == -1 || start + length > textLength) ? textLength - start : length;
					if (count < 0)
					{
						// beyond the end of the string, so length is zero
						count = 0;
					}

					result = count;
				}
			}
		}
		else // content over more than one cell: assume length was set
		{
			// Across several cells only a positive stored length can be returned; an open-ended
			// region throws.
			if (length > 0)
			{
				result = length;
			}
			else
			{
				throw new System.Exception(StringTable.GetString2(1268174431));
			}
		}

		return result;
	}

	RangeBase RangeBase.SubrangeFrom(int position)
	{
		RangeBase result = Subrange(position, -1);
		return result;
	}

	RangeBase RangeBase.this[int position, int count]
	{
		get
		{
			RangeBase result = Subrange(position, count);
			return result;
		}
	}

	public CellRange this[int position]
	{
		get
		{
			CellRange result = Subrange(position, -1);
			return result;
		}
	}

	/// <summary>
	/// position is 1-based from this region's start, and a bounded parent caps the result at its
	/// own end. For example, with start 3 and length 5, Subrange(2, 10) and Subrange(2, -1) both
	/// give start 4 and length 4. Under an open-ended parent the count is kept as given. A start
	/// below 0, or a length below -1 caused by a position past a bounded end, makes the constructor
	/// throw.
	/// </summary>
	public CellRange Subrange(int position, int count)
	{
		int newStart = start + position - 1;
		int newLength = count;
		if ((length >= 0) && (newLength >= 0))
		{
			if (start + length < newStart + newLength)
			{
				newLength = start + length - newStart;
			}
		}
		else if ((length >= 0) && (newLength == -1))
		{
			newLength = start + length - newStart;
		}

		CellRange result = new CellRange(range, newStart, newLength);
		return result;
	}

	#region Helper Methods

	/// <summary>
	/// Returns the style that applies to the start of the text in the first cell of the region.
	/// </summary>
	/// <returns>Style.</returns>
	private StoredValue GetStyle()
	{
		Cell cell;
		int styleValue;
		int firstRow;
		int firstColumn;
		int styleIndex;

		firstRow = range.ikx();
		firstColumn = range.ikz();
		cell = cells.pec(firstRow, firstColumn);

		StoredValue result;

		// The cell's own style value is the default. For a string cell, that value goes to
		// MeasureRange together with start, and the result is used instead.
		styleIndex = range.ahtf().wne(firstRow, firstColumn);
		styleValue = range.ahtf().wls.aeai.ahne(styleIndex);

		if ((cell != null) && cell.IsStringIndex())
		{
			TrackedString text;

			text = range.ahtf().wls.aeah[cell.GetValueIndex()];
			styleValue = text.MeasureRange(start, styleValue);
		}

		StoredValue style = styles[styleValue];
		result = style;
		return result;
	}

	/// <summary>
	/// Applies a value to the style of the text in each cell of this region, using the given transform.
	/// </summary>
	private void ApplyStyle(object value, TypeTag transform)
	{
		if (length != 0)
		{
			Cell cell;
			int firstRow;
			int firstColumn;
			TrackedString text, copy;
			int current;
			int updated;
			int rowCount;
			int columnCount;
			int lastStyle;
			int lastResult;
			int row, column;
			int textLength;
			int styleIndex;
			int baseValue;
			int count;
			int result;
			int newStyle;

			rowCount = range.ilb();
			columnCount = range.ilc();
			firstRow = range.ikx();
			firstColumn = range.ikz();

			// Cache for the non-string branch: the last style index seen and what it became, both
			// -100 at first. With indices 7, 7, 9 where 7 maps to 12, the first cell computes 12,
			// the second reuses it without calling transform, and the third computes afresh.
			lastStyle = -100;
			lastResult = -100;

			for (row = 0; row < rowCount; row++)
			{
				for (column = 0; column < columnCount; column++)
				{
					cell = cells.pec(row + firstRow, column + firstColumn);
					if (cell != null && cell.IsStringIndex())
					{
						text = range.ahtf().wls.aeah[cell.GetValueIndex()];
						textLength = text.GetText().Length;
						if (textLength >= start)
						{
							copy = (TrackedString)text.Clone();
							styleIndex = range.ahtf().wne(row + firstRow, column + firstColumn);
							baseValue = range.ahtf().wls.aeai.ahne(styleIndex);
							count = length;
							if (count == -1 || start + count > textLength)
							{
								count = textLength - start;
							}

							result = copy.Transform(start, count, baseValue, value, transform);
							// The result of Transform decides what is stored. A value of 0 or more
							// also derives an index through hst, which is passed to adfs and
							// SetSharedIndex when it differs. A value of -1 stores only the text,
							// and anything lower stores nothing.
							if (result >= 0)
							{
								newStyle = range.ahtf().wls.aeai.hst(styleIndex, result);
								if (newStyle != styleIndex)
								{
									range.ahtf().wls.aeai.adfs(cell.GetSharedIndex(), newStyle);
									cell.SetSharedIndex(newStyle);
								}
							}
							if (result >= -1)
							{
								cell.SetSharedString(range.ahtf(), copy);
							}
						}
					}
					else if (start == 0 && length == -1)
					{
						current = range.ahtf().wne(row + firstRow, column + firstColumn);
						updated = current;
						if (current == lastStyle)
						{
							if (lastStyle != lastResult)
							{
								range.ahtf().wne(row + firstRow, column + firstColumn, lastResult);
							}
						}
						else
						{
							int oldValue;

							oldValue = range.ahtf().wls.aeai.ahne(current);
							int newValue = transform.Invoke(oldValue, value);

							if (oldValue != newValue)
							{
								updated = range.ahtf().wls.aeai.hst(current, newValue);
								range.ahtf().wne(row + firstRow, column + firstColumn, updated);
							}

							lastStyle = current;
							lastResult = updated;
						}
					}
				}
			}
		}
	}

	#endregion

	#region ICellValue

	/// <summary>
	/// Getters read the style at the region's start in the first cell. Setters pass the value and a
	/// TypeTag for the property to ApplyStyle, which reaches every cell of the block.
	/// </summary>
	string ICellValue.GetFontName()
	{
		string value = GetStyle().aigc();
		return value;
	}

	void ICellValue.SetFontName(string value)
	{
		ApplyStyle(value, new TypeTag(styles.irt));
	}

	double ICellValue.GetFontSize()
	{
		double value = GetStyle().lsk();
		return value;
	}

	void ICellValue.SetFontSize(double value)
	{
		ApplyStyle(value, new TypeTag(styles.irv));
	}

	int ICellValue.GetColorIndex()
	{
		int value = range.ahtf().wls.aeai.hst(GetStyle().aifz());
		return value;
	}

	/// <summary>
	/// The index is converted through ahow before ApplyStyle, as SetColor does after adav turns the
	/// Color into an int.
	/// </summary>
	void ICellValue.SetColorIndex(int value)
	{
		ushort index = range.ahtf().wls.aeai.ahow(value);
		ApplyStyle(index, new TypeTag(styles.irw));
	}

	System.Drawing.Color ICellValue.GetColor()
	{
		int index;
		index = range.ahtf().wls.aeai.hst(GetStyle().aifz());
		System.Drawing.Color color;
		color = range.ahtf().wls.aeai.ahnb().adav(index);
		return color;
	}

	void ICellValue.SetColor(System.Drawing.Color color)
	{
		int value;
		ushort index;
		value = range.ahtf().wls.aeai.ahnb().adav(color);
		index = range.ahtf().wls.aeai.ahow(value);
		ApplyStyle(index, new TypeTag(styles.irw));
	}

	bool ICellValue.GetBold()
	{
		bool value = GetStyle().aiga();
		return value;
	}

	void ICellValue.SetBold(bool value)
	{
		ApplyStyle(value, new TypeTag(styles.iru));
	}

	bool ICellValue.GetItalic()
	{
		bool value = GetStyle().lsl();
		return value;
	}

	void ICellValue.SetItalic(bool value)
	{
		ApplyStyle(value, new TypeTag(styles.irx));
	}

	bool ICellValue.GetStrikethrough()
	{
		bool value = GetStyle().lsm();
		return value;
	}

	void ICellValue.SetStrikethrough(bool value)
	{
		ApplyStyle(value, new TypeTag(styles.iry));
	}

	bool ICellValue.GetSuperscript()
	{
		bool value = GetStyle().lsn();
		return value;
	}

	void ICellValue.SetSuperscript(bool value)
	{
		ApplyStyle(value, new TypeTag(styles.irz));
	}

	bool ICellValue.GetSubscript()
	{
		bool value = GetStyle().lso();
		return value;
	}

	void ICellValue.SetSubscript(bool value)
	{
		ApplyStyle(value, new TypeTag(styles.isa));
	}

	UnderlineStyle ICellValue.GetUnderline()
	{
		UnderlineStyle value = (UnderlineStyle)GetStyle().aigb();
		return value;
	}

	void ICellValue.SetUnderline(UnderlineStyle value)
	{
		ApplyStyle(value, new TypeTag(styles.isb));
	}

	bool ICellValue.GetOutline()
	{
		bool value = GetStyle().lsp();
		return value;
	}

	void ICellValue.SetOutline(bool value)
	{
		ApplyStyle(value, new TypeTag(styles.isc));
	}

	bool ICellValue.GetShadow()
	{
		bool value = GetStyle().lsq();
		return value;
	}

	void ICellValue.SetShadow(bool value)
	{
		ApplyStyle(value, new TypeTag(styles.isd));
	}

	byte ICellValue.GetCharSet()
	{
		byte value = GetStyle().aige();
		return value;
	}

	void ICellValue.SetCharSet(byte value)
	{
		ApplyStyle(value, new TypeTag(styles.ise));
	}

	byte ICellValue.GetFamily()
	{
		byte value = GetStyle().aigd();
		return value;
	}

	void ICellValue.SetFamily(byte value)
	{
		ApplyStyle(value, new TypeTag(styles.isf));
	}
	#endregion
}
