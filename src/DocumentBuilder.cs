/*
 * Builds and edits a DocumentModel by holding a cursor (a ReferenceResolver) and a set of current
 * formats. Inserting methods create a node, place it with cursor.ResolveExpression or ResolveAll,
 * reset the cursor from the result, and usually call ApplyCurrentFormats to attach the held
 * formats to the paragraph at the cursor. Moving methods go the other way: after the cursor
 * changes they call ReadFormatsFromCursor, UpdateTableFormats and UpdateSectionFormat so the held
 * formats match the new place. AddTable, AddRow and AddCell share the tableFormat, listFormat and
 * frameFormat fields, and PushContext/PopContext keep a stack of ViewSettings whose top is given
 * to new content through alcc().
 */
using System.Collections.Generic;
using System.Linq;
using SautinSoft.Document;


sealed partial class DocumentBuilder
{

    /// <summary>
    /// Target of every insert; MoveCursor rejects any cursor whose target's squ() is not this
    /// object.
    /// </summary>
    DocumentModel document;


    /// <summary>
    /// Constructed with one entry already pushed, so Peek in CurrentContext never meets an empty
    /// stack, and PopContext never removes that bottom entry.
    /// </summary>
    System.Collections.Generic.Stack<ViewSettings> contextStack;


    /// <summary>
    /// Held character-side format: ReadFormatsFromCursor loads it from a paragraph's
    /// GetParagraphFormat(), and ApplyCurrentFormats compares it with that same getter before
    /// attaching it.
    /// </summary>
    CharacterFormat2 characterFormat;
    /// <summary>
    /// Held paragraph-side format, paired with ElementGroup.GetListFormat() the same way
    /// characterFormat is paired with GetParagraphFormat().
    /// </summary>
    ListState paragraphFormat;


    /// <summary>
    /// Given to every new Cell5 through SetFill; UpdateTableFormats reloads it from an enclosing
    /// cell's GetFill().
    /// </summary>
    BorderFormat frameFormat;
    /// <summary>
    /// Given to every new row through SetFormat; reloaded from a CellElement's aivz().
    /// </summary>
    ListFormat listFormat;
    /// <summary>
    /// Given to every new table through SetFormat; reloaded from an enclosing TableElement2's
    /// GetFormat().
    /// </summary>
    ImageGraphicsState tableFormat;


    /// <summary>
    /// Given to every new section through SetStyleSheet; UpdateSectionFormat reloads it from the
    /// enclosing section's GetStyleSheet().
    /// </summary>
    DocumentMetadata sectionFormat;


    /// <summary>
    /// Null until the constructor's MoveToStart runs; afterwards each insert or move replaces it,
    /// usually with ujg() or ujh() of a resolved position.
    /// </summary>
    ReferenceResolver cursor;

    /// <summary>
    /// The stack and every format field are set before MoveToStart, because MoveToStart goes
    /// through MoveCursor, whose refresh calls tui() and afem() on those fields.
    /// </summary>
    public DocumentBuilder(DocumentModel document)
    {
        this.document = document;
        this.contextStack = new System.Collections.Generic.Stack<ViewSettings>();
        this.contextStack.Push(new ViewSettings());
        this.characterFormat = new CharacterFormat2();
        this.paragraphFormat = new ListState();
        this.frameFormat = new BorderFormat();
        this.listFormat = new ListFormat();
        this.tableFormat = new ImageGraphicsState();
        this.sectionFormat = new DocumentMetadata();
        // Must stay last: it is what first assigns cursor, and through MoveCursor it may call
        // AddSection when the document has no sections.
        this.MoveToStart();
    }

    /// <summary>
    /// Starts on a newly constructed DocumentModel; the main constructor then places the cursor in
    /// it.
    /// </summary>
    public DocumentBuilder() : this(new DocumentModel())
    {
    }

    public DocumentModel GetDocument()
    {
        // Returns the builder's own field, so edits made through the builder are visible on the
        // returned model.
        return this.document;
    }

    /// <summary>
    /// Top of the stack; PushContext puts a new entry here and PopContext removes it, restoring the
    /// previous one.
    /// </summary>
    public ViewSettings CurrentContext()
    {
        return this.contextStack.Peek();
    }

    public CharacterFormat2 GetCharacterFormat()
    {
        return this.characterFormat;
    }

    public ListState GetParagraphFormat()
    {
        return this.paragraphFormat;
    }

    public BorderFormat GetFrameFormat()
    {
        return this.frameFormat;
    }

    public ListFormat GetListFormat()
    {
        return this.listFormat;
    }

    public ImageGraphicsState GetTableFormat()
    {
        return this.tableFormat;
    }

    public DocumentMetadata GetSectionFormat()
    {
        return this.sectionFormat;
    }

    public ReferenceResolver GetCursor()
    {
        return this.cursor;
    }

    /// <summary>
    /// Attaches the held formats to the paragraph at the cursor. With a ContainerNode2 target, the
    /// first CellPredicate match among squ(false) is used; with an ElementGroup target, that node
    /// itself; any other target returns without change. Inserting methods call this after moving
    /// the cursor past the new node.
    /// </summary>
    void ApplyCurrentFormats()
    {
        ElementGroup paragraph = null;
        bool isContainer = cursor.GetTarget() is ContainerNode2;
        if (isContainer)
        {
            // FirstOrDefault gives null when nothing matches, and the as-cast also gives null for
            // a match that is not an ElementGroup; either way the method ends without attaching
            // anything.
            paragraph = cursor.GetTarget().squ(false).FirstOrDefault(DocumentBuilder.PredicateCache.CellPredicate ?? (DocumentBuilder.PredicateCache.CellPredicate = new System.Func<TreeNode, bool>(DocumentBuilder.PredicateCache.Instance.MatchCell))) as ElementGroup;
            bool notFound = paragraph == null;
            if (notFound)
            {
                return;
            }
        }
        else
        {
            bool isParagraph = cursor.GetTarget() is ElementGroup;
            if (isParagraph)
            {
                paragraph = (ElementGroup)cursor.GetTarget();
            }
            else
            {
                return;
            }
        }

        // Compared with !=; when the paragraph already holds this held format, it is not attached
        // again.
        bool characterChanged = characterFormat != paragraph.GetParagraphFormat();
        if (characterChanged)
        {
            // When tui() is non-null, the held format is swapped for the result of ajmt() before
            // attaching, and the field keeps that result, so a later call compares against the new
            // object.
            bool characterOwned = this.characterFormat.tui() != null;
            if (characterOwned)
            {
                characterFormat = this.characterFormat.ajmt();
            }

            paragraph.wbe(this.characterFormat);
        }

        // Same rule as above for the paragraph-side format, with aius() as the replacement call.
        bool paragraphChanged = paragraphFormat != paragraph.GetListFormat();
        if (paragraphChanged)
        {
            bool paragraphOwned = this.paragraphFormat.tui() != null;
            if (paragraphOwned)
            {
                paragraphFormat = this.paragraphFormat.aius();
            }

            paragraph.wbe(this.paragraphFormat);
        }

        // Runs on every call that found a paragraph, regardless of the two comparisons; alcc() is
        // evaluated again each time.
        paragraph.wbe(CurrentContext().alcc());
    }

