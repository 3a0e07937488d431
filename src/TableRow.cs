/*
 * Holds one table row's layout settings, its eight borders and an ordered list of cells, and
 * converts them to and from a stream of options. ApplyProperty takes one option at a time and
 * routes cell-category options to the cell chosen by an earlier RowCellIndex. WriteTo appends the
 * matching options, beginning with RowDefaults so that a reader resets the row before applying the
 * rest. Both methods depend on the CommandSink: its Defaults decide which padding and
 * keep-together values are written, and its CurrentRow records the borders already written so that
 * repeats are skipped. Cells are numbered from 1, and the row keeps at least one cell.
 */
using System.Collections.Generic;
using System.Text;

internal sealed class TableRow : FormatBase2
{
	private int leftPadding;

	private int rightPadding;

	private int topPadding;

	private int bottomPadding;

	private int leftMargin;

	private int rightMargin;

	private int rowWidth;

	private int rowHeight;

	private RowAlignment alignment;

	/// <summary>
	/// This is a 1-based cell number set by RowCellIndex. Initialize sets it to 0, which GetCell
	/// rejects, so cell options are dropped until an index arrives.
	/// </summary>
	private int currentCellIndex;

	private int spacing;

	private bool isHeader;

	private bool keepTogether;

	private bool repeat;

	private int level;

	private bool isCollapsed;

	private int cellPadding;

	private int cellSpacing;

	private int rowIndent;

	private int rowTolerance;

	private BorderLineStyle borderStyle;

	private bool isFixedLayout;

	private BorderFormat2 topBorder;

	private BorderFormat2 bottomBorder;

	private BorderFormat2 rightBorder;

	private BorderFormat2 insideHorizontalBorder;

	private BorderFormat2 leftBorder;

	private BorderFormat2 insideVerticalBorder;

	private BorderFormat2 diagonalDownBorder;

	private BorderFormat2 diagonalUpBorder;

	/// <summary>
	/// This list is never empty: ResetCells leaves one cell, and CopyFrom either copies at least
	/// one cell or resets.
	/// </summary>
	private List<TableCell> cells = new List<TableCell>();

	internal TableRow()
	{
		// Initialize never touches the borders, so these assignments are the only place where they
		// start cleared.
		topBorder = null;
		bottomBorder = null;
		rightBorder = null;
		insideHorizontalBorder = null;
		leftBorder = null;
		insideVerticalBorder = null;
		diagonalDownBorder = null;
		diagonalUpBorder = null;
		Initialize();
	}

	/// <summary>
	/// Each setting is a pair of same-named methods: the parameterless one reads it and the
	/// one-argument one stores the value unchecked.
	/// </summary>
	public int Level()
	{
		return level;
	}

	public void Level(int value)
	{
		level = value;
	}

	public bool IsCollapsed()
	{
		return isCollapsed;
	}

	public void IsCollapsed(bool value)
	{
		isCollapsed = value;
	}

	public int CellPadding()
	{
		return cellPadding;
	}

	public void CellPadding(int value)
	{
		cellPadding = value;
	}

	public int CellSpacing()
	{
		return cellSpacing;
	}

	public void CellSpacing(int value)
	{
		cellSpacing = value;
	}

	public int RowIndent()
	{
		return rowIndent;
	}

	public void RowIndent(int value)
	{
		rowIndent = value;
	}

	public int RowTolerance()
	{
		return rowTolerance;
	}

	public void RowTolerance(int value)
	{
		rowTolerance = value;
	}

	public BorderLineStyle BorderStyle()
	{
		return borderStyle;
	}

	public void BorderStyle(BorderLineStyle value)
	{
		borderStyle = value;
	}

	public bool IsFixedLayout()
	{
		return isFixedLayout;
	}

	public void IsFixedLayout(bool value)
	{
		isFixedLayout = value;
	}

	public int LeftPadding()
	{
		return leftPadding;
	}

	public void LeftPadding(int value)
	{
		leftPadding = value;
	}

