/*
 * Holds the shapes of one drawing and moves them between a record stream and an in-memory
 * ShapeList. Reading is a state machine: CreateHandlerChain registers OnRecordStart, OnRecordData,
 * OnRecordEnd and ResetState on a HandlerChain. The current state, together with currentShape,
 * currentGroup and parentGroup, decides which shape object each incoming record creates or fills.
 * DispatchRecord and DispatchToShape pass further writer entries to the current shape and attach
 * it to its group or to the top-level list. After reading, UpdateShapeSizes turns each anchor into
 * a width and height, and RecomputeOffsets, GetRecordSize and WriteShapeRecord lay out and emit
 * the drawing again; ShiftRows and StretchRows keep anchors and the CellIndex in step when a block
 * of rows or columns is closed up or opened.
 */
using System;
using System.Drawing;

internal sealed class ChunkOwner
{
    /// <summary>
    /// Used for id allocation (ahxs), image loading (ahxt), index mapping (ahxw) and the jqa calls
    /// in Flush and AddReference.
    /// </summary>
    internal Host3 host = null;
    /// <summary>
    /// Zero means no id has been taken yet: GetCurrentOffset allocates one on demand, and
    /// RecomputeOffsets sets it back to zero so a fresh one is allocated.
    /// </summary>
    private ushort drawingId = 0;
    /// <summary>
    /// Last value returned by NextId; it starts at 0, and RaiseIdCounter only ever moves it upward.
    /// </summary>
    private int idCounter = 0;
    /// <summary>
    /// Slot returned by the most recent GetCurrentOffset call; WriteDrawingRecord writes it out.
    /// </summary>
    private int currentOffset = 0;
    /// <summary>
    /// Slot taken in RecomputeOffsets before any shape gets its own; WriteShapeRecord writes it
    /// after record 61450.
    /// </summary>
    private int firstOffset = 0;
    private int startId = 0;
    private ShapeList items = null;
    /// <summary>
    /// Shape that the parser is filling. Properties, anchor and group-header data go to it, and it
    /// is null when the last header produced nothing to keep.
    /// </summary>
    private Device currentShape = null;
    /// <summary>
    /// Innermost group still open while parsing; its enclosing group is reached through hiw().
    /// </summary>
    private GroupShape currentGroup = null;
    /// <summary>
    /// Copy of currentGroup taken at each shape header; DispatchRecord uses it to decide which list
    /// receives the finished shape.
    /// </summary>
    private GroupShape parentGroup = null;
    private CellIndex cellIndex = null;
    private ElementHost pictureWriter = null;
    private ConversionHandler conversionHandler = null;
    private GeometryCallback geometryCallback = null;
    /// <summary>
    /// Set when a group container opens inside the current one, and cleared again when the last
    /// enclosing group closes.
    /// </summary>
    private bool inGroup = false;
    private PointTransformHandler pointTransform = null;
    private ShortPairHandler shortPairHandler = null;
    private ColorProvider colorProvider;
    private ItemVisitor itemVisitor;
    private HandlerChain handlerChain = null;
    /// <summary>
    /// Position of the record parser; OnRecordStart moves it into containers and OnRecordEnd moves
    /// it back out.
    /// </summary>
    private ParseState state = ParseState.Initial;
    private WriteContext owner = null;

    public ChunkOwner(Host3 host, ConversionHandler conversionHandler, PointTransformHandler pointTransform, GeometryCallback geometryCallback, ShortPairHandler shortPairHandler, ColorProvider colorProvider, ItemVisitor itemVisitor, WriteContext owner, int startId)
    {
        this.startId = startId;
        idCounter = 0;
        this.host = host;
        handlerChain = null;
        state = ParseState.Initial;
        this.owner = owner;
        this.conversionHandler = conversionHandler;
        this.geometryCallback = geometryCallback;
        this.pointTransform = pointTransform;
        this.shortPairHandler = shortPairHandler;
        this.colorProvider = colorProvider;
        this.itemVisitor = itemVisitor;
        // The list receives the conversion and geometry handlers given here, so they must be
        // supplied before any shapes are added.
        items = new ShapeList(this.conversionHandler, this.geometryCallback);

        // Both helpers get a back reference to this instance.
        cellIndex = new CellIndex(this);
        pictureWriter = new ElementHost(this);
    }

    public ShapeList GetItems() { return items; }
    public CellIndex GetRecordWriter() { return cellIndex; }
    public int GetStartId() { return startId; }
    public ElementHost GetPictureWriter() { return pictureWriter; }

    public void Flush()
    {
        // Passes drawingId to the host; the value is 0 until GetCurrentOffset has allocated an id.
        host.jqa(drawingId);
    }

    public WriteContext GetOwner() { return owner; }

    internal int NextId()
    {
        // Increments before returning, so the first id after construction is 1. After
        // RaiseIdCounter(7), the next call returns 8.
        idCounter++;
        return idCounter;
    }