    /// <summary>
    /// Makes the held character and paragraph formats follow the cursor. A paragraph at the cursor,
    /// either the target itself or the first ParagraphPredicate match under a ContainerNode2
    /// target, supplies both formats from its getters and the method returns.
    /// </summary>
    void ReadFormatsFromCursor()
    {
        bool isContainer = cursor.GetTarget() is ContainerNode2;
        ElementGroup paragraph;
        if (isContainer)
        {
            paragraph = cursor.GetTarget().squ(false).FirstOrDefault(DocumentBuilder.PredicateCache.ParagraphPredicate ?? (DocumentBuilder.PredicateCache.ParagraphPredicate = new System.Func<TreeNode, bool>(DocumentBuilder.PredicateCache.Instance.MatchParagraph))) as ElementGroup;
            bool found = paragraph != null;
            if (found)
            {
                characterFormat = paragraph.GetParagraphFormat();
                paragraphFormat = paragraph.GetListFormat();
                return;
            }
        }
        else
        {
            bool isParagraph = cursor.GetTarget() is ElementGroup;
            if (isParagraph)
            {
                characterFormat = ((ElementGroup)cursor.GetTarget()).GetParagraphFormat();
                paragraphFormat = ((ElementGroup)cursor.GetTarget()).GetListFormat();
                return;
            }
        }

        // Reached only when no paragraph was found: the held formats stay, except that one with a
        // non-null tui() is replaced by its ajmt() or aius() result.
        bool characterOwned = characterFormat.tui() != null;
        if (characterOwned)
        {
            characterFormat = this.characterFormat.ajmt();
        }

        bool paragraphOwned = paragraphFormat.tui() != null;
        if (paragraphOwned)
        {
            paragraphFormat = this.paragraphFormat.aius();
        }
    }

    /// <summary>
    /// Starting at the cursor target, follows ajnl() from node to node until null or a
    /// TableElement2, which supplies the table format and stops the walk. Each CellElement and
    /// Cell5 met on the way overwrites the previously found row or cell format, so the last one
    /// reached before the stop wins.
    /// </summary>
    void UpdateTableFormats()
    {
        BorderFormat foundFrameFormat = null;
        ListFormat foundListFormat = null;
        ImageGraphicsState foundTableFormat = null;
        TreeNode node = GetCursor().GetTarget();
        while (node != null)
        {
            bool isTable = node is TableElement2;
            if (isTable)
            {
                foundTableFormat = ((TableElement2)node).GetFormat();
                break;
            }

            bool isRow = node is CellElement;
            if (isRow)
            {
                foundListFormat = ((CellElement)node).aivz();
            }

            bool isCell = node is Cell5;
            if (isCell)
            {
                foundFrameFormat = ((Cell5)node).GetFill();
            }

            node = node.ajnl();
        }

        // For each of the three formats: a found one is taken; otherwise a held one with non-null
        // tui() is replaced by a newly constructed instance; otherwise the held one stays. For
        // example, a walk that meets only a Cell5 sets frameFormat from it and applies the
        // fallback to the other two.
        tableFormat = ((foundTableFormat != null) ? foundTableFormat : ((tableFormat.tui() != null) ? new ImageGraphicsState() : tableFormat));
        listFormat = ((foundListFormat != null) ? foundListFormat : ((listFormat.tui() != null) ? new ListFormat() : listFormat));
        frameFormat = ((foundFrameFormat != null) ? foundFrameFormat : ((frameFormat.tui() != null) ? new BorderFormat() : frameFormat));
    }

    void UpdateSectionFormat()
    {
        // Only a NodeGroup match counts; a SectionPredicate match of another type leaves section
        // null through the as-cast.
        NodeGroup section = cursor.GetTarget().squ(true).FirstOrDefault(DocumentBuilder.PredicateCache.SectionPredicate ?? (DocumentBuilder.PredicateCache.SectionPredicate = new System.Func<TreeNode, bool>(DocumentBuilder.PredicateCache.Instance.MatchSection))) as NodeGroup;
        bool found = section != null;
        if (found)
        {
            sectionFormat = section.GetStyleSheet();
        }
        else
        {
            // This fallback tests afem() rather than tui(), and replaces the held format with
            // amcf().
            bool sectionOwned = sectionFormat.afem() != null;
            if (sectionOwned)
            {
                sectionFormat = this.sectionFormat.amcf();
            }
        }
    }

    /// <summary>
    /// Inserts a new TableElement2 at the cursor and moves the cursor into the table's altn()
    /// collection, ready for AddRow. Throws InvalidOperationException when the cursor targets a
    /// CellElement, or a TableElement2 whose GetParent() is non-null.
    /// </summary>
    public TableElement2 AddTable()
    {
        bool insideTable = (cursor.GetTarget() is TableElement2 && cursor.GetParent() != null) || cursor.GetTarget() is CellElement;
        if (insideTable)
        {
            throw new System.InvalidOperationException(StringTable.GetString2(1267809038));
        }

        TableElement2 table = new TableElement2(this.document);
        // Held table, row and cell formats with non-null tui() are replaced here by Clone(),
        // ajqe() and aivd(); only the table format is attached now, while listFormat and
        // frameFormat wait for AddRow and AddCell.
        bool tableFormatOwned = tableFormat.tui() != null;
        if (tableFormatOwned)
        {
            tableFormat = this.tableFormat.Clone();
        }

        table.SetFormat(this.tableFormat);
        bool listFormatOwned = listFormat.tui() != null;
        if (listFormatOwned)
        {
            listFormat = this.listFormat.ajqe();
        }

        bool frameFormatOwned = frameFormat.tui() != null;
        if (frameFormatOwned)
        {
            frameFormat = this.frameFormat.aivd();
        }

        // With the cursor on a paragraph that has no inlines, the insertion point is recomputed
        // from that paragraph's sqt().ujg() before the table goes in.
        bool inEmptyParagraph = cursor.GetTarget() is ElementGroup && ((ElementGroup)cursor.GetTarget()).GetInlines().Count == 0;
        if (inEmptyParagraph)
        {
            cursor = ((ElementGroup)cursor.GetTarget()).sqt().ujg();
        }

        // The return value of ResolveExpression is not used here; the cursor is set from the
        // table's altn() view on the next line instead.
        cursor.ResolveExpression(table);
        cursor = table.altn().CreateView().ujg();
        // Reloads the character and paragraph formats for the new target; the table-side formats
        // are left as set above.
        ReadFormatsFromCursor();
        return table;
    }

    /// <summary>
    /// Used only by AddCell. Inserts a CellElement carrying listFormat (first replaced by ajqe()
    /// when tui() is non-null) and moves the cursor into the row's oir() collection, where AddCell
    /// then places the cell. No formats are re-read.
    /// </summary>
    CellElement AddRow()
    {
        CellElement row = new CellElement(this.document);
        bool listFormatOwned = listFormat.tui() != null;
        if (listFormatOwned)
        {
            listFormat = this.listFormat.ajqe();
        }

        row.SetFormat(this.listFormat);
        cursor.ResolveExpression(row);
        cursor = row.oir().CreateView().ujg();
        return row;
    }

