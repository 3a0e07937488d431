/*
 * Finds ruled tables among vector label runs and turns them into grids of label blocks that own
 * the page items inside them. ResolveOverlaps picks candidate runs with FilterLabels and takes
 * them out of the incoming group. It merges them by style and hands each merged part to
 * BuildLabelGrid. Parts that yield no grid go back into the group. BuildLabelGrid clusters edges
 * into row and column boundaries, then sets fills and borders for each cell. It patches borders at
 * corners, merges cells into spanning blocks, and fills those blocks from the MainArea,
 * ColumnGroup and BottomArea collections it shares with the rest of the builder. Those collections
 * are only changed once a grid has passed every rejection test.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;

internal partial class LayoutBuilder : IItemSink
{
    /// <summary>
    /// Returns null if either direction has fewer than two boundaries, or if the grid has a single
    /// cell before or after Compact. It also returns null if no MainArea item lies inside the grid,
    /// or if any such item fits no block.
    /// </summary>
    private ClipGroup BuildLabelGrid( BlockGroup group )
    {
        List<EdgeSegment> horizontalEdges = new List<EdgeSegment>( );
        List<EdgeSegment> verticalEdges = new List<EdgeSegment>( );

        // Edges at least 3.5 thick also add a perpendicular edge at each of their two ends. A
        // thick bar can therefore open a column boundary (or row boundary) at its ends even when
        // no real line is drawn there.
        foreach ( LabelRun run in group.Items )
        {
            foreach ( EdgeSegment edge in run.Edges )
            {
                if ( edge.Kind == EdgeKind.Horizontal )
                {
                    horizontalEdges.Add( edge );
                    if ( edge.Thickness( ) >= 3.5f )
                    {
                        verticalEdges.Add( new EdgeSegment( edge.From, EdgeKind.Vertical ) );
                        verticalEdges.Add( new EdgeSegment( edge.To, EdgeKind.Vertical ) );
                    }
                }
                else
                {
                    verticalEdges.Add( edge );
                    if ( edge.Thickness( ) >= 3.5f )
                    {
                        horizontalEdges.Add( new EdgeSegment( edge.From, EdgeKind.Horizontal ) );
                        horizontalEdges.Add( new EdgeSegment( edge.To, EdgeKind.Horizontal ) );
                    }
                }
            }
        }

        // A grid needs rules in both directions; without them no cell can be formed.
        if ( horizontalEdges.Count == 0 || verticalEdges.Count == 0 )
            return null;

        List<LabelBoundary> rows = new List<LabelBoundary>( );
        // The loop below opens a new row boundary each time an edge ends at or below the
        // threshold. Example: ends 700, 698 and 650. 700 opens a row and sets the threshold to
        // 696.5. 698 is above that, so it joins the same row. 650 opens the next row. Rows thus
        // run from the highest Position to the lowest.
        horizontalEdges.Sort( CompareByEndDescending );
        LabelBoundary rowBoundary = null;
        float lowest = float.MaxValue;
        foreach ( EdgeSegment edge in horizontalEdges )
        {
            if ( edge.End <= lowest )
            {
                lowest = edge.End - 3.5f;
                rowBoundary = new LabelBoundary( edge.End, EdgeKind.Horizontal );
                rows.Add( rowBoundary );
            }
            // Edges with no Source can still open a boundary, but they add neither width nor style
            // to it. A sourced edge lowers the threshold to the boundary's lower side, so
            // everything within a wide rule joins one row.
            if ( edge.Source != null )
            {
                rowBoundary.AddEdge( edge );
                lowest = Math.Min( lowest, rowBoundary.Position - rowBoundary.Width );
            }
        }

        List<LabelBoundary> columns = new List<LabelBoundary>( );
        // Columns mirror the row clustering in ascending Start order, using the same 3.5
        // tolerance. Once a sourced edge joins, the column's Position is moved to the middle of
        // its accumulated width, measured from the first edge's Start.
        verticalEdges.Sort( CompareByStart );
        LabelBoundary columnBoundary = null;
        float highest = float.MinValue;
        float start = 0f;
        foreach ( EdgeSegment edge in verticalEdges )
        {
            if ( edge.Start >= highest )
            {
                highest = edge.Start + 3.5f;
                start = edge.Start;
                columnBoundary = new LabelBoundary( edge.Offset, EdgeKind.Vertical );
                columns.Add( columnBoundary );
            }
            if ( edge.Source != null )
            {
                columnBoundary.AddEdge( edge );
                columnBoundary.Position = start + columnBoundary.Width / 2f;
                highest = Math.Max( highest, start + columnBoundary.Width );
            }
        }
        horizontalEdges.Clear( );
        verticalEdges.Clear( );

        // N boundaries give N - 1 bands between them. A lone 1x1 box is not treated as a grid.
        int rowCount = rows.Count - 1;
        int columnCount = columns.Count - 1;
        if ( rowCount < 1 || columnCount < 1 || ( rowCount == 1 && columnCount == 1 ) )
            return null;

        ClipGroup grid = new ClipGroup( rowCount, columnCount );
        List<LabelRun> runs = new List<LabelRun>( );
        for ( int row = 0 ; row < rowCount ; row++ )
        {
            GridRow gridRow = grid.Row( row );
            LabelBoundary top = rows[row];
            LabelBoundary bottom = rows[row + 1];
            // Positions fall from one row to the next, so top minus bottom gives a positive
            // height.
            gridRow.Height = top.Position - bottom.Position;
            for ( int column = 0 ; column < columnCount ; column++ )
            {
                GridNode cell = gridRow.Cell( column );
                LabelBoundary left = columns[column];
                LabelBoundary right = columns[column + 1];
                cell.Width = right.Position - left.Position;
                runs.Clear( );
                // Runs are searched over the band below the top rule's thickness. Among them the
                // one with the highest Order decides the cell's fill and order. If no run is
                // found, the fill comes from an edge crossing the cell, first along the top
                // boundary and then along the left one. If neither exists, Color.Empty is used.
                left.CollectRuns( runs, bottom.Position, top.Position - top.Width );
                LabelRun topRun = null;
                foreach ( LabelRun run in runs )
                    if ( topRun == null || topRun.Order < run.Order )
                        topRun = run;
                if ( topRun != null )
                {
                    if ( topRun.HasFill( ) )
                        cell.FillColor = topRun.FillColor;
                    cell.Order = topRun.Order;
                }
                else
                {
                    EdgeSegment crossing = top.FindCrossing( left.Position, right.Position, bottom.Position, top.Position - top.Width );
                    if ( crossing == null )
                        crossing = left.FindCrossing( bottom.Position, top.Position - top.Width, left.Position, right.Position );
                    if ( crossing != null )
                        cell.FillColor = crossing.Source.FillColor;
                    else
                        cell.FillColor = Color.Empty;
                }
                // Only the first column searches for a left border; later columns reuse the
                // neighbour's right border. Outer sides get an empty BorderStyle when none is
                // found, so every outer edge of the grid has a border. Inner right and bottom
                // borders may stay null.
                if ( column > 0 )
                    cell.LeftBorder = gridRow.Cell( column - 1 ).RightBorder;
                else
                {
                    cell.LeftBorder = left.FindBorder( bottom.Position, top.Position - top.Width, cell.FillColor );
                    if ( cell.LeftBorder == null )
                        cell.LeftBorder = new BorderStyle( );
                }
                cell.RightBorder = right.FindBorder( bottom.Position, top.Position - top.Width, cell.FillColor );
                if ( column == columnCount - 1 && cell.RightBorder == null )
                    cell.RightBorder = new BorderStyle( );
                if ( row > 0 )
                    cell.TopBorder = grid.Cell( row - 1, column ).BottomBorder;
                else
                {
                    // The horizontal search range is inset by half of each column rule's width, so
                    // a crossing vertical rule is not read as part of this border.
                    cell.TopBorder = top.FindBorder( left.Position + left.Width / 2f, right.Position - right.Width / 2f, cell.FillColor );
                    if ( cell.TopBorder == null )
                        cell.TopBorder = new BorderStyle( );
                }
                cell.BottomBorder = bottom.FindBorder( left.Position + left.Width / 2f, right.Position - right.Width / 2f, cell.FillColor );
                if ( row == rowCount - 1 && cell.BottomBorder == null )
                    cell.BottomBorder = new BorderStyle( );
            }
            runs.Clear( );
        }

        // A vertical border between two cells of the same fill is dropped when it has that same
        // colour on both sides. It cannot be seen, and dropping it lets the two cells merge later.
        // The next loop does the same for horizontal borders.
        for ( int row = 0 ; row < rowCount ; row++ )
            for ( int column = 1 ; column < columnCount ; column++ )
            {
                GridNode left = grid.Cell( row, column - 1 );
                GridNode right = grid.Cell( row, column );
                if ( left.FillColor == right.FillColor &&
                     left.RightBorder != null && right.LeftBorder != null &&
                     left.FillColor == left.RightBorder.Color &&
                     left.RightBorder.Color == right.LeftBorder.Color )
                {
                    left.RightBorder = null;
                    right.LeftBorder = null;
                }
            }

        for ( int column = 0 ; column < columnCount ; column++ )
            for ( int row = 1 ; row < rowCount ; row++ )
            {
                GridNode upper = grid.Cell( row - 1, column );
                GridNode lower = grid.Cell( row, column );
                if ( upper.FillColor == lower.FillColor &&
                     upper.BottomBorder != null && lower.TopBorder != null &&
                     upper.FillColor == upper.BottomBorder.Color &&
                     upper.BottomBorder.Color == lower.TopBorder.Color )
                {
                    upper.BottomBorder = null;
                    lower.TopBorder = null;
                }
            }

        // Along the top and bottom rows, a missing vertical border is added where the outer border
        // changes. Exclusive-or catches a border present on only one side; Equals catches two
        // borders that differ.
        for ( int column = 0 ; column < columnCount - 1 ; column++ )
        {
            GridNode cell = grid.Cell( 0, column );
            GridNode next = grid.Cell( 0, column + 1 );
            if ( cell.RightBorder == null )
                if ( ( cell.TopBorder != null ^ next.TopBorder != null )
                    || ( cell.TopBorder != null && !cell.TopBorder.Equals( next.TopBorder ) ) )
                    grid.InsertRightBorder( 0, column );
            cell = grid.Cell( rowCount - 1, column );
            next = grid.Cell( rowCount - 1, column + 1 );
            if ( cell.RightBorder == null )
                if ( ( cell.BottomBorder != null ^ next.BottomBorder != null )
                    || ( cell.BottomBorder != null && !cell.BottomBorder.Equals( next.BottomBorder ) ) )
                    grid.ExtendRightBorder( rowCount - 1, column );
        }

        // This checks each 2x2 corner where the vertical border is missing above and below. If
        // exactly one of the two horizontal borders exists, right borders are requested in both
        // rows. If both exist but differ, only the lower row gets one.
        for ( int row = 0 ; row < rowCount - 1 ; row++ )
            for ( int column = 0 ; column < columnCount - 1 ; column++ )
            {
                GridNode cell = grid.Cell( row, column );
                GridNode diagonal = grid.Cell( row + 1, column + 1 );
                if ( cell.RightBorder == null && diagonal.LeftBorder == null )
                {
                    if ( cell.BottomBorder != null ^ diagonal.TopBorder != null )
                    {
                        grid.ExtendRightBorder( row, column );
                        grid.InsertRightBorder( row + 1, column );
                    }
                    else if ( cell.BottomBorder != null && !cell.BottomBorder.Equals( diagonal.TopBorder ) )
                        grid.InsertRightBorder( row + 1, column );
                }
            }

        // This mirrors the top and bottom row pass for the first and last columns. It adds a
        // horizontal border where the outer left or right border changes between rows.
        for ( int row = 0 ; row < rowCount - 1 ; row++ )
        {
            GridNode cell = grid.Cell( row, 0 );
            GridNode below = grid.Cell( row + 1, 0 );
            if ( cell.BottomBorder == null )
                if ( ( cell.LeftBorder == null ^ below.LeftBorder == null )
                    || ( cell.LeftBorder != null && !cell.LeftBorder.Equals( below.LeftBorder ) ) )
                    grid.InsertBottomBorder( row, 0 );
            cell = grid.Cell( row, columnCount - 1 );
            below = grid.Cell( row + 1, columnCount - 1 );
            if ( cell.BottomBorder == null )
                if ( ( cell.RightBorder == null ^ below.RightBorder == null )
                    || ( cell.RightBorder != null && !cell.RightBorder.Equals( below.RightBorder ) ) )
                    grid.ExtendBottomBorder( row, columnCount - 1 );
        }

        // In this corner pass a faint vertical border counts as weaker than a solid one. A solid
        // border on one side of the corner gets a horizontal border started or carried across to
        // meet it. The exact case depends on whether the other side is missing, faint or
        // different.
        for ( int row = 0 ; row < rowCount - 1 ; row++ )
            for ( int column = 0 ; column < columnCount - 1 ; column++ )
            {
                GridNode cell = grid.Cell( row, column );
                GridNode diagonal = grid.Cell( row + 1, column + 1 );
                if ( cell.BottomBorder == null && diagonal.TopBorder == null )
                {
                    if ( diagonal.LeftBorder != null && !diagonal.LeftBorder.IsFaint( ) )
                    {
                        if ( cell.RightBorder == null )
                        {
                            grid.ExtendBottomBorder( row, column );
                            grid.InsertBottomBorder( row, column + 1 );
                        }
                        else if ( cell.RightBorder.IsFaint( ) || !cell.RightBorder.Equals( diagonal.LeftBorder ) )
                            grid.InsertBottomBorder( row, column + 1 );
                    }
                    else if ( cell.RightBorder != null && !cell.RightBorder.IsFaint( ) )
                    {
                        if ( diagonal.LeftBorder == null )
                        {
                            grid.ExtendBottomBorder( row, column );
                            grid.InsertBottomBorder( row, column + 1 );
                        }
                        else if ( diagonal.LeftBorder.IsFaint( ) || !diagonal.LeftBorder.Equals( cell.RightBorder ) )
                            grid.ExtendBottomBorder( row, column );
                    }
                }
            }

        // When only one of the two vertical borders at a corner exists, a solid horizontal border
        // that stops at the corner is continued into the neighbouring cell.
        for ( int row = 0 ; row < rowCount - 1 ; row++ )
            for ( int column = 0 ; column < columnCount - 1 ; column++ )
            {
                GridNode cell = grid.Cell( row, column );
                GridNode diagonal = grid.Cell( row + 1, column + 1 );
                if ( cell.RightBorder == null ^ diagonal.LeftBorder == null )
                {
                    if ( cell.BottomBorder != null && !cell.BottomBorder.IsFaint( ) && diagonal.TopBorder == null )
                        grid.InsertBottomBorder( row, column + 1 );
                    else if ( diagonal.TopBorder != null && !diagonal.TopBorder.IsFaint( ) && cell.BottomBorder == null )
                        grid.ExtendBottomBorder( row, column );
                }
            }

        // Cells are merged into blocks. A cell with no top border joins the block that owns the
        // cell above it, across that block's whole column span. The block's side and bottom
        // borders are kept only if they match every row and cell it covers.
        for ( int row = 0 ; row < rowCount ; row++ )
        {
            int column = 0;
            while ( column < columnCount )
            {
                GridNode cell = grid.Cell( row, column );
                if ( cell.TopBorder == null )
                {
                    LabelBlock above = grid.Cell( row - 1, column ).Owner;
                    for ( int next = column ; next < column + above.ColumnSpan ; next++ )
                        grid.Cell( row, next ).Owner = above;
                    above.Bottom = rows[row + 1].Position;
                    above.RowSpan++;
                    if ( above.LeftBorder != null && !above.LeftBorder.Equals( cell.LeftBorder ) )
                        above.LeftBorder = null;
                    if ( above.RightBorder != null && !above.RightBorder.Equals( grid.Cell( row, column + above.ColumnSpan - 1 ).RightBorder ) )
                        above.RightBorder = null;
                    if ( cell.BottomBorder != null )
                    {
                        above.Bottom = rows[row + 1].Position;
                        above.BottomBorder = cell.BottomBorder;
                        if ( above.BottomBorder != null )
                        {
                            for ( int next = column ; next < column + above.ColumnSpan ; next++ )
                                if ( !above.BottomBorder.Equals( grid.Cell( row, next ).BottomBorder ) )
                                {
                                    above.BottomBorder = null;
                                    break;
                                }
                        }
                    }
                    // This skips the columns the extended block already covers, so each cell gets
                    // exactly one owner per row.
                    column += above.ColumnSpan;
                }
                else
                {
                    // A cell with a top border starts a new block. It then takes in cells to its
                    // right while the current cell has no right border. The last column was given
                    // a right border above, which stops the scan at the row's end.
                    LabelBlock block = new LabelBlock( );
                    block.Content = new Container( );
                    grid.GetCells( ).Add( block );
                    block.Row = row;
                    block.Column = column;
                    cell.Owner = block;
                    block.FillColor = cell.FillColor;
                    block.Order = cell.Order;
                    block.LeftBorder = cell.LeftBorder;
                    block.TopBorder = cell.TopBorder;
                    block.BottomBorder = cell.BottomBorder;
                    block.Left = columns[column].Position;
                    block.Top = rows[row].Position;
                    block.Bottom = rows[row + 1].Position;
                    // The post-increment leaves column one past the last cell taken in. Example:
                    // with right borders missing on cells 0 and 1, cells 1 and 2 are added and the
                    // loop exits with column = 3. RightBorder then comes from cell 2 and Right
                    // from boundary 3.
                    while ( grid.Cell( row, column++ ).RightBorder == null )
                    {
                        grid.Cell( row, column ).Owner = block;
                        if ( block.TopBorder != null && !block.TopBorder.Equals( grid.Cell( row, column ).TopBorder ) )
                            block.TopBorder = null;
                        if ( block.BottomBorder != null && !block.BottomBorder.Equals( grid.Cell( row, column ).BottomBorder ) )
                            block.BottomBorder = null;
                        block.ColumnSpan++;
                    }
                    block.RightBorder = grid.Cell( row, column - 1 ).RightBorder;
                    block.Right = columns[column].Position;
                }
            }
        }

        grid.Left = grid.GetCells( ).Left = columns[0].Position;
        grid.Right = grid.GetCells( ).Right = columns[columns.Count - 1].Position;
        grid.Top = grid.GetCells( ).Top = rows[0].Position;
        LabelBoundary last = rows[rows.Count - 1];
        // The grid's own bottom includes the thickness of the last rule, while the cell container
        // stops at that rule's Position.
        grid.Bottom = last.Position - last.Width;
        grid.GetCells( ).Bottom = last.Position;

        rows.Clear( );
        columns.Clear( );
        grid.Compact( );
        if ( grid.RowCount( ) < 1 || grid.ColumnCount( ) < 1 || ( grid.RowCount( ) == 1 && grid.ColumnCount( ) == 1 ) )
            return null;

        Container mainItems = new Container( );
        Container columnItems = new Container( );
        Container bottomItems = new Container( );
        // At least one MainArea item must lie within the grid bounds. A grid with nothing in it is
        // rejected.
        MainArea.CollectIn( mainItems.Items, grid.GetBounds( ), true );
        if ( mainItems.IsEmpty( ) )
            return null;

        BlockGroup remaining = new BlockGroup( );
        remaining.AddAll( mainItems );
        foreach ( LabelBlock block in grid.GetCells( ).Items )
        {
            // Each item is removed from remaining as soon as a block claims it, so no item goes to
            // two blocks. Blocks earlier in the Items order take precedence.
            if ( remaining.CollectIn( block.Content.Items, block.GetBounds( ), true, true, 0.1f, 0.5f ) > 0 )
            {
                block.Content.SetBounds( block.GetBounds( ) );
                remaining.RemoveItems( block.Content.Items );
            }
        }
        // The grid is rejected if any item inside its bounds fits no cell.
        if ( remaining.Count( ) > 0 )
            return null;

        // Items from ColumnGroup go only into blocks still empty after the main pass. The region
        // places the grid's vertical extent on X and builds Y from the page width minus the grid's
        // left edge. Each block's own region is built the same way.
        RectangleF sideRegion = new RectangleF( grid.Bottom, PageSize.Width - grid.Left, grid.Top - grid.Bottom, grid.Left - grid.Right );
        Container sideCandidates = new Container( );
        if ( ColumnGroup.CollectIn( sideCandidates.Items, sideRegion, true ) > 0 )
        {
            foreach ( LabelBlock block in grid.GetCells( ).Items )
            {
                if ( !block.Content.IsEmpty( ) )
                    continue;
                sideRegion = new RectangleF( block.Bottom, PageSize.Width - block.Left, block.Top - block.Bottom, block.Left - block.Right );
                if ( sideCandidates.CollectIn( block.Content.Items, sideRegion, false ) > 0 )
                {
                    block.Side = LabelSide.Column;
                    block.Content.SetBounds( sideRegion );
                    columnItems.AddAll( block.Content );
                }
            }
        }

        // Empty blocks then try BottomArea. Its region puts the page height minus the top edge on
        // X and uses the grid's right edge as Y.
        RectangleF bottomRegion = new RectangleF( PageSize.Height - grid.Top, grid.Right, grid.Top - grid.Bottom, grid.Left - grid.Right );
        Container bottomCandidates = new Container( );
        if ( BottomArea.CollectIn( bottomCandidates.Items, bottomRegion, true ) > 0 )
        {
            foreach ( LabelBlock block in grid.GetCells( ).Items )
            {
                if ( !block.Content.IsEmpty( ) )
                    continue;
                bottomRegion = new RectangleF( PageSize.Height - block.Top, block.Right, block.Top - block.Bottom, block.Left - block.Right );
                if ( bottomCandidates.CollectIn( block.Content.Items, bottomRegion, false ) > 0 )
                {
                    block.Side = LabelSide.Bottom;
                    block.Content.SetBounds( bottomRegion );
                    bottomItems.AddAll( block.Content );
                }
            }
        }

        mainItems.UpdateBounds( );
        columnItems.UpdateBounds( );
        bottomItems.UpdateBounds( );
        // The grid takes the highest Order among the source group and the three item sets, so it
        // is drawn no lower than anything it now holds.
        grid.Order = Math.Max( group.Order, Math.Max( mainItems.Order, Math.Max( columnItems.Order, bottomItems.Order ) ) );
        // Items are removed from their source collections only here, after every point where null
        // can be returned. A rejected part therefore leaves the shared collections unchanged.
        MainArea.RemoveItems( mainItems.Items );
        ColumnGroup.RemoveItems( columnItems.Items );
        BottomArea.RemoveItems( bottomItems.Items );
        foreach ( LabelBlock block in grid.GetCells( ).Items )
        {
            if ( !block.Content.IsEmpty( ) )
                OnBeforeLayout( block );
        }
        return grid;
    }

    protected BlockGroup FilterLabels( BlockGroup group )
    {
        BlockGroup result = new BlockGroup( );
        foreach ( LabelRun run in group.Items )
        {
            // Thin simple runs that stroke or fill are kept at once. Every other run is kept only
            // if all of its segments are horizontal or vertical.
            if ( run.IsSimple && run.LineWidth <= 2.5f && ( run.HasStroke || run.HasFill( ) ) )
                result.Add( run );
            else
            {
                bool rectilinear = false;
                float minLength = 5f;
                double[] angles = new double[] { 0d, 90d, 180d };
                for ( int i = 0 ; i < run.PointCount( ) - 1 ; i++ )
                {
                    float dx = run.Points[i + 1].X - run.Points[i].X;
                    float dy = run.Points[i + 1].Y - run.Points[i].Y;
                    // Segments shorter than 5 in both directions are ignored. A run made only of
                    // such segments stays non-rectilinear and is dropped.
                    if ( Math.Abs( dx ) < minLength && Math.Abs( dy ) < minLength )
                        continue;
                    // The absolute atan2 in degrees lies between 0 and 180. Example: dx = 0, dy =
                    // -10 gives -90, then 90, which is accepted. dx = 10, dy = 1 gives about 5.71,
                    // which rounds to 6 and rejects the run.
                    double angle = Math.Round( Math.Abs( Math.Atan2( dy, dx ) * 180d / Math.PI ) );
                    if ( angles.Contains( angle ) )
                        rectilinear = true;
                    else
                    {
                        rectilinear = false;
                        break;
                    }
                }
                if ( rectilinear )
                {
                    run.MarkRectilinear( );
                    result.Add( run );
                }
            }
        }
        return result;
    }

    protected BlockGroup ResolveOverlaps( BlockGroup group )
    {
        BlockGroup labels = FilterLabels( group );
        // The loop walks backwards, so RemoveAt does not shift the indexes still to be visited.
        // Runs filled pure white in RGB are dropped whatever their alpha, and they stay in the
        // original group.
        for ( int i = labels.Count( ) - 1 ; i >= 0 ; i-- )
        {
            LabelRun run = labels.GetItem( i ) as LabelRun;
            if ( run != null && run.FillColor.R == 255 && run.FillColor.G == 255 && run.FillColor.B == 255 )
                labels.RemoveAt( i );
        }
        group.RemoveItems( labels.Items );
        // Runs are merged with the same 3.5 tolerance that BuildLabelGrid uses to cluster edges.
        BlockGroup combined = CombineByStyle( labels, 3.5f );
        combined.Sort( );
        BlockGroup grids = new BlockGroup( );
        // Each grid is inserted at the front, so the result lists grids in reverse of the sorted
        // part order. A part that yields no grid is returned to the caller's group.
        foreach ( BlockGroup part in combined.Items )
        {
            ClipGroup grid = BuildLabelGrid( part );
            if ( grid != null )
                grids.Insert( grid, 0 );
            else
                group.AddAll( part );
        }
        return grids;
    }
}
