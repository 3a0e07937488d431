/*
 * Reads table and cell formatting from parsed HTML attribute and style lists into CellStyle
 * records. It pushes table-level settings onto the parser's page grid and sheet, and writes a
 * cell's borders, padding, shading and vertical alignment as text built from StringTable entries.
 * ReadFormatItems fills a CellStyle from the lists, ApplyElementFormat spreads such a style over
 * the ParserState grid, ApplyCellBorders lets single cells fill unset values from a per-column
 * array, and WriteCellStyle emits one cell. Border, padding and color data are held in four-slot
 * arrays indexed 0 top, 1 right, 2 bottom, 3 left, matching the style kinds read in
 * ReadFormatItems. Color fields hold zero-based color-table indices that are written out, and read
 * back by GetBorderColor, as one-based numbers.
 */
using System;
using System.Drawing;

internal sealed partial class RtfConverter
{
    /// <summary>
    /// Appends one cell's control text to CodeLine: each drawn side, then padding, shading and
    /// vertical alignment. Column is changed in place, because any unset border color index is
    /// resolved against ColorTable and stored back, so later calls see the resolved index.
    /// </summary>
    private void WriteCellStyle(ref TextBuffer2 CodeLine, ref CellStyle Column, ref ColorTable ColorTable)
    {
        int ColIndex;
        int width;
        // Color text used for any drawn side whose color index is still negative; it is only
        // resolved inside the loop when such a side is met.
        TextBuffer2 defaultColor = new TextBuffer2();
        defaultColor.Append(StringTable.GetString2(1267855131));

        // Slots 0 to 3 are top, right, bottom and left, and each gets its own leading marker
        // below.
        for (ColIndex = 0; ColIndex < 4; ColIndex++)
        {
            // A side is written only when its kind is set to something other than None and its
            // weight is positive; a Solid side with weight 0 produces no text.
            if (Column.kinds[ColIndex] != BorderKind2.Undefined && Column.kinds[ColIndex] != BorderKind2.None && Column.weights[ColIndex] > 0d)
            {
                if (ColIndex == 0)
                    CodeLine.Append(StringTable.GetString2(1267855126));
                else if (ColIndex == 1)
                    CodeLine.Append(StringTable.GetString2(1267855111));
                else if (ColIndex == 2)
                    CodeLine.Append(StringTable.GetString2(1267853552));
                else
                    CodeLine.Append(StringTable.GetString2(1267853537));

                // Kinds other than the four named in GetBorderStyleName add an empty name, so only
                // the side marker, width and color follow.
                CodeLine.Append(GetBorderStyleName(Column.kinds[ColIndex]));

                // Double borders halve the width with integer division, so a weight that
                // RoundToInt turns into 3 becomes 1, and one that becomes 1 ends up 0.
                width = Checksums.RoundToInt(Column.weights[ColIndex]);
                if (Column.kinds[ColIndex] == BorderKind2.Double)
                    width /= 2;

                // Widths above 75 get a fixed string in place of a number; 75 itself is still
                // written as a number.
                if (width > 75)
                    CodeLine.Append(StringTable.GetString2(1267854886));
                else
                    CodeLine.Append(StringTable.GetString2(1267854871) + width.ToString());

                if (Column.indices[ColIndex] < 0)
                    Column.indices[ColIndex] = Checksums.ResolveColor(defaultColor, ColorTable.Colors);
                // Color indices are kept zero-based, so the written value is index plus one; index
                // 0 is written as 1.
                CodeLine.Append(StringTable.GetString2(1267854850) + (Column.indices[ColIndex] + 1).ToString());
            }
        }

        // Padding slots follow the same top, right, bottom, left order; zero and negative values
        // are skipped.
        if (Column.ordinals[0] > 0d)
            CodeLine.Append(string.Format(StringTable.GetString2(1267853522), Checksums.RoundToInt(Column.ordinals[0])));
        if (Column.ordinals[1] > 0d)
            CodeLine.Append(string.Format(StringTable.GetString2(1267853496), Checksums.RoundToInt(Column.ordinals[1])));
        if (Column.ordinals[2] > 0d)
            CodeLine.Append(string.Format(StringTable.GetString2(1267853478), Checksums.RoundToInt(Column.ordinals[2])));
        if (Column.ordinals[3] > 0d)
            CodeLine.Append(string.Format(StringTable.GetString2(1267853452), Checksums.RoundToInt(Column.ordinals[3])));

        // Shading is written only in StrictMode and only when an index was set, -1 meaning none;
        // index 4 is written as 5.
        if (Column.zOrder > -1 && StrictMode)
            CodeLine.Append(StringTable.GetString2(1267853418) + (Column.zOrder + 1).ToString());

        // An undefined position writes the same text as Center; a value other than Top, Center and
        // Bottom writes nothing.
        if (Column.position != Anchor.Undefined)
        {
            if (Column.position == Anchor.Top)
                CodeLine.Append(StringTable.GetString2(1267853403));
            else if (Column.position == Anchor.Center)
                CodeLine.Append(StringTable.GetString2(1267853386));
            else if (Column.position == Anchor.Bottom)
                CodeLine.Append(StringTable.GetString2(1267853369));
        }
        else
        {
            CodeLine.Append(StringTable.GetString2(1267853386));
        }
    }