	public int RightPadding()
	{
		return rightPadding;
	}

	public void RightPadding(int value)
	{
		rightPadding = value;
	}

	public int TopPadding()
	{
		return topPadding;
	}

	public void TopPadding(int value)
	{
		topPadding = value;
	}

	public int BottomPadding()
	{
		return bottomPadding;
	}

	public void BottomPadding(int value)
	{
		bottomPadding = value;
	}

	public int LeftMargin()
	{
		return leftMargin;
	}

	public void LeftMargin(int value)
	{
		leftMargin = value;
	}

	public int RightMargin()
	{
		return rightMargin;
	}

	public void RightMargin(int value)
	{
		rightMargin = value;
	}

	public int RowWidth()
	{
		return rowWidth;
	}

	public void RowWidth(int value)
	{
		rowWidth = value;
	}

	public int RowHeight()
	{
		return rowHeight;
	}

	public void RowHeight(int value)
	{
		rowHeight = value;
	}

	public RowAlignment Alignment()
	{
		return alignment;
	}

	public void Alignment(RowAlignment value)
	{
		alignment = value;
	}

	public int Spacing()
	{
		return spacing;
	}

	public void Spacing(int value)
	{
		spacing = value;
	}

	public bool IsHeader()
	{
		return isHeader;
	}

	public void IsHeader(bool value)
	{
		isHeader = value;
	}

	public int CellCount()
	{
		return cells.Count;
	}

	public bool KeepTogether()
	{
		return keepTogether;
	}

	public void KeepTogether(bool value)
	{
		keepTogether = value;
	}

	public bool Repeat()
	{
		return repeat;
	}

	public void Repeat(bool value)
	{
		repeat = value;
	}

	public BorderFormat2 TopBorder()
	{
		return topBorder;
	}

	/// <summary>
	/// The side is stamped onto the border object itself, and null clears the slot without
	/// stamping. The seven other border setters do the same with their own side, so one instance
	/// given to two sides carries whichever side was set last.
	/// </summary>
	public void TopBorder(BorderFormat2 value)
	{
		topBorder = value;
		if (value != null)
		{
			value.Side = BorderSide.Top;
		}
	}

	public BorderFormat2 BottomBorder()
	{
		return bottomBorder;
	}

	public void BottomBorder(BorderFormat2 value)
	{
		bottomBorder = value;
		if (value != null)
		{
			value.Side = BorderSide.Bottom;
		}
	}

	public BorderFormat2 RightBorder()
	{
		return rightBorder;
	}

	public void RightBorder(BorderFormat2 value)
	{
		rightBorder = value;
		if (value != null)
		{
			value.Side = BorderSide.Right;
		}
	}

	public BorderFormat2 InsideHorizontalBorder()
	{
		return insideHorizontalBorder;
	}

	public void InsideHorizontalBorder(BorderFormat2 value)
	{
		insideHorizontalBorder = value;
		if (value != null)
		{
			value.Side = BorderSide.InsideHorizontal;
		}
	}

	public BorderFormat2 LeftBorder()
	{
		return leftBorder;
	}

	public void LeftBorder(BorderFormat2 value)
	{
		leftBorder = value;
		if (value != null)
		{
			value.Side = BorderSide.Left;
		}
	}

	public BorderFormat2 InsideVerticalBorder()
	{
		return insideVerticalBorder;
	}

	public void InsideVerticalBorder(BorderFormat2 value)
	{
		insideVerticalBorder = value;
		if (value != null)
		{
			value.Side = BorderSide.InsideVertical;
		}
	}

	public BorderFormat2 DiagonalDownBorder()
	{
		return diagonalDownBorder;
	}

	public void DiagonalDownBorder(BorderFormat2 value)
	{
		diagonalDownBorder = value;
		if (value != null)
		{
			value.Side = BorderSide.DiagonalDown;
		}
	}

