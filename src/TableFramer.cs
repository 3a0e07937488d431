/*
 * Lays out one table element as a chain of row views: it works out column widths, places the
 * table, appends and arranges rows until the page fills, then sizes itself and arranges and aligns
 * each cell's content. Column widths come from ComputeColumnWidths, which calls
 * DistributeColumnScalars. They are computed once per table element and stored in
 * tableElement.altl(), so later fragments and passes reuse them. When altp().akws() holds, Arrange
 * runs twice through context.Regions: the first pass records the table's bounds and returns
 * Changed, and the second reuses them. Paint restores those recorded bounds and, on continuation
 * fragments, repaints the first fragment's leading rows flagged by aivz().tmn().
 */
using System;
using System.Collections.Generic;
using System.Linq;

internal sealed class TableFramer : ContainerNodeBase
{
  /// <summary>
  /// The table model this framer lays out; Source returns it, and Arrange reads its rows, grid and
  /// stored column widths from it.
  /// </summary>
  private TableElement2 tableElement;
  /// <summary>
  /// Bounds taken from the cached region's First on the second placement pass; Arrange and Paint
  /// set the framer back to them.
  /// </summary>
  public LayoutRect calcBounds;
  /// <summary>
  /// Format state read once in the constructor; the hqc, hqd, hqg, hqi and hqj values used in width
  /// and placement logic all come from it.
  /// </summary>
  private TableLayout tableLayout;

  public TableFramer(ContainerNodeBase framerOwner, TableElement2 table) : base(framerOwner)
  {
    this.tableElement = table;
    this.tableLayout = table.GetFormat().GetStateForThread(true);
  }

  public override TreeNode Source()
  {
    return tableElement;
  }

  public TableLayout GetTableLayout()
  {
    return tableLayout;
  }

  internal bool IsLegacyLayout()
  {
    // A compatibility version below 15 selects the legacy rules for available width, percent
    // widths and the left offset in Arrange.
    return ((ChainNode2)this).Source().squ().alqp().GetCompatibilityVersion() < 15;
  }

  public override bool IsContinued
  {
    // False when the table has no rows. Otherwise the table continues when no row view has been
    // appended yet, when the last row's source has a following node (sqv() not null), or when the
    // last row view itself continues.
    get { return tableElement.altn().Count == 0 ? false : this.LastChild() == null || ((object)this.LastChild().Source() as CellElement).sqv() != null || this.LastChild().IsContinued; }
  }

  public override Padding GetMargins()
  {
    // The default is 3 on the left and right and 0 on the top and bottom.
    Padding returnBounds = new Padding(3, 0, 3, 0);
    // Only a table nested inside a cell layout (a TextNodeCollector ancestor) gets the enclosing
    // Cell5's left padding added, e.g. padding 5.4 turns the left margin from 3 into 8.4.
    if (this.GetAncestors(false).Any(node => node is TextNodeCollector))
    {
      Cell5 parentCell = ((ChainNode2)this).Source().sqw(true).FirstOrDefault(node => node is Cell5) as Cell5;
      if (parentCell != null)
      {
        returnBounds = new Padding(returnBounds.Left + parentCell.GetFill().ocw(true).Padding.Value.Left, 0,
           returnBounds.GetRight(), 0);
      }
    }

    return returnBounds;
  }

  /// <summary>
  /// Returns each column's fraction of the table width, with percent columns keeping their percent,
  /// and sets ratio to the final table width divided by the sum of the natural widths. scale is the
  /// preferred table width, or 0 when there is none.
  /// </summary>
  private List<double> DistributeColumnScalars(List<double> naturalWidths, List<double> percentScalars, List<double> fixedWidths,
      List<double> maximumWidths, List<double> minimumWidths, out double ratio, double scale)
  {
    ratio = 1.0;

    var shares = new List<double>();
    var scalars = new List<double>();

    double total = naturalWidths.Sum();
    double ratioFloor = 0;
    double remaining = 1.0;
    double unweightedTotal = 0;
    double freeTotal = 0;

    for (int i = 0; i < naturalWidths.Count; i++)
    {
      // shares holds each column's fraction of the natural total and is compared with its percent
      // below.
      shares.Add(naturalWidths[i] / total);

      if (percentScalars[i] != 0)
      {
        remaining -= percentScalars[i];

        if (percentScalars[i] < shares[i])
        {
          // A percent column whose percent is smaller than its natural share forces the table wide
          // enough for its natural width to fit that percent, e.g. 60 points at 0.2 needs a table
          // of 300.
          ratioFloor = Math.Max(ratioFloor, naturalWidths[i] / percentScalars[i]);
        }
      }
      else
      {
        if (fixedWidths[i] == 0)
        {
          // Free columns have neither a percent nor a fixed width; only they receive the extra
          // width computed below.
          freeTotal += naturalWidths[i];
        }

        unweightedTotal += naturalWidths[i];
      }
    }

    // Keeps the divisions by unweightedTotal defined when every column has a percent.
    if (unweightedTotal == 0)
      unweightedTotal = 1;

    // Keeps the final ratio defined when all natural widths are zero.
    if (total == 0)
      total = 1;

    // When the fraction left after percent columns cannot hold the other columns at their natural
    // share, the table must grow until it does. For example, naturals 100 (percent 0.5) and 100
    // (no percent): remaining 0.5 is at most 100/200, so the floor becomes 100/0.5 = 200.
    if (remaining <= unweightedTotal / naturalWidths.Sum() + 0.0000001 && unweightedTotal != 0 && remaining != 0)
      ratioFloor = Math.Max(ratioFloor, unweightedTotal / remaining);

    double extra = 0.0;
    // Width beyond the floor goes to free columns, scaled by the fraction percent columns leave.
    // Continuing the example with scale 300: extra = (300 − 200) × 0.5 = 50.
    if (freeTotal != 0 && ratioFloor < scale)
    {
      extra = (scale - ratioFloor) * (1.0 - percentScalars.Sum());
    }

    // From here the floor is at least the preferred width; in the example it becomes 300.
    ratioFloor = Math.Max(ratioFloor, scale);

    for (int i = 0; i < naturalWidths.Count; i++)
    {
      // extra > 0 implies scale > ratioFloor ≥ 0, so dividing by scale in the branches below is
      // defined. In the example the free column gets (100 + 50) / 300 = 0.5, which with the
      // percent column's 0.5 sums to 1.
      if (percentScalars[i] != 0)
        scalars.Add(percentScalars[i]);
      else if (fixedWidths[i] == 0 && extra > 0)
      {
        // Free columns take their natural width and a share of the extra width weighted by their
        // natural widths. Dividing by scale turns it back into a fraction of the table.
        scalars.Add((naturalWidths[i] + extra * (naturalWidths[i] / freeTotal)) / scale);
      }
      else if (fixedWidths[i] != 0 && extra > 0)
      {
        // Fixed columns split what remains after the free columns' extra, in proportion to their
        // natural widths.
        scalars.Add((remaining - extra / scale) * (naturalWidths[i] / unweightedTotal));
      }
      else
      {
        // With no extra, every column without a percent splits the remaining fraction in
        // proportion to its natural width.
        scalars.Add(remaining * (naturalWidths[i] / unweightedTotal));
      }
    }

    // ratio is set before any top-up below, so it reflects the floor alone; in the example 300 /
    // 200 = 1.5.
    ratio = ratioFloor / total;
    // When the fractions fall short of 1 (beyond a 1e-5 tolerance), the missing part is handed out
    // in proportion to each column's minimum minus maximum content width. The tiny added constant
    // keeps a column with equal bounds from dropping to zero.
    if (scalars.Sum() < 0.99999)
    {
      double missing = 1.0 - scalars.Sum();
      // Copying naturalWidths only sizes the list; every entry is overwritten in the loop.
      var bounded = new List<double>(naturalWidths);
      bool hasUnweighted = percentScalars.Contains(0);

      for (int i = 0; i < naturalWidths.Count; i++)
      {
        if (percentScalars[i] == 0)
        {
          bounded[i] = minimumWidths[i] - maximumWidths[i] + 0.00000001;
        }
        else if (!hasUnweighted)
        {
          bounded[i] = minimumWidths[i] - maximumWidths[i] + 0.00000001;
        }
        else
        {
          // If some columns have no percent, percent columns are excluded from the top-up and only
          // the other columns absorb the missing fraction.
          bounded[i] = 0;
        }
      }

      double boundedTotal = bounded.Sum();
      for (int i = 0; i < naturalWidths.Count; i++)
      {
        // Columns with a zero weight keep their fraction unchanged.
        if (bounded[i] != 0)
        {
          scalars[i] += bounded[i] / boundedTotal * missing;
        }
      }
    }

    return scalars;
  }

