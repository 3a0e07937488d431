/// <summary>
/// The kind of a node of the document tree; a node collection names the kinds it accepts.
/// </summary>
internal enum ElementKind2
{
    Document = 0,
    /// <summary>A section (NodeGroup).</summary>
    gda = 1,
    /// <summary>A header or footer of a section (BodyPart).</summary>
    Footer = 2,
    /// <summary>A paragraph (ElementGroup).</summary>
    Paragraph = 3,
    /// <summary>A block of paragraphs and tables kept together (ContentRunBuilder).</summary>
    ContentRun = 4,
    /// <summary>A table (TableElement2).</summary>
    Table = 5,
    /// <summary>A table row (CellElement).</summary>
    Row = 6,
    /// <summary>A table cell (Cell5).</summary>
    Cell = 7,
    /// <summary>A run of text (Area).</summary>
    TextRange = 8,
    /// <summary>A break or another special character (FrameElement).</summary>
    Break = 9,
    /// <summary>A field (ElementWrapper).</summary>
    Field = 10,
    /// <summary>A hyperlink (Comment).</summary>
    Comment = 11,
    BookmarkStart = 12,
    BookmarkEnd = 13,
    Picture = 14,
    CustomShape = 15,
    ShapeGroup = 16,
    /// <summary>A footnote or endnote (AttributeNode).</summary>
    Note = 17,
    /// <summary>A positional tab (Anchor2).</summary>
    PositionalTab = 18,
    /// <summary>A node that stands for another (ClonedNode).</summary>
    Cloned = 19,
    Tab = 20,
    FieldMark = 21,
    Symbol = 22,
}
