/*
 * Builds a filter assignment for every cell of a rows-by-columns grid, where rows go with the tile
 * checks and columns with the component checks. Each assignment is a two-by-one Slot array from
 * CreateFill holding two filters of one kind. With no spec string, either every cell gets the
 * first kind or each cell copies the level (default, column, row or cell) that source reports for
 * it, picking the kind by whether source's value equals a marker string. With a spec, tokens
 * select rows and columns and apply kinds, a default is settled, and each cell is checked against
 * source's marker. jzz records per cell the level its assignment is stored at.
 */
using System;

internal sealed class GridPattern : SlotSource
{
	public GridPattern(int rows, int columns, byte kind, QuantizationTypeSpec source, ParameterList options)
		: base(rows, columns, kind)
	{
		// Options are checked against the names from Slot.pri() under the letter 'F' before any is
		// read.
		options.CheckList('F', ParameterList.ToNameArray(Slot.pri()));
		string spec = options.Get(StringTable.GetString2(1267952711));
		bool strict = true;
		bool noSpec = spec == null;
		if (noSpec)
		{
			strict = false;
			// When this boolean option is set, one default of the first kind covers all cells and
			// source is not consulted.
			bool fillAll = options.GetBoolean(StringTable.GetString2(1267920581));
			if (fillAll)
			{
				__nbd73bbb574f5140f0b3a4c28(CreateFill(StringTable.GetString2(1267953306)));
			}
			else
			{
				for (int i = rows - 1; i >= 0; i--)
				{
					for (int j = columns - 1; j >= 0; j--)
					{
						// The level source gives decides where the assignment is stored: 0
						// default, 1 per column, 2 per row, 3 per cell; any other value throws.
						byte cellKind = source.GetSpecValType(i, j);
						switch (cellKind)
						{
						case 0:
						{
							// The default is set once, by the first default-level cell visited;
							// later ones reuse it.
							bool noDefault = __nbd73bbb574f5140f0b3a4c28() == null;
							if (noDefault)
							{
								bool fill = options.GetBoolean(StringTable.GetString2(1267920581));
								if (fill)
								{
									__nbd73bbb574f5140f0b3a4c28(CreateFill(StringTable.GetString2(1267953306)));
								}
								// A source value equal to the marker string selects the first
								// kind, anything else the second.
								bool marked = ((string)source.__nbd73bbb574f5140f0b3a4c28()).Equals(StringTable.GetString2(1267912319));
								if (marked)
								{
									__nbd73bbb574f5140f0b3a4c28(CreateFill(StringTable.GetString2(1267953306)));
								}
								else
								{
									__nbd73bbb574f5140f0b3a4c28(CreateFill(StringTable.GetString2(1267953325)));
								}
							}
							jzz[i][j] = 0;
							break;
						}
						case 1:
						{
							// Set only when not yet specified, so the first cell visited for a
							// column decides its kind.
							bool missing = !IsCompSpecified(j);
							if (missing)
							{
								bool marked = ((string)source.__nbd73bbb574f5140f0b3a4c28(j)).Equals(StringTable.GetString2(1267912319));
								if (marked)
								{
									__nbd73bbb574f5140f0b3a4c28(j, CreateFill(StringTable.GetString2(1267953306)));
								}
								else
								{
									__nbd73bbb574f5140f0b3a4c28(j, CreateFill(StringTable.GetString2(1267953325)));
								}
							}
							jzz[i][j] = 1;
							break;
						}
						case 2:
						{
							bool missing = !IsTileSpecified(i);
							if (missing)
							{
								bool marked = ((string)source.__n53d36e870937ed7c116eaf18(i)).Equals(StringTable.GetString2(1267912319));
								if (marked)
								{
									__n53d36e870937ed7c116eaf18(i, CreateFill(StringTable.GetString2(1267953306)));
								}
								else
								{
									__n53d36e870937ed7c116eaf18(i, CreateFill(StringTable.GetString2(1267953325)));
								}
							}
							jzz[i][j] = 2;
							break;
						}
						case 3:
						{
							bool missing = !IsTileCompSpecified(i, j);
							if (missing)
							{
								bool marked = ((string)source.__nbd73bbb574f5140f0b3a4c28(i, j)).Equals(StringTable.GetString2(1267912319));
								if (marked)
								{
									__nbd73bbb574f5140f0b3a4c28(i, j, CreateFill(StringTable.GetString2(1267953306)));
								}
								else
								{
									__nbd73bbb574f5140f0b3a4c28(i, j, CreateFill(StringTable.GetString2(1267953325)));
								}
							}
							jzz[i][j] = 3;
							break;
						}
						default:
							throw new ArgumentException(StringTable.GetString2(1267953303));
						}
					}
				}
			}
		}
		else
		{
			ByteConverter.TextReader reader = new ByteConverter.TextReader(spec);
			// mode tracks the pending selection: 0 none, 1 columns only, 2 rows only, 3 both.
			// Example "t0 c1 w..." moves 0 to 2 to 3, and the w token then fills only cell (0,1).
			byte mode = 0;
			bool[] selectedRows = null;
			bool[] selectedColumns = null;
			while (reader.ajff())
			{
				string token = reader.rdb();
				char c = token[0];
				switch (c)
				{
				case 't':
				case 'T':
				{
					// kae builds the row selection from the token and the row count jzx.
					selectedRows = SlotSource.kae(token, jzx);
					bool hasColumns = mode == 1;
					mode = (hasColumns ? ((byte)3) : ((byte)2));
					break;
				}
				case 'c':
				case 'C':
				{
					selectedColumns = SlotSource.kae(token, jzy);
					bool hasRows = mode == 2;
					mode = (hasRows ? ((byte)3) : ((byte)1));
					break;
				}
				case 'w':
				case 'W':
				{
					// With the fill-all option set, naming the second kind is an error.
					bool forbidden = options.GetBoolean(StringTable.GetString2(1267920581)) && token.ToUpper().Equals(StringTable.GetString2(1267953325).ToUpper());
					if (forbidden)
					{
						throw new ArgumentException(StringTable.GetString2(1267953258));
					}
					// The whole token, letter included, is matched against the kind names in
					// CreateFill.
					Slot[][] fill = CreateFill(token);
					bool forAll = mode == 0;
					if (forAll)
					{
						__nbd73bbb574f5140f0b3a4c28(fill);
					}
					else
					{
						bool forRows = mode == 2;
						if (forRows)
						{
							for (int row = selectedRows.Length - 1; row >= 0; row--)
							{
								bool selected = selectedRows[row];
								if (selected)
								{
									__n53d36e870937ed7c116eaf18(row, fill);
								}
							}
						}
						else
						{
							bool forColumns = mode == 1;
							if (forColumns)
							{
								for (int column = selectedColumns.Length - 1; column >= 0; column--)
								{
									bool selected = selectedColumns[column];
									if (selected)
									{
										__nbd73bbb574f5140f0b3a4c28(column, fill);
									}
								}
							}
							else
							{
								for (int row = selectedRows.Length - 1; row >= 0; row--)
								{
									for (int column = selectedColumns.Length - 1; column >= 0; column--)
									{
										bool selected = selectedRows[row] && selectedColumns[column];
										if (selected)
										{
											__nbd73bbb574f5140f0b3a4c28(row, column, fill);
										}
									}
								}
							}
						}
					}
					// Each fill token closes its selection, so the next t or c token starts a new
					// one.
					mode = 0;
					selectedRows = null;
					selectedColumns = null;
					break;
				}
				default:
					throw new ArgumentException(StringTable.GetString2(1267914294) + token);
				}
			}
			// After parsing a default must exist: if any cell is still at level 0 it comes from
			// source's marker, otherwise cell (0,0)'s assignment is promoted to default.
			bool noDefault = __nbd73bbb574f5140f0b3a4c28() == null;
			if (noDefault)
			{
				int unassigned = 0;
				for (int row = rows - 1; row >= 0; row--)
				{
					for (int column = columns - 1; column >= 0; column--)
					{
						bool isDefault = jzz[row][column] == 0;
						if (isDefault)
						{
							unassigned++;
						}
					}
				}
				bool anyUnassigned = unassigned != 0;
				if (anyUnassigned)
				{
					bool marked = ((string)source.__nbd73bbb574f5140f0b3a4c28()).Equals(StringTable.GetString2(1267912319));
					if (marked)
					{
						__nbd73bbb574f5140f0b3a4c28(CreateFill(StringTable.GetString2(1267953306)));
					}
					else
					{
						__nbd73bbb574f5140f0b3a4c28(CreateFill(StringTable.GetString2(1267953325)));
					}
				}
				else
				{
					// Promoting (0,0): cells that used the same row, column or cell entry move to
					// level 0 and that entry is cleared, so the value is kept only as the default.
					__nbd73bbb574f5140f0b3a4c28(__nbd73bbb574f5140f0b3a4c28(0, 0));
					byte firstKind = jzz[0][0];
					switch (firstKind)
					{
					case 2:
					{
						for (int column = columns - 1; column >= 0; column--)
						{
							bool isRow = jzz[0][column] == 2;
							if (isRow)
							{
								jzz[0][column] = 0;
							}
						}
						kac[0] = null;
						break;
					}
					case 1:
					{
						for (int row = rows - 1; row >= 0; row--)
						{
							bool isColumn = jzz[row][0] == 1;
							if (isColumn)
							{
								jzz[row][0] = 0;
							}
						}
						kab[0] = null;
						break;
					}
					case 3:
						jzz[0][0] = 0;
						kad[StringTable.GetString2(1267913750)] = null;
						break;
					}
				}
			}
			// Every cell must agree with source: a marked cell must be blank per IsBlank and an
			// unmarked one must not, otherwise an ArgumentException names the row and column.
			for (int row = rows - 1; row >= 0; row--)
			{
				for (int column = columns - 1; column >= 0; column--)
				{
					bool marked = ((string)source.__nbd73bbb574f5140f0b3a4c28(row, column)).Equals(StringTable.GetString2(1267912319));
					if (marked)
					{
						bool blank = IsBlank(row, column);
						if (!blank)
						{
							if (strict)
							{
								throw new ArgumentException(StringTable.GetString2(1267953184) + row + StringTable.GetString2(1267872378) + column + StringTable.GetString2(1267953159));
							}
							__nbd73bbb574f5140f0b3a4c28(row, column, CreateFill(StringTable.GetString2(1267953306)));
						}
					}
					else
					{
						bool blank = IsBlank(row, column);
						if (blank)
						{
							if (strict)
							{
								throw new ArgumentException(StringTable.GetString2(1267953184) + row + StringTable.GetString2(1267872378) + column + StringTable.GetString2(1267953556));
							}
							__nbd73bbb574f5140f0b3a4c28(row, column, CreateFill(StringTable.GetString2(1267953325)));
						}
					}
				}
			}
		}
	}