    /// <summary>
    /// Maps the four drawn border kinds to their text; every other kind, including None and
    /// Undefined, gives an empty string.
    /// </summary>
    private string GetBorderStyleName(BorderKind2 barValue)
    {
        string s;
        if (barValue == BorderKind2.Dotted)
            s = StringTable.GetString2(1267853352);
        else if (barValue == BorderKind2.Dashed)
            s = StringTable.GetString2(1267853337);
        else if (barValue == BorderKind2.Solid)
            s = StringTable.GetString2(1267853321);
        else if (barValue == BorderKind2.Double)
            s = StringTable.GetString2(1267853316);
        else
            s = string.Empty;

        return s;
    }

    /// <summary>
    /// Takes a one-based index, the form WriteCellStyle emits, and makes it zero-based before the
    /// bounds check. Index 0, negatives or anything past the table end give Black; ColorIndex 1
    /// reads Colors[0].
    /// </summary>
    private Color GetBorderColor(ref ColorTable ColorTable, int ColorIndex)
    {
        Color returnColor = Color.Black;

        ColorIndex -= 1;
        if (ColorIndex < 0 || ColorIndex > ColorTable.Colors.GetCount() - 1)
            return returnColor;

        // The table entry is prefixed and parsed by ColorTranslator.FromHtml, which throws when
        // the combined text is not a color it can read.
        returnColor = ColorTranslator.FromHtml(StringTable.GetString2(1267908391) + ColorTable.Colors[ColorIndex]);
        return returnColor;
    }

    /// <summary>
    /// For each grid row, walks columns 1 up to the count kept in that row's column 0 mode field.
    /// Each cell with count 1 whose span equals its own column fills unset values from maxHeight.
    /// Grid columns are one-based and maxHeight is zero-based, hence ColIndex - 1; columns beyond
    /// the array are left as they are.
    /// </summary>
    private void ApplyCellBorders(ref ParserState Page, ref CellStyle[] maxHeight)
    {
        for (int PageIndex = 0; PageIndex < Page.depth; PageIndex++)
        {
            for (int ColIndex = 1; ColIndex < Page.cells[PageIndex, 0].mode + 1; ColIndex++)
            {
                if (Page.cells[PageIndex, ColIndex].count == 1 && ColIndex == Page.cells[PageIndex, ColIndex].span)
                {
                    if (ColIndex - 1 < maxHeight.Length)
                        Page.cells[PageIndex, ColIndex].InheritUnsetFrom(ref maxHeight[ColIndex - 1]);
                }
            }
        }
    }