  /// <summary>
  /// Returns one width per grid column. Cell widths, paddings and borders are gathered into
  /// per-column fixed, percent and margin demands; then either content is measured (hqd true) or
  /// the fixed and grid widths are scaled to the preferred table width.
  /// </summary>
  private double[] ComputeColumnWidths(ArrangeContext context)
  {
    var fixedWidths = new List<double>();
    var percentWidths = new List<double>();
    var marginWidths = new List<double>();
    var assigned = new List<bool>();
    var autoColumns = new List<bool>();

    // The default left and right cell margins from the table format; their sum is the smallest
    // width any column gets.
    Padding cellMargins = this.GetTableLayout().hqg.Value;
    double defaultMargins = cellMargins.Left + cellMargins.GetRight();
    // Enumerable.First throws if there is no Group ancestor, so this framer must sit under a
    // Group.
    Group hostGroup = (Group)this.GetAncestors(false).First(node => node is Group);

    double availableWidth = 0;
    double preferredWidth = 0;
    bool exceedsAvailable = false;

    // Available width depends on the group's container: the narrowest child of a GroupView, the
    // group's own width inside an XmlElement2, or the container's width otherwise. It stays 0 when
    // there is no container.
    if (hostGroup.GetContainer() is GroupView)
    {
      availableWidth = hostGroup.GetContainer().GetDirectChildren().Min(sibling => sibling.GetBounds().Width);
    }
    else if (hostGroup.GetContainer() is XmlElement2)
    {
      availableWidth = hostGroup.GetBounds().Width;
    }
    else if (hostGroup.GetContainer() != null)
    {
      availableWidth = hostGroup.GetContainer().GetBounds().Width;
    }

    // Legacy layout also counts the first cell's left padding and the last cell's right padding of
    // the first row as usable width.
    if (this.IsLegacyLayout())
    {
      Cell5 firstCell = ((ChainNode2)this).Source().sqw(true).FirstOrDefault(node => node is Cell5) as Cell5;
      CellElement parentRow = ((ChainNode2)this).Source().sqw(true).FirstOrDefault(node => node is CellElement) as CellElement;
      // A table without rows has neither a first row nor a first cell, and nothing is added.
      Cell5 lastCell = parentRow == null ? null : parentRow.sqw(false).LastOrDefault(node => node is Cell5) as Cell5;
      if (firstCell != null)
      {
        availableWidth += firstCell.GetFill().ocw(true).Padding.Value.Left;
        availableWidth += lastCell.GetFill().ocw(true).Padding.Value.GetRight();
      }
    }

    CellSize preferredSize = this.GetTableLayout().hqj.Value;
    // Auto leaves preferredWidth at 0, which later code reads as "no preferred width".
    switch (preferredSize.GetUnit())
    {
      case DimensionUnit.Point:
        preferredWidth = preferredSize.GetValue();
        if (availableWidth < preferredWidth)
          exceedsAvailable = true;
        break;

      case DimensionUnit.Percent:
        // Non-legacy percent widths are reduced by hqi, e.g. 50% of 400 with hqi 5 gives 195.
        if (this.IsLegacyLayout())
          preferredWidth = preferredSize.GetValue() / 100 * availableWidth;
        else
          preferredWidth = preferredSize.GetValue() / 100 * availableWidth - this.GetTableLayout().hqi.Value;
        if (availableWidth < preferredWidth)
          exceedsAvailable = true;
        break;
    }

    // Cells are taken in rounds. In each round a cell counts only if it spans at most
    // allowedOpenColumns unassigned columns, so single-column cells fix widths first and spanning
    // cells then spread over what is left. A round that assigns nothing raises the limit, and the
    // loop ends once a round changes nothing or the limit passes the column count.
    int allowedOpenColumns = 1;
    var openColumns = new List<int>();
    bool changed = true;

    while (changed)
    {
      changed = false;

      for (int rowIndex = 0; rowIndex < this.tableElement.altn().Count; rowIndex++)
      {
        CellElement row = this.tableElement.altn()[rowIndex];
        // Column numbering starts at the row's aivz().ajqd() value rather than 0.
        int column = row.aivz().ajqd();

        for (int cellIndex = 0; cellIndex < row.oir().Count; cellIndex++, column++)
        {
          Cell5 cell = row.oir()[cellIndex];
          CellValues properties = cell.GetFill().ocw(true);
          Alignment4[] borders = cell.GetFill().aive(true);

          // Lists grow so every column the cell covers, plus aivz().ajqg() more, has an entry; new
          // columns start unassigned, auto and zero.
          while (fixedWidths.Count < column + cell.ColumnSpan + row.aivz().ajqg())
          {
            fixedWidths.Add(0);
            percentWidths.Add(0);
            marginWidths.Add(0);
            assigned.Add(false);
            autoColumns.Add(true);
          }

          double spannedMargins = 0.0;
          double spannedFixed = 0.0;
          double spannedPercent = 0.0;
          // Defaults to the last spanned column, then tracks the last spanned column that has no
          // fixed width yet.
          int lastEmptyColumn = column + cell.ColumnSpan - 1;

          openColumns.Clear();
          for (int span = 0; span < cell.ColumnSpan; span++)
          {
            int index = column + span;
            if (fixedWidths[index] == 0)
            {
              lastEmptyColumn = index;
            }
            else
            {
              spannedFixed += fixedWidths[index];
            }

            spannedPercent += percentWidths[index];
            spannedMargins += marginWidths[index];
            if (!assigned[index])
            {
              openColumns.Add(index);
            }
          }

          // Skips past the cell's span; the loop's own column++ adds the final step.
          column += cell.ColumnSpan - 1;

          // A cell spanning too many open columns for this round waits for a later round.
          if (allowedOpenColumns < openColumns.Count)
            continue;

          // When all spanned columns are already assigned, the cell's demands go to one column
          // rather than being lost.
          if (openColumns.Count == 0)
            openColumns.Add(lastEmptyColumn);

          // borders[2] is used with the right padding and borders[0] with the left; half of a
          // visible border's width sits inside the cell. Each side takes the larger of that half
          // and the padding, e.g. a 1-point border against 5.4 padding gives 5.4.
          double rightInset = borders[2].GetStyle() == DashStyle3.None ? 0.0 : borders[2].GetWidth() * 0.5;
          double leftInset = borders[0].GetStyle() == DashStyle3.None ? 0.0 : borders[0].GetWidth() * 0.5;
          double cellInsets = Math.Max(rightInset, properties.Padding.Value.GetRight()) + Math.Max(leftInset, properties.Padding.Value.Left);

          foreach (int index in openColumns)
          {
            if (this.GetTableLayout().hqd.Value)
            {
              // The margin still missing across the span is split evenly over the open columns,
              // e.g. 10.8 over two open columns gives 5.4 each. The branch below adds one extra
              // point per cell before splitting.
              marginWidths[index] = Math.Max(marginWidths[index], (cellInsets - spannedMargins + marginWidths[index]) / openColumns.Count);
            }
            else
            {
              marginWidths[index] = Math.Max(marginWidths[index], (1.0 + cellInsets - spannedMargins + marginWidths[index]) / openColumns.Count);
            }

            if (!assigned[index])
            {
              assigned[index] = true;
              // A newly assigned column makes the while loop run another round.
              changed = true;
            }
          }

          CellSize cellWidth = properties.Width.Value;
          if (cellWidth.GetUnit() == DimensionUnit.Point)
          {
            foreach (int index in openColumns)
            {
              // The point width not already covered by fixed columns in the span is split over the
              // open columns, e.g. 200 over two gives 100 each. A column never ends up narrower
              // than its margins.
              fixedWidths[index] = Math.Max(fixedWidths[index], (cellWidth.GetValue() - spannedFixed + fixedWidths[index]) / openColumns.Count);
              fixedWidths[index] = Math.Max(fixedWidths[index], marginWidths[index]);
              autoColumns[index] = false;
            }
          }

          if (cellWidth.GetUnit() == DimensionUnit.Percent)
          {
            foreach (int index in openColumns)
            {
              // A percent is stored as a fraction of the table, reduced by the percent already
              // held by spanned columns.
              percentWidths[index] = Math.Max(percentWidths[index], cellWidth.GetValue() / 100 - spannedPercent);
              autoColumns[index] = false;
            }
          }
        }
      }

      if (!assigned.All(value => value) && !changed)
        allowedOpenColumns++;

      if (allowedOpenColumns > assigned.Count)
        break;
    }

    for (int i = 0; i < fixedWidths.Count; i++)
    {
      // Without content measuring, auto columns take their grid width (0 beyond the grid), but no
      // less than the default margins.
      if (!this.GetTableLayout().hqd.Value && autoColumns[i])
      {
        fixedWidths[i] = Math.Max(this.tableElement.adyp().Count > i ? this.tableElement.adyp()[i].swc() : 0, defaultMargins);
      }
    }

    var zeros = new List<double>(fixedWidths.Count);
    for (int i = 0; i < fixedWidths.Count; i++)
    {
      zeros.Add(0);
    }

    var gridWidths = new List<double>(zeros);
    var maximumWidths = new List<double>(zeros);
    var minimumWidths = new List<double>(zeros);

    for (int i = 0; i < fixedWidths.Count; i++)
    {
      if (gridWidths.Count > i)
      {
        if (this.tableElement.adyp().Count > i)
        {
          gridWidths[i] = this.tableElement.adyp()[i].swc();
        }
        else
        {
          // Columns past the end of the table's grid fall back to the default margins.
          gridWidths[i] = defaultMargins;
        }
      }
      else
      {
        gridWidths.Add(defaultMargins);
      }
    }

    // When hqd is set, widths come from measured content; otherwise the else branch scales fixed
    // and grid widths.
    if (this.GetTableLayout().hqd.Value)
    {
      var naturalWidths = new List<double>(zeros);
      for (int i = 0; i < fixedWidths.Count; i++)
      {
        // Natural widths start at no less than the margins and 1 point, which keeps spanWidth
        // below nonzero.
        naturalWidths[i] = Math.Max(Math.Max(fixedWidths[i], defaultMargins), 1.0);
      }

      // The measuring context is a clone, so the caller's context is unchanged. It lays rows out
      // with collapsed, unlimited width, content-sized, without page breaks or sequence updates,
      // and Arrange skips column-width computation in such a context.
      ArrangeContext measureContext = context.Clone();
      measureContext.CollapseWidth = true;
      measureContext.UnlimitedWidth = true;
      measureContext.ExpandToContent = true;
      measureContext.UpdateSequences = false;
      measureContext.AllowPageBreaks = false;
      measureContext.Nodes = this.tableElement.altn();
      measureContext.Node = this.tableElement.altn().GetFirst();

      while (measureContext.Node != null)
      {
        // Each row view is created with this framer as owner and arranged only to be measured; it
        // is never appended.
        ChainNode2 measured = measureContext.Node.CreateView(this, measureContext);
        measured.Arrange(measureContext);
        TableRowLayout rowLayout = measured as TableRowLayout;
        int column = ((CellElement)((ChainNode2)rowLayout).Source()).aivz().ajqd();

        foreach (ChainNode2 child in rowLayout.GetDirectChildren())
        {
          TextNodeCollector cellLayout = child as TextNodeCollector;
          Cell5 cell = (Cell5)((ChainNode2)cellLayout).Source();
          CellValues properties = cell.GetFill().ocw(true);
          double minimumContent = 0.0;
          double maximumContent = 0.0;

          if (cellLayout.GetInnerContainer().GetDirectChildren().Any())
          {
            // A cell's maximum is its widest child plus its left and right padding; its minimum is
            // that child's width alone. Empty cells leave both at 0.
            maximumContent = cellLayout.GetInnerContainer().GetDirectChildren().Max(item => item.GetBounds().Width) + properties.Padding.Value.Left + properties.Padding.Value.GetRight();
            minimumContent = cellLayout.GetInnerContainer().GetDirectChildren().Max(item => item.GetBounds().Width);
          }

          // Spanned content is split in proportion to natural widths, e.g. a minimum of 80 over
          // columns of natural width 100 and 300 gives 20 and 60.
          double spanWidth = 0.0;
          for (int span = 0; span < cell.ColumnSpan; span++)
          {
            spanWidth += naturalWidths[column + span];
          }

          for (int span = 0; span < cell.ColumnSpan; span++, column++)
          {
            // Only single-column cells set maximum widths; spanning cells raise minimums only.
            if (cell.ColumnSpan == 1)
            {
              maximumWidths[column] = Math.Max(maximumWidths[column], maximumContent * naturalWidths[column] / spanWidth);
            }

            minimumWidths[column] = Math.Max(minimumWidths[column], minimumContent * naturalWidths[column] / spanWidth);
          }
        }

        // sqv() moves to the next row; null ends measurement.
        measureContext.Node = measureContext.Node.sqv();
      }

      for (int i = 0; i < naturalWidths.Count; i++)
      {
        // Natural width becomes the larger of the fixed width and the measured maximum; the
        // minimum is at least the fixed and grid width.
        naturalWidths[i] = Math.Max(fixedWidths[i], maximumWidths[i]);
        minimumWidths[i] = Math.Max(fixedWidths[i], minimumWidths[i]);
        minimumWidths[i] = Math.Max(gridWidths[i], minimumWidths[i]);
      }

      double ratio;
      // preferredWidth is passed as scale, so with no preferred width (0) no extra width is handed
      // out.
      List<double> scalars = this.DistributeColumnScalars(naturalWidths, percentWidths, fixedWidths, maximumWidths, minimumWidths, out ratio, preferredWidth);

      // With no preferred width and a table narrower than the space, columns grow to their
      // minimums if those fit. If they don't, the shortfall is split over unassigned columns by
      // their minimums and the fractions are recomputed from the new natural widths.
      if (preferredWidth == 0 && naturalWidths.Sum() < availableWidth)
      {
        if (minimumWidths.Sum() < availableWidth)
        {
          for (int i = 0; i < naturalWidths.Count; i++)
          {
            naturalWidths[i] = Math.Max(naturalWidths[i], minimumWidths[i]);
          }
        }
        else
        {
          double shortfall = availableWidth - naturalWidths.Sum();
          double openMinimum = 0.0;
          for (int i = 0; i < naturalWidths.Count; i++)
          {
            if (!assigned[i])
            {
              openMinimum += minimumWidths[i];
            }
          }

          for (int i = 0; i < naturalWidths.Count; i++)
          {
            if (!assigned[i])
            {
              naturalWidths[i] += shortfall / openMinimum * minimumWidths[i];
            }
          }

          for (int i = 0; i < naturalWidths.Count; i++)
          {
            scalars[i] = naturalWidths[i] / naturalWidths.Sum();
          }
        }
      }

      // naturalTotal is the table width the distribution asks for.
      double naturalTotal = naturalWidths.Sum() * ratio;
      if (preferredWidth == 0)
      {
        preferredWidth = naturalTotal;
      }
      else if (ratio < preferredWidth / naturalWidths.Sum())
      {
        ratio = preferredWidth / naturalWidths.Sum();
      }

      TableLayout layout = this.GetTableLayout();
      switch (layout.hqj.Value.GetUnit())
      {
        case DimensionUnit.Auto:
          // exceedsAvailable is never set for Auto, so an auto table wider than the space is
          // clamped to the available width minus hqi.
          if (naturalTotal <= availableWidth - layout.hqi.Value)
          {
            preferredWidth = naturalTotal;
          }
          else if (!exceedsAvailable)
          {
            preferredWidth = availableWidth - layout.hqi.Value;
          }
          break;

        case DimensionUnit.Point:
          // A point width gives way to measured content when content needs more. A table that fits
          // is widened to the available width, and the format's value is used otherwise.
          if (exceedsAvailable && maximumWidths.Sum() >= preferredWidth)
          {
            preferredWidth = maximumWidths.Sum();
          }
          else if (!exceedsAvailable && maximumWidths.Sum() >= preferredWidth)
          {
            if (preferredWidth < availableWidth - layout.hqi.Value)
            {
              preferredWidth = availableWidth - layout.hqi.Value;
            }
          }
          else if (maximumWidths.Sum() >= naturalTotal && layout.hqj.Value.GetValue() >= naturalTotal)
          {
            preferredWidth = maximumWidths.Sum();
          }
          else
          {
            preferredWidth = layout.hqj.Value.GetValue();
          }
          break;

        case DimensionUnit.Percent:
          // Percent tables first reset to the available width (minus hqi unless legacy), then
          // apply the percent unless content widths win.
          preferredWidth = this.IsLegacyLayout() ? availableWidth : availableWidth - layout.hqi.Value;
          if (exceedsAvailable && maximumWidths.Sum() >= preferredWidth)
          {
            preferredWidth = maximumWidths.Sum();
          }
          else if (maximumWidths.Sum() < preferredWidth)
          {
            if (maximumWidths.Sum() >= naturalTotal
                && layout.hqj.Value.GetValue() / 100 * (preferredWidth + layout.hqi) - layout.hqi >= naturalTotal)
            {
              preferredWidth = maximumWidths.Sum();
            }
            else if (this.IsLegacyLayout())
            {
              preferredWidth = layout.hqj.Value.GetValue() / 100 * preferredWidth;
            }
            else
            {
              preferredWidth = layout.hqj.Value.GetValue() / 100 * (preferredWidth + layout.hqi.Value) - layout.hqi.Value;
            }
          }
          break;
      }

      // Content maximums are returned unchanged when they reach the preferred width and either the
      // table already exceeds the space or those maximums still fit in it.
      bool useMaximumWidths = (exceedsAvailable && maximumWidths.Sum() >= preferredWidth)
          || (!exceedsAvailable && maximumWidths.Sum() >= preferredWidth && maximumWidths.Sum() <= availableWidth);
      if (useMaximumWidths)
      {
        return maximumWidths.ToArray();
      }

      // Otherwise maximums wider than the space are shrunk evenly to the preferred width, e.g. 600
      // with preferred 450 gives a factor of 0.75.
      if (!exceedsAvailable && maximumWidths.Sum() >= preferredWidth)
      {
        double shrink = preferredWidth / maximumWidths.Sum();
        for (int i = 0; i < maximumWidths.Count; i++)
        {
          maximumWidths[i] = maximumWidths[i] * shrink;
        }

        return maximumWidths.ToArray();
      }

      var differences = new List<double>();
      double targetWidth = naturalWidths.Sum() * ratio;

      for (int i = 0; i < naturalWidths.Count; i++)
      {
        // Each difference is how far a column's scaled fraction lies from its content maximum.
        differences.Add(scalars[i] * targetWidth - maximumWidths[i]);
      }

      // When the distribution fits, each column takes its fraction of the target width.
      if (targetWidth <= preferredWidth)
      {
        for (int i = 0; i < naturalWidths.Count; i++)
        {
          maximumWidths[i] = scalars[i] * targetWidth;
        }

        return maximumWidths.ToArray();
      }

      if (targetWidth > preferredWidth)
      {
        // Each column moves from its maximum toward its fraction by the same factor. Because
        // maxSum + diffSum × factor = preferredWidth, the widths sum exactly to the preferred
        // width.
        double factor = (preferredWidth - maximumWidths.Sum()) / differences.Sum();
        for (int i = 0; i < naturalWidths.Count; i++)
        {
          maximumWidths[i] = maximumWidths[i] + differences[i] * factor;
        }

        return maximumWidths.ToArray();
      }
    }
    else
    {
      var baseWidths = new List<double>(zeros);
      for (int i = 0; i < fixedWidths.Count; i++)
      {
        // Unassigned columns take their grid width, at least the margins, and every base width is
        // at least 1 point.
        if (!assigned[i])
        {
          fixedWidths[i] = Math.Max(gridWidths[i], defaultMargins);
        }

        baseWidths[i] = Math.Max(fixedWidths[i], 1.0);
      }

      double ratio;
      List<double> scalars = this.DistributeColumnScalars(baseWidths, percentWidths, fixedWidths, maximumWidths, minimumWidths, out ratio, preferredWidth);

      // With no preferred width, the table takes its scaled base width. If that is too wide, it
      // shrinks to the available width, but never below the unscaled base sum.
      if (preferredWidth == 0)
      {
        preferredWidth = baseWidths.Sum() * ratio;
        if (preferredWidth > availableWidth)
        {
          if (baseWidths.Sum() > availableWidth)
          {
            preferredWidth = baseWidths.Sum();
          }
          else
          {
            preferredWidth = availableWidth;
          }
        }
      }

      for (int i = 0; i < baseWidths.Count; i++)
      {
        maximumWidths[i] = scalars[i] * preferredWidth;
      }

      return maximumWidths.ToArray();
    }

    // Reached only when both comparisons above are false, as when targetWidth or preferredWidth is
    // NaN; NaN widths become 0.
    for (int i = 0; i < maximumWidths.Count; i++)
    {
      if (double.IsNaN(maximumWidths[i]))
      {
        maximumWidths[i] = 0;
      }
    }

    return maximumWidths.ToArray();
  }