    /// <summary>
    /// Closes up the block firstRow..lastRow by firstColumn..lastColumn: cells inside it are
    /// removed, cells past it move back by the block size, and anchored shapes after the block move
    /// up or left within the block's span.
    /// </summary>
    public void ShiftRows(int firstRow, int firstColumn, int lastRow, int lastColumn, bool byRows)
    {
        cellIndex.RemoveCellsInRange(firstRow, firstColumn, lastRow, lastColumn);

        int shift;

        if (byRows)
        {
            // Example: removing rows 5..7 gives a shift of -3, which moves the cells in rows 8
            // through 65535 of the column span up by three.
            shift = -(lastRow - firstRow + 1);
            cellIndex.ShiftCells(lastRow + 1, firstColumn, 65535, lastColumn, shift, 0);
        }
        else
        {
            shift = -(lastColumn - firstColumn + 1);
            // Column case: cells from lastColumn + 1 to column 255 in the row span move left by
            // the block width.
            cellIndex.ShiftCells(firstRow, lastColumn + 1, lastRow, 255, 0, shift);
        }

        int row, column;
        Device shape;
        var count = GetItems().oad();

        // With no shapes, only the cell moves above take place.
        if (count <= 0)
            return;

        int i;
        for (i = 0; i < count; i++)
        {
            shape = GetItems()[i];
            // Only shapes whose ahzq() returns true are moved; any others keep their anchor.
            if (shape != null && shape.ahzq() == true)
            {
                row = shape.ahzm().rwc();
                column = shape.ahzm().rwe();

                if (byRows == true)
                {
                    // The comparison is strict, so a shape anchored exactly on firstRow stays
                    // where it is.
                    if (firstRow < row && column >= firstColumn && column <= lastColumn)
                    {
                        // A shape below the block moves up by the block height, and one inside the
                        // block moves to firstRow. For rows 5..7 removed: row 10 becomes 5 + (10 -
                        // 7 - 1) = 7, and row 6 becomes 5.
                        if (lastRow < row)
                            row = firstRow + (row - lastRow - 1);
                        else
                            row = firstRow;

                        // Written back through the same anchor object that OnRecordData filled.
                        shape.ahzm().rwc((ushort)row);
                    }
                }
                else
                {
                    // Column case mirrors the row case: for columns 2..3 removed, column 6 becomes
                    // 2 + (6 - 3 - 1) = 4, and column 3 becomes 2.
                    if (firstColumn < column && row >= firstRow && row <= lastRow)
                    {
                        if (lastColumn < column)
                            column = firstColumn + (column - lastColumn - 1);
                        else
                            column = firstColumn;

                        shape.ahzm().rwe((ushort)column);
                    }
                }
            }
        }
    }

    /// <summary>
    /// Opens a block the size of firstRow..lastRow (or firstColumn..lastColumn) by moving cells and
    /// shape anchors from the block start onward forward by that size.
    /// </summary>
    public void StretchRows(int firstRow, int firstColumn, int lastRow, int lastColumn, bool byRows)
    {
        Device shape;
        int row, column;

        // The method returns before shifting any cells when there are no shapes, so the CellIndex
        // is left unchanged in that case.
        if (GetItems().oad() <= 0)
            return;

        if (byRows == true)
        {
            // Cells from firstRow down to row 65535 in the column span move down by the block
            // height.
            cellIndex.ShiftCells(firstRow, firstColumn, 65535, lastColumn, lastRow - firstRow + 1, 0);
        }
        else
        {
            cellIndex.ShiftCells(firstRow, firstColumn, lastRow, 255, 0, lastColumn - firstColumn + 1);
        }

        var count = GetItems().oad();
        for (var i = 0; i < count; i++)
        {
            shape = GetItems()[i];
            if (shape != null)
            {
                if (shape.ahzq() == true)
                {
                    row = shape.ahzm().rwc();
                    column = shape.ahzm().rwe();

                    if (byRows == true)
                    {
                        // The comparison is inclusive, so a shape on firstRow moves as well.
                        // Inserting rows 5..6 moves a shape at row 5 to 7.
                        if (firstRow <= row && column >= firstColumn && column <= lastColumn)
                        {
                            row = row + (lastRow - firstRow + 1);
                            // The ushort cast wraps any result above 65535.
                            shape.ahzm().rwc((ushort)row);
                        }
                    }
                    else
                    {
                        if (firstColumn <= column && row >= firstRow && row <= lastRow)
                        {
                            column = column + (lastColumn - firstColumn + 1);
                            shape.ahzm().rwe((ushort)column);
                        }
                    }
                }
            }
        }
    }


    internal void RaiseIdCounter(int id)
    {
        // Keeps the larger value, so later NextId results come after every id passed in here.
        if (idCounter < id)
            idCounter = id;
    }

    public System.Drawing.Color GetColor(int index)
    {
        // Without a provider, every index yields Color.FromArgb(0).
        if (colorProvider != null)
            return colorProvider(index);
        else
            return System.Drawing.Color.FromArgb(0);
    }


