internal static partial class ChartFactory
{
	/// <summary>
	/// Builds a new table style on each call. It starts from the document's RouteEmpty base style,
	/// then sets table-wide spacing, banding, border and padding. Seven region entries are added to
	/// the cell collection and configured: header row, total row, first column, last column, odd
	/// column band, odd row band and even row band. The document is read only for that base style,
	/// and nothing is kept in a field, so every call returns a separate object graph.
	/// </summary>
	private static IChart BuildPrimaryChart(DocumentModel document)
	{
		// The name comes from a string-table lookup with a fixed key. All nine builders in this
		// file pass the same key 1268186599, so they all ask for the same name string and differ
		// only in the settings that follow.
		TableElement table = new TableElement(StringTable.GetString2(1268186599));
		// The base style is attached before any override below is set. The cast goes through
		// object, so it compiles whatever adlo is declared to return. At run time it throws
		// InvalidCastException if the style is not a TableElement. A null style casts to null and
		// is passed on to AddChild.
		table.AddChild((TableElement)(object)document.alqm().adlo(ChartElementKind.RouteEmpty));
		// Table-level row format: no space after, spacing rule Auto, line spacing 1.0. The
		// header and total rows below repeat these three values and also set space before to 0, so
		// a change to table spacing has to be made there as well to keep them matching.
		table.GetRowFormat().SetSpaceAfter(0.0);
		// The rule is set before the value on the next line. The header and total-row entries
		// below make the same two calls in the same order, with Auto and 1.0.
		table.GetRowFormat().SetLineSpacingRule(Alignment.Auto);
		table.GetRowFormat().SetLineSpacing(1.0);
		// Both band sizes are 1 here and in every other builder in this file. Changing the band
		// width in one style would leave it out of step with the other eight.
		table.GetShadingFormat().SetRowBandSize(1);
		table.GetShadingFormat().SetColumnBandSize(1);
		// The left indent is 0.0 on the shading format, the same value in every builder.
		table.GetShadingFormat().SetLeftIndent(0.0);
		// This colour value is repeated on the header row's Outside border and on both total-row
		// borders below. Changing the style's border colour means changing all four in this
		// method.
		table.GetShadingFormat().BorderSet().SetBorder(ElementKind3.Outside | ElementKind3.InsideHorizontal, DashStyle3.Single, new Color2(-8863532), 1.0, 0.0);
		// The padding takes four nullable doubles. The first and third are 5.4 and the second and
		// fourth are 0.0. No builder here passes null for any of them, and all nine use exactly
		// these four values.
		table.GetShadingFormat().SetPadding(new Padding(new double?(5.4), new double?(0.0), new double?(5.4), new double?(0.0)));
		// Each region is a ChartSeries keyed by a SeriesKind. It is added to the table's cell
		// collection first, and its font, paragraph and cell settings are made afterwards through
		// the local variable. Each kind is added once per builder, so no two entries in one table
		// share a kind.
		ChartSeries firstRow = new ChartSeries(SeriesKind.FirstRow);
		table.GetCells().Add(firstRow);
		// The header text is bold and white. No SetShading call is made on the header in this
		// builder, so the header has no fill of its own set here.
		firstRow.GetFont().SetBold(true);
		firstRow.GetFont().SetForeColor(Color2.White);
		firstRow.GetParagraphFormat().SetSpaceBefore(0.0);
		firstRow.GetParagraphFormat().SetSpaceAfter(0.0);
		firstRow.GetParagraphFormat().SetLineSpacingRule(Alignment.Auto);
		firstRow.GetParagraphFormat().SetLineSpacing(1.0);
		// The header's Outside border reuses the table border's Single style, colour and 1.0
		// width. It leaves out InsideHorizontal, which the table-level call included.
		firstRow.GetCellFormat().GetBorders().SetBorder(ElementKind3.Outside, DashStyle3.Single, new Color2(-8863532), 1.0, 0.0);
		// The header's Inside border is set to width 0 with an empty colour. The same setting is
		// repeated on the total row and on both row bands, but not on the odd column band.
		firstRow.GetCellFormat().GetBorders().SetBorder(ElementKind3.Inside, DashStyle3.Nil, Color2.Empty, 0.0, 0.0);
		// The total row is bold but, unlike the header, sets no fore colour. Its text colour is
		// therefore not set by this builder.
		ChartSeries lastRow = new ChartSeries(SeriesKind.LastRow);
		table.GetCells().Add(lastRow);
		lastRow.GetFont().SetBold(true);
		lastRow.GetParagraphFormat().SetSpaceBefore(0.0);
		lastRow.GetParagraphFormat().SetSpaceAfter(0.0);
		lastRow.GetParagraphFormat().SetLineSpacingRule(Alignment.Auto);
		lastRow.GetParagraphFormat().SetLineSpacing(1.0);
		// The total row has two rules: a 0.75-wide Double line on Top and a 1.0-wide Single line
		// on Left, Right and Bottom. So the Top rule is three quarters the width of the outer border.
		lastRow.GetCellFormat().GetBorders().SetBorder(ElementKind3.Top, DashStyle3.Double, new Color2(-8863532), 0.75, 0.0);
		// Left, Right and Bottom are combined with bitwise OR, so this single call styles three
		// sides. To add or drop a side, edit the flag expression instead of adding another call.
		lastRow.GetCellFormat().GetBorders().SetBorder(ElementKind3.Left | ElementKind3.Right | ElementKind3.Bottom, DashStyle3.Single, new Color2(-8863532), 1.0, 0.0);
		// The total row ends with the same Inside setting as the header: Nil, width 0, empty
		// colour.
		lastRow.GetCellFormat().GetBorders().SetBorder(ElementKind3.Inside, DashStyle3.Nil, Color2.Empty, 0.0, 0.0);
		// The first and last columns only get bold text. This builder sets no border, fill or
		// colour on them, unlike the second family, where both columns get a fill and white text.
		ChartSeries firstColumn = new ChartSeries(SeriesKind.FirstColumn);
		table.GetCells().Add(firstColumn);
		firstColumn.GetFont().SetBold(true);
		ChartSeries lastColumn = new ChartSeries(SeriesKind.LastColumn);
		table.GetCells().Add(lastColumn);
		lastColumn.GetFont().SetBold(true);
		// The band entries come after the four edge entries. Both builders of this family use the
		// same order of Add calls.
		ChartSeries oddColumnBand = new ChartSeries(SeriesKind.OddColumnBand);
		table.GetCells().Add(oddColumnBand);
		// This shading value is shared by the odd column band and the odd row band. The even row
		// band gets no shading, only the cleared Inside border, and no even column band is
		// defined. So the alternation comes from the odd bands alone.
		oddColumnBand.GetCellFormat().SetShading(new Color2(-2954511));
		// The odd row band clears its Inside border before its shading is set. The odd column band
		// above sets only shading, so row and column bands differ in border handling.
		ChartSeries oddRowBand = new ChartSeries(SeriesKind.OddRowBand);
		table.GetCells().Add(oddRowBand);
		oddRowBand.GetCellFormat().GetBorders().SetBorder(ElementKind3.Inside, DashStyle3.Nil, Color2.Empty, 0.0, 0.0);
		oddRowBand.GetCellFormat().SetShading(new Color2(-2954511));
		// The even row band only clears Inside. It has no font or shading settings, so it keeps
		// whatever the table-level settings give.
		ChartSeries evenRowBand = new ChartSeries(SeriesKind.EvenRowBand);
		table.GetCells().Add(evenRowBand);
		evenRowBand.GetCellFormat().GetBorders().SetBorder(ElementKind3.Inside, DashStyle3.Nil, Color2.Empty, 0.0, 0.0);
		// The table now holds seven entries. The TableElement is returned typed as IChart.
		return table;
	}