    /// <summary>
    /// Decides where the new cell goes. A CellElement target with null GetParent(), or a
    /// TableElement2 target with non-null GetParent(), gets a new row first; any other CellElement
    /// target takes the cell directly. Any other target moves to the end of an enclosing Cell5
    /// found by FormatPredicate, or, when none is found, builds a new table and row.
    /// </summary>
    public Cell5 AddCell()
    {
        bool needsRow = (cursor.GetTarget() is CellElement && cursor.GetParent() == null) || (cursor.GetTarget() is TableElement2 && cursor.GetParent() != null);
        if (needsRow)
        {
            this.AddRow();
        }
        else
        {
            bool outsideRow = !(cursor.GetTarget() is CellElement);
            if (outsideRow)
            {
                // For example, with the cursor in a body paragraph that has no enclosing Cell5,
                // currentCell is null, so AddTable and then AddRow run, and the new cell becomes
                // that row's first insertion.
                Cell5 currentCell = cursor.GetTarget().squ(true).FirstOrDefault(DocumentBuilder.PredicateCache.FormatPredicate ?? (DocumentBuilder.PredicateCache.FormatPredicate = new System.Func<TreeNode, bool>(DocumentBuilder.PredicateCache.Instance.MatchFormat))) as Cell5;
                bool inCell = currentCell != null;
                if (inCell)
                {
                    // Uses the enclosing cell's sqt().ujh(), the same variant that MoveToEnd and
                    // the after flags use, so the new cell is inserted from that position.
                    cursor = currentCell.sqt().ujh();
                }
                else
                {
                    this.AddTable();
                    this.AddRow();
                }
            }
        }

        Cell5 cell = new Cell5(this.document);
        bool frameFormatOwned = frameFormat.tui() != null;
        if (frameFormatOwned)
        {
            frameFormat = this.frameFormat.aivd();
        }

        // frameFormat is attached only after the tui() check above has possibly replaced it via
        // aivd().
        cell.SetFill(this.frameFormat);
        cursor.ResolveExpression(cell);
        cursor = cell.GetChildren().CreateView().ujg();
        // EndParagraph inserts the StringTable text through InsertLine, so the new cell receives
        // content at once and the cursor ends inside it.
        EndParagraph();
        return cell;
    }

    /// <summary>
    /// Leaves the enclosing table found by TablePredicate, throwing InvalidOperationException when
    /// none exists. The cursor goes to the ujh() of the node returned by table.sqv() when that node
    /// is an ElementGroup with no inlines, else to its ujg(); without a sqv() node, it goes to
    /// ujh() of AsContainer()'s view, or to the table's own sqt().ujh().
    /// </summary>
    public void MoveAfterTable()
    {
        TableElement2 table = cursor.GetTarget().squ(true).FirstOrDefault(DocumentBuilder.PredicateCache.TablePredicate ?? (DocumentBuilder.PredicateCache.TablePredicate = new System.Func<TreeNode, bool>(DocumentBuilder.PredicateCache.Instance.MatchTable))) as TableElement2;
        bool notInTable = table == null;
        if (notInTable)
        {
            throw new System.InvalidOperationException(StringTable.GetString2(1267803375));
        }

        bool nextIsEmptyParagraph = table.sqv() is ElementGroup && ((ElementGroup)table.sqv()).GetInlines().Count == 0;
        if (nextIsEmptyParagraph)
        {
            cursor = ((ElementGroup)table.sqv()).sqt().ujh();
        }
        else
        {
            cursor = ((table.sqv() != null) ? table.sqv().sqt().ujg() : ((table.AsContainer() != null) ? table.AsContainer().CreateView().ujh() : table.sqt().ujh()));
        }

        // Both refreshes run because leaving a table changes the table-side formats as well as the
        // paragraph ones; UpdateSectionFormat is not called here.
        UpdateTableFormats();
        ReadFormatsFromCursor();
    }

    /// <summary>
    /// Leaves the enclosing row, throwing InvalidOperationException when none exists. If row.sqv()
    /// exists, the cursor goes to its ujg() and listFormat is taken from it; the cast throws
    /// InvalidCastException when that node is not a CellElement. Otherwise the cursor goes to the
    /// end of aivy()'s view with listFormat replaced by ajqe(), or to row.sqt().ujh() when aivy()
    /// is null.
    /// </summary>
    public void MoveAfterRow()
    {
        CellElement row = cursor.GetTarget().squ(true).FirstOrDefault(DocumentBuilder.PredicateCache.RowPredicate ?? (DocumentBuilder.PredicateCache.RowPredicate = new System.Func<TreeNode, bool>(DocumentBuilder.PredicateCache.Instance.MatchRow))) as CellElement;
        bool notInRow = row == null;
        if (notInRow)
        {
            throw new System.InvalidOperationException(StringTable.GetString2(1267803322));
        }

        bool hasNext = row.sqv() != null;
        if (hasNext)
        {
            cursor = row.sqv().sqt().ujg();
            listFormat = ((CellElement)row.sqv()).aivz();
        }
        else
        {
            bool hasContainer = row.aivy() != null;
            if (hasContainer)
            {
                cursor = row.aivy().CreateView().ujh();
                listFormat = this.listFormat.ajqe();
            }
            else
            {
                cursor = row.sqt().ujh();
            }
        }

        // Runs on every path that did not throw, so frameFormat is always replaced by its own
        // aivd() result, while tableFormat is untouched.
        frameFormat = this.frameFormat.aivd();
        ReadFormatsFromCursor();
    }

    /// <summary>
    /// Removes one row of a table in the section found by SectionEndPredicate, or the whole table
    /// when it has fewer than two rows; with no section found, nothing happens. Negative indexes
    /// count from the end, and indexes still out of range after that throw
    /// ArgumentOutOfRangeException. A cursor inside the removed part is first moved out the way
    /// MoveAfterTable and MoveAfterRow move it.
    /// </summary>
    public void RemoveCell(int tableIndex, int rowIndex)
    {
        DocumentBuilder.TableRowContext context = new DocumentBuilder.TableRowContext();
        NodeGroup section = cursor.GetTarget().squ(true).FirstOrDefault(DocumentBuilder.PredicateCache.SectionEndPredicate ?? (DocumentBuilder.PredicateCache.SectionEndPredicate = new System.Func<TreeNode, bool>(DocumentBuilder.PredicateCache.Instance.MatchSectionEnd))) as NodeGroup;
        bool found = section != null;
        if (found)
        {
            TableElement2[] tables = section.squ(true, new ElementKind2[] { ElementKind2.Table }).Cast<TableElement2>().ToArray<TableElement2>();
            bool tableFromEnd = tableIndex < 0;
            if (tableFromEnd)
            {
                // For example, with 3 tables, tableIndex -1 becomes 2, and -4 becomes -1, which
                // the next check rejects.
                tableIndex = tables.Length + tableIndex;
            }

            bool tableOutOfRange = tableIndex < 0 || tableIndex >= tables.Length;
            if (tableOutOfRange)
            {
                throw new System.ArgumentOutOfRangeException();
            }

            context.Table = tables[tableIndex];
            bool rowFromEnd = rowIndex < 0;
            if (rowFromEnd)
            {
                // Counted against the chosen table's altn(); with 5 rows, rowIndex -2 becomes 3.
                rowIndex = context.Table.altn().Count + rowIndex;
            }

            bool rowOutOfRange = rowIndex < 0 || rowIndex >= context.Table.altn().Count;
            if (rowOutOfRange)
            {
                throw new System.ArgumentOutOfRangeException();
            }

            context.Row = context.Table.altn()[rowIndex];
            // A count of 0 has already failed the range check, so this branch means the chosen row
            // is the table's only row, and the table itself is removed.
            bool lastRow = context.Table.altn().Count < 2;
            if (lastRow)
            {
                // TableRowContext carries the chosen table and row so that its ContainsTable and
                // ContainsRow methods can filter the nodes from squ(true).
                bool cursorInTable = cursor.GetTarget().squ(true).Any(new System.Func<TreeNode, bool>(context.ContainsTable));
                if (cursorInTable)
                {
                    bool nextIsEmptyParagraph = context.Table.sqv() is ElementGroup && ((ElementGroup)context.Table.sqv()).GetInlines().Count == 0;
                    if (nextIsEmptyParagraph)
                    {
                        cursor = ((ElementGroup)context.Table.sqv()).sqt().ujh();
                    }
                    else
                    {
                        cursor = ((context.Table.sqv() != null) ? context.Table.sqv().sqt().ujg() : ((context.Table.AsContainer() != null) ? context.Table.AsContainer().CreateView().ujh() : context.Table.sqt().ujh()));
                    }

                    this.ReadFormatsFromCursor();
                    this.UpdateTableFormats();
                }

                // By this point a cursor that was inside the table has already been placed using
                // the table's sqv() and AsContainer(); the table is then removed from
                // AsContainer(), and left in place when that is null.
                bool hasContainer = context.Table.AsContainer() != null;
                if (hasContainer)
                {
                    context.Table.AsContainer().Remove(context.Table);
                }
            }
            else
            {
                // Mirrors MoveAfterRow, except that frameFormat is not replaced here.
                bool cursorInRow = cursor.GetTarget().squ(true).Any(new System.Func<TreeNode, bool>(context.ContainsRow));
                if (cursorInRow)
                {
                    bool hasNext = context.Row.sqv() != null;
                    if (hasNext)
                    {
                        cursor = context.Row.sqv().sqt().ujg();
                        listFormat = ((CellElement)context.Row.sqv()).aivz();
                    }
                    else
                    {
                        bool hasRowContainer = context.Row.aivy() != null;
                        if (hasRowContainer)
                        {
                            cursor = context.Row.aivy().CreateView().ujh();
                            listFormat = this.listFormat.ajqe();
                        }
                        else
                        {
                            cursor = context.Row.sqt().ujh();
                        }
                    }

                    ReadFormatsFromCursor();
                }

                // When aivy() is null, the row is left in the tree.
                bool rowHasContainer = context.Row.aivy() != null;
                if (rowHasContainer)
                {
                    context.Row.aivy().Remove(context.Row);
                }
            }
        }
    }