  /// <summary>
  /// Moves each cell's inner container vertically for Center and non-Top alignment once rows are
  /// sized. Arrange calls it right after ArrangeCellContents.
  /// </summary>
  public void AlignCellContents()
  {
    if (this.LastChild() == null)
      return;

    foreach (TableRowLayout row in this.GetDirectChildren())
    {
      foreach (TextNodeCollector cell in row.GetDirectChildren())
      {
        // Top-aligned cells stay put, and cells owned by another cell are skipped because the
        // owning cell aligns their content.
        if (cell.ajjj().VerticalAlignment.Value == TableCellVerticalAlignment.Top
            || (cell.GetOwner() != null && (object)cell.GetOwner() != (object)cell))
        {
          continue;
        }

        if (cell.ajjj().TextDirection.Value == CellTextDirection.Horizontal)
        {
          if (cell.GetOwner() != null)
          {
            LayoutRect mergedBounds;
            // rzb returns the cell ending the merge and gives bounds covering all merged rows; the
            // last row's bottom padding limits the space.
            Padding lastRowPadding = (cell.rzb(out mergedBounds).GetContainer() as TableRowLayout).alpi();
            DetailNode content = cell.GetInnerContainer();
            LayoutRect position = cell.GetInnerContainer().GetBounds();
            double newTop;

            if (cell.GetOwner().ajjj().VerticalAlignment.Value != TableCellVerticalAlignment.Center)
            {
              newTop = mergedBounds.Height - lastRowPadding.GetBottom() - cell.GetInnerContainer().GetBounds().Height;
            }
            else
            {
              newTop = (mergedBounds.Height - lastRowPadding.GetBottom() - cell.GetInnerContainer().GetBounds().Height) / 2;
            }

            content.SetBounds(new LayoutRect(position.Left, Math.Max(0, newTop), cell.GetInnerContainer().GetBounds().Width, cell.GetInnerContainer().GetBounds().Height));
          }
          else
          {
            DetailNode content = cell.GetInnerContainer();
            LayoutRect position = cell.GetInnerContainer().GetBounds();
            double newTop;

            if (cell.ajjj().VerticalAlignment.Value != TableCellVerticalAlignment.Center)
            {
              Padding rowPadding = (cell.GetContainer() as TableRowLayout).alpi();
              // Bottom alignment leaves the row's bottom padding free, e.g. cell height 60,
              // padding 3 and content 20 put the top at 37.
              newTop = cell.GetBounds().Height - rowPadding.GetBottom() - cell.GetInnerContainer().GetBounds().Height;
            }
            else
            {
              Padding rowPadding = (cell.GetContainer() as TableRowLayout).alpi();
              double insetHeight = cell.GetBounds().Height - rowPadding.GetBottom() - rowPadding.Top;
              // Centering works inside the row's top and bottom padding, e.g. height 60, top 2,
              // bottom 3, content 20: (55 − 20) / 2 + 2 = 19.5.
              newTop = rowPadding.Top + (insetHeight - cell.GetInnerContainer().GetBounds().Height) / 2;
            }

            // Content taller than the space is clamped to start at 0 instead of moving above the
            // cell.
            content.SetBounds(new LayoutRect(position.Left, Math.Max(0, newTop), cell.GetInnerContainer().GetBounds().Width, cell.GetInnerContainer().GetBounds().Height));
          }
        }
        else
        {
          bool mergedIntoParent = cell.GetOwner() != null && (object)cell.GetOwner() == (object)cell.GetContainer();

          double inset;
          // For rotated text the cell's width is the axis being aligned, and the inset comes from
          // the right border or padding unless the direction is Left.
          if (cell.ajjj().TextDirection.Value != CellTextDirection.Left)
          {
            inset = Math.Max(cell.ajjk()[2].GetWidth() * 0.5, cell.ajjj().Padding.Value.GetRight());
          }
          else
          {
            inset = Math.Max(cell.ajjk()[0].GetWidth() * 0.5, cell.ajjj().Padding.Value.Left);
          }

          TableCellVerticalAlignment alignment = mergedIntoParent ? cell.GetOwner().ajjj().VerticalAlignment.Value : cell.ajjj().VerticalAlignment.Value;
          DetailNode content = cell.GetInnerContainer();
          LayoutRect position = cell.GetInnerContainer().GetBounds();
          double newTop;

          if (alignment != TableCellVerticalAlignment.Center)
          {
            newTop = cell.GetBounds().Width - inset - cell.GetInnerContainer().GetBounds().Height;
          }
          else
          {
            newTop = (cell.GetBounds().Width - inset - cell.GetInnerContainer().GetBounds().Height) / 2;
          }

          content.SetBounds(new LayoutRect(position.Left, Math.Max(0, newTop), cell.GetInnerContainer().GetBounds().Width, cell.GetInnerContainer().GetBounds().Height));
        }
      }
    }
  }