	/// <summary>
	/// Makes the same calls in the same order as BuildPrimaryChart. Two values differ. The border
	/// colour -413580 is used on the table border, the header's Outside border and both total-row
	/// borders. The band shading -138032 is used on the odd column and odd row bands. A structural
	/// change to either builder has to be copied to the other.
	/// </summary>
	private static IChart BuildSecondaryChart(DocumentModel document)
	{
		TableElement table = new TableElement(StringTable.GetString2(1268186599));
		// The RouteEmpty base style is looked up and cast through object exactly as in
		// BuildPrimaryChart. A style of another type fails at run time here too.
		table.AddChild((TableElement)(object)document.alqm().adlo(ChartElementKind.RouteEmpty));
		// These row-format values match the primary builder and the header and total-row paragraph
		// settings below. Keep all of them equal when changing spacing.
		table.GetRowFormat().SetSpaceAfter(0.0);
		table.GetRowFormat().SetLineSpacingRule(Alignment.Auto);
		table.GetRowFormat().SetLineSpacing(1.0);
		table.GetShadingFormat().SetRowBandSize(1);
		table.GetShadingFormat().SetColumnBandSize(1);
		table.GetShadingFormat().SetLeftIndent(0.0);
		// The border colour here is repeated on the header row's Outside border and on both
		// total-row borders below.
		table.GetShadingFormat().BorderSet().SetBorder(ElementKind3.Outside | ElementKind3.InsideHorizontal, DashStyle3.Single, new Color2(-413580), 1.0, 0.0);
		// The padding is identical to every other builder in this file: 5.4 in the first and third
		// slots, 0.0 in the others.
		table.GetShadingFormat().SetPadding(new Padding(new double?(5.4), new double?(0.0), new double?(5.4), new double?(0.0)));
		ChartSeries firstRow = new ChartSeries(SeriesKind.FirstRow);
		table.GetCells().Add(firstRow);
		firstRow.GetFont().SetBold(true);
		// White bold header text with no header fill set in this builder, as in the primary one.
		firstRow.GetFont().SetForeColor(Color2.White);
		firstRow.GetParagraphFormat().SetSpaceBefore(0.0);
		firstRow.GetParagraphFormat().SetSpaceAfter(0.0);
		firstRow.GetParagraphFormat().SetLineSpacingRule(Alignment.Auto);
		firstRow.GetParagraphFormat().SetLineSpacing(1.0);
		// The header's Outside border uses -413580, the same colour as the table border set above.
		firstRow.GetCellFormat().GetBorders().SetBorder(ElementKind3.Outside, DashStyle3.Single, new Color2(-413580), 1.0, 0.0);
		firstRow.GetCellFormat().GetBorders().SetBorder(ElementKind3.Inside, DashStyle3.Nil, Color2.Empty, 0.0, 0.0);
		ChartSeries lastRow = new ChartSeries(SeriesKind.LastRow);
		table.GetCells().Add(lastRow);
		// The total row is bold with no fore colour, matching the primary builder's total row.
		lastRow.GetFont().SetBold(true);
		lastRow.GetParagraphFormat().SetSpaceBefore(0.0);
		lastRow.GetParagraphFormat().SetSpaceAfter(0.0);
		lastRow.GetParagraphFormat().SetLineSpacingRule(Alignment.Auto);
		lastRow.GetParagraphFormat().SetLineSpacing(1.0);
		// The Double Top rule is 0.75 wide in -413580. The Left, Right and Bottom borders on the
		// next line use 1.0 in the same colour.
		lastRow.GetCellFormat().GetBorders().SetBorder(ElementKind3.Top, DashStyle3.Double, new Color2(-413580), 0.75, 0.0);
		lastRow.GetCellFormat().GetBorders().SetBorder(ElementKind3.Left | ElementKind3.Right | ElementKind3.Bottom, DashStyle3.Single, new Color2(-413580), 1.0, 0.0);
		lastRow.GetCellFormat().GetBorders().SetBorder(ElementKind3.Inside, DashStyle3.Nil, Color2.Empty, 0.0, 0.0);
		ChartSeries firstColumn = new ChartSeries(SeriesKind.FirstColumn);
		table.GetCells().Add(firstColumn);
		// The first column, like the last column below, gets only bold text in this family.
		firstColumn.GetFont().SetBold(true);
		ChartSeries lastColumn = new ChartSeries(SeriesKind.LastColumn);
		table.GetCells().Add(lastColumn);
		lastColumn.GetFont().SetBold(true);
		ChartSeries oddColumnBand = new ChartSeries(SeriesKind.OddColumnBand);
		table.GetCells().Add(oddColumnBand);
		// The band shading is -138032. The odd row band below repeats it, and the even row band
		// gets none.
		oddColumnBand.GetCellFormat().SetShading(new Color2(-138032));
		ChartSeries oddRowBand = new ChartSeries(SeriesKind.OddRowBand);
		table.GetCells().Add(oddRowBand);
		// The Inside border is cleared on the odd row band before its shading is set, the same
		// order as in the primary builder.
		oddRowBand.GetCellFormat().GetBorders().SetBorder(ElementKind3.Inside, DashStyle3.Nil, Color2.Empty, 0.0, 0.0);
		oddRowBand.GetCellFormat().SetShading(new Color2(-138032));
		ChartSeries evenRowBand = new ChartSeries(SeriesKind.EvenRowBand);
		table.GetCells().Add(evenRowBand);
		// The even row band only clears Inside: no font, no shading.
		evenRowBand.GetCellFormat().GetBorders().SetBorder(ElementKind3.Inside, DashStyle3.Nil, Color2.Empty, 0.0, 0.0);
		// Returns the same seven region kinds as BuildPrimaryChart, in the same order.
		return table;
	}