    /// <summary>
    /// Start-of-record handler. zbv() gives the record type, and the current state decides whether
    /// the record is entered or skip is set to true.
    /// </summary>
    private void OnRecordStart(RecordReader2 reader, bool flag, ref bool skip)
    {
        switch (state)
        {
            case ParseState.Initial:
                // At top level only type 61442 is entered; every other record is skipped.
                if (reader.zbv() == 61442L)
                {
                    skip = false;
                    state = ParseState.Drawing;
                }
                else
                    skip = true;
                break;
                
            case ParseState.Drawing:
                switch ((uint)reader.zbv())
                {
                    case 0xF008U:
                        state = ParseState.DrawingHeader;
                        break;

                    // A group container at drawing level clears all group tracking, so it starts
                    // without an enclosing group.
                    case 0xF003U:
                        state = ParseState.GroupContainer;

                        inGroup = false;
                        currentGroup = null;
                        parentGroup = null;
                        break;

                    default:
                        skip = true;
                        break;
                }
                break;

            case ParseState.GroupContainer:
                switch ((uint)reader.zbv())
                {
                    // A group container nested inside another creates a GroupShape, linked to the
                    // open group when there is one. It becomes currentShape, so the following
                    // shape header is treated as that group's own header.
                    case 0xF003U:
                        if (inGroup == true && currentGroup != null)
                            currentGroup = new GroupShape(this, currentGroup);
                        else
                            currentGroup = new GroupShape(this, null);

                        currentShape = currentGroup;

                        inGroup = true;
                        break;

                    // A shape container is entered, and its child records are sorted by the
                    // ShapeContainer case below.
                    case 0xF004U:
                        state = ParseState.ShapeContainer;
                        break;

                    default:
                        skip = true;
                        break;
                }
                break;

            case ParseState.ShapeContainer:
                // Each accepted child type gets its own state. OnRecordData reads that state to
                // choose where the body goes, and OnRecordEnd returns to ShapeContainer
                // afterwards.
                switch ((uint)reader.zbv()) 
                {
                    case 0xF00A:
                        state = ParseState.ShapeHeader;
                        break;

                    case 0xF00B:
                        state = ParseState.Properties;
                        break;

                    case 0xF122:
                        state = ParseState.ExtraProperties;
                        break;

                    case 0xF010:
                        state = ParseState.Anchor;
                        break;

                    case 0xF00F:
                        state = ParseState.ChildAnchor;
                        break;

                    case 0xF009:
                        state = ParseState.GroupHeader;
                        break;

                    default:
                        skip = true;
                        break;
                }
                break;

            // Leaf states and DrawingHeader accept no child records, so anything nested in them is
            // skipped.
            default:
                skip = true;
                break;
        }
    }


    /// <summary>
    /// Record-body handler: routes the bytes in data to the shape part that the current state
    /// selects.
    /// </summary>
    private void OnRecordData(RecordReader2 reader, RecordBuilder data)
    {
        int shapeType;
        bool mergeIntoGroup;

        switch (state)
        {
            case ParseState.ShapeHeader:
                mergeIntoGroup = false;

                // Before a new header is handled, the previous shape is released. When the
                // previous shape is the group that was just opened, it is kept and the header
                // merges into it. A non-blank shape whose ahzt() is 0 or less raises an exception.
                if (currentShape != null)
                {
                    if (inGroup == true && currentShape == currentGroup)
                        mergeIntoGroup = true;
                    else
                    {
                        if (currentShape.ahzt() <= 0)
                        {
                            if (currentShape is BlankShape)
                                currentShape = null;
                            else
                                throw new Exception(StringTable.GetString2(1268172953));
                        }
                        else
                            currentShape = null;
                    }
                }

                // Recorded so that DispatchRecord later knows which group this shape belongs to.
                parentGroup = currentGroup;

                // zbu() gives the shape type. Types 75, 202, 201 and 0 select specific classes,
                // and the other accepted ranges become GenericShape.
                shapeType = reader.zbu();
                switch (shapeType)
                {
                    case 75:
                        currentShape = new IColorSource(this, reader, data);
                        break;

                    case 202:
                        currentShape = new TextShape(this, reader, data);
                        break;

                    case 201:
                        currentShape = new ShapeBase4(this, reader, data);
                        break;

                    case 0:
                        // A type-0 header that belongs to a group opened just before is loaded
                        // into that group through kco; otherwise it starts a BlankShape.
                        if (mergeIntoGroup)
                            currentGroup.kco(reader, data);
                        else
                            currentShape = new BlankShape(this, reader, data);
                        break;

                    default:
                        // Types outside these ranges, such as 14 or 24..31, leave currentShape as
                        // the check above left it.
                        if ( ((reader.zbu() >=  1) && (reader.zbu() <=  13)) ||
                            ((reader.zbu() >= 15) && (reader.zbu() <=  23)) ||
                            ((reader.zbu() >= 32) && (reader.zbu() <=  74)) ||
                            ((reader.zbu() >= 76) && (reader.zbu() <= 135)) ||
                            ((reader.zbu() >= 128) && (reader.zbu() <= 200)))
                            currentShape = new GenericShape(this, reader, data);
                        break;
                }
                break;

            case ParseState.Properties:
                // Property data is kept only while a shape is open; otherwise it is dropped.
                if (currentShape != null)
                    currentShape.ahzk().msy(reader, data);
                break;

            case ParseState.ExtraProperties:
                if (currentShape != null)
                    currentShape.ahzp().msy(reader, data);
                break;

            case ParseState.GroupHeader:
                // Group header data is applied only when the open shape is the current group
                // itself.
                if (currentShape != null && currentShape == currentGroup)
                    currentGroup.ahlr().msy(reader, data);
                break;

            case ParseState.Anchor:
                // Anchor data goes into ahzm(), which is the source of the row and column that
                // ShiftRows, StretchRows and UpdateShapeSizes read.
                if (currentShape != null)
                    currentShape.ahzm().rwc(data);
                break;

            case ParseState.ChildAnchor:
                if (currentShape != null)
                    currentShape.ahzn().vjd(data);
                break;

            // Container records carry nothing to store here.
            case ParseState.DrawingHeader:
                break;

            case ParseState.GroupContainer:
                break;

            case ParseState.ShapeContainer:
                break;
        }
    }