    /// <summary>
    /// Pushes a table-level CellStyle onto the page state and sheet, then onto every grid cell.
    /// Order matters here: the page indices are prepared first so the cell loop can read them, and
    /// only afterwards are they replaced by aXInfo's own values.
    /// </summary>
    private void ApplyElementFormat(ref CellStyle aXInfo, ParserState Page, ref SheetInfo Sheet, ref ElementList2 OperatorData)
    {
        int OperatorIndex;
        int ColIndex;

        // Only the first Rules attribute counts; the loop stops there whether or not its text
        // matched.
        for (OperatorIndex = 0; OperatorIndex < OperatorData.Attributes.Count; OperatorIndex++)
        {
            if (OperatorData.Attributes[OperatorIndex].Kind == HtmlToken.NodeType.Rules)
            {
                if (OperatorData.Attributes[OperatorIndex].Text.IndexOf(StringTable.GetString2(1267804405)) == 0)
                    Page.hasPending = true;
                break;
            }
        }

        // Margins are summed into count2 only up to the first BorderCollapse style, which ends the
        // scan; margins listed after it are ignored. Margins of 4 and 6 before it add 10.
        for (OperatorIndex = 0; OperatorIndex < OperatorData.Styles.Count; OperatorIndex++)
        {
            if (OperatorData.Styles[OperatorIndex].Kind == HtmlToken.NodeType.BorderCollapse)
            {
                if (OperatorData.Styles[OperatorIndex].Text.IndexOf(StringTable.GetString2(1267853814)) == 0)
                    Page.hasPending = true;
                break;
            }

            if (OperatorData.Styles[OperatorIndex].Kind == HtmlToken.NodeType.Margin)
                Page.count2 += Checksums.RoundToInt((double)OperatorData.Styles[OperatorIndex].Number);
        }

        int rowCount = Sheet.RowCount;
        int columnCount = Sheet.ColumnCount;
        // Grid dimensions come from the sheet; rows are addressed from 0 and columns from 1.
        Page.depth = rowCount;
        Page.offset = columnCount;
        Sheet.Width = aXInfo.firstValue;
        // WidthMode 1 marks a percentage width; every other unit is stored as 0.
        if (aXInfo.firstUnit == HorizontalAlign.Percent)
            Sheet.WidthMode = 1;
        else
            Sheet.WidthMode = 0;

        Page.firstValue = aXInfo.firstValue;
        Page.firstUnit = aXInfo.firstUnit;
        Page.direction = aXInfo.direction;

        // A positive ratio makes all four page sides Solid, or None when a pending flag was set
        // above. The colors copied here are what the cell loop hands out.
        if (aXInfo.ratio > 0d)
        {
            Page.kinds[0] = BorderKind2.Solid;
            Page.kinds[1] = BorderKind2.Solid;
            Page.kinds[2] = BorderKind2.Solid;
            Page.kinds[3] = BorderKind2.Solid;
            if (Page.hasPending)
            {
                Page.kinds[0] = BorderKind2.None;
                Page.kinds[1] = BorderKind2.None;
                Page.kinds[2] = BorderKind2.None;
                Page.kinds[3] = BorderKind2.None;
            }
            Page.ratio = aXInfo.ratio;
            Page.indices[0] = aXInfo.indices[0];
            Page.indices[1] = aXInfo.indices[1];
            Page.indices[2] = aXInfo.indices[2];
            Page.indices[3] = aXInfo.indices[3];
        }

        Page.nodeKind = aXInfo.nodeKind;
        Page.isBuilt = aXInfo.isBuilt;

        // A positive sortOrder, which ReadFormatItems sets from a BorderColor attribute, replaces
        // all four page colors.
        if (aXInfo.sortOrder > 0)
        {
            Page.indices[0] = aXInfo.sortOrder;
            Page.indices[1] = aXInfo.sortOrder;
            Page.indices[2] = aXInfo.sortOrder;
            Page.indices[3] = aXInfo.sortOrder;
        }

        for (OperatorIndex = 0; OperatorIndex < rowCount; OperatorIndex++)
        {
            for (ColIndex = 1; ColIndex < columnCount + 1; ColIndex++)
            {
                // Only columns 1 to columnCount are touched; column 0 gets none of these values.
                CellStyle cell = Page.cells[OperatorIndex, ColIndex];
                cell.zOrder = aXInfo.zOrder;
                cell.position = aXInfo.position;
                if (aXInfo.ratio > 0d)
                {
                    cell.weights[0] = 1d;
                    cell.weights[1] = 1d;
                    cell.weights[2] = 1d;
                    cell.weights[3] = 1d;
                    cell.kinds[0] = BorderKind2.Solid;
                    cell.kinds[1] = BorderKind2.Solid;
                    cell.kinds[2] = BorderKind2.Solid;
                    cell.kinds[3] = BorderKind2.Solid;
                    // Cell sides take the page colors crosswise: cell slot 0 from page slot 2, 1
                    // from 3, 2 from 1 and 3 from 0.
                    cell.indices[0] = Page.indices[2];
                    cell.indices[1] = Page.indices[3];
                    cell.indices[2] = Page.indices[1];
                    cell.indices[3] = Page.indices[0];
                }
            }
        }

        // The page now takes aXInfo's own kinds and colors, replacing those set above. A weight
        // above -1 is used as given; otherwise a ratio above 1 is used; failing that a drawn side
        // gets 1. Weight -1 with ratio 2 gives 2; with ratio 1 a Solid side gets 1 and a None side
        // keeps its old weight.
        for (OperatorIndex = 0; OperatorIndex < 4; OperatorIndex++)
        {
            Page.indices[OperatorIndex] = aXInfo.indices[OperatorIndex];
            Page.kinds[OperatorIndex] = aXInfo.kinds[OperatorIndex];
            if (aXInfo.weights[OperatorIndex] > -1d)
                Page.weights[OperatorIndex] = aXInfo.weights[OperatorIndex];
            else if (aXInfo.ratio > 1d)
                Page.weights[OperatorIndex] = aXInfo.ratio;
            else if (Page.kinds[OperatorIndex] != BorderKind2.Undefined && Page.kinds[OperatorIndex] != BorderKind2.None)
                Page.weights[OperatorIndex] = 1d;
        }

        // hasResult is set only when no side of the page is drawn at all.
        if ((Page.kinds[0] == BorderKind2.None || Page.kinds[0] == BorderKind2.Undefined) &&
            (Page.kinds[1] == BorderKind2.None || Page.kinds[1] == BorderKind2.Undefined) &&
            (Page.kinds[2] == BorderKind2.None || Page.kinds[2] == BorderKind2.Undefined) &&
            (Page.kinds[3] == BorderKind2.None || Page.kinds[3] == BorderKind2.Undefined))
            Page.hasResult = true;
    }