	/// <summary>
	/// Second family of styles. It has a 2.25-wide black outer border on TopAndBottom and a black
	/// fill with white bold text on the header row, first column and last column. The total row has
	/// black text on white, both odd bands use -2565928, and the two top corner cells get their own
	/// entries. The six builders after this one repeat this body exactly, apart from the fill
	/// colour set on the header row, first column and last column.
	/// </summary>
	private static IChart BuildTertiaryChart(DocumentModel document)
	{
		TableElement table = new TableElement(StringTable.GetString2(1268186599));
		// Every later setting in this family is made on top of the same RouteEmpty base style used
		// by the first family.
		table.AddChild((TableElement)(object)document.alqm().adlo(ChartElementKind.RouteEmpty));
		// The table row format uses the same three values as the first family, so spacing matches
		// across both families.
		table.GetRowFormat().SetSpaceAfter(0.0);
		table.GetRowFormat().SetLineSpacingRule(Alignment.Auto);
		table.GetRowFormat().SetLineSpacing(1.0);
		// Band sizes are 1, as everywhere in this file. The odd band entries below alternate
		// against single rows and columns.
		table.GetShadingFormat().SetRowBandSize(1);
		table.GetShadingFormat().SetColumnBandSize(1);
		table.GetShadingFormat().SetLeftIndent(0.0);
		// The 2.25 black TopAndBottom border set here is repeated on the header row and on both top
		// corner cells, so the header and corners match the table frame.
		table.GetShadingFormat().BorderSet().SetBorder(ElementKind3.TopAndBottom, DashStyle3.Single, Color2.Black, 2.25, 0.0);
		// The padding matches the first family exactly.
		table.GetShadingFormat().SetPadding(new Padding(new double?(5.4), new double?(0.0), new double?(5.4), new double?(0.0)));
		ChartSeries firstRow = new ChartSeries(SeriesKind.FirstRow);
		table.GetCells().Add(firstRow);
		firstRow.GetFont().SetBold(true);
		// The header text is white and bold. In this builder the Black fill set a few lines below
		// is the header's own background.
		firstRow.GetFont().SetForeColor(Color2.White);
		firstRow.GetParagraphFormat().SetSpaceBefore(0.0);
		firstRow.GetParagraphFormat().SetSpaceAfter(0.0);
		firstRow.GetParagraphFormat().SetLineSpacingRule(Alignment.Auto);
		firstRow.GetParagraphFormat().SetLineSpacing(1.0);
		// The header's TopAndBottom border matches the table frame exactly: Single, Black, 2.25.
		firstRow.GetCellFormat().GetBorders().SetBorder(ElementKind3.TopAndBottom, DashStyle3.Single, Color2.Black, 2.25, 0.0);
		// The header, total row, last column, odd column band and both corner cells all set
		// InsideAndSides to width 0 with an empty colour. The first column clears every side but
		// the bottom instead.
		firstRow.GetCellFormat().GetBorders().SetBorder(ElementKind3.InsideAndSides, DashStyle3.Nil, Color2.Empty, 0.0, 0.0);
		// The header fill is Black, and the first and last columns set the same fill below. In the
		// six later builders these three calls use a numeric Color2 instead, and within each
		// builder the three values must stay equal.
		firstRow.GetCellFormat().SetShading(Color2.Black);
		ChartSeries lastRow = new ChartSeries(SeriesKind.LastRow);
		table.GetCells().Add(lastRow);
		// The total-row text is black and not bold. This is the reverse of the first family, where
		// the total row is bold and sets no colour.
		lastRow.GetFont().SetForeColor(Color2.Black);
		lastRow.GetParagraphFormat().SetSpaceBefore(0.0);
		lastRow.GetParagraphFormat().SetSpaceAfter(0.0);
		lastRow.GetParagraphFormat().SetLineSpacingRule(Alignment.Auto);
		lastRow.GetParagraphFormat().SetLineSpacing(1.0);
		// The Top rule is 0.75 wide, a third of the 2.25 Bottom border set on the next line.
		lastRow.GetCellFormat().GetBorders().SetBorder(ElementKind3.Top, DashStyle3.Double, Color2.Black, 0.75, 0.0);
		// The 2.25 Single Black Bottom border matches the table frame's bottom edge.
		lastRow.GetCellFormat().GetBorders().SetBorder(ElementKind3.Bottom, DashStyle3.Single, Color2.Black, 2.25, 0.0);
		lastRow.GetCellFormat().GetBorders().SetBorder(ElementKind3.InsideAndSides, DashStyle3.Nil, Color2.Empty, 0.0, 0.0);
		// The total row gets a White fill, while the header and side columns get the darker fill
		// set above.
		lastRow.GetCellFormat().SetShading(Color2.White);
		ChartSeries firstColumn = new ChartSeries(SeriesKind.FirstColumn);
		table.GetCells().Add(firstColumn);
		firstColumn.GetFont().SetBold(true);
		// Text settings match the header: bold and white.
		firstColumn.GetFont().SetForeColor(Color2.White);
		// The first column carries a 2.25 black Bottom border, like the total row. The last column
		// below does not, so the two sides of the table differ.
		firstColumn.GetCellFormat().GetBorders().SetBorder(ElementKind3.Bottom, DashStyle3.Single, Color2.Black, 2.25, 0.0);
		// Left, Top, Right and Inside are cleared in one OR-combined call. Bottom is not in this
		// set, so the Bottom border from the line above is kept.
		firstColumn.GetCellFormat().GetBorders().SetBorder(ElementKind3.Left | ElementKind3.Top | ElementKind3.Right | ElementKind3.Inside, DashStyle3.Nil, Color2.Empty, 0.0, 0.0);
		// The first column's fill is the same Black as the header.
		firstColumn.GetCellFormat().SetShading(Color2.Black);
		ChartSeries lastColumn = new ChartSeries(SeriesKind.LastColumn);
		table.GetCells().Add(lastColumn);
		// The last column has the same bold white text as the first column.
		lastColumn.GetFont().SetBold(true);
		lastColumn.GetFont().SetForeColor(Color2.White);
		// The last column only clears InsideAndSides. It gets the same white bold text and fill as the
		// first column, but no Bottom border.
		lastColumn.GetCellFormat().GetBorders().SetBorder(ElementKind3.InsideAndSides, DashStyle3.Nil, Color2.Empty, 0.0, 0.0);
		// The Black fill here is the third of the three fill calls that must match within this
		// builder.
		lastColumn.GetCellFormat().SetShading(Color2.Black);
		ChartSeries oddColumnBand = new ChartSeries(SeriesKind.OddColumnBand);
		table.GetCells().Add(oddColumnBand);
		// The odd column band clears InsideAndSides, but the odd row band below does not. No even band
		// entries exist in this family.
		oddColumnBand.GetCellFormat().GetBorders().SetBorder(ElementKind3.InsideAndSides, DashStyle3.Nil, Color2.Empty, 0.0, 0.0);
		// The band shading is -2565928, and the odd row band below uses the same value. All seven
		// builders of this family share it, so only the header-and-column fill tells them apart.
		oddColumnBand.GetCellFormat().SetShading(new Color2(-2565928));
		ChartSeries oddRowBand = new ChartSeries(SeriesKind.OddRowBand);
		table.GetCells().Add(oddRowBand);
		// The odd row band sets only shading, with no border or font calls.
		oddRowBand.GetCellFormat().SetShading(new Color2(-2565928));
		// Corner cells. The top-right cell gets the frame border and a cleared InsideAndSides but no
		// font setting. The top-left cell gets the same borders plus white text. Neither sets bold
		// or shading here.
		ChartSeries topRightCell = new ChartSeries(SeriesKind.TopRightCell);
		// The top-right cell takes the frame border and cleared sides. The top-left cell below
		// gets the same two border calls.
		table.GetCells().Add(topRightCell);
		topRightCell.GetCellFormat().GetBorders().SetBorder(ElementKind3.TopAndBottom, DashStyle3.Single, Color2.Black, 2.25, 0.0);
		topRightCell.GetCellFormat().GetBorders().SetBorder(ElementKind3.InsideAndSides, DashStyle3.Nil, Color2.Empty, 0.0, 0.0);
		ChartSeries topLeftCell = new ChartSeries(SeriesKind.TopLeftCell);
		table.GetCells().Add(topLeftCell);
		// Only the top-left cell sets a fore colour. The top-right cell has no font call.
		topLeftCell.GetFont().SetForeColor(Color2.White);
		topLeftCell.GetCellFormat().GetBorders().SetBorder(ElementKind3.TopAndBottom, DashStyle3.Single, Color2.Black, 2.25, 0.0);
		topLeftCell.GetCellFormat().GetBorders().SetBorder(ElementKind3.InsideAndSides, DashStyle3.Nil, Color2.Empty, 0.0, 0.0);
		// The table holds eight entries: header, total row, first column, last column, odd column
		// band, odd row band, top-right cell and top-left cell.
		return table;
	}