    /// <summary>
    /// End-of-record handler: each case returns the state to the container that encloses the record
    /// just closed.
    /// </summary>
    private void OnRecordEnd(RecordReader2 reader, bool flag)
    {
        switch (state)
        {
            case ParseState.Initial:
                // A record end with no record open is an error.
                throw new System.Exception(StringTable.GetString2(1268172907));

            case ParseState.Drawing:
                state = ParseState.Initial;
                break;

            case ParseState.DrawingHeader:
                state = ParseState.Drawing;
                break;

            case ParseState.GroupContainer:
                // Closing a nested group steps back to its enclosing group and stays in
                // GroupContainer. When the last group is popped, inGroup is cleared, and the next
                // close of a group container returns to Drawing.
                if (inGroup == true)
                {
                    if (currentGroup.hiw() != null)
                    {
                        currentGroup = currentGroup.hiw();
                        inGroup = true;
                    }
                    else
                    {
                        currentGroup = null;
                        inGroup = false;
                    }

                    state = ParseState.GroupContainer;
                }
                else
                    state = ParseState.Drawing;

                break;

            case ParseState.ShapeContainer:
                // Closing a shape container goes back to the group level; the open shape then has
                // ahzo().vqg() called four times.
                state = ParseState.GroupContainer;

                if (currentShape != null)
                {
                    currentShape.ahzo().vqg();
                    currentShape.ahzo().vqg();
                    currentShape.ahzo().vqg();
                    currentShape.ahzo().vqg();
                }
                break;

            // Every leaf state returns to its shape container.
            case ParseState.ShapeHeader:
                state = ParseState.ShapeContainer;
                break;

            case ParseState.Properties:
                state = ParseState.ShapeContainer;
                break;

            case ParseState.ExtraProperties:
                state = ParseState.ShapeContainer;
                break;

            case ParseState.Anchor:
                state = ParseState.ShapeContainer;
                break;

            case ParseState.ChildAnchor:
                state = ParseState.ShapeContainer;
                break;

            case ParseState.GroupHeader:
                state = ParseState.ShapeContainer;
                break;

            default:
                // Any other state ends with an exception whose message includes the record type.
                throw new Exception(string.Format(StringTable.GetString2(1268172891), reader.zbv()));
        }
    }


    private void ResetState()
    {
        // Completion handler: puts the parser back at Initial once the chain reports it is done.
        state = ParseState.Initial;
    }


    private void CreateHandlerChain()
    {
        if (handlerChain != null)
            handlerChain = null;

        // The handlers are registered in the order start, data, end, completion, and the parser
        // begins at Initial.
        handlerChain = new HandlerChain();
        handlerChain.abhj(new CancellableStateHandler(OnRecordStart));
        handlerChain.abhj(new ItemAddedHandler(OnRecordData));
        handlerChain.abhj(new ItemStateHandler(OnRecordEnd));
        handlerChain.abhj(new CompletionHandler(ResetState));

        state = ParseState.Initial;
    }


    /// <summary>
    /// Builds the chain when needed and adds the writer to it. If the parser is back at Initial
    /// afterwards, the chain is dropped so the next call starts with a new one; the method always
    /// returns 1.
    /// </summary>
    internal int RegisterHandler(RecordWriter writer)
    {
        if (handlerChain == null)
            CreateHandlerChain();

        handlerChain.abhj(writer);

        if (state == ParseState.Initial)
            handlerChain = null;

        return 1;
    }

    /// <summary>
    /// Same as RegisterHandler, but the writer is added starting at the given entry index.
    /// </summary>
    private int RegisterHandlerFrom(RecordWriter writer, int index)
    {
        if (handlerChain == null)
            CreateHandlerChain();

        handlerChain.abhj(writer, index);

        if (state == ParseState.Initial)
            handlerChain = null;

        return 1;
    }