	private Slot[][] CreateFill(string kind)
	{
		// Each call makes fresh filter objects, so cells given separate fills never share
		// instances.
		Slot[][] array = new Slot[2][];
		for (int i = 0; i < 2; i++)
		{
			array[i] = new Slot[1];
		}
		// Kind names match case-insensitively; an unknown name throws with the name appended.
		bool isFirst = kind.ToUpper().Equals(StringTable.GetString2(1267953306).ToUpper());
		Slot[][] result;
		if (isFirst)
		{
			array[0][0] = new AnalysisFilter53();
			array[1][0] = new AnalysisFilter53();
			result = array;
		}
		else
		{
			bool isSecond = kind.ToUpper().Equals(StringTable.GetString2(1267953325).ToUpper());
			if (isSecond)
			{
				array[0][0] = new AnalysisFilter97();
				array[1][0] = new AnalysisFilter97();
				result = array;
			}
			else
			{
				throw new ArgumentException(StringTable.GetString2(1267953448) + kind);
			}
		}
		return result;
	}

	/// <summary>
	/// Reads the cell's assignment through the two-argument lookup and returns the value of its
	/// first filter.
	/// </summary>
	public int GetValue(int row, int column)
	{
		Slot[][] array = (Slot[][])__n53d36e870937ed7c116eaf18(row, column);
		return array[0][0].__n86ccf75ece7c4d55578182ce();
	}