    /// <summary>
    /// True when any WhiteSpace style contains the looked-up text anywhere in it; an empty style
    /// list gives false.
    /// </summary>
    private bool HasFlaggedItem(ref ElementList2 OperatorData)
    {
        for (int OperatorIndex = 0; OperatorIndex < OperatorData.Styles.Count; OperatorIndex++)
        {
            if (OperatorData.Styles[OperatorIndex].Kind == HtmlToken.NodeType.WhiteSpace &&
                OperatorData.Styles[OperatorIndex].Text.IndexOf(StringTable.GetString2(1267851426)) != -1)
                return true;
        }

        return false;
    }

    /// <summary>
    /// Fills aXInfo from attributes first and styles second, so a style overrides an attribute of
    /// the same meaning: StyleWidth over Width, VerticalAlign over VAlign, BackgroundColor over
    /// BgColor. Within each list a later entry of the same kind wins. Color styles are resolved
    /// through PagePrintPaper.
    /// </summary>
    private void ReadFormatItems(ref CellStyle aXInfo, ref ElementList2 OperatorData, ConversionContext PagePrintPaper)
    {
        // A null target returns before either list is read, so no color resolution takes place.
        if (aXInfo == null)
            return;

        int OperatorIndex;
        OperatorIndex = 0;
        for (OperatorIndex = 0; OperatorIndex < OperatorData.Attributes.Count; OperatorIndex++)
        {
            if (OperatorData.Attributes[OperatorIndex].Kind == HtmlToken.NodeType.Align)
                aXInfo.direction = (Anchor)(OperatorData.Attributes[OperatorIndex].Alignment);
            else if (OperatorData.Attributes[OperatorIndex].Kind == HtmlToken.NodeType.VAlign)
                aXInfo.position = (Anchor)(OperatorData.Attributes[OperatorIndex].Alignment);
            else if (OperatorData.Attributes[OperatorIndex].Kind == HtmlToken.NodeType.Border)
            {
                // A zero or negative border number is still stored as ratio but leaves the side
                // kinds and colors unchanged.
                aXInfo.ratio = OperatorData.Attributes[OperatorIndex].Number;
                if (OperatorData.Attributes[OperatorIndex].Number > 0)
                {
                    aXInfo.kinds[0] = BorderKind2.Solid;
                    aXInfo.kinds[1] = BorderKind2.Solid;
                    aXInfo.kinds[2] = BorderKind2.Solid;
                    aXInfo.kinds[3] = BorderKind2.Solid;

                    TextBuffer2 sb = new TextBuffer2();
                    sb.Append(StringTable.GetString2(1267856547));
                    // Sides 0 and 1 share one resolved color and sides 2 and 3 share another.
                    aXInfo.indices[0] = Checksums.ResolveColor(sb, PagePrintPaper);
                    aXInfo.indices[1] = aXInfo.indices[0];
                    sb.Clear();
                    sb.Append(StringTable.GetString2(1267798557));
                    aXInfo.indices[2] = Checksums.ResolveColor(sb, PagePrintPaper);
                    aXInfo.indices[3] = aXInfo.indices[2];
                }
            }
            else if (OperatorData.Attributes[OperatorIndex].Kind == HtmlToken.NodeType.BgColor)
                aXInfo.zOrder = (int)(OperatorData.Attributes[OperatorIndex].Number);
            else if (OperatorData.Attributes[OperatorIndex].Kind == HtmlToken.NodeType.BorderColor)
            {
                aXInfo.indices[0] = (int)(OperatorData.Attributes[OperatorIndex].Number);   // set all borders the color
                aXInfo.indices[1] = aXInfo.indices[0];
                aXInfo.indices[2] = aXInfo.indices[0];
                aXInfo.indices[3] = aXInfo.indices[0];
                // sortOrder keeps the same index, and ApplyElementFormat later uses it to recolor
                // every page side.
                aXInfo.sortOrder = aXInfo.indices[0];
            }
            else if (OperatorData.Attributes[OperatorIndex].Kind == HtmlToken.NodeType.CellPadding)
                aXInfo.nodeKind = (int)(OperatorData.Attributes[OperatorIndex].Number);
            else if (OperatorData.Attributes[OperatorIndex].Kind == HtmlToken.NodeType.CellSpacing)
                aXInfo.isBuilt = (int)(OperatorData.Attributes[OperatorIndex].Number);
            else if (OperatorData.Attributes[OperatorIndex].Kind == HtmlToken.NodeType.ColSpan)
                aXInfo.count = (int)(OperatorData.Attributes[OperatorIndex].Number);
            else if (OperatorData.Attributes[OperatorIndex].Kind == HtmlToken.NodeType.NoWrap)
                aXInfo.isOpen = true;
            else if (OperatorData.Attributes[OperatorIndex].Kind == HtmlToken.NodeType.RowSpan)
                aXInfo.weight = (int)(OperatorData.Attributes[OperatorIndex].Number);
            else if (OperatorData.Attributes[OperatorIndex].Kind == HtmlToken.NodeType.Width)
            {
                // Attribute widths and heights are truncated to int; the style width below keeps
                // its fraction, while the style height is truncated.
                aXInfo.firstValue = (int)(OperatorData.Attributes[OperatorIndex].Number);
                aXInfo.firstUnit = OperatorData.Attributes[OperatorIndex].Unit;
            }
            else if (OperatorData.Attributes[OperatorIndex].Kind == HtmlToken.NodeType.Height)
            {
                aXInfo.secondValue = (int)(OperatorData.Attributes[OperatorIndex].Number);
                aXInfo.secondUnit = OperatorData.Attributes[OperatorIndex].Unit;
            }
        }

        OperatorIndex = 0;
        for (OperatorIndex = 0; OperatorIndex < OperatorData.Styles.Count; OperatorIndex++)
        {
            if (OperatorData.Styles[OperatorIndex].Kind == HtmlToken.NodeType.PaddingTop)
                aXInfo.ordinals[0] = OperatorData.Styles[OperatorIndex].Number;
            else if (OperatorData.Styles[OperatorIndex].Kind == HtmlToken.NodeType.PaddingRight)
                aXInfo.ordinals[1] = OperatorData.Styles[OperatorIndex].Number;
            else if (OperatorData.Styles[OperatorIndex].Kind == HtmlToken.NodeType.PaddingBottom)
                aXInfo.ordinals[2] = OperatorData.Styles[OperatorIndex].Number;
            else if (OperatorData.Styles[OperatorIndex].Kind == HtmlToken.NodeType.PaddingLeft)
                aXInfo.ordinals[3] = OperatorData.Styles[OperatorIndex].Number;
            else if (OperatorData.Styles[OperatorIndex].Kind == HtmlToken.NodeType.MinWidth)
            {
                // MinWidth stores its value in rawLeft rather than firstValue, yet it still
                // replaces firstUnit.
                aXInfo.rawLeft = OperatorData.Styles[OperatorIndex].Number;
                aXInfo.firstUnit = OperatorData.Styles[OperatorIndex].Unit;
            }
            else if (OperatorData.Styles[OperatorIndex].Kind == HtmlToken.NodeType.StyleWidth)
            {
                // StyleWidth and MaxWidth both write firstValue, so whichever comes later in the
                // list wins.
                aXInfo.firstValue = OperatorData.Styles[OperatorIndex].Number;
                aXInfo.firstUnit = OperatorData.Styles[OperatorIndex].Unit;
            }
            else if (OperatorData.Styles[OperatorIndex].Kind == HtmlToken.NodeType.MaxWidth)
            {
                aXInfo.firstValue = OperatorData.Styles[OperatorIndex].Number;
                aXInfo.firstUnit = OperatorData.Styles[OperatorIndex].Unit;
            }
            else if (OperatorData.Styles[OperatorIndex].Kind == HtmlToken.NodeType.StyleHeight)
            {
                aXInfo.secondValue = (int)(OperatorData.Styles[OperatorIndex].Number);
                aXInfo.secondUnit = OperatorData.Styles[OperatorIndex].Unit;
            }
            else if (OperatorData.Styles[OperatorIndex].Kind == HtmlToken.NodeType.BorderTopStyle)
                aXInfo.kinds[0] = CellStyle.ParseDisplay(OperatorData.Styles[OperatorIndex].Text);
            else if (OperatorData.Styles[OperatorIndex].Kind == HtmlToken.NodeType.BorderRightStyle)
                aXInfo.kinds[1] = CellStyle.ParseDisplay(OperatorData.Styles[OperatorIndex].Text);
            else if (OperatorData.Styles[OperatorIndex].Kind == HtmlToken.NodeType.BorderBottomStyle)
                aXInfo.kinds[2] = CellStyle.ParseDisplay(OperatorData.Styles[OperatorIndex].Text);
            else if (OperatorData.Styles[OperatorIndex].Kind == HtmlToken.NodeType.BorderLeftStyle)
                aXInfo.kinds[3] = CellStyle.ParseDisplay(OperatorData.Styles[OperatorIndex].Text);
            else if (OperatorData.Styles[OperatorIndex].Kind == HtmlToken.NodeType.BorderTopWidth)
                aXInfo.weights[0] = OperatorData.Styles[OperatorIndex].Number;
            else if (OperatorData.Styles[OperatorIndex].Kind == HtmlToken.NodeType.BorderRightWidth)
                aXInfo.weights[1] = OperatorData.Styles[OperatorIndex].Number;
            else if (OperatorData.Styles[OperatorIndex].Kind == HtmlToken.NodeType.BorderBottomWidth)
                aXInfo.weights[2] = OperatorData.Styles[OperatorIndex].Number;
            else if (OperatorData.Styles[OperatorIndex].Kind == HtmlToken.NodeType.BorderLeftWidth)
                aXInfo.weights[3] = OperatorData.Styles[OperatorIndex].Number;
            else if (OperatorData.Styles[OperatorIndex].Kind == HtmlToken.NodeType.Background)
            {
                // The resolved color index is written back into the style entry before it is cast
                // for the cell, so the caller's list changes too.
                OperatorData.Styles[OperatorIndex].Number = Checksums.ResolveColor(OperatorData.Styles[OperatorIndex].Text, PagePrintPaper);
                aXInfo.zOrder = (int)OperatorData.Styles[OperatorIndex].Number;
            }
            else if (OperatorData.Styles[OperatorIndex].Kind == HtmlToken.NodeType.BackgroundColor)
            {
                OperatorData.Styles[OperatorIndex].Number = Checksums.ResolveColor(OperatorData.Styles[OperatorIndex].Text, PagePrintPaper);
                aXInfo.zOrder = (int)OperatorData.Styles[OperatorIndex].Number;
            }
            else if (OperatorData.Styles[OperatorIndex].Kind == HtmlToken.NodeType.BorderTopColor)
            {
                OperatorData.Styles[OperatorIndex].Number = Checksums.ResolveColor(OperatorData.Styles[OperatorIndex].Text, PagePrintPaper);
                aXInfo.indices[0] = (int)OperatorData.Styles[OperatorIndex].Number;
            }
            else if (OperatorData.Styles[OperatorIndex].Kind == HtmlToken.NodeType.BorderRightColor)
            {
                OperatorData.Styles[OperatorIndex].Number = Checksums.ResolveColor(OperatorData.Styles[OperatorIndex].Text, PagePrintPaper);
                aXInfo.indices[1] = (int)OperatorData.Styles[OperatorIndex].Number;
            }
            else if (OperatorData.Styles[OperatorIndex].Kind == HtmlToken.NodeType.BorderBottomColor)
            {
                OperatorData.Styles[OperatorIndex].Number = Checksums.ResolveColor(OperatorData.Styles[OperatorIndex].Text, PagePrintPaper);
                aXInfo.indices[2] = (int)OperatorData.Styles[OperatorIndex].Number;
            }
            else if (OperatorData.Styles[OperatorIndex].Kind == HtmlToken.NodeType.BorderLeftColor)
            {
                OperatorData.Styles[OperatorIndex].Number = Checksums.ResolveColor(OperatorData.Styles[OperatorIndex].Text, PagePrintPaper);
                aXInfo.indices[3] = (int)OperatorData.Styles[OperatorIndex].Number;
            }
            else if (OperatorData.Styles[OperatorIndex].Kind == HtmlToken.NodeType.VerticalAlign)
                aXInfo.position = (Anchor)(OperatorData.Styles[OperatorIndex].Alignment);
        }
    }

    private int[,] CreateGrid(int I, int J)
    {
        int[,] AInt = new int[I, J];
        return AInt;
    }
}