	/// <summary>
	/// A second-family builder whose fill is -11566659 on the header, first column and last column.
	/// Every other call and value matches BuildTertiaryChart, including the Black 2.25 frame, White
	/// total-row fill and -2565928 band shading.
	/// </summary>
	private static IChart BuildOutlinedChart(DocumentModel document)
	{
		// Same name key as every other builder, so only the settings below distinguish this style.
		TableElement table = new TableElement(StringTable.GetString2(1268186599));
		table.AddChild((TableElement)(object)document.alqm().adlo(ChartElementKind.RouteEmpty));
		table.GetRowFormat().SetSpaceAfter(0.0);
		table.GetRowFormat().SetLineSpacingRule(Alignment.Auto);
		table.GetRowFormat().SetLineSpacing(1.0);
		table.GetShadingFormat().SetRowBandSize(1);
		table.GetShadingFormat().SetColumnBandSize(1);
		table.GetShadingFormat().SetLeftIndent(0.0);
		// The frame is Black, 2.25, Single on TopAndBottom, unchanged from BuildTertiaryChart.
		table.GetShadingFormat().BorderSet().SetBorder(ElementKind3.TopAndBottom, DashStyle3.Single, Color2.Black, 2.25, 0.0);
		table.GetShadingFormat().SetPadding(new Padding(new double?(5.4), new double?(0.0), new double?(5.4), new double?(0.0)));
		ChartSeries firstRow = new ChartSeries(SeriesKind.FirstRow);
		table.GetCells().Add(firstRow);
		firstRow.GetFont().SetBold(true);
		firstRow.GetFont().SetForeColor(Color2.White);
		firstRow.GetParagraphFormat().SetSpaceBefore(0.0);
		firstRow.GetParagraphFormat().SetSpaceAfter(0.0);
		firstRow.GetParagraphFormat().SetLineSpacingRule(Alignment.Auto);
		firstRow.GetParagraphFormat().SetLineSpacing(1.0);
		// The header's TopAndBottom border repeats the table frame values above.
		firstRow.GetCellFormat().GetBorders().SetBorder(ElementKind3.TopAndBottom, DashStyle3.Single, Color2.Black, 2.25, 0.0);
		firstRow.GetCellFormat().GetBorders().SetBorder(ElementKind3.InsideAndSides, DashStyle3.Nil, Color2.Empty, 0.0, 0.0);
		// The header fill is -11566659. The first column and last column repeat it below, and
		// changing this builder's fill means editing all three.
		firstRow.GetCellFormat().SetShading(new Color2(-11566659));
		ChartSeries lastRow = new ChartSeries(SeriesKind.LastRow);
		table.GetCells().Add(lastRow);
		// The total row has black text and no bold, as in the rest of this family.
		lastRow.GetFont().SetForeColor(Color2.Black);
		lastRow.GetParagraphFormat().SetSpaceBefore(0.0);
		lastRow.GetParagraphFormat().SetSpaceAfter(0.0);
		lastRow.GetParagraphFormat().SetLineSpacingRule(Alignment.Auto);
		lastRow.GetParagraphFormat().SetLineSpacing(1.0);
		lastRow.GetCellFormat().GetBorders().SetBorder(ElementKind3.Top, DashStyle3.Double, Color2.Black, 0.75, 0.0);
		lastRow.GetCellFormat().GetBorders().SetBorder(ElementKind3.Bottom, DashStyle3.Single, Color2.Black, 2.25, 0.0);
		lastRow.GetCellFormat().GetBorders().SetBorder(ElementKind3.InsideAndSides, DashStyle3.Nil, Color2.Empty, 0.0, 0.0);
		// The total row's White fill does not follow this builder's -11566659 fill.
		lastRow.GetCellFormat().SetShading(Color2.White);
		ChartSeries firstColumn = new ChartSeries(SeriesKind.FirstColumn);
		table.GetCells().Add(firstColumn);
		firstColumn.GetFont().SetBold(true);
		firstColumn.GetFont().SetForeColor(Color2.White);
		firstColumn.GetCellFormat().GetBorders().SetBorder(ElementKind3.Bottom, DashStyle3.Single, Color2.Black, 2.25, 0.0);
		firstColumn.GetCellFormat().GetBorders().SetBorder(ElementKind3.Left | ElementKind3.Top | ElementKind3.Right | ElementKind3.Inside, DashStyle3.Nil, Color2.Empty, 0.0, 0.0);
		// The first column's fill is the same -11566659 as the header.
		firstColumn.GetCellFormat().SetShading(new Color2(-11566659));
		ChartSeries lastColumn = new ChartSeries(SeriesKind.LastColumn);
		table.GetCells().Add(lastColumn);
		lastColumn.GetFont().SetBold(true);
		lastColumn.GetFont().SetForeColor(Color2.White);
		lastColumn.GetCellFormat().GetBorders().SetBorder(ElementKind3.InsideAndSides, DashStyle3.Nil, Color2.Empty, 0.0, 0.0);
		// The last column's fill is the third place -11566659 appears in this builder.
		lastColumn.GetCellFormat().SetShading(new Color2(-11566659));
		ChartSeries oddColumnBand = new ChartSeries(SeriesKind.OddColumnBand);
		table.GetCells().Add(oddColumnBand);
		oddColumnBand.GetCellFormat().GetBorders().SetBorder(ElementKind3.InsideAndSides, DashStyle3.Nil, Color2.Empty, 0.0, 0.0);
		// The band shading -2565928 is shared with every builder in this family, not tied to this
		// builder's fill.
		oddColumnBand.GetCellFormat().SetShading(new Color2(-2565928));
		ChartSeries oddRowBand = new ChartSeries(SeriesKind.OddRowBand);
		table.GetCells().Add(oddRowBand);
		oddRowBand.GetCellFormat().SetShading(new Color2(-2565928));
		ChartSeries topRightCell = new ChartSeries(SeriesKind.TopRightCell);
		table.GetCells().Add(topRightCell);
		topRightCell.GetCellFormat().GetBorders().SetBorder(ElementKind3.TopAndBottom, DashStyle3.Single, Color2.Black, 2.25, 0.0);
		topRightCell.GetCellFormat().GetBorders().SetBorder(ElementKind3.InsideAndSides, DashStyle3.Nil, Color2.Empty, 0.0, 0.0);
		ChartSeries topLeftCell = new ChartSeries(SeriesKind.TopLeftCell);
		table.GetCells().Add(topLeftCell);
		// The top-left cell sets white text, but no fill, with its frame border.
		topLeftCell.GetFont().SetForeColor(Color2.White);
		topLeftCell.GetCellFormat().GetBorders().SetBorder(ElementKind3.TopAndBottom, DashStyle3.Single, Color2.Black, 2.25, 0.0);
		topLeftCell.GetCellFormat().GetBorders().SetBorder(ElementKind3.InsideAndSides, DashStyle3.Nil, Color2.Empty, 0.0, 0.0);
		// Returns the same eight region kinds as BuildTertiaryChart, in the same order.
		return table;
	}