	public Slot[] GetFirstRow(int row, int column)
	{
		Slot[][] array = (Slot[][])__n53d36e870937ed7c116eaf18(row, column);
		return array[0];
	}

	public Slot[] GetSecondRow(int row, int column)
	{
		Slot[][] array = (Slot[][])__n53d36e870937ed7c116eaf18(row, column);
		return array[1];
	}

	public override string ToString()
	{
		string text = string.Empty;
		// A header with the grid size, then each cell's two filter rows in row-major order; null
		// slots print as empty.
		text = text + StringTable.GetString2(1267953420) + jzx.ToString() + StringTable.GetString2(1267951870) + jzy.ToString() + StringTable.GetString2(1267951848);
		for (int i = 0; i < jzx; i++)
		{
			for (int j = 0; j < jzy; j++)
			{
				Slot[][] array = (Slot[][])__n53d36e870937ed7c116eaf18(i, j);
				text = text + StringTable.GetString2(1267951847) + i + StringTable.GetString2(1267951837) + j + StringTable.GetString2(1267916362);
				text += StringTable.GetString2(1267951819);
				for (int k = 0; k < array[0].Length; k++)
				{
					text = text + StringTable.GetString2(1267884061) + array[0][k]?.ToString();
				}
				text += StringTable.GetString2(1267951809);
				for (int l = 0; l < array[1].Length; l++)
				{
					text = text + StringTable.GetString2(1267884061) + array[1][l]?.ToString();
				}
				text += StringTable.GetString2(1267883969);
			}
		}
		return text;
	}

	/// <summary>
	/// True only if every slot in both arrays reports true from __n5f1152aa2a60d9ccef3a135a; with
	/// arrays built by CreateFill that is two checks.
	/// </summary>
	public bool IsBlank(int row, int column)
	{
		Slot[] array = GetFirstRow(row, column);
		Slot[] array2 = GetSecondRow(row, column);
		for (int num = array.Length - 1; num >= 0; num--)
		{
			if (!array[num].__n5f1152aa2a60d9ccef3a135a() || !array2[num].__n5f1152aa2a60d9ccef3a135a())
			{
				return false;
			}
		}
		return true;
	}
}