	public BorderFormat2 DiagonalUpBorder()
	{
		return diagonalUpBorder;
	}

	public void DiagonalUpBorder(BorderFormat2 value)
	{
		diagonalUpBorder = value;
		if (value != null)
		{
			value.Side = BorderSide.DiagonalUp;
		}
	}

	/// <summary>
	/// The index is 1-based, so index 1 returns cells[0]. Zero, a negative number or anything above
	/// CellCount returns null rather than throwing.
	/// </summary>
	public TableCell GetCell(int index)
	{
		if (index >= 1 && index <= CellCount())
		{
			return cells[--index];
		}
		return null;
	}

	/// <summary>
	/// The new cell's number is the CellCount after the add, which is what GetCell and RowCellIndex
	/// expect.
	/// </summary>
	public TableCell AddCell()
	{
		TableCell cell = new TableCell(null);
		cells.Add(cell);
		return cell;
	}

	/// <summary>
	/// The row is left with exactly one blank cell, which keeps the list non-empty.
	/// </summary>
	internal void ResetCells()
	{
		cells.Clear();
		AddCell();
	}

	/// <summary>
	/// Scalar settings return to fixed defaults here. Top and bottom padding, both margins and all
	/// borders keep their current values; ApplyProperty's RowDefaults branch loads the padding and
	/// margins from the sink afterwards.
	/// </summary>
	public void Initialize()
	{
		rowWidth = 720;
		rowHeight = 720;
		alignment = RowAlignment.Default;
		currentCellIndex = 0;
		// The default spacing comes from the option table rather than from a constant in this
		// class.
		spacing = ConfigOption.RowSpacing.GetDefaultValue();
		LeftPadding(0);
		RightPadding(0);
		isHeader = false;
		keepTogether = false;
		repeat = false;
		level = 1;
		isCollapsed = false;
		cellPadding = 720;
		cellSpacing = 720;
		rowIndent = 0;
		rowTolerance = 0;
		borderStyle = BorderLineStyle.Solid;
		isFixedLayout = false;
		// The cell list is reset last, so any earlier cells are discarded.
		ResetCells();
	}

	/// <summary>
	/// Two rows are equal only when they are the same object. WriteTo's early return depends on
	/// this.
	/// </summary>
	public override bool Equals(object other)
	{
		if (other == this)
		{
			return true;
		}
		return false;
	}

	/// <summary>
	/// A null source leaves this row untouched. The cell index is not copied.
	/// </summary>
	public void CopyFrom(TableRow source)
	{
		if (source == null)
		{
			return;
		}
		// A source without cells still leaves this row with one blank cell.
		if (source.CellCount() == 0)
		{
			ResetCells();
		}
		else
		{
			// Each source cell is copied into a freshly added cell. GetCell takes num + 1 because
			// it numbers cells from 1.
			cells.Clear();
			for (int num = 0; num < source.CellCount(); num++)
			{
				TableCell cell = AddCell();
				cell.CopyFrom(source.GetCell(num + 1));
			}
		}
		Spacing(source.Spacing());
		IsHeader(source.IsHeader());
		Alignment(source.Alignment());
		LeftPadding(source.LeftPadding());
		RightPadding(source.RightPadding());
		TopPadding(source.TopPadding());
		BottomPadding(source.BottomPadding());
		LeftMargin(source.LeftMargin());
		RightMargin(source.RightMargin());
		RowWidth(source.RowWidth());
		// The same border objects are stored as in the source. The setters stamp each side again,
		// so both rows then point at shared instances.
		TopBorder(source.TopBorder());
		BottomBorder(source.BottomBorder());
		RightBorder(source.RightBorder());
		InsideHorizontalBorder(source.InsideHorizontalBorder());
		RowHeight(source.RowHeight());
		LeftBorder(source.LeftBorder());
		InsideVerticalBorder(source.InsideVerticalBorder());
		DiagonalDownBorder(source.DiagonalDownBorder());
		DiagonalUpBorder(source.DiagonalUpBorder());
		Repeat(source.Repeat());
		Level(source.Level());
		IsCollapsed(source.IsCollapsed());
		CellPadding(source.CellPadding());
		CellSpacing(source.CellSpacing());
		KeepTogether(source.KeepTogether());
		RowIndent(source.RowIndent());
		RowTolerance(source.RowTolerance());
		BorderStyle(source.BorderStyle());
		IsFixedLayout(source.IsFixedLayout());
	}