    /// <summary>
    /// Null or empty text does nothing. Otherwise PlainTextReader, built on the current context,
    /// turns the text into nodes. Each TextPredicate match gets its own ajmt(), aius() and alcc()
    /// results, and then all nodes go in together through ResolveAll.
    /// </summary>
    public void InsertText(string text)
    {
        bool isEmpty = string.IsNullOrEmpty(text);
        if (isEmpty)
        {
            return;
        }

        PlainTextReader parser = new PlainTextReader(CurrentContext());
        System.Collections.Generic.IEnumerable<TreeNode> nodes = parser.ReadEntries(this.document, text, (ContentHandler)ContentHandler.CreateArchiveHandler());
        // The foreach variable is typed ElementGroup, so each filtered node is cast and a match of
        // another type would throw InvalidCastException.
        foreach (ElementGroup paragraph in nodes.Where(DocumentBuilder.PredicateCache.TextPredicate ?? (DocumentBuilder.PredicateCache.TextPredicate = new System.Func<TreeNode, bool>(DocumentBuilder.PredicateCache.Instance.MatchText))))
        {
            paragraph.wbe(GetCharacterFormat().ajmt());
            paragraph.wbe(GetParagraphFormat().aius());
            paragraph.wbe(CurrentContext().alcc());
        }

        cursor = cursor.ResolveAll(nodes).ujh();
        // The nodes above received results of ajmt() and aius(); this call then attaches the held
        // format objects to the paragraph at the new cursor under ApplyCurrentFormats' rules.
        ApplyCurrentFormats();
    }

    public void InsertLine(string text)
    {
        // String concatenation treats a null text as empty, so InsertLine(null) inserts the
        // StringTable entry alone.
        InsertText(text + StringTable.GetString2(1267883969));
        // A second ApplyCurrentFormats, run after the one inside InsertText.
        ApplyCurrentFormats();
    }

    /// <summary>
    /// AddCell and AddSection call this to give a new, empty container its first content.
    /// </summary>
    public void EndParagraph()
    {
        InsertLine(string.Empty);
    }

    /// <summary>
    /// Inserts a new NodeGroup at the cursor, then gives it sectionFormat, which is first replaced
    /// by amcf() when afem() is non-null. The cursor moves to the first child's ujg() with formats
    /// re-read, or, for a section without children, into the empty children view where EndParagraph
    /// adds content.
    /// </summary>
    public NodeGroup AddSection()
    {
        NodeGroup section = new NodeGroup(document);
        cursor.ResolveExpression(section);
        bool sectionOwned = sectionFormat.afem() != null;
        if (sectionOwned)
        {
            sectionFormat = this.sectionFormat.amcf();
        }

        section.SetStyleSheet(sectionFormat);
        bool hasChildren = section.GetChildren().Count > 0;
        if (hasChildren)
        {
            cursor = section.GetChildren()[0].sqt().ujg();
            ReadFormatsFromCursor();
        }
        else
        {
            cursor = section.GetChildren().CreateView().ujg();
            EndParagraph();
        }

        // Runs on both branches; UpdateSectionFormat is not called, since sectionFormat is exactly
        // what the new section was given.
        UpdateTableFormats();
        return section;
    }

    /// <summary>
    /// Same insert pattern as most inline inserts: set the alcc() result of the current context,
    /// resolve at the cursor, move to the result's ujh(), then attach the held formats.
    /// </summary>
    public FrameElement InsertImageSource(BreakKind2 kind)
    {
        FrameElement frame = new FrameElement(document, kind);
        frame.adzv(CurrentContext().alcc());
        cursor = cursor.ResolveExpression(frame).ujh();
        ApplyCurrentFormats();
        return frame;
    }

    /// <summary>
    /// A non-empty name is cut to at most 20 characters, so a 26-letter name keeps only its first
    /// 20 letters. The control is then framed by a BookmarkStart and a BookmarkEnd of that name,
    /// one inserted before it and one after it. A null or empty name adds no bookmarks and goes to
    /// mtx unchanged.
    /// </summary>
    public ElementWrapper InsertCheckBox(string name, bool checkedState, bool defaultChecked, int size)
    {
        ElementWrapper control = new ElementWrapper(document, FieldType.FormCheckBox);
        control.yme(CurrentContext().alcc());
        bool hasName = !string.IsNullOrEmpty(name);
        if (hasName)
        {
            name = name.Substring(0, global::System.Math.Min(20, name.Length));
            InsertBookmarkStart(name);
        }

        (control.akrp() as CheckBoxProperties).mtx(name);
        (control.akrp() as CheckBoxProperties).vjr(checkedState);
        (control.akrp() as CheckBoxProperties).vjr((bool?)defaultChecked);
        (control.akrp() as CheckBoxProperties).vjr((double?)size);
        // Properties are set before the control is placed; the vjr overload is chosen by argument
        // type, bool, bool? or double?, so the casts decide which value each call sets.
        cursor = cursor.ResolveExpression(control).ujh();
        ApplyCurrentFormats();
        // Checks the possibly shortened name; cutting to Min(20, Length) never empties a non-empty
        // name, so this check agrees with hasName.
        bool closeBookmark = !string.IsNullOrEmpty(name);
        if (closeBookmark)
        {
            InsertBookmarkEnd(name);
        }

        return control;
    }

