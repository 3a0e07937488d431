/*
 * Turns loose glyphs and words into a page structure. MergeOverlappingItems folds a glyph that
 * lands on an equal glyph into one entry flagged bold or shadowed. TryWrapRows and
 * TryAttachSegments split a container in place into rows or columns at gaps, and ArrangeGroup,
 * CollectLeafNodes and GroupAdjacentWords build and tidy that row/column tree. BuildColumns turns
 * the tree into a page of column sets and columns. PositionLines then measures line spacing,
 * groups consecutive lines into aligned BoxSegment paragraphs and puts them back into the
 * container. Every step changes the containers it is given, including their Items and Edge, rather
 * than returning copies.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Linq;

internal partial class LayoutBuilder : IItemSink
{
	protected LayoutBuilder.Container MainArea;

	protected LayoutBuilder.Container ColumnGroup;

	protected LayoutBuilder.Container BottomArea;

	protected LayoutBuilder.BlockGroup Blocks;

	protected LayoutBuilder.BlockGroup MiddleContainer;

	protected LayoutBuilder.BlockGroup BottomContainer;

	protected Color BackgroundColor;

	private GraphicsPath CurrentPath;

	private List<ScaledPoint> annotations;

	private List<PrintTitlesData> ClipPaths;

	private Clipper ClipRegion;

	private PointF FigureStart;

	private PointF CurrentPoint;

	private uint NextId;

	protected DocumentModel Document;

	protected RenderOptions Options;

	protected DocumentMetadata PageStyleSettings;

	protected Graphics Canvas;

	internal RectangleF Bounds;

	internal RectangleF PageBounds;

	internal SizeF PageSize;

	internal int Rotation;

	internal Cell4[] Cells;

	protected LayoutBuilder.BlockGroup OutputPage;

	private GraphicsPath TextPath;

	/// <summary>
	/// Creates the empty working containers, paths and clipper. Canvas is a Graphics on a 1x1
	/// bitmap at 1000 dpi with its page unit set to the point, so calls made on it have a surface
	/// and work in points without a page-sized image.
	/// </summary>
	public LayoutBuilder(DocumentModel document, RenderOptions options)
	{
		this.Options = options;
		this.Document = document;
		Bitmap bitmap = new Bitmap(1, 1);
		bitmap.SetResolution(1000f, 1000f);
		this.Canvas = Graphics.FromImage(bitmap);
		this.Canvas.PageUnit = GraphicsUnit.Point;
		this.CurrentPath = new GraphicsPath();
		this.ClipPaths = new List<PrintTitlesData>();
		this.ClipRegion = new Clipper();
		this.MainArea = new LayoutBuilder.Container();
		this.ColumnGroup = new LayoutBuilder.Container();
		this.BottomArea = new LayoutBuilder.Container();
		this.BottomContainer = new LayoutBuilder.BlockGroup();
		this.Blocks = new LayoutBuilder.BlockGroup();
		this.MiddleContainer = new LayoutBuilder.BlockGroup();
		this.TextPath = new GraphicsPath();
		this.OutputPage = new LayoutBuilder.BlockGroup();
	}

	/// <summary>
	/// Adds a glyph to the container unless it lands on an existing glyph with the same code point
	/// and font size. In that case the stored glyph is replaced by the new one, flagged as bold
	/// when the colours match and as shadowed when they differ, and nothing is appended. Each item
	/// in the container is cast to Glyph, so the container must hold only glyphs.
	/// </summary>
	private void MergeOverlappingItems(LayoutBuilder.Container container, LayoutBuilder.Glyph glyph)
	{
		for (int index = 0; index < container.Count(); index++)
		{
			LayoutBuilder.Glyph other = (LayoutBuilder.Glyph)container.GetItem(index);
			bool isDifferent = other.CodePoint != glyph.CodePoint || other.FontSize != glyph.FontSize;
			if (!isDifferent)
			{
				// The comparisons treat a larger Top as higher on the page, so this test holds
				// when the two vertical ranges intersect. Disjoint ranges skip the candidate.
				if (glyph.Top > other.Bottom && glyph.Bottom < other.Top)
				{
					// Overlap is measured against the stored glyph. Example: other spans 10..20
					// (height 10) and glyph spans 8..18, so min(18,20)-max(8,10) gives 8, and 8/10
					// = 0.8 passes the 2/3 threshold.
					float verticalOverlap = (float)Math.Abs(Math.Min(glyph.Top, other.Top) - Math.Max(glyph.Bottom, other.Bottom)) / other.Height;
					bool tooSmallVertically = verticalOverlap < 0.6666667f;
					if (tooSmallVertically)
					{
						continue;
					}
				}
				else
				{
					continue;
				}
				// Horizontally the overlap must cover at least three quarters of the stored
				// glyph's width. Example: other 0..10 and glyph 2..12 give 8/10 = 0.8, which
				// passes.
				bool overlapsHorizontally = glyph.Left < other.Right && glyph.Right > other.Left;
				if (overlapsHorizontally)
				{
					float horizontalOverlap = (float)Math.Abs(Math.Max(glyph.Left, other.Left) - Math.Min(glyph.Right, other.Right)) / other.Width;
					bool tooSmallHorizontally = horizontalOverlap < 0.75f;
					if (tooSmallHorizontally)
					{
						continue;
					}
				}
				else
				{
					continue;
				}
				// Drawing the same glyph twice in the same colour reads as bold, and in another
				// colour as a shadow. The flag that is not being set is copied from the stored
				// glyph so it is kept after the replacement.
				bool sameColor = glyph.TextColor == other.TextColor;
				if (sameColor)
				{
					glyph.IsBold = true;
					glyph.IsShadowed = other.IsShadowed;
				}
				else
				{
					glyph.IsShadowed = true;
					glyph.IsBold = other.IsBold;
				}
				container.SetItem(glyph, index);
				return;
			}
		}
		// No matching glyph was found, so this is a new glyph.
		container.Add(glyph);
	}

	/// <summary>
	/// Works only on a Rows container. Any row split into columns absorbs a neighbouring row when
	/// CanJoin accepts the gap between them. A forward pass merges the following row into it, and a
	/// backward pass merges the preceding row. The merged items are split into columns again.
	/// Returns true when at least one merge happened.
	/// </summary>
	private bool GroupAdjacentWords(LayoutBuilder.Container container, float gap)
	{
		bool notRows = container.Edge != LayoutBuilder.EdgeKind.Rows;
		bool result;
		if (notRows)
		{
			result = false;
		}
		else
		{
			bool merged = false;
			int index = 0;
			// Count() is re-read on every pass because rows are removed during the loop.
			while (index < container.Count() - 1)
			{
				LayoutBuilder.Container current = (LayoutBuilder.Container)container.GetItem(index);
				bool isColumns = current.Edge == LayoutBuilder.EdgeKind.Columns;
				if (isColumns)
				{
					LayoutBuilder.Container next = (LayoutBuilder.Container)container.GetItem(index + 1);
					// With larger Top meaning higher, this is the vertical distance from the
					// bottom of this row to the top of the row below.
					float distance = current.Bottom - next.Top;
					bool canJoin = current.CanJoin(next, gap, distance);
					if (canJoin)
					{
						// Child rows are flattened by one level, so their items become direct
						// children. Other children are kept whole, and the result can be split
						// into columns afresh.
						List<LayoutBuilder.Block> items = new List<LayoutBuilder.Block>();
						foreach (LayoutBuilder.Container child in current.Items)
						{
							bool childIsRows = child.Edge == LayoutBuilder.EdgeKind.Rows;
							if (childIsRows)
							{
								items.AddRange(child.Items);
							}
							else
							{
								items.Add(child);
							}
						}
						// A next row with no edge is a single leaf and is added as one item.
						// Otherwise its children are flattened in the same way.
						bool nextIsLeaf = next.Edge == LayoutBuilder.EdgeKind.None;
						if (nextIsLeaf)
						{
							items.Add(next);
						}
						else
						{
							foreach (LayoutBuilder.Container child in next.Items)
							{
								bool childIsRows = child.Edge == LayoutBuilder.EdgeKind.Rows;
								if (childIsRows)
								{
									items.AddRange(child.Items);
								}
								else
								{
									items.Add(child);
								}
							}
						}
						current.Items = items;
						// Splits the combined items into columns again, and every resulting child
						// is then tagged Rows. When the split finds only one column, the flattened
						// items are left as they are and are tagged Rows all the same.
						this.TryAttachSegments(current, gap);
						foreach (LayoutBuilder.Container child in current.Items)
						{
							child.Edge = LayoutBuilder.EdgeKind.Rows;
						}
						// The absorbed row is removed and index is not advanced, so the same row
						// is tested again against its new neighbour and can take in several rows
						// in a row.
						container.RemoveAt(index + 1);
						merged = true;
						continue;
					}
				}
				index++;
			}
			// Backward pass, stopping at index 1 because each row looks at the one before it.
			for (index = container.Count() - 1; index > 0; index--)
			{
				LayoutBuilder.Container current = (LayoutBuilder.Container)container.GetItem(index);
				bool isColumns = current.Edge == LayoutBuilder.EdgeKind.Columns;
				if (isColumns)
				{
					LayoutBuilder.Container previous = (LayoutBuilder.Container)container.GetItem(index - 1);
					// Here the earlier row is above, so the distance runs from its bottom to the
					// top of the current row.
					float distance = previous.Bottom - current.Top;
					bool canJoin = current.CanJoin(previous, gap, distance);
					if (canJoin)
					{
						List<LayoutBuilder.Block> items = new List<LayoutBuilder.Block>();
						foreach (LayoutBuilder.Container child in current.Items)
						{
							bool childIsRows = child.Edge == LayoutBuilder.EdgeKind.Rows;
							if (childIsRows)
							{
								items.AddRange(child.Items);
							}
							else
							{
								items.Add(child);
							}
						}
						bool previousIsLeaf = previous.Edge == LayoutBuilder.EdgeKind.None;
						if (previousIsLeaf)
						{
							items.Add(previous);
						}
						else
						{
							foreach (LayoutBuilder.Container child in previous.Items)
							{
								bool childIsRows = child.Edge == LayoutBuilder.EdgeKind.Rows;
								if (childIsRows)
								{
									items.AddRange(child.Items);
								}
								else
								{
									items.Add(child);
								}
							}
						}
						current.Items = items;
						this.TryAttachSegments(current, gap);
						foreach (LayoutBuilder.Container child in current.Items)
						{
							child.Edge = LayoutBuilder.EdgeKind.Rows;
						}
						// Removing the earlier row shifts the current row down to index-1, and the
						// loop's decrement then tests it again against the row that now precedes
						// it.
						container.RemoveAt(index - 1);
						merged = true;
					}
				}
			}
			result = merged;
		}
		return result;
	}

	/// <summary>
	/// Merges a small column of a column set into an adjacent column until no column qualifies or
	/// only one is left. A column qualifies when it holds at least one word and either exactly one
	/// word or only words of at most six characters. The merged column object stays in the lower of
	/// the two positions and is examined again, so index only advances on a skip or when no
	/// neighbour accepts.
	/// </summary>
	private void JoinNeighbourGroup(LayoutBuilder.Container container)
	{
		int index = 0;
		while (index < container.Count() && container.Count() > 1)
		{
			LayoutBuilder.Container current = (LayoutBuilder.Container)container.Items[index];
			bool singleWord = true;
			bool allShort = true;
			int wordCount = 0;
			// Stops scanning as soon as a second word appears while some word is longer than six
			// characters, because the column can no longer qualify.
			foreach (LayoutBuilder.Block block in current.Items)
			{
				bool isWord = block is LayoutBuilder.LayoutWord;
				if (isWord)
				{
					LayoutBuilder.LayoutWord word = (LayoutBuilder.LayoutWord)block;
					allShort &= word.CharCount <= 6;
					wordCount++;
					singleWord = (wordCount == 1);
				}
				bool notJoinable = !(singleWord || allShort);
				if (notJoinable)
				{
					break;
				}
			}
			// A column with no words, or one that failed the test above, is left alone.
			bool skip = !(singleWord || allShort) || wordCount == 0;
			if (skip)
			{
				index++;
			}
			else
			{
				LayoutBuilder.Container neighbour = null;
				bool isFirst = index == 0;
				if (isFirst)
				{
					LayoutBuilder.Container next = (LayoutBuilder.Container)container.Items[index + 1];
					bool canJoinNext = current.CanJoin(next);
					if (canJoinNext)
					{
						neighbour = next;
					}
				}
				else
				{
					bool isLast = index == container.Count() - 1;
					if (isLast)
					{
						LayoutBuilder.Container previous = (LayoutBuilder.Container)container.Items[index - 1];
						bool canJoinPrevious = current.CanJoin(previous);
						if (canJoinPrevious)
						{
							neighbour = previous;
							index--;
						}
					}
					else
					{
						LayoutBuilder.Container previous = (LayoutBuilder.Container)container.Items[index - 1];
						LayoutBuilder.Container next = (LayoutBuilder.Container)container.Items[index + 1];
						// A middle column prefers whichever neighbour has the smaller horizontal
						// gap, and tries the other one if CanJoin refuses.
						bool nextIsCloser = next.Left - current.Right < current.Left - previous.Right;
						if (nextIsCloser)
						{
							bool canJoinNext = current.CanJoin(next);
							if (canJoinNext)
							{
								neighbour = next;
							}
							else
							{
								bool canJoinPrevious = current.CanJoin(previous);
								if (canJoinPrevious)
								{
									neighbour = previous;
									index--;
								}
							}
						}
						else
						{
							bool canJoinPrevious = current.CanJoin(previous);
							if (canJoinPrevious)
							{
								neighbour = previous;
								index--;
							}
							else
							{
								bool canJoinNext = current.CanJoin(next);
								if (canJoinNext)
								{
									neighbour = next;
								}
							}
						}
					}
				}
				bool noNeighbour = neighbour == null;
				if (noNeighbour)
				{
					index++;
				}
				else
				{
					// When the neighbour is the previous column, index was already decremented, so
					// this removes the previous column and current slides into its slot. When the
					// neighbour is the next column, this removes current and the next column moves
					// up, to be overwritten by current further down. Either way both columns leave
					// exactly one slot.
					container.Items.RemoveAt(index);
					LayoutBuilder.Container combined = new LayoutBuilder.Container(null, LayoutBuilder.NodeKind.Group);
					combined.Items.AddRange(current.Items);
					combined.Items.AddRange(neighbour.Items);
					current.Items.Clear();
					// Gap 0 and content bottoms are used, so any vertical break between the
					// combined items starts a new row.
					bool wrapped = this.TryWrapRows(combined, 0f, false);
					if (wrapped)
					{
						foreach (LayoutBuilder.Container row in combined.Items)
						{
							// A row that starts with a word is treated as all words: the glyphs of
							// every part are moved into one new word, sorted left to right, and
							// its bounds and text are rebuilt.
							bool startsWithWord = row.Items[0] is LayoutBuilder.LayoutWord;
							if (startsWithWord)
							{
								LayoutBuilder.LayoutWord rowWord = new LayoutBuilder.LayoutWord(current);
								current.Items.Add(rowWord);
								foreach (LayoutBuilder.LayoutWord part in row.Items)
								{
									rowWord.Items.AddRange(part.Items);
									part.Items.Clear();
								}
								rowWord.SortByLeft(true);
								rowWord.UpdateBounds();
								rowWord.BuildText();
							}
							else
							{
								// A row that starts with a non word item keeps all of its
								// items as they are.
								current.Items.AddRange(row.Items);
							}
							row.Items.Clear();
						}
					}
					else
					{
						// Everything lies on one row, so all glyphs from both columns become a
						// single word.
						LayoutBuilder.LayoutWord mergedWord = new LayoutBuilder.LayoutWord(current);
						current.Items.Add(mergedWord);
						foreach (LayoutBuilder.Container part in combined.Items)
						{
							mergedWord.Items.AddRange(part.Items);
							part.Items.Clear();
						}
						mergedWord.SortByLeft(true);
						mergedWord.UpdateBounds();
						mergedWord.BuildText();
					}
					combined.Items.Clear();
					current.SortByTop(false);
					current.UpdateBounds();
					// Current now holds the combined content and takes the slot left after the
					// removal.
					container.Items[index] = current;
				}
			}
		}
	}

	/// <summary>
	/// Splits the container's items into horizontal rows, scanning from the top down. An item joins
	/// the current row when its Top is at or above the lowest bottom seen in that row. Otherwise it
	/// starts a new row when the vertical gap is at least gap. useBottom picks Bottom or
	/// ContentBottom as an item's lower edge. The container is only rebuilt, and true returned,
	/// when there are at least two rows.
	/// </summary>
	private bool TryWrapRows(LayoutBuilder.Container container, float gap, bool useBottom)
	{
		bool isEmpty = container.Count() == 0;
		bool result;
		if (isEmpty)
		{
			result = false;
		}
		else
		{
			LayoutBuilder.BlockGroup rows = new LayoutBuilder.BlockGroup();
			container.SortByTop(false);
			// float.MaxValue as the lowest bottom means there is no open row yet, so the first
			// item always starts one.
			float lowest = 3.4028235E+38f;
			LayoutBuilder.Container row = null;
			for (int index = 0; index < container.Count(); index++)
			{
				LayoutBuilder.Block item = container.GetItem(index);
				float top = item.Top;
				float bottom = useBottom ? item.Bottom : item.ContentBottom();
				// Example with gap 2: A spans 90..100 and starts a row, so lowest is 90. B spans
				// 85..95 and 95 >= 90, so B joins the row and lowest becomes 85. C spans 70..80,
				// and 85-80 = 5 >= 2, so C starts a new row.
				bool overlaps = top >= lowest;
				if (overlaps)
				{
					lowest = Math.Min(lowest, bottom);
				}
				else
				{
					// A clip group that is the last item, or whose next item starts below its
					// bottom, gets a row of its own. Resetting lowest to float.MaxValue forces the
					// following item to open a fresh row.
					bool standaloneClip = item is LayoutBuilder.ClipGroup && (index == container.Count() - 1 || container.GetItem(index + 1).Top < item.Bottom);
					if (standaloneClip)
					{
						rows.Add(new LayoutBuilder.Container(container, LayoutBuilder.NodeKind.Group));
						((LayoutBuilder.Container)rows.LastItem()).Add(item);
						lowest = 3.4028235E+38f;
						continue;
					}
					// The gap is too small, so the item stays in the current row. Lowest is still
					// replaced by this item's bottom, not its minimum.
					bool startsRow = lowest - top >= gap;
					if (startsRow)
					{
						row = new LayoutBuilder.Container(container, LayoutBuilder.NodeKind.Group);
						rows.Add(row);
					}
					lowest = bottom;
				}
				row.Add(item);
			}
			// A single row means the container already is one row, and it is left untouched apart
			// from the sort.
			bool hasSeveralRows = rows.Count() > 1;
			if (hasSeveralRows)
			{
				container.Clear();
				container.AddAll(rows);
				foreach (LayoutBuilder.Block block in container.Items)
				{
					block.UpdateBounds();
				}
				container.Edge = LayoutBuilder.EdgeKind.Rows;
				container.SortByTop(false);
				container.UpdateBounds();
				result = true;
			}
			else
			{
				result = false;
			}
		}
		return result;
	}

	/// <summary>
	/// The horizontal counterpart of TryWrapRows: items sorted by Left form columns. An item whose
	/// Left is at or before the rightmost edge of the open column joins it. A new column starts
	/// when the horizontal gap is at least gap. On success the container becomes a Columns
	/// container and AlignItems is called.
	/// </summary>
	private bool TryAttachSegments(LayoutBuilder.Container container, float gap)
	{
		bool isEmpty = container.Count() == 0;
		bool result;
		if (isEmpty)
		{
			result = false;
		}
		else
		{
			LayoutBuilder.BlockGroup columns = new LayoutBuilder.BlockGroup();
			container.SortByLeft(true);
			float rightmost = -3.4028235E+38f;
			LayoutBuilder.Container column = null;
			for (int index = 0; index < container.Count(); index++)
			{
				LayoutBuilder.Block item = container.GetItem(index);
				// Example with gap 5: A spans 0..40 and B spans 30..60, so B overlaps and the
				// right edge becomes 60. C spans 70..90, and 70-60 = 10 >= 5, so C opens a new
				// column.
				bool overlaps = item.Left <= rightmost;
				if (overlaps)
				{
					rightmost = Math.Max(rightmost, item.Right);
				}
				else
				{
					// Same stand-alone rule as for rows: an isolated clip group becomes its own
					// column, and the reset makes the next item open a new one.
					bool standaloneClip = item is LayoutBuilder.ClipGroup && (index == container.Count() - 1 || container.GetItem(index + 1).Left > item.Right);
					if (standaloneClip)
					{
						columns.Add(new LayoutBuilder.Container(container, LayoutBuilder.NodeKind.Group));
						((LayoutBuilder.Container)columns.LastItem()).Add(item);
						rightmost = -3.4028235E+38f;
						continue;
					}
					bool startsColumn = item.Left - rightmost >= gap;
					if (startsColumn)
					{
						column = new LayoutBuilder.Container(container, LayoutBuilder.NodeKind.Group);
						columns.Add(column);
					}
					// Unlike the overlap branch, this replaces the right edge instead of taking
					// the maximum.
					rightmost = item.Right;
				}
				column.Add(item);
			}
			bool hasSeveralColumns = columns.Count() > 1;
			if (hasSeveralColumns)
			{
				container.Clear();
				container.AddAll(columns);
				foreach (LayoutBuilder.Block block in container.Items)
				{
					block.UpdateBounds();
				}
				container.Edge = LayoutBuilder.EdgeKind.Columns;
				container.SortByLeft(true);
				container.UpdateBounds();
				container.AlignItems();
				result = true;
			}
			else
			{
				result = false;
			}
		}
		return result;
	}

	/// <summary>
	/// Recursively cuts a container into rows and columns in turn, down to maxDepth, and adds the
	/// pieces that cannot be cut further (or the pieces at the depth limit) to result. lastEdge
	/// names the cut to try next. Columns skips the row attempt. Rows tries rows and keeps the
	/// container as a leaf if that fails. None tries rows, then columns.
	/// </summary>
	private void CollectLeafNodes(LayoutBuilder.BlockGroup result, int depth, int maxDepth, LayoutBuilder.Container container, LayoutBuilder.EdgeKind lastEdge, float rowGap, float columnGap)
	{
		bool notColumns = lastEdge != LayoutBuilder.EdgeKind.Columns;
		if (notColumns)
		{
			// Rows are cut using the full Bottom of each item. Each row is then offered a column
			// cut.
			bool wrapped = this.TryWrapRows(container, rowGap, true);
			if (wrapped)
			{
				bool canGoDeeper = depth < maxDepth;
				if (canGoDeeper)
				{
					foreach (LayoutBuilder.Container child in container.Items)
					{
						this.CollectLeafNodes(result, depth + 1, maxDepth, child, LayoutBuilder.EdgeKind.Columns, rowGap, columnGap);
					}
				}
				else
				{
					result.AddAll(container);
				}
				return;
			}
			// Reached with lastEdge Rows only when the row cut failed, so the container is a leaf.
			bool wasRows = lastEdge == LayoutBuilder.EdgeKind.Rows;
			if (wasRows)
			{
				result.Add(container);
				return;
			}
		}
		bool split = this.TryAttachSegments(container, columnGap);
		if (split)
		{
			// A top-level column cut counts as an extra level, so it uses up depth faster than a
			// column cut reached below a row cut.
			bool isFirst = lastEdge == LayoutBuilder.EdgeKind.None;
			if (isFirst)
			{
				depth++;
			}
			bool canGoDeeper = depth < maxDepth;
			if (canGoDeeper)
			{
				foreach (LayoutBuilder.Container child in container.Items)
				{
					this.CollectLeafNodes(result, depth + 1, maxDepth, child, LayoutBuilder.EdgeKind.Rows, rowGap, columnGap);
				}
			}
			else
			{
				result.AddAll(container);
			}
		}
		else
		{
			result.Add(container);
		}
	}

	/// <summary>
	/// Cuts a container into rows and each row into columns. The result is always a Rows container
	/// whose items are rows, which is the shape BuildColumns reads. When no row cut is possible,
	/// the original container is wrapped as the single row of a new container. When joinGroups is
	/// set and any row was split, rows split into columns are merged with their neighbours.
	/// </summary>
	protected LayoutBuilder.Container ArrangeGroup(LayoutBuilder.Container container, float rowGap, float columnGap, bool joinGroups)
	{
		container.UpdateBounds();
		bool wrapped = this.TryWrapRows(container, rowGap, true);
		LayoutBuilder.Container result;
		if (wrapped)
		{
			bool split = false;
			for (int index = 0; index < container.Count(); index++)
			{
				LayoutBuilder.Container row = (LayoutBuilder.Container)container.GetItem(index);
				split |= this.TryAttachSegments(row, columnGap);
			}
			bool shouldJoin = joinGroups && split;
			if (shouldJoin)
			{
				this.GroupAdjacentWords(container, columnGap);
			}
			result = container;
		}
		else
		{
			// The wrapper carries Edge Rows, so callers can treat both branches alike. Its only
			// item may itself become a Columns container.
			LayoutBuilder.Container single = container;
			container = new LayoutBuilder.Container(null, LayoutBuilder.NodeKind.Group);
			container.Edge = LayoutBuilder.EdgeKind.Rows;
			container.Items.Add(single);
			this.TryAttachSegments(single, columnGap);
			result = container;
		}
		return result;
	}

	/// <summary>
	/// Converts a Rows container from ArrangeGroup into a Page tree. A row split into columns
	/// becomes a ColumnSet with one Column per segment, filled through ReflowColumns part by part.
	/// Other rows are reflowed straight into the page. mode is only passed on to ReflowColumns.
	/// </summary>
	protected LayoutBuilder.Container BuildColumns(LayoutBuilder.Container container, bool joinNeighbours, int mode)
	{
		LayoutBuilder.Container page = new LayoutBuilder.Container(null, LayoutBuilder.NodeKind.Page);
		for (int index = 0; index < container.Count(); index++)
		{
			LayoutBuilder.Container row = container.GetItem(index) as LayoutBuilder.Container;
			bool isColumns = row.Edge == LayoutBuilder.EdgeKind.Columns;
			if (isColumns)
			{
				LayoutBuilder.Container columnSet = new LayoutBuilder.Container(page, LayoutBuilder.NodeKind.ColumnSet);
				for (int columnIndex = 0; columnIndex < row.Count(); columnIndex++)
				{
					LayoutBuilder.Container column = new LayoutBuilder.Container(columnSet, LayoutBuilder.NodeKind.Column);
					columnSet.Items.Add(column);
					LayoutBuilder.Container segment = row.GetItem(columnIndex) as LayoutBuilder.Container;
					bool isRows = segment.Edge == LayoutBuilder.EdgeKind.Rows;
					if (isRows)
					{
						for (int partIndex = 0; partIndex < segment.Count(); partIndex++)
						{
							LayoutBuilder.Container part = segment.GetItem(partIndex) as LayoutBuilder.Container;
							ReflowColumns(column, part, mode);
						}
					}
					else
					{
						ReflowColumns(column, segment, mode);
					}
					column.SortByTop(false);
					column.UpdateBounds();
				}
				// Joining may reduce the set to one column.
				bool join = joinNeighbours;
				if (join)
				{
					this.JoinNeighbourGroup(columnSet);
				}
				// A set with a single column carries no structure, so its content is lifted into
				// the page and the set is dropped.
				bool singleColumn = columnSet.Count() == 1;
				if (singleColumn)
				{
					LayoutBuilder.Container onlyColumn = columnSet.Items[0] as LayoutBuilder.Container;
					page.Items.AddRange(onlyColumn.Items);
					onlyColumn.Items.Clear();
					columnSet.Items.Clear();
				}
				else
				{
					columnSet.UpdateBounds();
					page.Items.Add(columnSet);
				}
			}
			else
			{
				ReflowColumns(page, row, mode);
			}
		}
		page.SortByTop(false);
		page.UpdateBounds();
		return page;
	}

	/// <summary>
	/// Stretches the columns of each column set directly inside the container. The first column
	/// starts at the container's left edge and the last ends at its right edge. Every other column
	/// is widened by 0.05 on the right. All columns take the set's top and bottom. A single column
	/// is both first and last and spans the full width.
	/// </summary>
	protected void SyncSegmentBounds(LayoutBuilder.Container container)
	{
		foreach (LayoutBuilder.Block block in container.Items)
		{
			bool isColumnSet = block is LayoutBuilder.Container && ((LayoutBuilder.Container)block).Kind == LayoutBuilder.NodeKind.ColumnSet;
			if (isColumnSet)
			{
				LayoutBuilder.Container columnSet = block as LayoutBuilder.Container;
				for (int index = 0; index < columnSet.Items.Count; index++)
				{
					LayoutBuilder.Container column = columnSet.GetItem(index) as LayoutBuilder.Container;
					bool isFirst = index == 0;
					if (isFirst)
					{
						column.Left = container.Left;
					}
					bool isLast = index == columnSet.Items.Count - 1;
					if (isLast)
					{
						column.Right = container.Right;
					}
					else
					{
						column.Right += 0.05f;
					}
					column.Top = columnSet.Top;
					column.Bottom = columnSet.Bottom;
				}
			}
		}
	}

	/// <summary>
	/// Lays out the text lines of a container in three passes. The first measures each word's line
	/// spacing against the item below it. The second groups consecutive words (lines) with
	/// consistent spacing into BoxSegment paragraphs and detects their alignment, recursing into
	/// column sets. The third refines each segment's spacing so that its last line stays where it
	/// was. Words are removed from Items as they are grouped, and the segments are added back and
	/// sorted at the end.
	/// </summary>
	protected void PositionLines(LayoutBuilder.Container container)
	{
		for (int index = 0; index < container.Items.Count; index++)
		{
			LayoutBuilder.Block block = container.Items[index];
			bool isWord = block is LayoutBuilder.LayoutWord;
			if (isWord)
			{
				LayoutBuilder.LayoutWord word = (LayoutBuilder.LayoutWord)block;
				LayoutBuilder.Glyph glyph = word.ReferenceGlyph();
				float nextTop;
				if (index < container.Items.Count - 1)
				{
					nextTop = container.Items[index + 1].Top;
				}
				else
				{
					bool isPage = container.Kind == LayoutBuilder.NodeKind.Page;
					if (isPage)
					{
						nextTop = 0f;
					}
					else
					{
						nextTop = container.Bottom;
					}
				}
				// Spacing is the distance from this line to the next, plus one glyph height, in
				// units of the reference glyph's leading. Example: Bottom 700, next Top 690,
				// Height 10, Leading 12 gives (700-690+10)/12 ≈ 1.67. The last item of a page
				// measures down to 0, and of any other container down to its Bottom.
				word.LineSpacing = (float)(word.Bottom - nextTop + (float)glyph.Height) / glyph.Leading;
				bool isTight = word.LineSpacing < 0.85f;
				if (isTight)
				{
					// Below 0.85 the ratio is replaced by the raw distance nextTop - Top, which is
					// negative when the next item lies lower. Negative values later mark these
					// lines as a separate kind of run.
					word.LineSpacing = nextTop - word.Top;
				}
				LayoutBuilder.Glyph lastGlyph = word.LastGlyph();
				// A line ending in a space glyph or in code point 45 gets no extra trailing space.
				// Any other line is given one scaled to its last glyph's font size.
				bool addsSpace = !lastGlyph.IsSpace() && lastGlyph.CodePoint != 45;
				if (addsSpace)
				{
					word.TrailingSpace = lastGlyph.Font.ScaleWidth(lastGlyph.FontSize);
				}
			}
		}
		List<LayoutBuilder.Block> segments = new List<LayoutBuilder.Block>();
		int position = 0;
		while (position < container.Count())
		{
			LayoutBuilder.Block current = container.Items[position];
			bool isColumnSet = current is LayoutBuilder.Container && ((LayoutBuilder.Container)current).Kind == LayoutBuilder.NodeKind.ColumnSet;
			if (isColumnSet)
			{
				LayoutBuilder.Container columnSet = current as LayoutBuilder.Container;
				// A column set ends where the next item starts, or at 0 when it is last. Each
				// column is then laid out on its own.
				columnSet.Bottom = ((position < container.Items.Count - 1) ? container.Items[position + 1].Top : 0f);
				foreach (LayoutBuilder.Container column in columnSet.Items)
				{
					this.PositionLines(column);
					column.UpdateBounds();
				}
				columnSet.UpdateBounds();
			}
			else
			{
				bool isWord = current is LayoutBuilder.LayoutWord;
				if (isWord)
				{
					// The grouped words are removed from Items, so position already points at the
					// next ungrouped item when the loop continues.
					List<LayoutBuilder.LayoutWord> words = new List<LayoutBuilder.LayoutWord>();
					LayoutBuilder.LayoutWord word = current as LayoutBuilder.LayoutWord;
					float spacing = word.LineSpacing;
					float maxSpacing = spacing;
					bool isNegative = spacing < 0f;
					// A run of raw-distance lines keeps following words whose negative spacing is
					// within 0.1 of the first. A positive-spacing line whose height matches that
					// distance within 0.1 ends the run and is included.
					if (isNegative)
					{
						words.Add(word);
						container.RemoveAt(position);
						while (position < container.Count() && container.GetItem(position) is LayoutBuilder.LayoutWord)
						{
							word = (container.GetItem(position) as LayoutBuilder.LayoutWord);
							bool sameSpacing = word.LineSpacing < 0f && Math.Abs(spacing - word.LineSpacing) <= 0.1f;
							if (sameSpacing)
							{
								words.Add(word);
								container.RemoveAt(position);
							}
							else
							{
								bool closesGap = word.LineSpacing > 0f && Math.Abs((float)word.Height + spacing) <= 0.1f;
								if (closesGap)
								{
									words.Add(word);
									container.RemoveAt(position);
								}
								break;
							}
						}
					}
					else
					{
						// Ratios up to 1.5 form a run of lines whose spacings stay within 0.15 of
						// each other. spacing tracks the run's minimum and maxSpacing its maximum.
						bool isRegular = spacing <= 1.5f;
						if (isRegular)
						{
							do
							{
								word = (container.Items[position] as LayoutBuilder.LayoutWord);
								bool isSmaller = word.LineSpacing < spacing;
								if (isSmaller)
								{
									// A smaller ratio joins only if it is at least 0.85 and no
									// more than 0.15 below the maximum. Otherwise the run stops
									// before this line.
									bool breaksRun = word.LineSpacing < 0.85f || maxSpacing - word.LineSpacing > 0.15f;
									if (breaksRun)
									{
										break;
									}
									spacing = word.LineSpacing;
								}
								else
								{
									bool isLarger = word.LineSpacing > maxSpacing;
									if (isLarger)
									{
										// A line whose ratio jumps more than 0.15 above the
										// minimum is taken as the run's last line. Its spacing is
										// set to the average of the run's maximum and minimum, and
										// the run stops. Example: 1.2, 1.2, then 1.5 turns the
										// last line into 1.2.
										bool jumps = word.LineSpacing - spacing > 0.15f;
										if (jumps)
										{
											word.LineSpacing = (maxSpacing + spacing) / 2f;
											words.Add(word);
											container.Items.RemoveAt(position);
											break;
										}
										maxSpacing = word.LineSpacing;
									}
								}
								words.Add(word);
								container.Items.RemoveAt(position);
							}
							while (position < container.Items.Count && container.Items[position] is LayoutBuilder.LayoutWord);
						}
						else
						{
							// A ratio above 1.5 isolates the line and resets its spacing to 1.
							word.LineSpacing = (spacing = 1f);
							words.Add(word);
							container.Items.RemoveAt(position);
						}
					}
					int wordIndex = 0;
					while (wordIndex < words.Count)
					{
						// Splits the run into segments, each line testing whether it continues the
						// same left, centred or right alignment. Alignments that fail once are not
						// tried again within the segment.
						LayoutBuilder.BoxSegment segment = new LayoutBuilder.BoxSegment(container);
						segment.LineSpacing = spacing;
						segments.Add(segment);
						LayoutBuilder.LayoutWord previous = words[wordIndex++];
						segment.Indent = previous.Left;
						segment.Items.Add(previous);
						bool leftAligned = true;
						bool centered = true;
						bool rightAligned = true;
						float leftLimit = 3.4028235E+38f;
						float left = previous.Left;
						float right = previous.Right;
						float centerLimit = 3.4028235E+38f;
						float width = previous.Width;
						float center = previous.Left + previous.Width / 2f;
						float rightLimit = -3.4028235E+38f;
						float rightStart = previous.Left;
						float rightEdge = previous.Right;
						float trailing = previous.TrailingSpace;
						int rightCount = 1;
						// A first line ending in a space glyph, or a next line starting or ending
						// with one, ends the segment.
						bool canContinue = !previous.LastGlyph().IsSpace();
						if (canContinue)
						{
							while (wordIndex < words.Count)
							{
								LayoutBuilder.LayoutWord next = words[wordIndex];
								bool hasSpace = next.FirstGlyph().IsSpace() || next.LastGlyph().IsSpace();
								if (hasSpace)
								{
									break;
								}
								bool fitsLeft = false;
								bool fitsCenter = false;
								bool fitsRight = false;
								// Extent is the previous line's width, its trailing space and the
								// next line's leading space. The segment's edge must stay inside
								// this on every line.
								previous.Extent = previous.Width + previous.TrailingSpace + next.LeadingSpace();
								trailing = Math.Max(trailing, next.TrailingSpace);
								bool checkLeft = leftAligned;
								if (checkLeft)
								{
									fitsLeft = true;
									// Left alignment keeps the smallest limit reached so far.
									// Example: left 100 and Extent 200 give a limit of 300, so a
									// paragraph right edge of 290 fits and 305 does not. The
									// second line fixes left, which allows an indented first line.
									float lineLimit = Math.Min(leftLimit, left + previous.Extent);
									bool isSecond = segment.Count() == 1;
									if (isSecond)
									{
										float newRight = Math.Max(next.Right, right);
										bool fitsLine = newRight < lineLimit;
										if (fitsLine)
										{
											left = next.Left;
											right = newRight;
											leftLimit = lineLimit;
										}
										else
										{
											fitsLeft = false;
										}
									}
									else
									{
										bool misaligned = Math.Abs(left - next.Left) > 1.5f;
										if (misaligned)
										{
											fitsLeft = false;
										}
										else
										{
											float newRight = Math.Max(left + next.Width, right);
											bool fitsLine = newRight < lineLimit;
											if (fitsLine)
											{
												right = newRight;
												leftLimit = lineLimit;
											}
											else
											{
												fitsLeft = false;
											}
										}
									}
								}
								bool checkCenter = centered;
								if (checkCenter)
								{
									fitsCenter = true;
									// For centring, the next line's centre must be within 1.5 of
									// the first line's centre and its width under the smallest
									// Extent seen.
									bool offCenter = Math.Abs(center - (next.Left + next.Width / 2f)) > 1.5f;
									if (offCenter)
									{
										fitsCenter = false;
									}
									else
									{
										float widthLimit = Math.Min(centerLimit, previous.Extent);
										bool fitsWidth = next.Width < widthLimit;
										if (fitsWidth)
										{
											width = Math.Max(width, next.Width);
											centerLimit = widthLimit;
										}
										else
										{
											fitsCenter = false;
										}
									}
								}
								bool checkRight = rightAligned;
								if (checkRight)
								{
									fitsRight = true;
									bool offRight = Math.Abs(rightEdge - next.Right) > 1.5f;
									if (offRight)
									{
										fitsRight = false;
									}
									else
									{
										// For right alignment, right edges must agree within 1.5
										// and the leftmost start must stay right of the largest
										// rightEdge - Extent. rightCount counts the lines that
										// fitted.
										float startLimit = Math.Max(rightLimit, rightEdge - previous.Extent);
										float newStart = Math.Min(rightEdge - next.Width, rightStart);
										bool fitsStart = newStart > startLimit;
										if (fitsStart)
										{
											rightStart = newStart;
											rightLimit = startLimit;
											rightCount++;
										}
										else
										{
											fitsRight = false;
										}
									}
								}
								// The segment ends at the first line that fits none of the three
								// alignments that are still open.
								bool noneFit = !(fitsLeft || fitsCenter || fitsRight);
								if (noneFit)
								{
									break;
								}
								leftAligned = fitsLeft;
								centered = fitsCenter;
								rightAligned = fitsRight;
								segment.Items.Add(next);
								previous = next;
								wordIndex++;
							}
						}
						bool multiLine = segment.Count() > 1;
						if (multiLine)
						{
							bool justified = leftAligned && ((rightAligned && rightCount > 2) || (!rightAligned && rightCount > 1 && !(rightCount < segment.Count() - 1)));
							if (justified)
							{
								segment.TextLeft = left;
								segment.TextRight = right;
								segment.Alignment = LayoutBuilder.BoxSegment.SpanKind.Justified;
							}
							else
							{
								bool isRight = rightAligned;
								if (isRight)
								{
									segment.Alignment = LayoutBuilder.BoxSegment.SpanKind.Right;
									segment.TextLeft = rightStart - trailing;
									segment.TextRight = rightEdge;
									foreach (LayoutBuilder.LayoutWord line in segment.Items)
									{
										// Extent is reused as the free room on each line's left,
										// measured against TextLeft - 3. Example: rightEdge 300,
										// TextLeft 200 and Extent 80 give 220-197 = 23, and
										// anything not positive becomes 0.
										bool indented = segment.TextLeft - 3f < rightEdge - line.Extent;
										if (indented)
										{
											line.Extent = rightEdge - line.Extent - (segment.TextLeft - 3f);
										}
										else
										{
											line.Extent = 0f;
										}
									}
								}
								else
								{
									bool isCentered = centered;
									if (isCentered)
									{
										segment.Alignment = LayoutBuilder.BoxSegment.SpanKind.Center;
										float halfWidth = width / 2f;
										segment.TextLeft = center - halfWidth;
										segment.Indent = segment.TextLeft;
										segment.TextRight = center + halfWidth + trailing;
									}
									else
									{
										segment.Alignment = LayoutBuilder.BoxSegment.SpanKind.Left;
										segment.TextLeft = left;
										segment.TextRight = right + trailing;
									}
									// For left and centred text, Extent becomes the room left
									// before TextRight + 3. The first line is measured from Indent
									// and later lines from TextLeft. Example: Indent 110,
									// TextRight 300 and Extent 150 give 303-260 = 43.
									float lineStart = segment.Indent;
									foreach (LayoutBuilder.LayoutWord line in segment.Items)
									{
										bool shortLine = lineStart + line.Extent < segment.TextRight + 3f;
										if (shortLine)
										{
											line.Extent = segment.TextRight + 3f - (lineStart + line.Extent);
										}
										else
										{
											line.Extent = 0f;
										}
										lineStart = segment.TextLeft;
									}
								}
							}
						}
						else
						{
							// A single line extends to the container's right edge, and its spacing
							// is capped at 1.
							segment.TextLeft = left;
							segment.TextRight = container.Right;
							bool tooLoose = segment.LineSpacing > 1f;
							if (tooLoose)
							{
								segment.LineSpacing = 1f;
								((LayoutBuilder.LayoutWord)segment.FirstItem()).LineSpacing = 1f;
							}
						}
					}
					words.Clear();
					continue;
				}
			}
			position++;
		}
		// For a segment with positive spacing and several lines, bisects between its lowest and
		// highest line ratios. The search relies on UpdateBounds placing the lines from
		// LineSpacing. The value kept is the one that puts the last line back at its original Top,
		// or the lower bound once the range is under 0.005.
		foreach (LayoutBuilder.BoxSegment segment in segments)
		{
			bool hasSpacing = segment.LineSpacing > 0f;
			if (hasSpacing)
			{
				bool multiLine = segment.Count() > 1;
				if (multiLine)
				{
					float low = 3.4028235E+38f;
					float high = -3.4028235E+38f;
					foreach (LayoutBuilder.LayoutWord word in segment.Items)
					{
						low = Math.Min(low, word.LineSpacing);
						high = Math.Max(high, word.LineSpacing);
					}
					float lastTop = segment.LastWord().Top;
					for (;;)
					{
						bool converged = high - low < 0.005f;
						if (converged)
						{
							segment.LineSpacing = low;
							segment.UpdateBounds();
							break;
						}
						segment.LineSpacing = (low + high) / 2f;
						segment.UpdateBounds();
						// A last line that ends up lower means the spacing is too large, so the
						// upper bound drops. A higher one raises the lower bound, and an exact
						// match stops the search at the current midpoint.
						bool tooHigh = segment.LastWord().Top < lastTop;
						if (tooHigh)
						{
							high = segment.LineSpacing;
						}
						else
						{
							bool tooLow = segment.LastWord().Top > lastTop;
							if (!tooLow)
							{
								break;
							}
							low = segment.LineSpacing;
						}
					}
				}
				else
				{
					segment.LineSpacing = segment.FirstWord().LineSpacing;
					segment.UpdateBounds();
				}
			}
			else
			{
				segment.UpdateBounds();
			}
			// The last line of a segment gets no trailing space and no free room.
			LayoutBuilder.LayoutWord lastWord = segment.Items.LastOrDefault<LayoutBuilder.Block>() as LayoutBuilder.LayoutWord;
			lastWord.TrailingSpace = 0f;
			lastWord.Extent = 0f;
		}
		container.Items.AddRange(segments);
		segments.Clear();
		container.SortByTop(false);
	}
}