	/// <summary>
	/// One parsed option updates one field. Flag options ignore value, and RowDefaults resets the
	/// whole row before loading padding and margins from the sink.
	/// </summary>
	internal void ApplyProperty(CommandSink sink, ConfigOption option, int value)
	{
		if (option == ConfigOption.RowDefaults)
		{
			// Initialize also resets the cells to one blank cell, so a later RowCellCount grows
			// the list from one.
			Initialize();
			LeftPadding(sink.Defaults().LeftPadding());
			RightPadding(sink.Defaults().RightPadding());
			TopPadding(sink.Defaults().TopPadding());
			BottomPadding(sink.Defaults().BottomPadding());
			LeftMargin(sink.Defaults().LeftMargin());
			RightMargin(sink.Defaults().RightMargin());
			return;
		}
		// Cell options go to the cell selected by the last RowCellIndex. While no valid index is
		// set, GetCell returns null and the option is ignored.
		if (option.GetCategory() == DataType.CellProperty)
		{
			TableCell cell = GetCell(currentCellIndex);
			if (cell != null)
			{
				cell.ApplyProperty(option, value);
			}
			return;
		}
		if (option == ConfigOption.RowLeftPadding)
		{
			leftPadding = value;
			return;
		}
		if (option == ConfigOption.RowRightPadding)
		{
			rightPadding = value;
			return;
		}
		if (option == ConfigOption.RowTopPadding)
		{
			topPadding = value;
			return;
		}
		if (option == ConfigOption.RowBottomPadding)
		{
			bottomPadding = value;
			return;
		}
		if (option == ConfigOption.RowLeftMargin)
		{
			leftMargin = value;
			return;
		}
		if (option == ConfigOption.RowRightMargin)
		{
			rightMargin = value;
			return;
		}
		if (option == ConfigOption.RowWidth)
		{
			rowWidth = value;
			return;
		}
		if (option == ConfigOption.RowHeight)
		{
			rowHeight = value;
			return;
		}
		// Each alignment option carries its RowAlignment as its default value, so the cast selects
		// the alignment and value is not used.
		if (option == ConfigOption.RowAlignLeft || option == ConfigOption.RowAlignCenter || option == ConfigOption.RowAlignDefault || option == ConfigOption.RowAlignRight || option == ConfigOption.RowAlignJustified)
		{
			alignment = (RowAlignment)option.GetDefaultValue();
			return;
		}
		// Presence alone turns this flag on; value is ignored, as it is for RowIsHeader, RowRepeat
		// and RowFixedLayout.
		if (option == ConfigOption.RowKeepTogether)
		{
			keepTogether = true;
			return;
		}
		if (option == ConfigOption.RowCellIndex)
		{
			currentCellIndex = value;
			return;
		}
		if (option == ConfigOption.RowIsHeader)
		{
			isHeader = true;
			return;
		}
		if (option == ConfigOption.RowSpacing)
		{
			spacing = value;
			return;
		}
		if (option == ConfigOption.RowCellCount)
		{
			// This adds value - 1 cells on top of the one already present. For example, a value of
			// 3 adds two cells, giving three, and a value of 1 or less adds none.
			for (int num = value - 1; num > 0; num--)
			{
				AddCell();
			}
			return;
		}
		if (option == ConfigOption.RowRepeat)
		{
			repeat = true;
			return;
		}
		if (option == ConfigOption.RowLevel)
		{
			level = value;
			return;
		}
		// Expanded and Collapsed are separate options that toggle one flag.
		if (option == ConfigOption.RowExpanded)
		{
			isCollapsed = false;
			return;
		}
		if (option == ConfigOption.RowCollapsed)
		{
			isCollapsed = true;
			return;
		}
		if (option == ConfigOption.RowCellPadding)
		{
			cellPadding = value;
			return;
		}
		if (option == ConfigOption.RowCellSpacing)
		{
			cellSpacing = value;
			return;
		}
		if (option == ConfigOption.RowIndent)
		{
			rowIndent = value;
			return;
		}
		if (option == ConfigOption.RowTolerance)
		{
			rowTolerance = value;
			return;
		}
		if (option == ConfigOption.RowBorderSolid || option == ConfigOption.RowBorderDashed || option == ConfigOption.RowBorderDotted)
		{
			// As with alignment, the line style is taken from the option's default value.
			borderStyle = (BorderLineStyle)option.GetDefaultValue();
		}
		else if (option == ConfigOption.RowFixedLayout)
		{
			isFixedLayout = true;
		}
	}