    public ElementWrapper InsertCheckBoxDefault(string name, bool defaultChecked, int size)
    {
        // Passes false for the checked state and keeps the caller's default, name and size.
        ElementWrapper control = InsertCheckBox(name, false, defaultChecked, size);
        return control;
    }

    /// <summary>
    /// Builds a drop-down control with the same 20-character name and bookmark rule as
    /// InsertCheckBox. selectedIndex is passed to rxm with no range check here.
    /// </summary>
    public ElementWrapper InsertComboBox(string name, string[] items, int selectedIndex)
    {
        ElementWrapper control = new ElementWrapper(document, FieldType.FormDropDown);
        control.yme(CurrentContext().alcc());
        bool hasName = !string.IsNullOrEmpty(name);
        if (hasName)
        {
            name = name.Substring(0, global::System.Math.Min(20, name.Length));
            InsertBookmarkStart(name);
        }

        (control.akrp() as ComboBoxProperties).mtx(name);
        // Only the first 25 items are added: from 30 items, indexes 0 to 24 are kept. A null array
        // makes Take throw ArgumentNullException.
        foreach (string item in items.Take(25))
        {
            (control.akrp() as ComboBoxProperties).ajit().Add(item);
        }

        (control.akrp() as ComboBoxProperties).rxm(selectedIndex);
        cursor = cursor.ResolveExpression(control).ujh();
        ApplyCurrentFormats();
        bool closeBookmark = !string.IsNullOrEmpty(name);
        if (closeBookmark)
        {
            InsertBookmarkEnd(name);
        }

        return control;
    }

    /// <summary>
    /// Text form control with the same name and bookmark rule as InsertCheckBox; adgz is
    /// overloaded, and the argument type (format, formatText or maxLength) picks which setting each
    /// call sets.
    /// </summary>
    public ElementWrapper InsertTextField(string name, FieldFormat format, string defaultText, string formatText, int maxLength)
    {
        ElementWrapper control = new ElementWrapper(document, FieldType.FormText);
        control.yme(CurrentContext().alcc());
        bool hasName = !string.IsNullOrEmpty(name);
        if (hasName)
        {
            name = name.Substring(0, global::System.Math.Min(20, name.Length));
            InsertBookmarkStart(name);
        }

        (control.akrp() as CommentInfo).mtx(name);
        (control.akrp() as CommentInfo).adgz(format);
        (control.akrp() as CommentInfo).adha(defaultText);
        (control.akrp() as CommentInfo).adgz(formatText);
        (control.akrp() as CommentInfo).adgz(maxLength);
        cursor = cursor.ResolveExpression(control).ujh();
        ApplyCurrentFormats();
        bool closeBookmark = !string.IsNullOrEmpty(name);
        if (closeBookmark)
        {
            InsertBookmarkEnd(name);
        }

        return control;
    }

    /// <summary>
    /// Moves the cursor by RebaseWithShift over source.sqt() using the caller's CloneContext, then
    /// runs all three format refreshes as after any cursor move.
    /// </summary>
    public void AppendDocumentWithOptions(DocumentModel source, CloneContext context)
    {
        cursor = cursor.RebaseWithShift(source.sqt(), context);
        ReadFormatsFromCursor();
        UpdateTableFormats();
        UpdateSectionFormat();
    }

    public void AppendDocument(DocumentModel source)
    {
        // Same as AppendDocumentWithOptions, with a CloneContext built from the source and this
        // builder's document.
        cursor = cursor.RebaseWithShift(source.sqt(), new CloneContext(source, this.document));
        ReadFormatsFromCursor();
        UpdateTableFormats();
        UpdateSectionFormat();
    }

    /// <summary>
    /// Splits code into a FieldType name and its arguments. For example "  NAME  arg1 " trims to
    /// "NAME  arg1", nameEnd is 4, typeName is "NAME", and the code becomes "arg1", with the name
    /// parsed case-insensitively.
    /// </summary>
    public ElementWrapper InsertField(string code)
    {
        FieldType type = FieldType.Unknown;
        ElementWrapper field;
        try
        {
            code = code.Trim(new char[]
            {
                ' '
            });
            int nameEnd = code.IndexOf(' ');
            bool noArguments = nameEnd == -1;
            if (noArguments)
            {
                // With no space, the whole trimmed code is taken as the type name, so "NAME" gives
                // typeName "NAME" and an empty argument string.
                nameEnd = code.Length;
            }

            string typeName = code.Substring(0, nameEnd);
            // Enum.Parse throws on an unknown or empty name, and the catch below swallows it; type
            // then stays FieldType.Unknown, and code stays trimmed but still starts with the name,
            // because the Remove that follows never runs.
            type = (FieldType)System.Enum.Parse(typeof(FieldType), typeName, true);
            code = code.Remove(0, typeName.Length).Trim();
        }
        catch
        {
        }

        // A null code throws at Trim inside the try, so after the catch the field is built with
        // type Unknown and a null code.
        field = new ElementWrapper(document, type, code, System.Array.Empty<ContainerNode2>());
        field.yme(CurrentContext().alcc());
        cursor = this.cursor.ResolveExpression(field).ujh();
        ApplyCurrentFormats();
        return field;
    }

    /// <summary>
    /// After the field is placed, a non-empty result is written into field.GetResult() through
    /// InsertText, and then the cursor is set to field.sqt().ujh(); formats are not re-read
    /// afterwards.
    /// </summary>
    public ElementWrapper InsertFieldWithResult(string code, string result)
    {
        ElementWrapper field = InsertField(code);
        bool hasResult = !string.IsNullOrEmpty(result);
        if (hasResult)
        {
            cursor = field.GetResult().CreateView().ujg();
            InsertText(result);
            cursor = field.sqt().ujh();
        }

        return field;
    }

    /// <summary>
    /// Places the link first, then, for non-empty text, writes the text into albj() and sets the
    /// cursor to link.sqt().ujh(). ApplyCurrentFormats runs once at the end either way.
    /// </summary>
    public AttributeNode InsertHyperlink(HyperlinkTarget target, string address, string text)
    {
        AttributeNode link = new AttributeNode(document, target, address);
        link.aahy(CurrentContext().alcc());
        cursor = cursor.ResolveExpression(link).ujh();
        bool hasText = !string.IsNullOrEmpty(text);
        if (hasText)
        {
            cursor = link.albj().CreateView().ujg();
            InsertText(text);
            cursor = link.sqt().ujh();
        }

        ApplyCurrentFormats();
        return link;
    }

    public AttributeNode InsertHyperlinkText(HyperlinkTarget target, string address)
    {
        // Passes empty text, so the link is placed with no text written into albj().
        AttributeNode link = InsertHyperlink(target, address, string.Empty);
        return link;
    }

    public void AppendText(string text)
    {
        // The cursor is replaced by the result of ParseTextWithSettings using the fallback
        // handler, and the three refreshes follow as after a move.
        cursor = cursor.ParseTextWithSettings(text, ContentHandler.CreateFallbackHandler());
        ReadFormatsFromCursor();
        UpdateTableFormats();
        UpdateSectionFormat();
    }