  /// <summary>
  /// Gives each cell's inner container the height its row leaves inside the paddings, then arranges
  /// it with a cloned context framed by the cell.
  /// </summary>
  public void ArrangeCellContents(ArrangeContext context)
  {
    if (this.LastChild() == null)
      return;

    foreach (TableRowLayout row in this.GetDirectChildren())
    {
      foreach (TextNodeCollector cell in row.GetDirectChildren().Where(node => node is TextNodeCollector))
      {
        // Cells owned by another cell are skipped; their owner's content covers the merged area.
        if (cell.GetOwner() != null && (object)cell != (object)cell.GetOwner())
        {
          continue;
        }

        ArrangeContext cellContext = context.Clone();
        cellContext.UpdateSequences = false;
        cellContext.Frame = cell;

        DetailNode content = cell.GetInnerContainer();
        LayoutRect position = cell.GetInnerContainer().GetBounds();

        if (cell.GetOwner() != null && (object)cell == (object)cell.GetOwner())
        {
          LayoutRect mergedBounds;
          // A merged owner gets the merged height minus its own row's top padding and the last
          // merged row's bottom padding.
          Padding lastRowPadding = (cell.rzb(out mergedBounds).GetContainer() as TableRowLayout).alpi();
          Padding rowPadding = (cell.GetContainer() as TableRowLayout).alpi();
          content.SetBounds(new LayoutRect(position.Left, position.Top, position.Width, mergedBounds.Height - rowPadding.Top - lastRowPadding.GetBottom()));
        }
        else
        {
          Padding rowPadding = (cell.GetContainer() as TableRowLayout).alpi();
          content.SetBounds(new LayoutRect(position.Left, position.Top, position.Width, cell.GetBounds().Height - rowPadding.Top - rowPadding.GetBottom()));
        }

        // This arrange sets the inner heights that AlignCellContents reads next, so the two must
        // run in this order.
        cell.GetInnerContainer().Arrange(cellContext);
      }
    }
  }