    /// <summary>
    /// Hands the first writer entry to the current shape. On result 1, a ShapeBase4 is replaced by
    /// the concrete shape chosen by ahzj(); most of the replacements re-read writer[0], but
    /// ChartShape and ArcShape do not. Any other result drops the current shape.
    /// </summary>
    internal int DispatchRecord(RecordWriter writer)
    {
        int result = -1;
        Device previous;
        RowShape rowShape;

        if (currentShape != null)
        {
            // result stays -1 when no shape is open; otherwise it is whatever the shape returns
            // for the first entry.
            result = currentShape.__ne43452554afda12932d048f5(writer[0]);
            if (result == 1)
            {
                if (currentShape is BlankShape)
                {
                    // A blank shape is kept only when its ahzj() kind is 9; otherwise it is
                    // released here.
                    if (currentShape.ahzj() != 9)
                        currentShape = null;
                }
                else
                if (currentShape is ShapeBase4)
                {
                    switch (currentShape.ahzj())
                    {
                        case 5:
                            previous = currentShape;
                            currentShape = new ChartShape(previous as ShapeBase4);
                            break;

                        case 20:
                            previous = currentShape;
                            rowShape = new RowShape(previous as ShapeBase4);
                            currentShape = rowShape;
                            currentShape.__ne43452554afda12932d048f5(writer[0]);
                            // When the RowShape reports aduh() and a visitor is set, the visitor
                            // receives the row, alsg() and the shape itself.
                            if (rowShape.aduh() && itemVisitor != null)
                                itemVisitor(rowShape.Row, rowShape.alsg(), rowShape);
                            break;

                        case 7:
                            previous = currentShape;
                            currentShape = new RectangleShape(previous as ShapeBase4);
                            currentShape.__ne43452554afda12932d048f5(writer[0]);
                            break;

                        case 11:
                            previous = currentShape;
                            currentShape = new ArcShape(previous as ShapeBase4);
                            break;

                        case 19:
                            previous = currentShape;
                            currentShape = new LineShape(previous as ShapeBase4);
                            currentShape.__ne43452554afda12932d048f5(writer[0]);
                            break;

                        case 12:
                            previous = currentShape;
                            currentShape = new PolygonShape(previous as ShapeBase4);
                            currentShape.__ne43452554afda12932d048f5(writer[0]);
                            break;

                        case 8:
                            previous = currentShape;
                            currentShape = new ConnectorShape(previous as ShapeBase4);
                            currentShape.__ne43452554afda12932d048f5(writer[0]);
                            break;

                        default:
                            currentShape = null;
                            break;
                    }
                }

                // A shape goes into its parent group's child list. When parentGroup is the shape
                // itself (a group's own header), the group is added to its enclosing group, or to
                // the top-level items when it has none. currentShape may be null here and is still
                // passed to oad.
                if (parentGroup != null && parentGroup != currentShape)
                    parentGroup.ahlq().oad(currentShape);
                else
                {
                    if (parentGroup != null)
                    {
                        if (parentGroup.hiw() == null)
                            items.oad(currentShape);
                        else
                            parentGroup.hiw().ahlq().oad(currentShape);
                    }
                    else
                        items.oad(currentShape);
                }
            }
            else
                currentShape = null;
        }


        // Entries after the first are passed back through the handler chain.
        if (writer.hrm() > 1)
            RegisterHandlerFrom(writer, 1);

        return result;
    }

    internal int DispatchToShape(RecordWriter writer, bool flag)
    {
        int result = -1;
        bool nested = false;

        // When entry 1 starts with 0x000F, the writer is treated as nested: the current shape is
        // not called, and the entries are reparsed from index 1.
        if (writer.hrm() > 1)
            nested = (writer[1].alwo(0) == 0x000F);

        // The open shape's concrete type selects the method that consumes the writer; result stays
        // -1 for any other type.
        if (currentShape != null && nested == false)
        {
            if (currentShape is TextShape)
                result = ((TextShape)currentShape).kog(writer, flag);

            if (currentShape is GenericShape)
                result = ((GenericShape)currentShape).nuk(writer, flag);

            if (currentShape is ArcShape)
                result = ((ArcShape)currentShape).zha(writer, flag);

            if (currentShape is LineShape)
                result = ((LineShape)currentShape).kju(writer, flag);

            if (currentShape is PolygonShape)
                result = ((PolygonShape)currentShape).ssz(writer, flag);

            if (currentShape is ConnectorShape)
                result = ((ConnectorShape)currentShape).zsy(writer, flag);

            if (currentShape is RectangleShape)
                result = ((RectangleShape)currentShape).hdo(writer, flag);
        }

        if (nested == true)
            RegisterHandlerFrom(writer, 1);
        else
        {
            // For a non-nested writer, only the entries from index 3 onward are reparsed, and only
            // when there are more than three.
            if (writer.hrm() > 3)
                RegisterHandlerFrom(writer, 3);
        }

        return result;
    }

    internal int DispatchTextShape(ushort index, ushort first, ushort second, ushort third, string text)
    {
        int result = -1;

        // The shape is looked up by id in the top-level list; -1 is returned unless a TextShape is
        // found.
        Device shape = GetItems().FindById(index);

        if (shape != null)
        {
            if (shape is TextShape)
                result = ((TextShape)shape).kog(first, second, third, text);
        }

        return result;
    }

    /// <summary>
    /// Gives each child a new slot in depth-first order. For a group G holding A and group B, with
    /// B holding C, the slots are taken in the order G, A, B, C.
    /// </summary>
    private void UpdateGroupOffsets(GroupShape group)
    {
        int count = group.ahlq().oad();

        if (count > 0)
        {
            for (int i = 0; i < count; i++)
            {
                Device child = group.ahlq()[i];
                child.ahzo().vqg((uint)GetCurrentOffset());

                if (child is GroupShape)
                {
                    GroupShape childGroup = (GroupShape)child;
                    UpdateGroupOffsets(childGroup);
                }
            }
        }
    }