	/// <summary>
	/// A second-family builder using -4173747 as the fill on the header, first column and last
	/// column. Everything else repeats BuildTertiaryChart value for value.
	/// </summary>
	private static IChart BuildGradientChart(DocumentModel document)
	{
		TableElement table = new TableElement(StringTable.GetString2(1268186599));
		table.AddChild((TableElement)(object)document.alqm().adlo(ChartElementKind.RouteEmpty));
		table.GetRowFormat().SetSpaceAfter(0.0);
		table.GetRowFormat().SetLineSpacingRule(Alignment.Auto);
		table.GetRowFormat().SetLineSpacing(1.0);
		table.GetShadingFormat().SetRowBandSize(1);
		table.GetShadingFormat().SetColumnBandSize(1);
		table.GetShadingFormat().SetLeftIndent(0.0);
		// The table frame again: Single, Black, 2.25 on TopAndBottom.
		table.GetShadingFormat().BorderSet().SetBorder(ElementKind3.TopAndBottom, DashStyle3.Single, Color2.Black, 2.25, 0.0);
		table.GetShadingFormat().SetPadding(new Padding(new double?(5.4), new double?(0.0), new double?(5.4), new double?(0.0)));
		ChartSeries firstRow = new ChartSeries(SeriesKind.FirstRow);
		table.GetCells().Add(firstRow);
		firstRow.GetFont().SetBold(true);
		firstRow.GetFont().SetForeColor(Color2.White);
		firstRow.GetParagraphFormat().SetSpaceBefore(0.0);
		firstRow.GetParagraphFormat().SetSpaceAfter(0.0);
		firstRow.GetParagraphFormat().SetLineSpacingRule(Alignment.Auto);
		firstRow.GetParagraphFormat().SetLineSpacing(1.0);
		// The header border repeats the frame so the top edge of the header matches the table.
		firstRow.GetCellFormat().GetBorders().SetBorder(ElementKind3.TopAndBottom, DashStyle3.Single, Color2.Black, 2.25, 0.0);
		firstRow.GetCellFormat().GetBorders().SetBorder(ElementKind3.InsideAndSides, DashStyle3.Nil, Color2.Empty, 0.0, 0.0);
		// The header fill is -4173747. The same number appears again on the first and last
		// columns.
		firstRow.GetCellFormat().SetShading(new Color2(-4173747));
		ChartSeries lastRow = new ChartSeries(SeriesKind.LastRow);
		table.GetCells().Add(lastRow);
		// The total row gets black text only, without bold.
		lastRow.GetFont().SetForeColor(Color2.Black);
		lastRow.GetParagraphFormat().SetSpaceBefore(0.0);
		lastRow.GetParagraphFormat().SetSpaceAfter(0.0);
		lastRow.GetParagraphFormat().SetLineSpacingRule(Alignment.Auto);
		lastRow.GetParagraphFormat().SetLineSpacing(1.0);
		// The Top rule is a 0.75 Double line. The Bottom below is a 2.25 Single line, both Black.
		lastRow.GetCellFormat().GetBorders().SetBorder(ElementKind3.Top, DashStyle3.Double, Color2.Black, 0.75, 0.0);
		lastRow.GetCellFormat().GetBorders().SetBorder(ElementKind3.Bottom, DashStyle3.Single, Color2.Black, 2.25, 0.0);
		lastRow.GetCellFormat().GetBorders().SetBorder(ElementKind3.InsideAndSides, DashStyle3.Nil, Color2.Empty, 0.0, 0.0);
		// The total row is White-filled, independent of the -4173747 accent.
		lastRow.GetCellFormat().SetShading(Color2.White);
		ChartSeries firstColumn = new ChartSeries(SeriesKind.FirstColumn);
		table.GetCells().Add(firstColumn);
		firstColumn.GetFont().SetBold(true);
		firstColumn.GetFont().SetForeColor(Color2.White);
		// The first column carries a 2.25 Bottom border that the last column lacks.
		firstColumn.GetCellFormat().GetBorders().SetBorder(ElementKind3.Bottom, DashStyle3.Single, Color2.Black, 2.25, 0.0);
		firstColumn.GetCellFormat().GetBorders().SetBorder(ElementKind3.Left | ElementKind3.Top | ElementKind3.Right | ElementKind3.Inside, DashStyle3.Nil, Color2.Empty, 0.0, 0.0);
		// The first column's fill matches the header's -4173747.
		firstColumn.GetCellFormat().SetShading(new Color2(-4173747));
		ChartSeries lastColumn = new ChartSeries(SeriesKind.LastColumn);
		table.GetCells().Add(lastColumn);
		lastColumn.GetFont().SetBold(true);
		lastColumn.GetFont().SetForeColor(Color2.White);
		lastColumn.GetCellFormat().GetBorders().SetBorder(ElementKind3.InsideAndSides, DashStyle3.Nil, Color2.Empty, 0.0, 0.0);
		// The last column's fill, -4173747, must stay equal to the header and first-column fills.
		lastColumn.GetCellFormat().SetShading(new Color2(-4173747));
		ChartSeries oddColumnBand = new ChartSeries(SeriesKind.OddColumnBand);
		table.GetCells().Add(oddColumnBand);
		oddColumnBand.GetCellFormat().GetBorders().SetBorder(ElementKind3.InsideAndSides, DashStyle3.Nil, Color2.Empty, 0.0, 0.0);
		// The odd column band shading is -2565928, the family-wide value.
		oddColumnBand.GetCellFormat().SetShading(new Color2(-2565928));
		ChartSeries oddRowBand = new ChartSeries(SeriesKind.OddRowBand);
		table.GetCells().Add(oddRowBand);
		// The odd row band repeats -2565928 and sets nothing else.
		oddRowBand.GetCellFormat().SetShading(new Color2(-2565928));
		ChartSeries topRightCell = new ChartSeries(SeriesKind.TopRightCell);
		table.GetCells().Add(topRightCell);
		topRightCell.GetCellFormat().GetBorders().SetBorder(ElementKind3.TopAndBottom, DashStyle3.Single, Color2.Black, 2.25, 0.0);
		topRightCell.GetCellFormat().GetBorders().SetBorder(ElementKind3.InsideAndSides, DashStyle3.Nil, Color2.Empty, 0.0, 0.0);
		ChartSeries topLeftCell = new ChartSeries(SeriesKind.TopLeftCell);
		table.GetCells().Add(topLeftCell);
		// White text on the top-left cell, the only font setting on either corner.
		topLeftCell.GetFont().SetForeColor(Color2.White);
		topLeftCell.GetCellFormat().GetBorders().SetBorder(ElementKind3.TopAndBottom, DashStyle3.Single, Color2.Black, 2.25, 0.0);
		topLeftCell.GetCellFormat().GetBorders().SetBorder(ElementKind3.InsideAndSides, DashStyle3.Nil, Color2.Empty, 0.0, 0.0);
		// Eight entries, same kinds and order as the rest of this family.
		return table;
	}

	/// <summary>
	/// A second-family builder with fill -6571175 on the header, first column and last column. All
	/// other settings are those of BuildTertiaryChart.
	/// </summary>
	private static IChart BuildBorderedChart(DocumentModel document)
	{
		TableElement table = new TableElement(StringTable.GetString2(1268186599));
		table.AddChild((TableElement)(object)document.alqm().adlo(ChartElementKind.RouteEmpty));
		table.GetRowFormat().SetSpaceAfter(0.0);
		table.GetRowFormat().SetLineSpacingRule(Alignment.Auto);
		table.GetRowFormat().SetLineSpacing(1.0);
		table.GetShadingFormat().SetRowBandSize(1);
		table.GetShadingFormat().SetColumnBandSize(1);
		table.GetShadingFormat().SetLeftIndent(0.0);
		// The frame border matches the header and corner-cell TopAndBottom borders below.
		table.GetShadingFormat().BorderSet().SetBorder(ElementKind3.TopAndBottom, DashStyle3.Single, Color2.Black, 2.25, 0.0);
		table.GetShadingFormat().SetPadding(new Padding(new double?(5.4), new double?(0.0), new double?(5.4), new double?(0.0)));
		ChartSeries firstRow = new ChartSeries(SeriesKind.FirstRow);
		table.GetCells().Add(firstRow);
		firstRow.GetFont().SetBold(true);
		firstRow.GetFont().SetForeColor(Color2.White);
		firstRow.GetParagraphFormat().SetSpaceBefore(0.0);
		firstRow.GetParagraphFormat().SetSpaceAfter(0.0);
		firstRow.GetParagraphFormat().SetLineSpacingRule(Alignment.Auto);
		firstRow.GetParagraphFormat().SetLineSpacing(1.0);
		// The header border uses the same frame values: Single, Black, 2.25.
		firstRow.GetCellFormat().GetBorders().SetBorder(ElementKind3.TopAndBottom, DashStyle3.Single, Color2.Black, 2.25, 0.0);
		firstRow.GetCellFormat().GetBorders().SetBorder(ElementKind3.InsideAndSides, DashStyle3.Nil, Color2.Empty, 0.0, 0.0);
		// The header fill is -6571175, repeated on the first and last columns further down.
		firstRow.GetCellFormat().SetShading(new Color2(-6571175));
		ChartSeries lastRow = new ChartSeries(SeriesKind.LastRow);
		table.GetCells().Add(lastRow);
		// The total row has black text and sets no bold.
		lastRow.GetFont().SetForeColor(Color2.Black);
		lastRow.GetParagraphFormat().SetSpaceBefore(0.0);
		lastRow.GetParagraphFormat().SetSpaceAfter(0.0);
		lastRow.GetParagraphFormat().SetLineSpacingRule(Alignment.Auto);
		lastRow.GetParagraphFormat().SetLineSpacing(1.0);
		// The total row's Double Top rule, 0.75 wide, Black.
		lastRow.GetCellFormat().GetBorders().SetBorder(ElementKind3.Top, DashStyle3.Double, Color2.Black, 0.75, 0.0);
		lastRow.GetCellFormat().GetBorders().SetBorder(ElementKind3.Bottom, DashStyle3.Single, Color2.Black, 2.25, 0.0);
		lastRow.GetCellFormat().GetBorders().SetBorder(ElementKind3.InsideAndSides, DashStyle3.Nil, Color2.Empty, 0.0, 0.0);
		// White total-row fill, the same in every builder of this family.
		lastRow.GetCellFormat().SetShading(Color2.White);
		ChartSeries firstColumn = new ChartSeries(SeriesKind.FirstColumn);
		table.GetCells().Add(firstColumn);
		firstColumn.GetFont().SetBold(true);
		firstColumn.GetFont().SetForeColor(Color2.White);
		// The Bottom border is set before the call that clears the other four flags, so only
		// Bottom stays drawn on the first column.
		firstColumn.GetCellFormat().GetBorders().SetBorder(ElementKind3.Bottom, DashStyle3.Single, Color2.Black, 2.25, 0.0);
		firstColumn.GetCellFormat().GetBorders().SetBorder(ElementKind3.Left | ElementKind3.Top | ElementKind3.Right | ElementKind3.Inside, DashStyle3.Nil, Color2.Empty, 0.0, 0.0);
		// The first column's fill equals the header's -6571175.
		firstColumn.GetCellFormat().SetShading(new Color2(-6571175));
		ChartSeries lastColumn = new ChartSeries(SeriesKind.LastColumn);
		table.GetCells().Add(lastColumn);
		lastColumn.GetFont().SetBold(true);
		lastColumn.GetFont().SetForeColor(Color2.White);
		lastColumn.GetCellFormat().GetBorders().SetBorder(ElementKind3.InsideAndSides, DashStyle3.Nil, Color2.Empty, 0.0, 0.0);
		// The last column's fill, -6571175, is the third of the three matching fill calls.
		lastColumn.GetCellFormat().SetShading(new Color2(-6571175));
		ChartSeries oddColumnBand = new ChartSeries(SeriesKind.OddColumnBand);
		table.GetCells().Add(oddColumnBand);
		oddColumnBand.GetCellFormat().GetBorders().SetBorder(ElementKind3.InsideAndSides, DashStyle3.Nil, Color2.Empty, 0.0, 0.0);
		// The band shading -2565928 matches all other second-family builders.
		oddColumnBand.GetCellFormat().SetShading(new Color2(-2565928));
		ChartSeries oddRowBand = new ChartSeries(SeriesKind.OddRowBand);
		table.GetCells().Add(oddRowBand);
		oddRowBand.GetCellFormat().SetShading(new Color2(-2565928));
		ChartSeries topRightCell = new ChartSeries(SeriesKind.TopRightCell);
		table.GetCells().Add(topRightCell);
		// The top-right cell gets the frame border with InsideAndSides cleared on the next line.
		topRightCell.GetCellFormat().GetBorders().SetBorder(ElementKind3.TopAndBottom, DashStyle3.Single, Color2.Black, 2.25, 0.0);
		topRightCell.GetCellFormat().GetBorders().SetBorder(ElementKind3.InsideAndSides, DashStyle3.Nil, Color2.Empty, 0.0, 0.0);
		ChartSeries topLeftCell = new ChartSeries(SeriesKind.TopLeftCell);
		table.GetCells().Add(topLeftCell);
		// The top-left cell has white text and the same two border calls as the top-right cell.
		topLeftCell.GetFont().SetForeColor(Color2.White);
		topLeftCell.GetCellFormat().GetBorders().SetBorder(ElementKind3.TopAndBottom, DashStyle3.Single, Color2.Black, 2.25, 0.0);
		topLeftCell.GetCellFormat().GetBorders().SetBorder(ElementKind3.InsideAndSides, DashStyle3.Nil, Color2.Empty, 0.0, 0.0);
		// Returns eight region entries, in the same order as BuildTertiaryChart.
		return table;
	}