  /// <summary>
  /// Places the framer, appends and arranges rows from the current or resume point, then sets
  /// bounds and handles the two-pass region scheme for tables with altp().akws().
  /// </summary>
  public override ArrangeResult Arrange(ArrangeContext context)
  {
    // A clone keeps the height and node changes below out of the caller's context.
    ArrangeContext childContext = context.Clone();
    RegionData cached = null;
    childContext.UnboundedHeight = false;

    ArrangeResult result;

    // Column widths are computed once per table element and skipped in collapse-width measuring,
    // which is how ComputeColumnWidths' own measuring context is set up.
    if (!this.tableElement.altl().IsValueCreated && !childContext.CollapseWidth)
    {
      this.tableElement.altl().Value = this.ComputeColumnWidths(childContext);
    }

    // By default the table starts at the previous fragment's bottom and indents by hqi.
    double top = this.GetPrevious() == null ? 0 : this.GetPrevious().GetBounds().GetBottom();
    double left = this.GetTableLayout().hqi.Value;
    TableElement2 table = ((ChainNode2)this).Source() as TableElement2;

    if (table.altp().akws())
    {
      // A region already stored for this table and marked Blocked stops placement on this pass.
      if (context.Regions != null && context.Regions.TryGetValue((NodeKey)this.tableElement, out cached)
          && cached.Visibility == FlagValue.Blocked)
      {
        return ArrangeResult.DoesNotFit;
      }

      if (cached != null)
      {
        cached.Visibility = FlagValue.Set;
      }

      // The host group is temporarily taller, by 5000 when alqi() has more than one entry or by
      // the page's bottom margin on a first pass. The same conditions shrink it back after rows
      // are arranged, so the two blocks must stay matched.
      if (context.Document.alqi().Count > 1)
      {
        Group hostGroup = (Group)this.GetAncestors(false).First(node => node is Group);
        LayoutRect position = hostGroup.GetBounds();
        hostGroup.SetBounds(new LayoutRect(position.Left, position.Top, position.Width, position.Height + 5000));
      }
      else if (cached == null)
      {
        Group hostGroup = (Group)this.GetAncestors(false).First(node => node is Group);
        LayoutRect position = hostGroup.GetBounds();
        hostGroup.SetBounds(new LayoutRect(position.Left, position.Top, position.Width, position.Height + context.Page.GetPageSetup().ambx().GetBottom()));
      }

      if (cached == null)
      {
        if (!childContext.CollapseWidth)
        {
          PositionMode horizontal = table.altp().akwq();
          double width;

          switch (horizontal.kkn())
          {
            // For a page anchor the container's left is subtracted so the offset is measured from
            // the page, e.g. container left 72 and offset 10 give −62.
            case LengthRule.Absolute:
              if (this.GetContainer() is DetailNode)
              {
                left = horizontal.aiai() != HorizontalAnchor.Page ? 0 : -this.GetContainer().GetBounds().Left;
              }
              else
              {
                left = horizontal.aiai() != HorizontalAnchor.Page ? 0 : -this.GetContainer().GetBounds(container => container.GetContainer() == null).Left;
              }
              left += horizontal.aiaj();
              break;

            case LengthRule.Left:
            case LengthRule.Inside:
              if (this.GetContainer() is DetailNode)
              {
                left = horizontal.aiai() != HorizontalAnchor.Page ? 0 : -this.GetContainer().GetBounds().Left;
              }
              else if (horizontal.aiai() == HorizontalAnchor.Page)
              {
                left = -this.GetContainer().GetBounds(container => container.GetContainer() == null).Left;
              }
              else if (horizontal.aiai() == HorizontalAnchor.Margin)
              {
                left = this.GetContainer().GetBounds(container => container is Group).Left;
              }
              else
              {
                left = 0;
              }
              break;

            case LengthRule.Center:
              if (this.GetContainer() is DetailNode)
              {
                if (horizontal.aiai() == HorizontalAnchor.Margin)
                  left = this.GetBounds(container => container is Group).Left;
                else if (horizontal.aiai() == HorizontalAnchor.Column)
                  left = this.GetBounds(container => container is DetailNode).Left;
                else
                  left = 0;
              }
              else
              {
                left = horizontal.aiai() == HorizontalAnchor.Page ? -this.GetContainer().GetBounds(container => container.GetContainer() == null).Left : 0;
              }

              if (horizontal.aiai() == HorizontalAnchor.Page)
                width = context.Page.GetBounds().Width;
              else if (horizontal.aiai() == HorizontalAnchor.Margin || horizontal.aiai() == HorizontalAnchor.Column)
                width = this.GetContainer().GetBounds().Width;
              else
                width = 0;

              // Centering adds half the spare width, e.g. width 500 and columns totaling 300 add
              // 100.
              left += (width - this.tableElement.altl().Value.Sum()) / 2;
              break;

            case LengthRule.Right:
            case LengthRule.Outside:
              if (this.GetContainer() is DetailNode)
              {
                if (horizontal.aiai() == HorizontalAnchor.Margin)
                  left = this.GetBounds(container => container is Group).Left;
                else if (horizontal.aiai() == HorizontalAnchor.Column)
                  left = this.GetBounds(container => container is DetailNode).Left;
                else
                  left = 0;
              }
              else
              {
                left = horizontal.aiai() == HorizontalAnchor.Page ? -this.GetContainer().GetBounds(container => container.GetContainer() == null).Left : 0;
              }

              if (horizontal.aiai() == HorizontalAnchor.Page)
                width = context.Page.GetBounds().Width - this.GetContainer().GetBounds(container => container.GetContainer() == null).Left;
              else if (horizontal.aiai() == HorizontalAnchor.Margin || horizontal.aiai() == HorizontalAnchor.Column)
                width = this.GetContainer().GetBounds().Width;
              else
                width = 0;

              // Right and outside placement puts the table's right edge at the anchor's right.
              left = left + width - this.tableElement.altl().Value.Sum();
              break;
          }
        }

        WrapStyle vertical = table.altp().akwr();
        switch (vertical.afkh())
        {
          case LineRule.Absolute:
            if (vertical.amct() == VerticalAnchor.Paragraph)
            {
              top = (this.GetPrevious() == null ? 0 : this.GetPrevious().GetBounds().GetBottom()) + vertical.amcu();
            }
            else
            {
              top = vertical.amcu();
            }
            break;

          case LineRule.Top:
            if (vertical.amct() == VerticalAnchor.Page)
            {
              top = vertical.amcu();
            }
            else if (vertical.amct() == VerticalAnchor.Paragraph)
            {
              top = this.GetBounds(container => container is Group).Top;
            }
            else if (vertical.amct() == VerticalAnchor.Margin)
            {
              top = this.GetContainer().GetBounds(container => container.GetContainer() == null).Top;
            }
            else
            {
              top = 0;
            }
            break;

          case LineRule.Center:
          case LineRule.Bottom:
            top = this.GetPrevious() == null ? 0 : this.GetPrevious().GetBounds().GetBottom() + context.Page.GetPageSetup().ambx().GetBottom();
            break;
        }

        // A fragment that follows on from an earlier one starts at the top of its area.
        if (this.GetPrevious() == null && this.GetPreviousSibling() != null)
        {
          top = 0;
        }
      }
      else
      {
        // Second pass: the bounds stored on the first pass are restored, cached.Second is cleared,
        // and the framer gets zero size at that position.
        this.calcBounds = cached.First;
        cached.Second = default(LayoutRect);
        this.SetBounds(new LayoutRect(cached.First.Left, cached.First.Top, 0, 0));
      }
    }

    // Both subtractions can apply, removing the parent cell's left padding twice for a legacy
    // table nested in a cell outside a DetailNode.
    if (cached == null)
    {
      if (this.IsLegacyLayout() && !(this.GetContainer() is DetailNode))
      {
        Cell5 parentCell = ((ChainNode2)this).Source().sqw(true).FirstOrDefault(node => node is Cell5) as Cell5;
        if (parentCell != null)
        {
          left -= parentCell.GetFill().ocw(true).Padding.Value.Left;
        }
      }

      if (this.GetAncestors(false).Any(node => node is TextNodeCollector))
      {
        Cell5 parentCell = ((ChainNode2)this).Source().sqw(true).FirstOrDefault(node => node is Cell5) as Cell5;
        if (parentCell != null)
        {
          left -= parentCell.GetFill().ocw(true).Padding.Value.Left;
        }
      }

      // The size stays 0 until the rows have been arranged.
      this.SetBounds(new LayoutRect(left, top, 0, 0));
    }

    // A framer that already holds rows resumes from its last row: the same row if it continues,
    // otherwise the next one.
    ChainNode2 resumeFrom = this.LastAppended();
    if (resumeFrom != null)
    {
      childContext.Nodes = resumeFrom.Source().ajnm();
      childContext.Node = resumeFrom.IsContinued ? resumeFrom.Source() : resumeFrom.Source().sqv();
    }
    else
    {
      childContext.Nodes = this.tableElement.altn();
      childContext.Node = childContext.Nodes.GetFirst();
    }

    result = ArrangeResult.Continue;

    while (childContext.Node != null)
    {
      ChainNode2 rowLayout = childContext.Node.CreateView(this, childContext);
      // The row is appended before it is arranged, so it is already a child while it lays out.
      this.Append(rowLayout);
      result = rowLayout.Arrange(childContext);

      if (result == ArrangeResult.Changed)
      {
        // Changed is passed straight up, leaving the appended row in place for the next pass.
        return ArrangeResult.Changed;
      }

      // A row that doesn't fit, or that fills the page when neither its aivz().ajqc() nor ForceFit
      // allows it, is removed. The last kept row is then arranged again as the current node.
      if (result == ArrangeResult.DoesNotFit
          || (result == ArrangeResult.PageFull
           && !(rowLayout.Source() as CellElement).aivz().ajqc()
           && !childContext.ForceFit))
      {
        rowLayout.Remove();
        if (this.LastChild() != null)
        {
          childContext.Node = this.LastChild().Source();
          this.LastChild().Arrange(childContext);
        }

        break;
      }

      // ForceFit and BreakApplied apply only to the first row kept after they were set.
      childContext.ForceFit = false;
      childContext.BreakApplied = false;
      if (result == ArrangeResult.PageFull)
      {
        // A kept row that fills the page ends the fragment; the last row is arranged once more
        // first.
        if (this.LastChild() != null)
        {
          this.LastChild().Arrange(childContext);
        }
        break;
      }

      childContext.Node = childContext.Node.sqv();
    }

    if (table.altp().akws())
    {
      if (context.Document.alqi().Count > 1)
      {
        Group hostGroup = (Group)this.GetAncestors(false).First(node => node is Group);
        LayoutRect position = hostGroup.GetBounds();
        hostGroup.SetBounds(new LayoutRect(position.Left, position.Top, position.Width, position.Height - 5000));
      }
      else if (cached == null)
      {
        Group hostGroup = (Group)this.GetAncestors(false).First(node => node is Group);
        LayoutRect position = hostGroup.GetBounds();
        hostGroup.SetBounds(new LayoutRect(position.Left, position.Top, position.Width, position.Height - context.Page.GetPageSetup().ambx().GetBottom()));
      }
    }

    double lastRowPadding = 0.0;
    if (this.LastChild() != null)
    {
      // The last row's bottom padding is added to the table height.
      lastRowPadding = (this.LastChild() as TableRowLayout).alpi().GetBottom();
    }

    LayoutRect contentBounds = this.GetChildrenBounds();
    if (this.tableElement.altl().IsValueCreated)
    {
      // Right alignment shifts the table by all of the spare width and Center by half, e.g.
      // spacing 500 and columns 300 give 200 or 100.
      if (this.GetTableLayout().hqc.Value != Alignment3.Left)
      {
        Group hostGroup = (Group)this.GetAncestors(false).First(node => node is Group);

        double spacing;
        if (hostGroup.GetContainer() is GroupView)
        {
          spacing = hostGroup.GetContainer().GetDirectChildren().Min(sibling => sibling.GetBounds().Width);
        }
        else if (hostGroup.GetContainer() is XmlElement2)
        {
          spacing = (hostGroup.GetContainer() as XmlElement2).GetContentBounds().Width;
        }
        else if (hostGroup.GetContainer() == null)
        {
          // Without a container, the spacing equals the table width, so there is no shift, unless
          // the source's ajnl() is a Shape2; then the shape's width minus any image wrap distances
          // is used.
          spacing = this.tableElement.altl().Value.Sum();

          if (((ChainNode2)this).Source().ajnl() is Shape2)
          {
            Shape2 shape = ((ChainNode2)this).Source().ajnl() as Shape2;
            spacing = shape.GetLayout().GetSize().Width;
            if (shape.GetLayout() is ImageLayout)
            {
              spacing = spacing - (shape.GetLayout() as ImageLayout).GetWrapDistance().Left;
              spacing = spacing - (shape.GetLayout() as ImageLayout).GetWrapDistance().GetRight();
            }
          }
        }
        else
        {
          spacing = hostGroup.GetContainer().GetBounds().Width;
        }

        double spacingAdjustment = spacing - this.tableElement.altl().Value.Sum();
        if (this.GetTableLayout().hqc.Value != Alignment3.Right)
        {
          spacingAdjustment = spacingAdjustment / 2;
        }
        this.SetBounds(new LayoutRect(spacingAdjustment, this.GetBounds().Top, contentBounds.Width, contentBounds.GetBottom() + lastRowPadding));
      }
      else
      {
        this.SetBounds(new LayoutRect(this.GetBounds().Left, this.GetBounds().Top, contentBounds.Width, contentBounds.GetBottom() + lastRowPadding));
      }
      this.ArrangeCellContents(childContext);
      this.AlignCellContents();
    }
    else
    {
      // Without stored widths, as in collapse-width measuring, the width is the widest row and the
      // height stays as it was.
      double rowsWidth = this.GetDirectChildren().Max(row => row.GetBounds().Width);
      this.SetBounds(new LayoutRect(this.GetBounds().Left, this.GetBounds().Top, rowsWidth, this.GetBounds().Height));
    }

    // A row that didn't fit after others were kept becomes PageFull, so the caller continues the
    // table on the next part.
    if (result == ArrangeResult.DoesNotFit && this.HasChildren())
      result = ArrangeResult.PageFull;

    if (table.altp().akws() && !context.CollapseWidth)
    {
      if (context.Regions != null && cached == null)
      {
        if (context.Document.alqi().Count > 1)
        {
          Padding pagePadding = ((ChainNode2)context.Page).GetMargins();
          // With more than one alqi() entry, a table running past the page bottom (height minus
          // top margin) moves up. For example, page 792 with margin 72 gives a bottom of 720, so
          // top 700 with height 100 becomes 620, but never above −72.
          double pageBottom = context.Page.GetPageSetup().GetPageHeight() - pagePadding.Top;
          if (this.GetBounds().Top + this.GetBounds().Height > pageBottom)
          {
            this.SetBounds(new LayoutRect(this.GetBounds().Left, Math.Max(-pagePadding.Top, pageBottom - this.GetBounds().Height),
                this.GetBounds().Width, this.GetBounds().Height));
          }
          else
          {
            this.SetBounds(new LayoutRect(this.GetBounds().Left, this.GetBounds().Top, this.GetBounds().Width, this.GetBounds().Height));
          }
        }

        if (this.GetPreviousSibling() == null)
        {
          WrapStyle tablePositionSettings = table.altp().akwr();

          // Bottom and Center placement for the first fragment is done only now, once the table's
          // height is known.
          if (tablePositionSettings.afkh() == LineRule.Bottom || tablePositionSettings.afkh() == LineRule.Center)
          {
            LayoutRect anchorBounds = this.GetBounds(container => container is Group);
            double offset = anchorBounds.Top;
            double pageHeight = context.Page.GetPageSetup().GetPageHeight();

            if (tablePositionSettings.amct() == VerticalAnchor.Page)
            {
              offset = pageHeight - anchorBounds.Height - context.Page.GetPageSetup().ambx().Top;
            }

            if (tablePositionSettings.amct() == VerticalAnchor.Margin)
            {
              offset = context.Page.GetPageSetup().GetPageHeight() - context.Page.GetPageSetup().ambx().GetBottom() - context.Page.GetPageSetup().ambx().Top - this.GetBounds().GetBottom();
            }

            if (tablePositionSettings.afkh() == LineRule.Center)
            {
              // Centering halves the offset after removing the top margin, and a centered table
              // that filled the page reports DoesNotFit.
              offset = (offset - context.Page.GetPageSetup().ambx().Top) / 2;
              if (result == ArrangeResult.PageFull)
              {
                return ArrangeResult.DoesNotFit;
              }
            }

            this.SetBounds(new LayoutRect(this.GetBounds().Left, offset, this.GetBounds().Width, this.GetBounds().Height));
          }
        }

        // The first pass stores the table's bounds and its bounds relative to the Group, then
        // returns Changed so layout runs again and takes the cached path.
        var newRegion = new RegionData();
        newRegion.First = this.GetBounds();
        newRegion.Second = this.GetBounds(container => container is Group);

        context.Regions.Add((NodeKey)this.tableElement, newRegion);

        return ArrangeResult.Changed;
      }

      if (context.Regions != null && cached != null)
      {
        // Second pass: the Group-relative bounds are recorded, then the framer takes no room in
        // the flow at the previous bottom; Paint restores calcBounds.
        this.SetBounds(this.calcBounds);
        cached.Second = this.GetBounds(container => container is Group);
        double yPosition;
        if (this.GetPrevious() == null)
          yPosition = 0;
        else
          yPosition = this.GetPrevious().GetBounds().GetBottom();
        this.SetBounds(new LayoutRect(0, yPosition, 0, 0));
      }
    }

    return result;
  }