	/// <summary>
	/// Appends this row's options to builder. Borders are written only when they differ from those
	/// recorded on the sink's current row, which is then updated to match.
	/// </summary>
	internal override void WriteTo(CommandSink sink, StringBuilder builder)
	{
		// Nothing is written when this very object is the sink's current row, because Equals
		// compares identity only.
		if (sink.CurrentRow().Equals(this))
		{
			return;
		}
		// RowDefaults is written first so that a reader runs its reset branch before the options
		// that follow.
		ConfigOption.RowDefaults.AppendTo(builder);
		// If any one of the six padding or margin values differs from the sink defaults, all six
		// are written together.
		if (LeftPadding() != sink.Defaults().LeftPadding() || RightPadding() != sink.Defaults().RightPadding() || TopPadding() != sink.Defaults().TopPadding() || BottomPadding() != sink.Defaults().BottomPadding() || LeftMargin() != sink.Defaults().LeftMargin() || RightMargin() != sink.Defaults().RightMargin())
		{
			ConfigOption.RowLeftPadding.AppendTo(builder, LeftPadding(), true);
			ConfigOption.RowRightPadding.AppendTo(builder, RightPadding(), true);
			ConfigOption.RowTopPadding.AppendTo(builder, TopPadding(), true);
			ConfigOption.RowBottomPadding.AppendTo(builder, BottomPadding(), true);
			ConfigOption.RowLeftMargin.AppendTo(builder, LeftMargin(), true);
			ConfigOption.RowRightMargin.AppendTo(builder, RightMargin(), true);
		}
		if (KeepTogether() != sink.Defaults().KeepTogether())
		{
			ConfigOption.RowKeepTogether.AppendTo(builder, KeepTogether());
		}
		ConfigOption.RowWidth.AppendTo(builder, rowWidth);
		ConfigOption.RowHeight.AppendTo(builder, rowHeight);
		// RowAlignment.Default has no case here and writes nothing, which matches what Initialize
		// sets.
		switch (alignment)
		{
		case RowAlignment.Left:
			ConfigOption.RowAlignLeft.AppendTo(builder);
			break;
		case RowAlignment.Center:
			ConfigOption.RowAlignCenter.AppendTo(builder);
			break;
		case RowAlignment.Right:
			ConfigOption.RowAlignRight.AppendTo(builder);
			break;
		case RowAlignment.Justified:
			ConfigOption.RowAlignJustified.AppendTo(builder);
			break;
		}
		ConfigOption.RowSpacing.AppendTo(builder, spacing);
		ConfigOption.RowIsHeader.AppendTo(builder, isHeader);
		ConfigOption.RowRepeat.AppendTo(builder, repeat);
		ConfigOption.RowLevel.AppendTo(builder, level);
		ConfigOption.RowCollapsed.AppendTo(builder, isCollapsed);
		ConfigOption.RowCellPadding.AppendTo(builder, cellPadding);
		ConfigOption.RowCellSpacing.AppendTo(builder, cellSpacing);
		ConfigOption.RowIndent.AppendTo(builder, rowIndent);
		ConfigOption.RowTolerance.AppendTo(builder, rowTolerance);
		// Solid, the Initialize default, writes nothing; only Dashed and Dotted are emitted.
		switch (borderStyle)
		{
		case BorderLineStyle.Dashed:
			ConfigOption.RowBorderDashed.AppendTo(builder);
			break;
		case BorderLineStyle.Dotted:
			ConfigOption.RowBorderDotted.AppendTo(builder);
			break;
		}
		ConfigOption.RowFixedLayout.AppendTo(builder, isFixedLayout);
		// The count is written before any cell, so that on reading, RowCellCount creates the cells
		// before RowCellIndex selects one of them.
		ConfigOption.RowCellCount.AppendTo(builder, CellCount());
		// A single cell never has its own options written.
		if (CellCount() > 1)
		{
			for (int i = 1; i <= CellCount(); i++)
			{
				TableCell cell = GetCell(i);
				// A cell with zero Boundary and zero Width is skipped. Each cell that is written
				// is preceded by its 1-based index, so a reader's ApplyProperty routes its options
				// to it.
				if (cell.Boundary() != 0 || cell.Width != 0)
				{
					ConfigOption.RowCellIndex.AppendTo(builder, i, true);
					cell.WriteTo(sink, builder);
				}
			}
		}
		// The comparison is by reference. Copying the reference onto the sink's current row means
		// the next row that shares this border object skips writing it again.
		if ((object)sink.CurrentRow().TopBorder() != TopBorder())
		{
			sink.CurrentRow().TopBorder(TopBorder());
			if (TopBorder() != null)
			{
				TopBorder().WriteTo(sink, builder);
			}
		}
		if ((object)sink.CurrentRow().BottomBorder() != BottomBorder())
		{
			sink.CurrentRow().BottomBorder(BottomBorder());
			if (BottomBorder() != null)
			{
				BottomBorder().WriteTo(sink, builder);
			}
		}
		if ((object)sink.CurrentRow().RightBorder() != RightBorder())
		{
			sink.CurrentRow().RightBorder(RightBorder());
			if (RightBorder() != null)
			{
				RightBorder().WriteTo(sink, builder);
			}
		}
		if ((object)sink.CurrentRow().InsideHorizontalBorder() != InsideHorizontalBorder())
		{
			sink.CurrentRow().InsideHorizontalBorder(InsideHorizontalBorder());
			if (InsideHorizontalBorder() != null)
			{
				InsideHorizontalBorder().WriteTo(sink, builder);
			}
		}
		if ((object)sink.CurrentRow().LeftBorder() != LeftBorder())
		{
			sink.CurrentRow().LeftBorder(LeftBorder());
			if (LeftBorder() != null)
			{
				LeftBorder().WriteTo(sink, builder);
			}
		}
		if ((object)sink.CurrentRow().InsideVerticalBorder() != InsideVerticalBorder())
		{
			sink.CurrentRow().InsideVerticalBorder(InsideVerticalBorder());
			if (InsideVerticalBorder() != null)
			{
				InsideVerticalBorder().WriteTo(sink, builder);
			}
		}
		if ((object)sink.CurrentRow().DiagonalDownBorder() != DiagonalDownBorder())
		{
			sink.CurrentRow().DiagonalDownBorder(DiagonalDownBorder());
			if (DiagonalDownBorder() != null)
			{
				DiagonalDownBorder().WriteTo(sink, builder);
			}
		}
		if ((object)sink.CurrentRow().DiagonalUpBorder() != DiagonalUpBorder())
		{
			sink.CurrentRow().DiagonalUpBorder(DiagonalUpBorder());
			if (DiagonalUpBorder() != null)
			{
				DiagonalUpBorder().WriteTo(sink, builder);
			}
		}
	}
}