	/// <summary>
	/// A second-family builder whose fill on the header, first column and last column is -8362846.
	/// No other value differs from BuildTertiaryChart.
	/// </summary>
	private static IChart BuildMutedChart(DocumentModel document)
	{
		TableElement table = new TableElement(StringTable.GetString2(1268186599));
		table.AddChild((TableElement)(object)document.alqm().adlo(ChartElementKind.RouteEmpty));
		table.GetRowFormat().SetSpaceAfter(0.0);
		table.GetRowFormat().SetLineSpacingRule(Alignment.Auto);
		table.GetRowFormat().SetLineSpacing(1.0);
		table.GetShadingFormat().SetRowBandSize(1);
		table.GetShadingFormat().SetColumnBandSize(1);
		table.GetShadingFormat().SetLeftIndent(0.0);
		// The table frame is unchanged across all seven builders of this family.
		table.GetShadingFormat().BorderSet().SetBorder(ElementKind3.TopAndBottom, DashStyle3.Single, Color2.Black, 2.25, 0.0);
		table.GetShadingFormat().SetPadding(new Padding(new double?(5.4), new double?(0.0), new double?(5.4), new double?(0.0)));
		ChartSeries firstRow = new ChartSeries(SeriesKind.FirstRow);
		table.GetCells().Add(firstRow);
		firstRow.GetFont().SetBold(true);
		firstRow.GetFont().SetForeColor(Color2.White);
		firstRow.GetParagraphFormat().SetSpaceBefore(0.0);
		firstRow.GetParagraphFormat().SetSpaceAfter(0.0);
		firstRow.GetParagraphFormat().SetLineSpacingRule(Alignment.Auto);
		firstRow.GetParagraphFormat().SetLineSpacing(1.0);
		// The header's TopAndBottom border equals the frame.
		firstRow.GetCellFormat().GetBorders().SetBorder(ElementKind3.TopAndBottom, DashStyle3.Single, Color2.Black, 2.25, 0.0);
		firstRow.GetCellFormat().GetBorders().SetBorder(ElementKind3.InsideAndSides, DashStyle3.Nil, Color2.Empty, 0.0, 0.0);
		// The header fill is -8362846. The first and last columns use the same value below.
		firstRow.GetCellFormat().SetShading(new Color2(-8362846));
		ChartSeries lastRow = new ChartSeries(SeriesKind.LastRow);
		table.GetCells().Add(lastRow);
		// Black, non-bold total-row text.
		lastRow.GetFont().SetForeColor(Color2.Black);
		lastRow.GetParagraphFormat().SetSpaceBefore(0.0);
		lastRow.GetParagraphFormat().SetSpaceAfter(0.0);
		lastRow.GetParagraphFormat().SetLineSpacingRule(Alignment.Auto);
		lastRow.GetParagraphFormat().SetLineSpacing(1.0);
		// The total row has a 0.75 Double Top rule over a 2.25 Single Bottom on the next line.
		lastRow.GetCellFormat().GetBorders().SetBorder(ElementKind3.Top, DashStyle3.Double, Color2.Black, 0.75, 0.0);
		lastRow.GetCellFormat().GetBorders().SetBorder(ElementKind3.Bottom, DashStyle3.Single, Color2.Black, 2.25, 0.0);
		lastRow.GetCellFormat().GetBorders().SetBorder(ElementKind3.InsideAndSides, DashStyle3.Nil, Color2.Empty, 0.0, 0.0);
		// The White total-row fill is shared with the rest of the family.
		lastRow.GetCellFormat().SetShading(Color2.White);
		ChartSeries firstColumn = new ChartSeries(SeriesKind.FirstColumn);
		table.GetCells().Add(firstColumn);
		firstColumn.GetFont().SetBold(true);
		firstColumn.GetFont().SetForeColor(Color2.White);
		// Only the first column carries a Bottom border among the two side columns.
		firstColumn.GetCellFormat().GetBorders().SetBorder(ElementKind3.Bottom, DashStyle3.Single, Color2.Black, 2.25, 0.0);
		firstColumn.GetCellFormat().GetBorders().SetBorder(ElementKind3.Left | ElementKind3.Top | ElementKind3.Right | ElementKind3.Inside, DashStyle3.Nil, Color2.Empty, 0.0, 0.0);
		// The first column's fill matches the header's -8362846.
		firstColumn.GetCellFormat().SetShading(new Color2(-8362846));
		ChartSeries lastColumn = new ChartSeries(SeriesKind.LastColumn);
		table.GetCells().Add(lastColumn);
		lastColumn.GetFont().SetBold(true);
		lastColumn.GetFont().SetForeColor(Color2.White);
		lastColumn.GetCellFormat().GetBorders().SetBorder(ElementKind3.InsideAndSides, DashStyle3.Nil, Color2.Empty, 0.0, 0.0);
		// The last column's fill, -8362846, completes the three matching fills.
		lastColumn.GetCellFormat().SetShading(new Color2(-8362846));
		ChartSeries oddColumnBand = new ChartSeries(SeriesKind.OddColumnBand);
		table.GetCells().Add(oddColumnBand);
		oddColumnBand.GetCellFormat().GetBorders().SetBorder(ElementKind3.InsideAndSides, DashStyle3.Nil, Color2.Empty, 0.0, 0.0);
		// -2565928 band shading on the odd column band, with InsideAndSides cleared first.
		oddColumnBand.GetCellFormat().SetShading(new Color2(-2565928));
		ChartSeries oddRowBand = new ChartSeries(SeriesKind.OddRowBand);
		table.GetCells().Add(oddRowBand);
		// The odd row band has the same shading and no border call.
		oddRowBand.GetCellFormat().SetShading(new Color2(-2565928));
		ChartSeries topRightCell = new ChartSeries(SeriesKind.TopRightCell);
		table.GetCells().Add(topRightCell);
		topRightCell.GetCellFormat().GetBorders().SetBorder(ElementKind3.TopAndBottom, DashStyle3.Single, Color2.Black, 2.25, 0.0);
		topRightCell.GetCellFormat().GetBorders().SetBorder(ElementKind3.InsideAndSides, DashStyle3.Nil, Color2.Empty, 0.0, 0.0);
		ChartSeries topLeftCell = new ChartSeries(SeriesKind.TopLeftCell);
		table.GetCells().Add(topLeftCell);
		// White text on the top-left corner entry.
		topLeftCell.GetFont().SetForeColor(Color2.White);
		topLeftCell.GetCellFormat().GetBorders().SetBorder(ElementKind3.TopAndBottom, DashStyle3.Single, Color2.Black, 2.25, 0.0);
		topLeftCell.GetCellFormat().GetBorders().SetBorder(ElementKind3.InsideAndSides, DashStyle3.Nil, Color2.Empty, 0.0, 0.0);
		// Eight entries returned as IChart.
		return table;
	}