  public override void Paint(Canvas canvas, PaintArgs args, Matrix2D transform)
  {
    if (this.tableElement.altp().akws())
    {
      // Tables with altp().akws() are painted at their recorded bounds, converted relative to the
      // nearest DetailNode or Group.
      this.SetBounds(this.calcBounds);
      if (this.GetContainer() is DetailNode)
        this.SetBounds(this.GetBounds(container => container is DetailNode));
      else
        this.SetBounds(this.GetBounds(container => container is Group));
    }

    // A cloned transform keeps the translation out of the caller's matrix.
    transform = transform.Clone();

    transform.Translate(this.GetBounds().Left, this.GetBounds().Top);

    TableElement2 table = ((ChainNode2)this).Source() as TableElement2;
    // On a continuation fragment of a table whose first row has aivz().tmn(), the first fragment's
    // leading row views are painted again. They land at the offsets they had there, measured from
    // this fragment's origin.
    if (!this.tableElement.altp().akws()
       && table.altn().Count > 0
       && table.altn()[0].aivz().tmn())
    {
      if (this.GetPreviousSibling() != null)
      {
        var rowsToRepeat = 1;

        var framer = (this.GetFragments(true).FirstOrDefault(node => node is TableFramer) as TableFramer).FirstChild() as TableRowLayout;

        // At least rowsToRepeat rows are painted, and painting goes on while rows are flagged. Row
        // spans extend the count, e.g. a first-row cell with RowSpan 2 makes it 2, so the second
        // row is painted too; the loop also stops when the first fragment has no more row views.
        for (var pageInsertPosition = 0; pageInsertPosition < rowsToRepeat || table.altn()[pageInsertPosition].aivz().tmn(); pageInsertPosition++)
        {
          var headerRow = table.altn()[pageInsertPosition];
          rowsToRepeat = Math.Max(rowsToRepeat, pageInsertPosition + headerRow.oir().Max(cell => cell.RowSpan));

          framer.Paint(canvas, args, transform);
          framer = framer.GetNext() as TableRowLayout;
          if (framer == null)
            break;
        }
      }
    }
    // This fragment's own rows are painted after any repeated rows.
    base.Paint(canvas, args, transform);
  }
}