    /// <summary>
    /// Recursive walk. Each ContainerNode2 calls aevg() on its current formatting's GetFormatting()
    /// and then gets SetFormatting with imv() of the current context's formatting; containers are
    /// not descended into. Other nodes are searched through sqw(true), filtered by ChildPredicate.
    /// </summary>
    void ApplyContextToNodes(System.Collections.Generic.IEnumerable<TreeNode> nodes)
    {
        foreach (TreeNode node in nodes)
        {
            bool isContainer = node is ContainerNode2;
            if (isContainer)
            {
                ViewSettings settings = ((ContainerNode2)node).GetFormatting();
                settings.GetFormatting().aevg();
                settings.SetFormatting(CurrentContext().GetFormatting().imv());
            }
            else
            {
                ApplyContextToNodes(node.sqw(true).Where(DocumentBuilder.PredicateCache.ChildPredicate ?? (DocumentBuilder.PredicateCache.ChildPredicate = new System.Func<TreeNode, bool>(DocumentBuilder.PredicateCache.Instance.MatchChild))));
            }
        }
    }

    /// <summary>
    /// Reads content with DefaultExportSettings and the fallback handler, optionally overriding the
    /// formatting of parsed containers with the current context. Unlike InsertText, it does not
    /// call ApplyCurrentFormats; it re-reads all formats from the new cursor instead.
    /// </summary>
    public void InsertContent(string content, bool applyContext)
    {
        DefaultExportSettings reader = new DefaultExportSettings();
        System.Collections.Generic.IEnumerable<TreeNode> nodes = reader.ReadEntries(this.document, content, (ContentHandler)ContentHandler.CreateFallbackHandler());
        bool apply = applyContext;
        if (apply)
        {
            this.ApplyContextToNodes(nodes);
        }

        cursor = cursor.ResolveAll(nodes).ujh();
        ReadFormatsFromCursor();
        UpdateTableFormats();
        UpdateSectionFormat();
    }

    /// <summary>
    /// Inserts a Comment with the given author and mvi(flag), writes text into its aiot()
    /// collection through InsertText, then sets the cursor to comment.sqt().ujh(). Empty text
    /// leaves aiot() untouched, because InsertText returns early.
    /// </summary>
    public Comment InsertBookmark(string text, string author, bool flag)
    {
        Comment comment = new Comment(document, author);
        comment.mvi(flag);
        cursor.ResolveExpression(comment);
        cursor = comment.aiot().CreateView().ujg();
        InsertText(text);
        cursor = comment.sqt().ujh();
        ApplyCurrentFormats();
        return comment;
    }

    /// <summary>
    /// The stream goes straight to the PictureShape constructor and is not disposed here; a null
    /// size keeps the layout size the constructor set.
    /// </summary>
    public PictureShape InsertImageFromStream(System.IO.Stream stream, Size2? size)
    {
        PictureShape picture = new PictureShape(document, stream);
        picture.lta(CurrentContext().alcc());
        bool hasSize = size != null;
        if (hasSize)
        {
            picture.GetLayout().SetSize(size.GetValueOrDefault());
        }

        cursor = cursor.ResolveExpression(picture).ujh();
        ApplyCurrentFormats();
        return picture;
    }

    public PictureShape InsertImageFromBytes(byte[] data, Size2? size)
    {
        // The MemoryStream wraps the caller's array and is not disposed by this method.
        PictureShape picture = InsertImageFromStream(new System.IO.MemoryStream(data), size);
        return picture;
    }

    public PictureShape InsertImageFromFile(string path, Size2? size)
    {
        // The using block disposes the file stream as soon as InsertImageFromStream returns, while
        // the returned shape lives on.
        using (System.IO.FileStream stream = new System.IO.FileStream(path, System.IO.FileMode.Open, System.IO.FileAccess.Read))
        {
            return InsertImageFromStream(stream, size);
        }
    }

    public PictureShape InsertImageFromStreamWithLayout(System.IO.Stream stream, PositionMode position, WrapStyle wrap, Alignment2 alignment, Size2? size)
    {
        // Checked before the shape is built; a missing size is then taken from the constructed
        // picture's layout, so the new ImageLayout keeps that size under the given position and
        // wrap.
        bool sizeMissing = size == null;
        PictureShape picture = new PictureShape(document, stream);
        picture.lta(CurrentContext().alcc());
        if (sizeMissing)
        {
            size = new global::System.Nullable<Size2>(picture.GetLayout().GetSize());
        }

        ImageLayout layout = new ImageLayout(position, wrap, size.GetValueOrDefault());
        layout.hsj(alignment);
        // This second lta call replaces the layout with the anchored ImageLayout; the earlier call
        // received the context's alcc() result.
        picture.lta((Anchor)layout);
        cursor = cursor.ResolveExpression(picture).ujh();
        ApplyCurrentFormats();
        return picture;
    }

    public PictureShape InsertImageFromBytesWithLayout(byte[] data, PositionMode position, WrapStyle wrap, Alignment2 alignment, Size2? size)
    {
        PictureShape picture = InsertImageFromStreamWithLayout(new System.IO.MemoryStream(data), position, wrap, alignment, size);
        return picture;
    }

    public PictureShape InsertImageFromFileWithLayout(string path, PositionMode position, WrapStyle wrap, Alignment2 alignment, Size2? size)
    {
        using (System.IO.FileStream stream = new System.IO.FileStream(path, System.IO.FileMode.Open, System.IO.FileAccess.Read))
        {
            return InsertImageFromStreamWithLayout(stream, position, wrap, alignment, size);
        }
    }

    /// <summary>
    /// Builds the box with an inline ImageSource of the given size; InsertTextBoxWithLayout differs
    /// only in building an ImageLayout with alignment instead.
    /// </summary>
    public Shape2 InsertTextBox(FillOrigin fill, Size2 size)
    {
        Shape2 shape = new Shape2(document, new ImageSource(size));
        shape.lta(CurrentContext().alcc());
        shape.GetFill().kon(fill);
        this.cursor = this.cursor.ResolveExpression(shape).ujh();
        ApplyCurrentFormats();
        return shape;
    }

    public Shape2 InsertTextBoxWithLayout(FillOrigin fill, PositionMode position, WrapStyle wrap, Alignment2 alignment, Size2 size)
    {
        ImageLayout layout = new ImageLayout(position, wrap, size);
        layout.hsj(alignment);
        Shape2 shape = new Shape2(document, layout);
        shape.lta(CurrentContext().alcc());
        shape.GetFill().kon(fill);
        this.cursor = this.cursor.ResolveExpression(shape).ujh();
        ApplyCurrentFormats();
        return shape;
    }

    public void AppendElement(ContainerNode2 element)
    {
        // Places a caller-built element at the cursor without setting any context on it; only the
        // held formats are attached afterwards.
        cursor = cursor.ResolveExpression(element).ujh();
        ApplyCurrentFormats();
    }

    /// <summary>
    /// When the cursor is on a paragraph with no inlines, the TOC goes in at that paragraph's
    /// sqt().ujg(), and the cursor is then set to the paragraph's sqt().ujh(); otherwise the cursor
    /// moves past the TOC. No formats are attached or re-read.
    /// </summary>
    public ContentRunBuilder InsertTableOfContents(string switches)
    {
        ContentRunBuilder toc = new ContentRunBuilder(document, FieldType.TOC, switches, System.Array.Empty<ChainNode>());
        ElementGroup emptyParagraph = null;
        bool inEmptyParagraph = cursor.GetTarget() is ElementGroup && ((ElementGroup)cursor.GetTarget()).GetInlines().Count == 0;
        if (inEmptyParagraph)
        {
            emptyParagraph = (ElementGroup)cursor.GetTarget();
            cursor = emptyParagraph.sqt().ujg();
        }

        cursor = cursor.ResolveExpression(toc).ujh();
        bool restore = (emptyParagraph != null);
        if (restore)
        {
            cursor = emptyParagraph.sqt().ujh();
        }

        return toc;
    }