	/// <summary>
	/// A second-family builder with -11817786 as the fill on the header, first column and last
	/// column. Every other call matches BuildTertiaryChart.
	/// </summary>
	private static IChart BuildAccentChart(DocumentModel document)
	{
		TableElement table = new TableElement(StringTable.GetString2(1268186599));
		table.AddChild((TableElement)(object)document.alqm().adlo(ChartElementKind.RouteEmpty));
		table.GetRowFormat().SetSpaceAfter(0.0);
		table.GetRowFormat().SetLineSpacingRule(Alignment.Auto);
		table.GetRowFormat().SetLineSpacing(1.0);
		table.GetShadingFormat().SetRowBandSize(1);
		table.GetShadingFormat().SetColumnBandSize(1);
		table.GetShadingFormat().SetLeftIndent(0.0);
		// TopAndBottom frame, Single, Black, 2.25, as in the rest of the family.
		table.GetShadingFormat().BorderSet().SetBorder(ElementKind3.TopAndBottom, DashStyle3.Single, Color2.Black, 2.25, 0.0);
		table.GetShadingFormat().SetPadding(new Padding(new double?(5.4), new double?(0.0), new double?(5.4), new double?(0.0)));
		ChartSeries firstRow = new ChartSeries(SeriesKind.FirstRow);
		table.GetCells().Add(firstRow);
		firstRow.GetFont().SetBold(true);
		firstRow.GetFont().SetForeColor(Color2.White);
		firstRow.GetParagraphFormat().SetSpaceBefore(0.0);
		firstRow.GetParagraphFormat().SetSpaceAfter(0.0);
		firstRow.GetParagraphFormat().SetLineSpacingRule(Alignment.Auto);
		firstRow.GetParagraphFormat().SetLineSpacing(1.0);
		// The header border repeats the frame values.
		firstRow.GetCellFormat().GetBorders().SetBorder(ElementKind3.TopAndBottom, DashStyle3.Single, Color2.Black, 2.25, 0.0);
		firstRow.GetCellFormat().GetBorders().SetBorder(ElementKind3.InsideAndSides, DashStyle3.Nil, Color2.Empty, 0.0, 0.0);
		// The header fill is -11817786. The first and last columns must use the same number.
		firstRow.GetCellFormat().SetShading(new Color2(-11817786));
		ChartSeries lastRow = new ChartSeries(SeriesKind.LastRow);
		table.GetCells().Add(lastRow);
		// Total-row text is black; bold is not set.
		lastRow.GetFont().SetForeColor(Color2.Black);
		lastRow.GetParagraphFormat().SetSpaceBefore(0.0);
		lastRow.GetParagraphFormat().SetSpaceAfter(0.0);
		lastRow.GetParagraphFormat().SetLineSpacingRule(Alignment.Auto);
		lastRow.GetParagraphFormat().SetLineSpacing(1.0);
		// The Double Top rule is 0.75 wide, a third of the 2.25 Bottom on the next line.
		lastRow.GetCellFormat().GetBorders().SetBorder(ElementKind3.Top, DashStyle3.Double, Color2.Black, 0.75, 0.0);
		lastRow.GetCellFormat().GetBorders().SetBorder(ElementKind3.Bottom, DashStyle3.Single, Color2.Black, 2.25, 0.0);
		lastRow.GetCellFormat().GetBorders().SetBorder(ElementKind3.InsideAndSides, DashStyle3.Nil, Color2.Empty, 0.0, 0.0);
		// The total row is White-filled in every builder of this family.
		lastRow.GetCellFormat().SetShading(Color2.White);
		ChartSeries firstColumn = new ChartSeries(SeriesKind.FirstColumn);
		table.GetCells().Add(firstColumn);
		firstColumn.GetFont().SetBold(true);
		firstColumn.GetFont().SetForeColor(Color2.White);
		// The first column's Bottom border is 2.25 Single Black, like the total row's.
		firstColumn.GetCellFormat().GetBorders().SetBorder(ElementKind3.Bottom, DashStyle3.Single, Color2.Black, 2.25, 0.0);
		firstColumn.GetCellFormat().GetBorders().SetBorder(ElementKind3.Left | ElementKind3.Top | ElementKind3.Right | ElementKind3.Inside, DashStyle3.Nil, Color2.Empty, 0.0, 0.0);
		// The first column's fill equals the header's -11817786.
		firstColumn.GetCellFormat().SetShading(new Color2(-11817786));
		ChartSeries lastColumn = new ChartSeries(SeriesKind.LastColumn);
		table.GetCells().Add(lastColumn);
		lastColumn.GetFont().SetBold(true);
		lastColumn.GetFont().SetForeColor(Color2.White);
		lastColumn.GetCellFormat().GetBorders().SetBorder(ElementKind3.InsideAndSides, DashStyle3.Nil, Color2.Empty, 0.0, 0.0);
		// The last column's fill is the last of the three -11817786 calls.
		lastColumn.GetCellFormat().SetShading(new Color2(-11817786));
		ChartSeries oddColumnBand = new ChartSeries(SeriesKind.OddColumnBand);
		table.GetCells().Add(oddColumnBand);
		oddColumnBand.GetCellFormat().GetBorders().SetBorder(ElementKind3.InsideAndSides, DashStyle3.Nil, Color2.Empty, 0.0, 0.0);
		// The odd column band uses the shared -2565928 shading.
		oddColumnBand.GetCellFormat().SetShading(new Color2(-2565928));
		ChartSeries oddRowBand = new ChartSeries(SeriesKind.OddRowBand);
		table.GetCells().Add(oddRowBand);
		// The odd row band uses the same shading with no border call.
		oddRowBand.GetCellFormat().SetShading(new Color2(-2565928));
		ChartSeries topRightCell = new ChartSeries(SeriesKind.TopRightCell);
		table.GetCells().Add(topRightCell);
		topRightCell.GetCellFormat().GetBorders().SetBorder(ElementKind3.TopAndBottom, DashStyle3.Single, Color2.Black, 2.25, 0.0);
		topRightCell.GetCellFormat().GetBorders().SetBorder(ElementKind3.InsideAndSides, DashStyle3.Nil, Color2.Empty, 0.0, 0.0);
		ChartSeries topLeftCell = new ChartSeries(SeriesKind.TopLeftCell);
		table.GetCells().Add(topLeftCell);
		// The top-left cell sets white text; the top-right cell above does not.
		topLeftCell.GetFont().SetForeColor(Color2.White);
		topLeftCell.GetCellFormat().GetBorders().SetBorder(ElementKind3.TopAndBottom, DashStyle3.Single, Color2.Black, 2.25, 0.0);
		topLeftCell.GetCellFormat().GetBorders().SetBorder(ElementKind3.InsideAndSides, DashStyle3.Nil, Color2.Empty, 0.0, 0.0);
		// Eight entries, same kinds and order as BuildTertiaryChart.
		return table;
	}