    public void RecomputeOffsets()
    {
        // Resetting the id makes the first GetCurrentOffset call below allocate a new drawing id.
        drawingId = 0;

        int count = GetItems().oad();
        if (count > 0)
        {
            // Taken before any shape's own slot, so it comes before the slot of the first shape.
            firstOffset = (int)GetCurrentOffset();

            for (int i = 0; i < count; i++)
            {
                Device shape = GetItems()[i];
                shape.ahzo().vqg((uint)GetCurrentOffset());

                if (shape is GroupShape)
                {
                    GroupShape group = (GroupShape)shape;
                    UpdateGroupOffsets(group);
                }
            }
        }
    }


    internal ulong GetCurrentOffset()
    {
        // drawingId is unsigned, so this test means the id is still 0; AllocateId fills it in
        // through ref.
        if (drawingId <= 0)
            host.ahxs().AllocateId(ref drawingId);

        // AcquireSlot is called on every call, and its result is also stored in currentOffset for
        // WriteDrawingRecord.
        currentOffset = (int)host.ahxs().AcquireSlot(drawingId);
        ulong offset = (ulong)currentOffset;

        return offset;
    }


    internal int UpdateShapeSizes()
    {
        // The parse chain is discarded, so a later RegisterHandler call starts from a new one.
        handlerChain = null;

        // Each shape's eight anchor values are passed to pointTransform, and the width and height
        // it returns are stored on the shape. pointTransform is called without a null check, so it
        // must be set whenever the list is not empty.
        int count = GetItems().oad();
        if (count > 0)
        {
            for (int i = 0; i < count; i++)
            {
                Device shape = GetItems()[i];
                double width, height;

                if (shape is TextShape)
                {
                    TextShape textShape = shape as TextShape;
                    // Text shapes of kind 25 are also registered with the CellIndex.
                    if (textShape.ahzj() == 25)
                        GetRecordWriter().AddCell(textShape);

                    pointTransform(textShape.ahzm().rwc(), textShape.ahzm().rwg(), textShape.ahzm().rwd(), textShape.ahzm().rwh(), textShape.ahzm().rwe(), textShape.ahzm().rwi(), textShape.ahzm().rwf(), textShape.ahzm().rwj(), true, out width, out height);
                    textShape.Width = width;
                    textShape.Height = height;
                }

                if (shape is IColorSource)
                {
                    IColorSource picture = shape as IColorSource;
                    // Pictures are also handed to the picture writer before they are sized.
                    GetPictureWriter().pfc(picture);

                    pointTransform(picture.ahzm().rwc(), picture.ahzm().rwg(), picture.ahzm().rwd(), picture.ahzm().rwh(), picture.ahzm().rwe(), picture.ahzm().rwi(), picture.ahzm().rwf(), picture.ahzm().rwj(), true, out width, out height);
                    picture.Width = width;
                    picture.Height = height;
                }

                if (shape is ChartShape)
                {
                    ChartShape shapeGroup = shape as ChartShape;
                    pointTransform(shapeGroup.ahzm().rwc(), shapeGroup.ahzm().rwg(), shapeGroup.ahzm().rwd(), shapeGroup.ahzm().rwh(), shapeGroup.ahzm().rwe(), shapeGroup.ahzm().rwi(), shapeGroup.ahzm().rwf(), shapeGroup.ahzm().rwj(), true, out width, out height);
                    shapeGroup.Width = width;
                    shapeGroup.Height = height;
                }


                if (shape is ArcShape)
                {
                    ArcShape arc = shape as ArcShape;
                    pointTransform(arc.ahzm().rwc(), arc.ahzm().rwg(), arc.ahzm().rwd(), arc.ahzm().rwh(), arc.ahzm().rwe(), arc.ahzm().rwi(), arc.ahzm().rwf(), arc.ahzm().rwj(), true, out width, out height);
                    arc.Width = width;
                    arc.Height = height;
                }


                if (shape is GenericShape)
                {
                    GenericShape generic = shape as GenericShape;
                    pointTransform(generic.ahzm().rwc(), generic.ahzm().rwg(), generic.ahzm().rwd(), generic.ahzm().rwh(), generic.ahzm().rwe(), generic.ahzm().rwi(), generic.ahzm().rwf(), generic.ahzm().rwj(), true, out width, out height);
                    generic.Width = width;
                    generic.Height = height;
                }


                if (shape is LineShape)
                {
                    LineShape line = shape as LineShape;
                    pointTransform(line.ahzm().rwc(), line.ahzm().rwg(), line.ahzm().rwd(), line.ahzm().rwh(), line.ahzm().rwe(), line.ahzm().rwi(), line.ahzm().rwf(), line.ahzm().rwj(), true, out width, out height);
                    line.Width = width;
                    line.Height = height;
                }


                if (shape is PolygonShape)
                {
                    PolygonShape polygon = shape as PolygonShape;
                    pointTransform(polygon.ahzm().rwc(), polygon.ahzm().rwg(), polygon.ahzm().rwd(), polygon.ahzm().rwh(), polygon.ahzm().rwe(), polygon.ahzm().rwi(), polygon.ahzm().rwf(), polygon.ahzm().rwj(), true, out width, out height);
                    polygon.Width = width;
                    polygon.Height = height;
                }


                if (shape is ConnectorShape)
                {
                    ConnectorShape connector = shape as ConnectorShape;
                    pointTransform(connector.ahzm().rwc(), connector.ahzm().rwg(), connector.ahzm().rwd(), connector.ahzm().rwh(), connector.ahzm().rwe(), connector.ahzm().rwi(), connector.ahzm().rwf(), connector.ahzm().rwj(), true, out width, out height);
                    connector.Width = width;
                    connector.Height = height;
                }


                if (shape is RectangleShape)
                {
                    RectangleShape rectangle = shape as RectangleShape;
                    pointTransform(rectangle.ahzm().rwc(), rectangle.ahzm().rwg(), rectangle.ahzm().rwd(), rectangle.ahzm().rwh(), rectangle.ahzm().rwe(), rectangle.ahzm().rwi(), rectangle.ahzm().rwf(), rectangle.ahzm().rwj(), true, out width, out height);
                    rectangle.Width = width;
                    rectangle.Height = height;
                }


                if (shape is RowShape)
                {
                    RowShape rowShape = shape as RowShape;
                    pointTransform(rowShape.ahzm().rwc(), rowShape.ahzm().rwg(), rowShape.ahzm().rwd(), rowShape.ahzm().rwh(), rowShape.ahzm().rwe(), rowShape.ahzm().rwi(), rowShape.ahzm().rwf(), rowShape.ahzm().rwj(), true, out width, out height);
                    rowShape.Width = width;
                    rowShape.Height = height;
                }


                if (shape is BlankShape)
                {
                    BlankShape blank = shape as BlankShape;
                    // Blank shapes pass false for the flag; every other shape type passes true.
                    pointTransform(blank.ahzm().rwc(), blank.ahzm().rwg(), blank.ahzm().rwd(), blank.ahzm().rwh(), blank.ahzm().rwe(), blank.ahzm().rwi(), blank.ahzm().rwf(), blank.ahzm().rwj(), false, out width, out height);
                    blank.Width = width;
                    blank.Height = height;
                }


                if (shape is GroupShape)
                {
                    GroupShape group = shape as GroupShape;
                    pointTransform(group.ahzm().rwc(), group.ahzm().rwg(), group.ahzm().rwd(), group.ahzm().rwh(), group.ahzm().rwe(), group.ahzm().rwi(), group.ahzm().rwf(), group.ahzm().rwj(), true, out width, out height);
                    group.Width = width;
                    group.Height = height;
                }
            }                                                                                                                           
        }

        return 1;
    }