    /// <summary>
    /// Accepts only targets whose squ() is this document, throwing ArgumentException otherwise. A
    /// target on the DocumentModel itself creates a section when there are none; with GetRefMode()
    /// equal to Start it goes to section 0, and otherwise to after the last section's last block or
    /// into its empty children. Any other target is used as given.
    /// </summary>
    public void MoveCursor(ReferenceResolver target)
    {
        bool foreignDocument = target.GetTarget().squ() != document;
        if (foreignDocument)
        {
            throw new System.ArgumentException(StringTable.GetString2(1267803287));
        }

        bool isDocument = target.GetTarget() is DocumentModel;
        if (isDocument)
        {
            bool noSections = document.alqi().Count == 0;
            if (noSections)
            {
                // With no sections, the cursor must point into the empty section list before
                // AddSection, because AddSection inserts at the cursor.
                cursor = document.alqi().CreateView().ujg();
                AddSection();
            }
            else
            {
                bool atStart = target.GetRefMode() == MatchOutcome.Start;
                if (atStart)
                {
                    MoveToSection(0);
                }
                else
                {
                    NodeGroup lastSection = document.alqi().Last<NodeGroup>();
                    cursor = ((lastSection.GetChildren().Count > 0) ? lastSection.GetChildren().Last<ChainNode>().sqt().ujh() : lastSection.GetChildren().CreateView().ujh());
                    ReadFormatsFromCursor();
                    UpdateTableFormats();
                    UpdateSectionFormat();
                }
            }
        }
        else
        {
            cursor = target;
            ReadFormatsFromCursor();
            UpdateTableFormats();
            UpdateSectionFormat();
        }
    }

    public bool FormatBookmark(string name, bool toStart, bool after)
    {
        // Find returns null for an unknown name, which gives false without moving the cursor.
        Bookmark bookmark = document.GetBookmarks().Find(name);
        bool notFound = bookmark == null;
        bool moved;
        if (notFound)
        {
            moved = false;
        }
        else
        {
            // toStart picks ahmp() and otherwise ahmq(); after picks ujh() and otherwise ujg();
            // all four paths go through MoveCursor, so the formats are re-read.
            bool useStart = toStart;
            if (useStart)
            {
                bool moveAfter = after;
                if (moveAfter)
                {
                    MoveCursor(bookmark.ahmp().sqt().ujh());
                }
                else
                {
                    MoveCursor(bookmark.ahmp().sqt().ujg());
                }
            }
            else
            {
                bool moveAfter = after;
                if (moveAfter)
                {
                    MoveCursor(bookmark.ahmq().sqt().ujh());
                }
                else
                {
                    MoveCursor(bookmark.ahmq().sqt().ujg());
                }
            }

            moved = true;
        }

        return moved;
    }

    public bool FormatBookmarkDefault(string name)
    {
        // Uses toStart and after both true.
        bool moved = FormatBookmark(name, true, true);
        return moved;
    }

    /// <summary>
    /// Moves the cursor into one cell of a table in the section found by CellRangePredicate, at
    /// characterIndex within that cell's content; nothing in the tree is changed. With no section
    /// it returns silently. Negative indexes count from the end: with 4 cells in the row,
    /// columnIndex -2 gives 2.
    /// </summary>
    public void MergeCells(int tableIndex, int rowIndex, int columnIndex, int characterIndex)
    {
        NodeGroup section = cursor.GetTarget().squ(true).FirstOrDefault(DocumentBuilder.PredicateCache.CellRangePredicate ?? (DocumentBuilder.PredicateCache.CellRangePredicate = new System.Func<TreeNode, bool>(DocumentBuilder.PredicateCache.Instance.MatchCellRange))) as NodeGroup;
        bool notFound = section == null;
        if (notFound)
        {
            return;
        }

        TableElement2[] tables = section.squ(true, new ElementKind2[] { ElementKind2.Table }).Cast<TableElement2>().ToArray<TableElement2>();
        bool tableFromEnd = tableIndex < 0;
        if (tableFromEnd)
        {
            tableIndex = tables.Length + tableIndex;
        }

        bool tableOutOfRange = tableIndex < 0 || tableIndex >= tables.Length;
        if (tableOutOfRange)
        {
            throw new System.ArgumentOutOfRangeException();
        }

        TableElement2 table = tables[tableIndex];
        bool rowFromEnd = rowIndex < 0;
        if (rowFromEnd)
        {
            rowIndex = table.altn().Count + rowIndex;
        }

        bool rowOutOfRange = rowIndex < 0 || rowIndex >= table.altn().Count;
        if (rowOutOfRange)
        {
            throw new System.ArgumentOutOfRangeException();
        }

        CellElement row = table.altn()[rowIndex];
        bool columnFromEnd = columnIndex < 0;
        if (columnFromEnd)
        {
            columnIndex = row.oir().Count + columnIndex;
        }

        bool columnOutOfRange = columnIndex < 0 || columnIndex >= row.oir().Count;
        if (columnOutOfRange)
        {
            throw new System.ArgumentOutOfRangeException();
        }

        Cell5 cell = row.oir()[columnIndex];
        bool toEnd = characterIndex < 0;
        if (toEnd)
        {
            // A negative characterIndex becomes int.MaxValue, so the position requested from afql
            // is as far into the cell as possible.
            characterIndex = int.MaxValue;
        }

        // afql(characterIndex, 1) on a RegexResults over the cell's children gives the position
        // whose ujg() becomes the cursor through MoveCursor.
        RegexResults search = new RegexResults(cell.GetChildren().CreateView());
        SyntaxQueryResult position = search.afql(characterIndex, 1);
        this.MoveCursor(position.ujg());
    }

    public void MoveToStart()
    {
        // Goes through MoveCursor, so the document check and all format refreshes apply; MoveToEnd
        // uses ujh() instead of ujg().
        MoveCursor(document.sqt().ujg());
    }

    public void MoveToEnd()
    {
        MoveCursor(document.sqt().ujh());
    }

    /// <summary>
    /// after chooses ujh() over ujg() on control.sqt(), as in FormatBookmark.
    /// </summary>
    public void MoveToControl(ElementWrapper control, bool after)
    {
        bool moveAfter = after;
        if (moveAfter)
        {
            MoveCursor(control.sqt().ujh());
        }
        else
        {
            MoveCursor(control.sqt().ujg());
        }
    }

    /// <summary>
    /// Moves into the BodyPart of the given kind in the enclosing section, throwing
    /// InvalidOperationException when there is none. A missing part is created with one new
    /// ElementGroup and added to GetAnchor(), so the cursor always lands on that part's first
    /// block.
    /// </summary>
    public void MoveToHeaderFooter(FooterKind kind)
    {
        NodeGroup section = cursor.GetTarget().squ(true).FirstOrDefault(DocumentBuilder.PredicateCache.ColumnPredicate ?? (DocumentBuilder.PredicateCache.ColumnPredicate = new System.Func<TreeNode, bool>(DocumentBuilder.PredicateCache.Instance.MatchColumn))) as NodeGroup;
        bool notInSection = section == null;
        if (notInSection)
        {
            throw new System.InvalidOperationException(StringTable.GetString2(1267809038));
        }

        BodyPart part = section.GetAnchor()[kind];
        bool missing = part == null;
        if (missing)
        {
            part = new BodyPart(document, kind);
            part.akez().Add(new ElementGroup(document));
            section.GetAnchor().Add(part);
        }

        cursor = ((part.akez().Count > 0) ? part.akez()[0].sqt().ujg() : part.akez().CreateView().ujg());
        ReadFormatsFromCursor();
        UpdateTableFormats();
        UpdateSectionFormat();
    }