	/// <summary>
	/// The last second-family builder, using -551354 as the fill on the header, first column and
	/// last column. All remaining calls and values repeat BuildTertiaryChart.
	/// </summary>
	private static IChart BuildHighlightChart(DocumentModel document)
	{
		TableElement table = new TableElement(StringTable.GetString2(1268186599));
		table.AddChild((TableElement)(object)document.alqm().adlo(ChartElementKind.RouteEmpty));
		table.GetRowFormat().SetSpaceAfter(0.0);
		table.GetRowFormat().SetLineSpacingRule(Alignment.Auto);
		table.GetRowFormat().SetLineSpacing(1.0);
		table.GetShadingFormat().SetRowBandSize(1);
		table.GetShadingFormat().SetColumnBandSize(1);
		table.GetShadingFormat().SetLeftIndent(0.0);
		// Frame border on TopAndBottom: Single, Black, 2.25.
		table.GetShadingFormat().BorderSet().SetBorder(ElementKind3.TopAndBottom, DashStyle3.Single, Color2.Black, 2.25, 0.0);
		table.GetShadingFormat().SetPadding(new Padding(new double?(5.4), new double?(0.0), new double?(5.4), new double?(0.0)));
		ChartSeries firstRow = new ChartSeries(SeriesKind.FirstRow);
		table.GetCells().Add(firstRow);
		firstRow.GetFont().SetBold(true);
		firstRow.GetFont().SetForeColor(Color2.White);
		firstRow.GetParagraphFormat().SetSpaceBefore(0.0);
		firstRow.GetParagraphFormat().SetSpaceAfter(0.0);
		firstRow.GetParagraphFormat().SetLineSpacingRule(Alignment.Auto);
		firstRow.GetParagraphFormat().SetLineSpacing(1.0);
		// The header's TopAndBottom border repeats the frame so the two edges agree.
		firstRow.GetCellFormat().GetBorders().SetBorder(ElementKind3.TopAndBottom, DashStyle3.Single, Color2.Black, 2.25, 0.0);
		firstRow.GetCellFormat().GetBorders().SetBorder(ElementKind3.InsideAndSides, DashStyle3.Nil, Color2.Empty, 0.0, 0.0);
		// The header fill is -551354, repeated on the first and last columns below.
		firstRow.GetCellFormat().SetShading(new Color2(-551354));
		ChartSeries lastRow = new ChartSeries(SeriesKind.LastRow);
		table.GetCells().Add(lastRow);
		// The total row has black text without bold.
		lastRow.GetFont().SetForeColor(Color2.Black);
		lastRow.GetParagraphFormat().SetSpaceBefore(0.0);
		lastRow.GetParagraphFormat().SetSpaceAfter(0.0);
		lastRow.GetParagraphFormat().SetLineSpacingRule(Alignment.Auto);
		lastRow.GetParagraphFormat().SetLineSpacing(1.0);
		// The total row's Double Top rule is 0.75 wide, and its Bottom is 2.25.
		lastRow.GetCellFormat().GetBorders().SetBorder(ElementKind3.Top, DashStyle3.Double, Color2.Black, 0.75, 0.0);
		lastRow.GetCellFormat().GetBorders().SetBorder(ElementKind3.Bottom, DashStyle3.Single, Color2.Black, 2.25, 0.0);
		lastRow.GetCellFormat().GetBorders().SetBorder(ElementKind3.InsideAndSides, DashStyle3.Nil, Color2.Empty, 0.0, 0.0);
		// White total-row fill, independent of this builder's -551354 accent.
		lastRow.GetCellFormat().SetShading(Color2.White);
		ChartSeries firstColumn = new ChartSeries(SeriesKind.FirstColumn);
		table.GetCells().Add(firstColumn);
		firstColumn.GetFont().SetBold(true);
		firstColumn.GetFont().SetForeColor(Color2.White);
		// Bottom border on the first column, kept by the clearing call on the next line because
		// Bottom is not in its flag set.
		firstColumn.GetCellFormat().GetBorders().SetBorder(ElementKind3.Bottom, DashStyle3.Single, Color2.Black, 2.25, 0.0);
		firstColumn.GetCellFormat().GetBorders().SetBorder(ElementKind3.Left | ElementKind3.Top | ElementKind3.Right | ElementKind3.Inside, DashStyle3.Nil, Color2.Empty, 0.0, 0.0);
		// The first column's fill matches the header's -551354.
		firstColumn.GetCellFormat().SetShading(new Color2(-551354));
		ChartSeries lastColumn = new ChartSeries(SeriesKind.LastColumn);
		table.GetCells().Add(lastColumn);
		lastColumn.GetFont().SetBold(true);
		lastColumn.GetFont().SetForeColor(Color2.White);
		lastColumn.GetCellFormat().GetBorders().SetBorder(ElementKind3.InsideAndSides, DashStyle3.Nil, Color2.Empty, 0.0, 0.0);
		// The last column's fill, -551354, is the third value to keep equal within this builder.
		lastColumn.GetCellFormat().SetShading(new Color2(-551354));
		ChartSeries oddColumnBand = new ChartSeries(SeriesKind.OddColumnBand);
		table.GetCells().Add(oddColumnBand);
		oddColumnBand.GetCellFormat().GetBorders().SetBorder(ElementKind3.InsideAndSides, DashStyle3.Nil, Color2.Empty, 0.0, 0.0);
		// The odd column band's -2565928 shading is the same in all seven builders of this family.
		oddColumnBand.GetCellFormat().SetShading(new Color2(-2565928));
		ChartSeries oddRowBand = new ChartSeries(SeriesKind.OddRowBand);
		table.GetCells().Add(oddRowBand);
		// The odd row band sets only its shading.
		oddRowBand.GetCellFormat().SetShading(new Color2(-2565928));
		ChartSeries topRightCell = new ChartSeries(SeriesKind.TopRightCell);
		table.GetCells().Add(topRightCell);
		topRightCell.GetCellFormat().GetBorders().SetBorder(ElementKind3.TopAndBottom, DashStyle3.Single, Color2.Black, 2.25, 0.0);
		topRightCell.GetCellFormat().GetBorders().SetBorder(ElementKind3.InsideAndSides, DashStyle3.Nil, Color2.Empty, 0.0, 0.0);
		ChartSeries topLeftCell = new ChartSeries(SeriesKind.TopLeftCell);
		table.GetCells().Add(topLeftCell);
		// The top-left cell gets white text and the frame border.
		topLeftCell.GetFont().SetForeColor(Color2.White);
		topLeftCell.GetCellFormat().GetBorders().SetBorder(ElementKind3.TopAndBottom, DashStyle3.Single, Color2.Black, 2.25, 0.0);
		topLeftCell.GetCellFormat().GetBorders().SetBorder(ElementKind3.InsideAndSides, DashStyle3.Nil, Color2.Empty, 0.0, 0.0);
		// Returns the eight region entries, ordered as in every second-family builder.
		return table;
	}
}