    public int GetShapeIndex(ShapeId id)
    {
        int index = -1;

        if (currentShape != null)
        {
            if (currentShape is ChartShape)
            {
                index = ((ChartShape)currentShape).skr(id);
            }
        }

        return index;
    }


    /// <summary>
    /// Gives 0 when there are no shapes, and 80 otherwise. The nine terms match, in order, what
    /// WriteShapeRecord emits before the items: 8 for the 61442 header, 8 and 8 for the 61448
    /// header and its two values, 8 for 61443, 8 for 61444, 8 and 16 for 61449 and its four zeros,
    /// and 8 and 8 for 61450 and its two values.
    /// </summary>
    private int GetHeaderSize()
    {
        int size = 0;
        if (GetItems().oad() > 0)
        {
            size = size + 8;
            size = size + 8;
            size = size + 8;
            size = size + 8;
            size = size + 8;
            size = size + 8;
            size = size + 16;
            size = size + 8;
            size = size + 8;
        }

        return size;
    }

    private int ComputeRecordSize()
    {
        int size = 0;
        if (GetItems().oad() > 0)
        {
            size = GetHeaderSize();
            // Example: when the items report 120 from oae(), the total is 80 + 120 = 200.
            size = size + GetItems().oae();
        }

        return size;
    }

    public int GetRecordSize()
    {
        return ComputeRecordSize();
    }

    private int WriteDrawingRecord(RecordBuilder builder)
    {
        // Writes the 61448 header with drawingId and a length of 8, followed by the two values
        // below.
        RecordReader2.zbt(builder, 0, (int)drawingId, 61448, 8);

        // The first value is the items' oaf() plus one; the second is the slot from the most
        // recent GetCurrentOffset call.
        builder.aehp(GetItems().oaf() + 1);
        builder.aehp(currentOffset);

        return 1;
    }

    public int WriteShapeRecord(RecordWriter writer, int size, bool flag)
    {
        int result = 1;
        // Nothing is written when the record size is 0; the method returns 1 either way.
        int remaining = GetRecordSize();
        RecordBuilder builder;

        if (remaining > 0)
        {
            builder = new RecordBuilder(size + 4);
            // These two leading values come before the nested headers and are not counted in
            // remaining.
            builder.aehq(236);
            builder.aehq(0);

            // The outer 61442 length excludes its own 8-byte header. For a record size of 200,
            // this gives 192.
            remaining = remaining - 8;
            RecordReader2.zbt(builder, 15, 0, 61442, (uint)remaining);

            WriteDrawingRecord(builder);

            // After the drawing record (16) and the 61443 header (8), 168 of the example's 200
            // remain as the 61443 length.
            remaining = remaining - 16;
            remaining = remaining - 8;

            RecordReader2.zbt(builder, 15, 0, 61443, (uint)remaining);

            // The 40 covers what follows inside 61444: 8 + 16 for record 61449 and its four zeros,
            // and 8 + 8 for record 61450 and its two values.
            RecordReader2.zbt(builder, 15, 0, 61444, (uint)40);
            RecordReader2.zbt(builder, 1, 0, 61449, (uint)16);

            builder.aehp(0);
            builder.aehp(0);
            builder.aehp(0);
            builder.aehp(0);

            RecordReader2.zbt(builder, 2, 0, 61450, (uint)8);
            // firstOffset comes from RecomputeOffsets, so that method must run before this one.
            builder.aehp(firstOffset);
            builder.aehp(5);

            // The items then write themselves into the same builder after the fixed headers.
            GetItems().oad(builder, writer, flag);
        }

        return result;
    }