    /// <summary>
    /// Looks at field nodes from squ(true) in the order returned and takes the first whose HasTag
    /// is true for this tag. insideResult takes precedence over after; a missing control returns
    /// false and leaves the cursor alone.
    /// </summary>
    public bool FindControlByTag(string tag, bool after, bool insideResult)
    {
        DocumentBuilder.ControlTagFilter filter = new DocumentBuilder.ControlTagFilter();
        filter.Tag = tag;
        ElementWrapper control = document.squ(true, new ElementKind2[] { ElementKind2.Field }).Cast<ElementWrapper>().Where(filter.HasTag).FirstOrDefault<ElementWrapper>();
        bool notFound = control == null;
        bool moved;
        if (notFound)
        {
            moved = false;
        }
        else
        {
            bool intoResult = insideResult;
            if (intoResult)
            {
                MoveCursor(control.GetResult().CreateView().ujg());
            }
            else
            {
                bool moveAfter = after;
                if (moveAfter)
                {
                    MoveCursor(control.sqt().ujh());
                }
                else
                {
                    MoveCursor(control.sqt().ujg());
                }
            }

            moved = true;
        }

        return moved;
    }

    public bool FindControlByTagDefault(string tag)
    {
        // Defaults to moving inside the control's result, so the after argument has no effect
        // here.
        bool moved = FindControlByTag(tag, true, true);
        return moved;
    }

    /// <summary>
    /// Moves the cursor to a character position in a paragraph of the NodeGroup or BodyPart found
    /// by CellContentPredicate, throwing InvalidOperationException when none is found. Any other
    /// match type fails the cast to BodyPart.
    /// </summary>
    public void MoveToParagraphRange(int paragraphIndex, int characterIndex)
    {
        TreeNode container = cursor.GetTarget().squ(true).FirstOrDefault(DocumentBuilder.PredicateCache.CellContentPredicate ?? (DocumentBuilder.PredicateCache.CellContentPredicate = new System.Func<TreeNode, bool>(DocumentBuilder.PredicateCache.Instance.MatchCellContent)));
        bool notFound = container == null;
        if (notFound)
        {
            throw new System.InvalidOperationException(StringTable.GetString2(1267803238));
        }

        GroupList blocks = container is NodeGroup ? ((NodeGroup)container).GetChildren() : ((BodyPart)container).akez();
        // GetFilteredDescendants(true, ...) is used, so paragraph indexes run over every paragraph
        // kind node it returns from the blocks, not just the top-level ones.
        ElementGroup[] paragraphs = blocks.GetFilteredDescendants(true, new ElementKind2[] { ElementKind2.Paragraph }).Cast<ElementGroup>().ToArray<ElementGroup>();
        bool paragraphFromEnd = paragraphIndex < 0;
        if (paragraphFromEnd)
        {
            // For example, with 6 paragraphs, -1 selects index 5, and -7 becomes -1, which is
            // rejected below.
            paragraphIndex = paragraphs.Length + paragraphIndex;
        }

        bool paragraphOutOfRange = paragraphIndex < 0 || paragraphIndex >= paragraphs.Length;
        if (paragraphOutOfRange)
        {
            throw new System.ArgumentOutOfRangeException();
        }

        bool toEnd = characterIndex < 0;
        if (toEnd)
        {
            characterIndex = int.MaxValue;
        }

        RegexResults search = new RegexResults(paragraphs[paragraphIndex].sqt());
        SyntaxQueryResult position = search.afql(characterIndex, 1);
        this.MoveCursor(position.ujg());
    }

    /// <summary>
    /// Negative indexes count from the end: with 3 sections, -1 is 2 and -4 throws. The cursor goes
    /// to the first child's ujg(), or into the empty children view, and all three refreshes follow.
    /// </summary>
    public void MoveToSection(int sectionIndex)
    {
        bool fromEnd = sectionIndex < 0;
        if (fromEnd)
        {
            sectionIndex = document.alqi().Count + sectionIndex;
        }

        bool outOfRange = sectionIndex < 0 || sectionIndex >= document.alqi().Count;
        if (outOfRange)
        {
            throw new System.ArgumentOutOfRangeException();
        }

        NodeGroup section = document.alqi()[sectionIndex];
        cursor = ((section.GetChildren().Count > 0) ? section.GetChildren()[0].sqt().ujg() : section.GetChildren().CreateView().ujg());
        ReadFormatsFromCursor();
        UpdateTableFormats();
        UpdateSectionFormat();
    }

    public void PushContext()
    {
        // Pushes the alcc() result of the current top; content inserted until the matching
        // PopContext takes its context from this entry.
        this.contextStack.Push(CurrentContext().alcc());
    }

    public void PopContext()
    {
        // The bottom entry from the constructor is never popped, so extra PopContext calls do
        // nothing.
        bool hasSaved = this.contextStack.Count > 1;
        if (hasSaved)
        {
            this.contextStack.Pop();
        }
    }

    /// <summary>
    /// InsertCheckBox, InsertComboBox and InsertTextField call this and InsertBookmarkEnd with the
    /// same name on either side of their control.
    /// </summary>
    public BookmarkElement InsertBookmarkStart(string name)
    {
        BookmarkElement start = new BookmarkElement(document, name);
        cursor = cursor.ResolveExpression(start).ujh();
        ApplyCurrentFormats();
        return start;
    }

    public BookmarkEnd InsertBookmarkEnd(string name)
    {
        BookmarkEnd end = new BookmarkEnd(document, name);
        cursor = cursor.ResolveExpression(end).ujh();
        ApplyCurrentFormats();
        return end;
    }

    [global::System.Serializable]
    sealed partial class PredicateCache
    {

        /// <summary>
        /// Each static field caches a delegate bound to a method of Instance. It is built by the ??
        /// assignment at its call site on first use and reused after that; two threads racing there
        /// could each build one, and both would bind the same method on the same object.
        /// </summary>
        public static System.Func<TreeNode, bool> CellPredicate;


        public static System.Func<TreeNode, bool> ParagraphPredicate;


        public static System.Func<TreeNode, bool> SectionPredicate;


        public static System.Func<TreeNode, bool> FormatPredicate;


        public static System.Func<TreeNode, bool> TablePredicate;


        public static System.Func<TreeNode, bool> RowPredicate;


        public static System.Func<TreeNode, bool> SectionEndPredicate;


        public static System.Func<TreeNode, bool> TextPredicate;


        public static System.Func<TreeNode, bool> ChildPredicate;


        public static System.Func<TreeNode, bool> CellRangePredicate;


        public static System.Func<TreeNode, bool> ColumnPredicate;


        public static System.Func<TreeNode, bool> CellContentPredicate;


        /// <summary>
        /// The one object that every cached delegate above is bound to.
        /// </summary>
        public static readonly DocumentBuilder.PredicateCache Instance = new DocumentBuilder.PredicateCache();
    }

    sealed partial class TableRowContext
    {
        /// <summary>
        /// Set by RemoveCell before its ContainsTable and ContainsRow methods are used as filters,
        /// so those filters compare nodes against these two fields.
        /// </summary>
        public TableElement2 Table;
        public CellElement Row;
    }

    sealed partial class ControlTagFilter
    {
        /// <summary>
        /// Compared by HasTag while FindControlByTag filters the document's fields.
        /// </summary>
        public string Tag;
    }
}