    public int WriteShapeCollection(RecordWriter writer, ushort version)
    {
        // Only TextShapes of kind 25 produce records; an empty list writes nothing and returns 1.
        int count = GetItems().oad();

        if (count <= 0)
            return 1;

        // From version 1536 on, each record has a fixed 16 bytes with a length field of 12. The
        // single builder is cleared with alwb() after each write and reused.
        if (version >= 1536)
        {
            var recordSize = 16;
            RecordBuilder record = new RecordBuilder(recordSize);

            for (var i = 0; i < count; i++)
            {
                if (GetItems()[i] is TextShape)
                {
                    var textShape = GetItems()[i] as TextShape;  
                    if (textShape.ahzj() == 25)
                    {
                        record.aehq(28);
                        record.aehq(recordSize - 4);
                        record.aehp(textShape.Row);
                        record.aehp(textShape.aiaw());
                        record.aehp(textShape.koh());
                        record.aehp((int)textShape.kcp());
                        record.aehq(0);
                        writer.ahmm(record);

                        record.alwb();
                    }
                }
            }
        }
        else
        {
            for (var i = 0; i < count; i++)
            {
                if (GetItems()[i] is TextShape)
                {
                    TextShape textShape = GetItems()[i] as TextShape;
                    if (textShape.ahzj() == 25)
                    {
                        // Older versions write the shape's aiax() bytes inline. For 100 bytes, the
                        // record size is 110 and the length field is 106.
                        var dataLength = textShape.aiax().Length;
                        var recordSize = 10 + dataLength;

                        // Shapes with 2048 or more bytes are skipped, so they produce no record.
                        if (dataLength < 2048)
                        {
                            RecordBuilder record = new RecordBuilder(recordSize);

                            record.aehq(28);
                            record.aehq(recordSize - 4);
                            record.aehp(textShape.Row);
                            record.aehp(textShape.aiaw());
                            record.aehq(dataLength);
                            record.alvz(textShape.aiax());
                            writer.ahmm(record);
                        }
                    }
                }
            }
        }

        return 1;
    }


    private IColorSource AddImage(ImageData image, double width, double height)
    {
        // A null image returns null and adds nothing.
        if (image != null)
        {
            // Type 75 is the same type that OnRecordData turns into an IColorSource when parsing.
            IColorSource picture = new IColorSource(this, (byte)2, 75, 0xA00);
            ushort first;
            ushort second;

            // shortPairHandler is called without a null check, so it must be set before images are
            // added.
            shortPairHandler(out first, out second);
            picture.Width = width;
            picture.Height = height;
            picture.adzw(first, second);
            // The value stored is the image's adng() plus one.
            picture.adzw(image.adng() + 1);

            GetItems().oad(picture);
            return picture;
        }
        else
            return null;
    }

    public IColorSource LoadImageFromPath(string path)
    {
        double width, height;

        // The host loader reports the size through its out parameters, and that size becomes the
        // picture's width and height.
        IColorSource picture = AddImage(host.ahxt().gwl(path, out width, out height), width, height);
        return picture;
    }

    public IColorSource LoadImageFromBitmap(System.Drawing.Bitmap bitmap)
    {
        double width, height;

        IColorSource picture = AddImage(host.ahxt().gwl(bitmap, out width, out height), width, height);
        return picture;
    }

    public IColorSource LoadImageFromStream(System.IO.Stream stream)
    {
        double width, height;

        IColorSource picture = AddImage(host.ahxt().gwl(stream, (string)null, out width, out height), width, height);
        return picture;
    }

    internal TextShape AddTextBox(int row, int column)
    {
        // Type 202 is the same type that OnRecordData turns into a TextShape when parsing.
        TextShape textBox = new TextShape(this, (byte)2, 202, 0xA00);
        textBox.kog(row, column);
        GetItems().oad(textBox);
        return textBox;
    }

    internal RowShape AddRowShape(int row, int column)
    {
        // Unlike text boxes, the row and column are given straight to the RowShape constructor.
        RowShape rowShape = new RowShape(this, row, column, true);
        GetItems().oad(rowShape);
        return rowShape;
    }

    internal void AddShape(Device shape)
    {
        // Removes the given shape from the item list.
        GetItems().Remove(shape);
    }

    internal void AddReference(int id)
    {
        // Same host call that Flush makes with drawingId, here with a caller-supplied id.
        host.jqa(id);
    }

    internal int MapIndex(int index)
    {
        int value = host.ahxw(index);
        return value;
    }
}
