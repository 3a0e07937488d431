internal static partial class ChartFactory
{
	/// <summary>
	/// Builds the only style here that frames just the outer edges and separates each special
	/// region from the body with a single rule instead of a full grid. Nothing is bold, and every
	/// region except the two bands is shaded white. Both band kinds share one shading value, and
	/// one accent value is repeated for every rule. The finished table is returned as IChart, with
	/// all its conditional formats already in GetCells.
	/// </summary>
	private static IChart CreateBaseChart(DocumentModel document)
	{
		// The name comes from StringTable id 1268186599, and every builder in this class passes
		// that same id. The name alone therefore never tells which builder produced a table.
		TableElement table = new TableElement(StringTable.GetString2(1268186599));
		// The element from document.alqm().adlo with ChartElementKind.RouteEmpty is cast
		// explicitly to TableElement. If adlo returns any other reference type, the cast throws
		// InvalidCastException before any formatting below runs.
		table.AddChild((TableElement)document.alqm().adlo(ChartElementKind.RouteEmpty));
		// A black fore colour is set table-wide here and in the highlight builders. The plain
		// Slate, Sage, Olive, Sand, Mist, Stone and Amber builders never set it.
		table.GetTableFormat().SetForeColor(Color2.Black);
		// Zero space after, an Auto line-spacing rule and a spacing of 1.0 keep rows tight. This
		// three-call block is identical in every builder, so a change to row spacing must be
		// repeated in each one.
		table.GetRowFormat().SetSpaceAfter(0.0);
		table.GetRowFormat().SetLineSpacingRule(Alignment.Auto);
		table.GetRowFormat().SetLineSpacing(1.0);
		// A band size of 1 makes each band one row or column wide, so the odd-band shading below
		// falls on every other row or column. A size of 2 would shade pairs instead.
		table.GetShadingFormat().SetRowBandSize(1);
		table.GetShadingFormat().SetColumnBandSize(1);
		table.GetShadingFormat().SetLeftIndent(0.0);
		// Only ElementKind3.Outside gets a line, so this style has no inner gridlines. Every other
		// builder passes ElementKind3.All here. The value -551354 is repeated as a literal in all
		// five rules of this method, so changing the accent means editing each occurrence.
		table.GetShadingFormat().BorderSet().SetBorder(ElementKind3.Outside, DashStyle3.Single, new Color2(-551354), 1.0, 0.0);
		// The padding is two 5.4 values and two zeros, the same in all fourteen builders.
		table.GetShadingFormat().SetPadding(new Padding(5.4, 0.0, 5.4, 0.0));
		// The header is the only region in the class with a font size change (12.0), and in this
		// builder it gets no bold.
		ChartSeries header = new ChartSeries(SeriesKind.FirstRow);
		table.GetCells().Add(header);
		header.GetFont().SetFontSize(12.0);
		// The header's bottom rule is 3.0 wide, the heaviest line in this method, against 1.0 for
		// the frame and for the other region rules.
		header.GetCellFormat().GetBorders().SetBorder(ElementKind3.Bottom, DashStyle3.Single, new Color2(-551354), 3.0, 0.0);
		// All & ~Bottom keeps every edge flag except Bottom. This Nil call therefore leaves the
		// 3.0 rule set just above in place, and swapping the two calls gives the same result.
		header.GetCellFormat().GetBorders().SetBorder(ElementKind3.All & ~ElementKind3.Bottom, DashStyle3.Nil, Color2.Empty, 0.0, 0.0);
		header.GetCellFormat().SetShading(Color2.White);
		// The total row mirrors the header: a rule on the edge facing the body (Top), 1.0 wide
		// instead of 3.0, and the remaining edges cleared.
		ChartSeries totalRow = new ChartSeries(SeriesKind.LastRow);
		table.GetCells().Add(totalRow);
		// The masks in this and the next call are disjoint, so neither call overwrites the other.
		totalRow.GetCellFormat().GetBorders().SetBorder(ElementKind3.Top, DashStyle3.Single, new Color2(-551354), 1.0, 0.0);
		totalRow.GetCellFormat().GetBorders().SetBorder(ElementKind3.All & ~ElementKind3.Top, DashStyle3.Nil, Color2.Empty, 0.0, 0.0);
		totalRow.GetCellFormat().SetShading(Color2.White);
		// The first column draws only its Right edge, the side facing the body. The last column
		// below draws only its Left edge.
		ChartSeries firstColumn = new ChartSeries(SeriesKind.FirstColumn);
		table.GetCells().Add(firstColumn);
		firstColumn.GetCellFormat().GetBorders().SetBorder(ElementKind3.Right, DashStyle3.Single, new Color2(-551354), 1.0, 0.0);
		// All & ~Right clears top, bottom, left and any inner edges of the first column while
		// keeping the single right rule.
		firstColumn.GetCellFormat().GetBorders().SetBorder(ElementKind3.All & ~ElementKind3.Right, DashStyle3.Nil, Color2.Empty, 0.0, 0.0);
		firstColumn.GetCellFormat().SetShading(Color2.White);
		ChartSeries lastColumn = new ChartSeries(SeriesKind.LastColumn);
		table.GetCells().Add(lastColumn);
		lastColumn.GetCellFormat().GetBorders().SetBorder(ElementKind3.Left, DashStyle3.Single, new Color2(-551354), 1.0, 0.0);
		lastColumn.GetCellFormat().GetBorders().SetBorder(ElementKind3.All & ~ElementKind3.Left, DashStyle3.Nil, Color2.Empty, 0.0, 0.0);
		lastColumn.GetCellFormat().SetShading(Color2.White);
		// The series kind is OddColumnBand even though the variable is called rowBand; the kind,
		// not the name, decides which cells it formats. All & ~(Top | Bottom) clears left, right
		// and any inner edges of those cells but leaves their top and bottom untouched.
		ChartSeries rowBand = new ChartSeries(SeriesKind.OddColumnBand);
		table.GetCells().Add(rowBand);
		rowBand.GetCellFormat().GetBorders().SetBorder(ElementKind3.All & ~(ElementKind3.Top | ElementKind3.Bottom), DashStyle3.Nil, Color2.Empty, 0.0, 0.0);
		rowBand.GetCellFormat().SetShading(new Color2(-138032));
		// OddRowBand is the mirror case: All & ~(Left | Right) clears every edge except left and
		// right. The shading value -138032 is the same as the band value above and the table
		// shading in CreateAmberChart, but each is a separate literal.
		ChartSeries columnBand = new ChartSeries(SeriesKind.OddRowBand);
		table.GetCells().Add(columnBand);
		columnBand.GetCellFormat().GetBorders().SetBorder(ElementKind3.All & ~(ElementKind3.Left | ElementKind3.Right), DashStyle3.Nil, Color2.Empty, 0.0, 0.0);
		columnBand.GetCellFormat().SetShading(new Color2(-138032));
		// The top-left corner only gets white shading. Its borders are not changed here.
		ChartSeries topLeft = new ChartSeries(SeriesKind.TopLeftCell);
		table.GetCells().Add(topLeft);
		topLeft.GetCellFormat().SetShading(Color2.White);
		// The bottom-left corner's only setting is a Nil top edge. It gets no shading of its own
		// in this builder, and no other builder adds a BottomLeftCell series.
		ChartSeries bottomLeft = new ChartSeries(SeriesKind.BottomLeftCell);
		table.GetCells().Add(bottomLeft);
		bottomLeft.GetCellFormat().GetBorders().SetBorder(ElementKind3.Top, DashStyle3.Nil, Color2.Empty, 0.0, 0.0);
		return table;
	}

	/// <summary>
	/// Builds a plain banded style with a full grid in one accent value. A separate base shading
	/// covers the whole table, and the header, total row, first column and last column are bold. A
	/// heavier rule in the same accent sits above the total row, and both band kinds share one
	/// darker shading. Six series are added. This layout is repeated exactly by the Sage, Olive,
	/// Sand, Mist, Stone and Amber builders, which differ only in the four colour literals.
	/// </summary>
	private static IChart CreateSlateChart(DocumentModel document)
	{
		TableElement table = new TableElement(StringTable.GetString2(1268186599));
		table.AddChild((TableElement)document.alqm().adlo(ChartElementKind.RouteEmpty));
		table.GetRowFormat().SetSpaceAfter(0.0);
		table.GetRowFormat().SetLineSpacingRule(Alignment.Auto);
		table.GetRowFormat().SetLineSpacing(1.0);
		table.GetShadingFormat().SetRowBandSize(1);
		table.GetShadingFormat().SetColumnBandSize(1);
		table.GetShadingFormat().SetLeftIndent(0.0);
		// ElementKind3.All draws every edge, inner gridlines included, at width 1.0. The same
		// accent value -12566464 is reused for the total row rule below, so the two must be
		// changed together.
		table.GetShadingFormat().BorderSet().SetBorder(ElementKind3.All, DashStyle3.Single, new Color2(-12566464), 1.0, 0.0);
		table.GetShadingFormat().SetPadding(new Padding(5.4, 0.0, 5.4, 0.0));
		// GetBorderFormat().SetShading gives the table its base shading. -4144960 is also the base
		// shading in CreateHighlightChart.
		table.GetBorderFormat().SetShading(new Color2(-4144960));
		ChartSeries header = new ChartSeries(SeriesKind.FirstRow);
		table.GetCells().Add(header);
		// The header changes only its weight and leaves borders and shading as set on the table.
		header.GetFont().SetBold(true);
		ChartSeries totalRow = new ChartSeries(SeriesKind.LastRow);
		table.GetCells().Add(totalRow);
		totalRow.GetFont().SetBold(true);
		// A 2.25 top rule in the grid's accent, against 1.0 for the grid itself. No other edge of
		// the total row is touched, so the grid lines on its other sides are not cleared here.
		totalRow.GetCellFormat().GetBorders().SetBorder(ElementKind3.Top, DashStyle3.Single, new Color2(-12566464), 2.25, 0.0);
		ChartSeries firstColumn = new ChartSeries(SeriesKind.FirstColumn);
		table.GetCells().Add(firstColumn);
		firstColumn.GetFont().SetBold(true);
		ChartSeries lastColumn = new ChartSeries(SeriesKind.LastColumn);
		table.GetCells().Add(lastColumn);
		lastColumn.GetFont().SetBold(true);
		ChartSeries rowBand = new ChartSeries(SeriesKind.OddColumnBand);
		table.GetCells().Add(rowBand);
		// The OddColumnBand and OddRowBand series get the same value, -8355712, which
		// CreateHighlightChart also uses for its bands.
		rowBand.GetCellFormat().SetShading(new Color2(-8355712));
		ChartSeries columnBand = new ChartSeries(SeriesKind.OddRowBand);
		table.GetCells().Add(columnBand);
		columnBand.GetCellFormat().SetShading(new Color2(-8355712));
		return table;
	}

	/// <summary>
	/// Same six-series layout as CreateSlateChart with its own accent, base and band values. The
	/// base -2891794 and band -5783586 are reused by CreateTealHighlightChart.
	/// </summary>
	private static IChart CreateSageChart(DocumentModel document)
	{
		TableElement table = new TableElement(StringTable.GetString2(1268186599));
		table.AddChild((TableElement)document.alqm().adlo(ChartElementKind.RouteEmpty));
		table.GetRowFormat().SetSpaceAfter(0.0);
		table.GetRowFormat().SetLineSpacingRule(Alignment.Auto);
		table.GetRowFormat().SetLineSpacing(1.0);
		table.GetShadingFormat().SetRowBandSize(1);
		table.GetShadingFormat().SetColumnBandSize(1);
		table.GetShadingFormat().SetLeftIndent(0.0);
		table.GetShadingFormat().BorderSet().SetBorder(ElementKind3.All, DashStyle3.Single, new Color2(-8675123), 1.0, 0.0);
		table.GetShadingFormat().SetPadding(new Padding(5.4, 0.0, 5.4, 0.0));
		// Base shading for the whole table, with the bands below shaded separately.
		table.GetBorderFormat().SetShading(new Color2(-2891794));
		ChartSeries header = new ChartSeries(SeriesKind.FirstRow);
		table.GetCells().Add(header);
		header.GetFont().SetBold(true);
		ChartSeries totalRow = new ChartSeries(SeriesKind.LastRow);
		table.GetCells().Add(totalRow);
		totalRow.GetFont().SetBold(true);
		// The heavier 2.25 rule marks only the total row's top edge.
		totalRow.GetCellFormat().GetBorders().SetBorder(ElementKind3.Top, DashStyle3.Single, new Color2(-8675123), 2.25, 0.0);
		ChartSeries firstColumn = new ChartSeries(SeriesKind.FirstColumn);
		table.GetCells().Add(firstColumn);
		firstColumn.GetFont().SetBold(true);
		ChartSeries lastColumn = new ChartSeries(SeriesKind.LastColumn);
		table.GetCells().Add(lastColumn);
		lastColumn.GetFont().SetBold(true);
		ChartSeries rowBand = new ChartSeries(SeriesKind.OddColumnBand);
		table.GetCells().Add(rowBand);
		// Both band kinds share -5783586, so rows and columns that fall on odd bands look the
		// same.
		rowBand.GetCellFormat().SetShading(new Color2(-5783586));
		ChartSeries columnBand = new ChartSeries(SeriesKind.OddRowBand);
		table.GetCells().Add(columnBand);
		columnBand.GetCellFormat().SetShading(new Color2(-5783586));
		return table;
	}

	/// <summary>
	/// Same six-series layout as CreateSlateChart. The base -1059886 and band -2119770 recur in
	/// CreateOchreHighlightChart, but the grid accent here (-3179655) differs from the one used
	/// there.
	/// </summary>
	private static IChart CreateOliveChart(DocumentModel document)
	{
		TableElement table = new TableElement(StringTable.GetString2(1268186599));
		table.AddChild((TableElement)document.alqm().adlo(ChartElementKind.RouteEmpty));
		table.GetRowFormat().SetSpaceAfter(0.0);
		table.GetRowFormat().SetLineSpacingRule(Alignment.Auto);
		table.GetRowFormat().SetLineSpacing(1.0);
		table.GetShadingFormat().SetRowBandSize(1);
		table.GetShadingFormat().SetColumnBandSize(1);
		table.GetShadingFormat().SetLeftIndent(0.0);
		// The accent -3179655 serves both the 1.0 grid and the 2.25 total row rule, so keep the
		// two in step.
		table.GetShadingFormat().BorderSet().SetBorder(ElementKind3.All, DashStyle3.Single, new Color2(-3179655), 1.0, 0.0);
		table.GetShadingFormat().SetPadding(new Padding(5.4, 0.0, 5.4, 0.0));
		// Base shading for every cell not covered by a band or by a region that sets its own
		// shading.
		table.GetBorderFormat().SetShading(new Color2(-1059886));
		ChartSeries header = new ChartSeries(SeriesKind.FirstRow);
		table.GetCells().Add(header);
		header.GetFont().SetBold(true);
		ChartSeries totalRow = new ChartSeries(SeriesKind.LastRow);
		table.GetCells().Add(totalRow);
		totalRow.GetFont().SetBold(true);
		// The total row keeps the grid on its other edges, since only Top is set.
		totalRow.GetCellFormat().GetBorders().SetBorder(ElementKind3.Top, DashStyle3.Single, new Color2(-3179655), 2.25, 0.0);
		ChartSeries firstColumn = new ChartSeries(SeriesKind.FirstColumn);
		table.GetCells().Add(firstColumn);
		firstColumn.GetFont().SetBold(true);
		ChartSeries lastColumn = new ChartSeries(SeriesKind.LastColumn);
		table.GetCells().Add(lastColumn);
		lastColumn.GetFont().SetBold(true);
		ChartSeries rowBand = new ChartSeries(SeriesKind.OddColumnBand);
		table.GetCells().Add(rowBand);
		// One band value for both band kinds, as in every plain builder.
		rowBand.GetCellFormat().SetShading(new Color2(-2119770));
		ChartSeries columnBand = new ChartSeries(SeriesKind.OddRowBand);
		table.GetCells().Add(columnBand);
		columnBand.GetCellFormat().SetShading(new Color2(-2119770));
		return table;
	}

	/// <summary>
	/// Same six-series layout as CreateSlateChart. The base -1642795 and band -3285588 are shared
	/// with CreateRoseHighlightChart.
	/// </summary>
	private static IChart CreateSandChart(DocumentModel document)
	{
		TableElement table = new TableElement(StringTable.GetString2(1268186599));
		table.AddChild((TableElement)document.alqm().adlo(ChartElementKind.RouteEmpty));
		table.GetRowFormat().SetSpaceAfter(0.0);
		table.GetRowFormat().SetLineSpacingRule(Alignment.Auto);
		table.GetRowFormat().SetLineSpacing(1.0);
		table.GetShadingFormat().SetRowBandSize(1);
		table.GetShadingFormat().SetColumnBandSize(1);
		table.GetShadingFormat().SetLeftIndent(0.0);
		table.GetShadingFormat().BorderSet().SetBorder(ElementKind3.All, DashStyle3.Single, new Color2(-4993918), 1.0, 0.0);
		table.GetShadingFormat().SetPadding(new Padding(5.4, 0.0, 5.4, 0.0));
		// Base shading for the table body.
		table.GetBorderFormat().SetShading(new Color2(-1642795));
		ChartSeries header = new ChartSeries(SeriesKind.FirstRow);
		table.GetCells().Add(header);
		header.GetFont().SetBold(true);
		ChartSeries totalRow = new ChartSeries(SeriesKind.LastRow);
		table.GetCells().Add(totalRow);
		totalRow.GetFont().SetBold(true);
		// A 2.25 rule in the grid accent, the only non-default edge in this builder's conditional
		// formats.
		totalRow.GetCellFormat().GetBorders().SetBorder(ElementKind3.Top, DashStyle3.Single, new Color2(-4993918), 2.25, 0.0);
		ChartSeries firstColumn = new ChartSeries(SeriesKind.FirstColumn);
		table.GetCells().Add(firstColumn);
		firstColumn.GetFont().SetBold(true);
		ChartSeries lastColumn = new ChartSeries(SeriesKind.LastColumn);
		table.GetCells().Add(lastColumn);
		lastColumn.GetFont().SetBold(true);
		ChartSeries rowBand = new ChartSeries(SeriesKind.OddColumnBand);
		table.GetCells().Add(rowBand);
		// Both band kinds are shaded -3285588.
		rowBand.GetCellFormat().SetShading(new Color2(-3285588));
		ChartSeries columnBand = new ChartSeries(SeriesKind.OddRowBand);
		table.GetCells().Add(columnBand);
		columnBand.GetCellFormat().SetShading(new Color2(-3285588));
		return table;
	}

	/// <summary>
	/// Same six-series layout as CreateSlateChart. The base -2107160 and band -4214320 reappear in
	/// CreateSlateHighlightChart.
	/// </summary>
	private static IChart CreateMistChart(DocumentModel document)
	{
		TableElement table = new TableElement(StringTable.GetString2(1268186599));
		table.AddChild((TableElement)document.alqm().adlo(ChartElementKind.RouteEmpty));
		table.GetRowFormat().SetSpaceAfter(0.0);
		table.GetRowFormat().SetLineSpacingRule(Alignment.Auto);
		table.GetRowFormat().SetLineSpacing(1.0);
		table.GetShadingFormat().SetRowBandSize(1);
		table.GetShadingFormat().SetColumnBandSize(1);
		table.GetShadingFormat().SetLeftIndent(0.0);
		// The accent -6321479 is used for the 1.0 grid and the 2.25 total row rule.
		table.GetShadingFormat().BorderSet().SetBorder(ElementKind3.All, DashStyle3.Single, new Color2(-6321479), 1.0, 0.0);
		table.GetShadingFormat().SetPadding(new Padding(5.4, 0.0, 5.4, 0.0));
		// Base shading for the whole table.
		table.GetBorderFormat().SetShading(new Color2(-2107160));
		ChartSeries header = new ChartSeries(SeriesKind.FirstRow);
		table.GetCells().Add(header);
		header.GetFont().SetBold(true);
		ChartSeries totalRow = new ChartSeries(SeriesKind.LastRow);
		table.GetCells().Add(totalRow);
		totalRow.GetFont().SetBold(true);
		// The total row is set apart only by this heavier top edge and bold text.
		totalRow.GetCellFormat().GetBorders().SetBorder(ElementKind3.Top, DashStyle3.Single, new Color2(-6321479), 2.25, 0.0);
		ChartSeries firstColumn = new ChartSeries(SeriesKind.FirstColumn);
		table.GetCells().Add(firstColumn);
		firstColumn.GetFont().SetBold(true);
		ChartSeries lastColumn = new ChartSeries(SeriesKind.LastColumn);
		table.GetCells().Add(lastColumn);
		lastColumn.GetFont().SetBold(true);
		ChartSeries rowBand = new ChartSeries(SeriesKind.OddColumnBand);
		table.GetCells().Add(rowBand);
		// Both band kinds share -4214320.
		rowBand.GetCellFormat().SetShading(new Color2(-4214320));
		ChartSeries columnBand = new ChartSeries(SeriesKind.OddRowBand);
		table.GetCells().Add(columnBand);
		columnBand.GetCellFormat().SetShading(new Color2(-4214320));
		return table;
	}

	/// <summary>
	/// Same six-series layout as CreateSlateChart. The base -2954511 and band -5909022 are shared
	/// with CreatePlumHighlightChart.
	/// </summary>
	private static IChart CreateStoneChart(DocumentModel document)
	{
		TableElement table = new TableElement(StringTable.GetString2(1268186599));
		table.AddChild((TableElement)document.alqm().adlo(ChartElementKind.RouteEmpty));
		table.GetRowFormat().SetSpaceAfter(0.0);
		table.GetRowFormat().SetLineSpacingRule(Alignment.Auto);
		table.GetRowFormat().SetLineSpacing(1.0);
		table.GetShadingFormat().SetRowBandSize(1);
		table.GetShadingFormat().SetColumnBandSize(1);
		table.GetShadingFormat().SetLeftIndent(0.0);
		// The accent -8863532 is used for the 1.0 grid and the 2.25 total row rule.
		table.GetShadingFormat().BorderSet().SetBorder(ElementKind3.All, DashStyle3.Single, new Color2(-8863532), 1.0, 0.0);
		table.GetShadingFormat().SetPadding(new Padding(5.4, 0.0, 5.4, 0.0));
		// Base shading for the whole table.
		table.GetBorderFormat().SetShading(new Color2(-2954511));
		ChartSeries header = new ChartSeries(SeriesKind.FirstRow);
		table.GetCells().Add(header);
		header.GetFont().SetBold(true);
		ChartSeries totalRow = new ChartSeries(SeriesKind.LastRow);
		table.GetCells().Add(totalRow);
		totalRow.GetFont().SetBold(true);
		// The only border a region sets in this builder.
		totalRow.GetCellFormat().GetBorders().SetBorder(ElementKind3.Top, DashStyle3.Single, new Color2(-8863532), 2.25, 0.0);
		ChartSeries firstColumn = new ChartSeries(SeriesKind.FirstColumn);
		table.GetCells().Add(firstColumn);
		firstColumn.GetFont().SetBold(true);
		ChartSeries lastColumn = new ChartSeries(SeriesKind.LastColumn);
		table.GetCells().Add(lastColumn);
		lastColumn.GetFont().SetBold(true);
		ChartSeries rowBand = new ChartSeries(SeriesKind.OddColumnBand);
		table.GetCells().Add(rowBand);
		// Both band kinds share -5909022.
		rowBand.GetCellFormat().SetShading(new Color2(-5909022));
		ChartSeries columnBand = new ChartSeries(SeriesKind.OddRowBand);
		table.GetCells().Add(columnBand);
		columnBand.GetCellFormat().SetShading(new Color2(-5909022));
		return table;
	}

	/// <summary>
	/// Same six-series layout as CreateSlateChart. The base shading value -138032 equals the band
	/// shading in CreateBaseChart.
	/// </summary>
	private static IChart CreateAmberChart(DocumentModel document)
	{
		TableElement table = new TableElement(StringTable.GetString2(1268186599));
		table.AddChild((TableElement)document.alqm().adlo(ChartElementKind.RouteEmpty));
		table.GetRowFormat().SetSpaceAfter(0.0);
		table.GetRowFormat().SetLineSpacingRule(Alignment.Auto);
		table.GetRowFormat().SetLineSpacing(1.0);
		table.GetShadingFormat().SetRowBandSize(1);
		table.GetShadingFormat().SetColumnBandSize(1);
		table.GetShadingFormat().SetLeftIndent(0.0);
		// The accent -413580 is used for the 1.0 grid and the 2.25 total row rule.
		table.GetShadingFormat().BorderSet().SetBorder(ElementKind3.All, DashStyle3.Single, new Color2(-413580), 1.0, 0.0);
		table.GetShadingFormat().SetPadding(new Padding(5.4, 0.0, 5.4, 0.0));
		// Base shading for the whole table.
		table.GetBorderFormat().SetShading(new Color2(-138032));
		ChartSeries header = new ChartSeries(SeriesKind.FirstRow);
		table.GetCells().Add(header);
		header.GetFont().SetBold(true);
		ChartSeries totalRow = new ChartSeries(SeriesKind.LastRow);
		table.GetCells().Add(totalRow);
		totalRow.GetFont().SetBold(true);
		// The total row rule in the grid accent at 2.25.
		totalRow.GetCellFormat().GetBorders().SetBorder(ElementKind3.Top, DashStyle3.Single, new Color2(-413580), 2.25, 0.0);
		ChartSeries firstColumn = new ChartSeries(SeriesKind.FirstColumn);
		table.GetCells().Add(firstColumn);
		firstColumn.GetFont().SetBold(true);
		ChartSeries lastColumn = new ChartSeries(SeriesKind.LastColumn);
		table.GetCells().Add(lastColumn);
		lastColumn.GetFont().SetBold(true);
		ChartSeries rowBand = new ChartSeries(SeriesKind.OddColumnBand);
		table.GetCells().Add(rowBand);
		// Both band kinds share -275806.
		rowBand.GetCellFormat().SetShading(new Color2(-275806));
		ChartSeries columnBand = new ChartSeries(SeriesKind.OddRowBand);
		table.GetCells().Add(columnBand);
		columnBand.GetCellFormat().SetShading(new Color2(-275806));
		return table;
	}

	/// <summary>
	/// Builds the highlight style on a black 1.0 grid. The header is bold on its own light shading.
	/// The total row is white, with a black 1.5 top rule and its other edges cleared. The first
	/// column is white with every edge cleared, and the last column is not bold, has no borders and
	/// is shaded. The odd row band adds a thinner inner rule, and the top-left corner is white, for
	/// seven series in all. Base and band shading match CreateSlateChart. The Teal, Ochre, Rose,
	/// SlateHighlight and Plum builders repeat this layout and swap only colour literals.
	/// </summary>
	private static IChart CreateHighlightChart(DocumentModel document)
	{
		TableElement table = new TableElement(StringTable.GetString2(1268186599));
		table.AddChild((TableElement)document.alqm().adlo(ChartElementKind.RouteEmpty));
		table.GetTableFormat().SetForeColor(Color2.Black);
		table.GetRowFormat().SetSpaceAfter(0.0);
		table.GetRowFormat().SetLineSpacingRule(Alignment.Auto);
		table.GetRowFormat().SetLineSpacing(1.0);
		table.GetShadingFormat().SetRowBandSize(1);
		table.GetShadingFormat().SetColumnBandSize(1);
		table.GetShadingFormat().SetLeftIndent(0.0);
		// The grid here is Color2.Black rather than a palette accent. The variants use their
		// accent for the grid and the inner band rule but keep a black total row rule.
		table.GetShadingFormat().BorderSet().SetBorder(ElementKind3.All, DashStyle3.Single, Color2.Black, 1.0, 0.0);
		table.GetShadingFormat().SetPadding(new Padding(5.4, 0.0, 5.4, 0.0));
		// This base shading value is the same as in CreateSlateChart, so the two styles share
		// their body colour.
		table.GetBorderFormat().SetShading(new Color2(-4144960));
		ChartSeries header = new ChartSeries(SeriesKind.FirstRow);
		table.GetCells().Add(header);
		header.GetFont().SetBold(true);
		header.GetFont().SetForeColor(Color2.Black);
		// The header gets its own shading, unlike the plain builders, where the header keeps the
		// base shading.
		header.GetCellFormat().SetShading(new Color2(-1644826));
		ChartSeries totalRow = new ChartSeries(SeriesKind.LastRow);
		table.GetCells().Add(totalRow);
		totalRow.GetFont().SetBold(true);
		totalRow.GetFont().SetForeColor(Color2.Black);
		// A black 1.5 top rule, lighter than the 2.25 used in the plain builders. This width and
		// colour are the same in every highlight builder.
		totalRow.GetCellFormat().GetBorders().SetBorder(ElementKind3.Top, DashStyle3.Single, Color2.Black, 1.5, 0.0);
		// All & ~Top clears every other edge, so grid lines around the total row disappear except
		// the rule above it.
		totalRow.GetCellFormat().GetBorders().SetBorder(ElementKind3.All & ~ElementKind3.Top, DashStyle3.Nil, Color2.Empty, 0.0, 0.0);
		totalRow.GetCellFormat().SetShading(Color2.White);
		ChartSeries firstColumn = new ChartSeries(SeriesKind.FirstColumn);
		table.GetCells().Add(firstColumn);
		firstColumn.GetFont().SetBold(true);
		firstColumn.GetFont().SetForeColor(Color2.Black);
		// ElementKind3.All with Nil removes every edge of the first column, grid lines included.
		// Only its white shading sets it apart from the body.
		firstColumn.GetCellFormat().GetBorders().SetBorder(ElementKind3.All, DashStyle3.Nil, Color2.Empty, 0.0, 0.0);
		firstColumn.GetCellFormat().SetShading(Color2.White);
		ChartSeries lastColumn = new ChartSeries(SeriesKind.LastColumn);
		table.GetCells().Add(lastColumn);
		// The last column alone is set explicitly not bold, while the other three regions are
		// bold. Changing this to true makes it match them.
		lastColumn.GetFont().SetBold(false);
		lastColumn.GetFont().SetForeColor(Color2.Black);
		// Its edges are cleared like the first column's, but it carries a grey shading instead of
		// white.
		lastColumn.GetCellFormat().GetBorders().SetBorder(ElementKind3.All, DashStyle3.Nil, Color2.Empty, 0.0, 0.0);
		lastColumn.GetCellFormat().SetShading(new Color2(-3355444));
		ChartSeries rowBand = new ChartSeries(SeriesKind.OddColumnBand);
		table.GetCells().Add(rowBand);
		// The OddColumnBand series sets only shading. The inner rule below is added to the
		// OddRowBand series only.
		rowBand.GetCellFormat().SetShading(new Color2(-8355712));
		ChartSeries columnBand = new ChartSeries(SeriesKind.OddRowBand);
		table.GetCells().Add(columnBand);
		// ElementKind3.Inside limits this 0.75 rule to edges between cells inside the band,
		// thinner than the 1.0 grid.
		columnBand.GetCellFormat().GetBorders().SetBorder(ElementKind3.Inside, DashStyle3.Single, Color2.Black, 0.75, 0.0);
		columnBand.GetCellFormat().SetShading(new Color2(-8355712));
		ChartSeries topLeft = new ChartSeries(SeriesKind.TopLeftCell);
		table.GetCells().Add(topLeft);
		// The top-left corner is white, overriding the header shading where the two meet, assuming
		// the corner format takes precedence.
		topLeft.GetCellFormat().SetShading(Color2.White);
		return table;
	}

	/// <summary>
	/// Same seven-series layout as CreateHighlightChart. Base and band values match
	/// CreateSageChart, and the accent -11566659 drives both the grid and the inner band rule.
	/// </summary>
	private static IChart CreateTealHighlightChart(DocumentModel document)
	{
		TableElement table = new TableElement(StringTable.GetString2(1268186599));
		table.AddChild((TableElement)document.alqm().adlo(ChartElementKind.RouteEmpty));
		table.GetTableFormat().SetForeColor(Color2.Black);
		table.GetRowFormat().SetSpaceAfter(0.0);
		table.GetRowFormat().SetLineSpacingRule(Alignment.Auto);
		table.GetRowFormat().SetLineSpacing(1.0);
		table.GetShadingFormat().SetRowBandSize(1);
		table.GetShadingFormat().SetColumnBandSize(1);
		table.GetShadingFormat().SetLeftIndent(0.0);
		table.GetShadingFormat().BorderSet().SetBorder(ElementKind3.All, DashStyle3.Single, new Color2(-11566659), 1.0, 0.0);
		table.GetShadingFormat().SetPadding(new Padding(5.4, 0.0, 5.4, 0.0));
		// Base shading shared with CreateSageChart.
		table.GetBorderFormat().SetShading(new Color2(-2891794));
		ChartSeries header = new ChartSeries(SeriesKind.FirstRow);
		table.GetCells().Add(header);
		header.GetFont().SetBold(true);
		header.GetFont().SetForeColor(Color2.Black);
		// The header gets its own shading, separate from the base and band values.
		header.GetCellFormat().SetShading(new Color2(-1182984));
		ChartSeries totalRow = new ChartSeries(SeriesKind.LastRow);
		table.GetCells().Add(totalRow);
		totalRow.GetFont().SetBold(true);
		totalRow.GetFont().SetForeColor(Color2.Black);
		// The total row rule stays black at 1.5 whatever the palette accent.
		totalRow.GetCellFormat().GetBorders().SetBorder(ElementKind3.Top, DashStyle3.Single, Color2.Black, 1.5, 0.0);
		totalRow.GetCellFormat().GetBorders().SetBorder(ElementKind3.All & ~ElementKind3.Top, DashStyle3.Nil, Color2.Empty, 0.0, 0.0);
		totalRow.GetCellFormat().SetShading(Color2.White);
		ChartSeries firstColumn = new ChartSeries(SeriesKind.FirstColumn);
		table.GetCells().Add(firstColumn);
		firstColumn.GetFont().SetBold(true);
		firstColumn.GetFont().SetForeColor(Color2.Black);
		// Every edge of the first column is removed, and only the white shading marks it.
		firstColumn.GetCellFormat().GetBorders().SetBorder(ElementKind3.All, DashStyle3.Nil, Color2.Empty, 0.0, 0.0);
		firstColumn.GetCellFormat().SetShading(Color2.White);
		ChartSeries lastColumn = new ChartSeries(SeriesKind.LastColumn);
		table.GetCells().Add(lastColumn);
		// As in every highlight builder, the last column is explicitly not bold.
		lastColumn.GetFont().SetBold(false);
		lastColumn.GetFont().SetForeColor(Color2.Black);
		lastColumn.GetCellFormat().GetBorders().SetBorder(ElementKind3.All, DashStyle3.Nil, Color2.Empty, 0.0, 0.0);
		// The last column's own shading sits between the header and band tones for this palette.
		lastColumn.GetCellFormat().SetShading(new Color2(-2365967));
		ChartSeries rowBand = new ChartSeries(SeriesKind.OddColumnBand);
		table.GetCells().Add(rowBand);
		// The band shading is shared with CreateSageChart.
		rowBand.GetCellFormat().SetShading(new Color2(-5783586));
		ChartSeries columnBand = new ChartSeries(SeriesKind.OddRowBand);
		table.GetCells().Add(columnBand);
		// A 0.75 inner rule in the palette accent, on odd row bands only.
		columnBand.GetCellFormat().GetBorders().SetBorder(ElementKind3.Inside, DashStyle3.Single, new Color2(-11566659), 0.75, 0.0);
		columnBand.GetCellFormat().SetShading(new Color2(-5783586));
		ChartSeries topLeft = new ChartSeries(SeriesKind.TopLeftCell);
		table.GetCells().Add(topLeft);
		// The top-left corner is reset to white.
		topLeft.GetCellFormat().SetShading(Color2.White);
		return table;
	}

	/// <summary>
	/// Same seven-series layout as CreateHighlightChart. Base and band values match
	/// CreateOliveChart, and the grid and inner band rule use -4173747.
	/// </summary>
	private static IChart CreateOchreHighlightChart(DocumentModel document)
	{
		TableElement table = new TableElement(StringTable.GetString2(1268186599));
		table.AddChild((TableElement)document.alqm().adlo(ChartElementKind.RouteEmpty));
		table.GetTableFormat().SetForeColor(Color2.Black);
		table.GetRowFormat().SetSpaceAfter(0.0);
		table.GetRowFormat().SetLineSpacingRule(Alignment.Auto);
		table.GetRowFormat().SetLineSpacing(1.0);
		table.GetShadingFormat().SetRowBandSize(1);
		table.GetShadingFormat().SetColumnBandSize(1);
		table.GetShadingFormat().SetLeftIndent(0.0);
		table.GetShadingFormat().BorderSet().SetBorder(ElementKind3.All, DashStyle3.Single, new Color2(-4173747), 1.0, 0.0);
		table.GetShadingFormat().SetPadding(new Padding(5.4, 0.0, 5.4, 0.0));
		// Base shading shared with CreateOliveChart.
		table.GetBorderFormat().SetShading(new Color2(-1059886));
		ChartSeries header = new ChartSeries(SeriesKind.FirstRow);
		table.GetCells().Add(header);
		header.GetFont().SetBold(true);
		header.GetFont().SetForeColor(Color2.Black);
		// Header shading unique to this builder.
		header.GetCellFormat().SetShading(new Color2(-463379));
		ChartSeries totalRow = new ChartSeries(SeriesKind.LastRow);
		table.GetCells().Add(totalRow);
		totalRow.GetFont().SetBold(true);
		totalRow.GetFont().SetForeColor(Color2.Black);
		// A black 1.5 total row rule, the same in every highlight builder.
		totalRow.GetCellFormat().GetBorders().SetBorder(ElementKind3.Top, DashStyle3.Single, Color2.Black, 1.5, 0.0);
		totalRow.GetCellFormat().GetBorders().SetBorder(ElementKind3.All & ~ElementKind3.Top, DashStyle3.Nil, Color2.Empty, 0.0, 0.0);
		totalRow.GetCellFormat().SetShading(Color2.White);
		ChartSeries firstColumn = new ChartSeries(SeriesKind.FirstColumn);
		table.GetCells().Add(firstColumn);
		firstColumn.GetFont().SetBold(true);
		firstColumn.GetFont().SetForeColor(Color2.Black);
		// First column with no borders and white shading.
		firstColumn.GetCellFormat().GetBorders().SetBorder(ElementKind3.All, DashStyle3.Nil, Color2.Empty, 0.0, 0.0);
		firstColumn.GetCellFormat().SetShading(Color2.White);
		ChartSeries lastColumn = new ChartSeries(SeriesKind.LastColumn);
		table.GetCells().Add(lastColumn);
		// The last column is explicitly not bold.
		lastColumn.GetFont().SetBold(false);
		lastColumn.GetFont().SetForeColor(Color2.Black);
		lastColumn.GetCellFormat().GetBorders().SetBorder(ElementKind3.All, DashStyle3.Nil, Color2.Empty, 0.0, 0.0);
		// The last column's own shading.
		lastColumn.GetCellFormat().SetShading(new Color2(-861221));
		ChartSeries rowBand = new ChartSeries(SeriesKind.OddColumnBand);
		table.GetCells().Add(rowBand);
		// The band value is shared with CreateOliveChart.
		rowBand.GetCellFormat().SetShading(new Color2(-2119770));
		ChartSeries columnBand = new ChartSeries(SeriesKind.OddRowBand);
		table.GetCells().Add(columnBand);
		// A thin 0.75 inner rule in the accent on odd row bands only.
		columnBand.GetCellFormat().GetBorders().SetBorder(ElementKind3.Inside, DashStyle3.Single, new Color2(-4173747), 0.75, 0.0);
		columnBand.GetCellFormat().SetShading(new Color2(-2119770));
		ChartSeries topLeft = new ChartSeries(SeriesKind.TopLeftCell);
		table.GetCells().Add(topLeft);
		// The top-left corner is white.
		topLeft.GetCellFormat().SetShading(Color2.White);
		return table;
	}

	/// <summary>
	/// Same seven-series layout as CreateHighlightChart. Base and band values match
	/// CreateSandChart, and the accent -6571175 drives the grid and the inner band rule.
	/// </summary>
	private static IChart CreateRoseHighlightChart(DocumentModel document)
	{
		TableElement table = new TableElement(StringTable.GetString2(1268186599));
		table.AddChild((TableElement)document.alqm().adlo(ChartElementKind.RouteEmpty));
		table.GetTableFormat().SetForeColor(Color2.Black);
		table.GetRowFormat().SetSpaceAfter(0.0);
		table.GetRowFormat().SetLineSpacingRule(Alignment.Auto);
		table.GetRowFormat().SetLineSpacing(1.0);
		table.GetShadingFormat().SetRowBandSize(1);
		table.GetShadingFormat().SetColumnBandSize(1);
		table.GetShadingFormat().SetLeftIndent(0.0);
		table.GetShadingFormat().BorderSet().SetBorder(ElementKind3.All, DashStyle3.Single, new Color2(-6571175), 1.0, 0.0);
		table.GetShadingFormat().SetPadding(new Padding(5.4, 0.0, 5.4, 0.0));
		// Base shading shared with CreateSandChart.
		table.GetBorderFormat().SetShading(new Color2(-1642795));
		ChartSeries header = new ChartSeries(SeriesKind.FirstRow);
		table.GetCells().Add(header);
		header.GetFont().SetBold(true);
		header.GetFont().SetForeColor(Color2.Black);
		// Header shading specific to this palette.
		header.GetCellFormat().SetShading(new Color2(-657170));
		ChartSeries totalRow = new ChartSeries(SeriesKind.LastRow);
		table.GetCells().Add(totalRow);
		totalRow.GetFont().SetBold(true);
		totalRow.GetFont().SetForeColor(Color2.Black);
		// The black 1.5 total row rule, independent of the accent.
		totalRow.GetCellFormat().GetBorders().SetBorder(ElementKind3.Top, DashStyle3.Single, Color2.Black, 1.5, 0.0);
		totalRow.GetCellFormat().GetBorders().SetBorder(ElementKind3.All & ~ElementKind3.Top, DashStyle3.Nil, Color2.Empty, 0.0, 0.0);
		totalRow.GetCellFormat().SetShading(Color2.White);
		ChartSeries firstColumn = new ChartSeries(SeriesKind.FirstColumn);
		table.GetCells().Add(firstColumn);
		firstColumn.GetFont().SetBold(true);
		firstColumn.GetFont().SetForeColor(Color2.Black);
		// All edges of the first column are cleared.
		firstColumn.GetCellFormat().GetBorders().SetBorder(ElementKind3.All, DashStyle3.Nil, Color2.Empty, 0.0, 0.0);
		firstColumn.GetCellFormat().SetShading(Color2.White);
		ChartSeries lastColumn = new ChartSeries(SeriesKind.LastColumn);
		table.GetCells().Add(lastColumn);
		// The last column is explicitly not bold.
		lastColumn.GetFont().SetBold(false);
		lastColumn.GetFont().SetForeColor(Color2.Black);
		lastColumn.GetCellFormat().GetBorders().SetBorder(ElementKind3.All, DashStyle3.Nil, Color2.Empty, 0.0, 0.0);
		// The last column's own shading.
		lastColumn.GetCellFormat().SetShading(new Color2(-1379875));
		ChartSeries rowBand = new ChartSeries(SeriesKind.OddColumnBand);
		table.GetCells().Add(rowBand);
		// The band value is shared with CreateSandChart.
		rowBand.GetCellFormat().SetShading(new Color2(-3285588));
		ChartSeries columnBand = new ChartSeries(SeriesKind.OddRowBand);
		table.GetCells().Add(columnBand);
		// A 0.75 Inside rule on odd row bands.
		columnBand.GetCellFormat().GetBorders().SetBorder(ElementKind3.Inside, DashStyle3.Single, new Color2(-6571175), 0.75, 0.0);
		columnBand.GetCellFormat().SetShading(new Color2(-3285588));
		ChartSeries topLeft = new ChartSeries(SeriesKind.TopLeftCell);
		table.GetCells().Add(topLeft);
		// The top-left corner is white.
		topLeft.GetCellFormat().SetShading(Color2.White);
		return table;
	}

	/// <summary>
	/// Same seven-series layout as CreateHighlightChart. Base and band values match
	/// CreateMistChart, and the accent -8362846 is used for the grid and the inner band rule.
	/// </summary>
	private static IChart CreateSlateHighlightChart(DocumentModel document)
	{
		TableElement table = new TableElement(StringTable.GetString2(1268186599));
		table.AddChild((TableElement)document.alqm().adlo(ChartElementKind.RouteEmpty));
		table.GetTableFormat().SetForeColor(Color2.Black);
		table.GetRowFormat().SetSpaceAfter(0.0);
		table.GetRowFormat().SetLineSpacingRule(Alignment.Auto);
		table.GetRowFormat().SetLineSpacing(1.0);
		table.GetShadingFormat().SetRowBandSize(1);
		table.GetShadingFormat().SetColumnBandSize(1);
		table.GetShadingFormat().SetLeftIndent(0.0);
		table.GetShadingFormat().BorderSet().SetBorder(ElementKind3.All, DashStyle3.Single, new Color2(-8362846), 1.0, 0.0);
		table.GetShadingFormat().SetPadding(new Padding(5.4, 0.0, 5.4, 0.0));
		// Base shading shared with CreateMistChart.
		table.GetBorderFormat().SetShading(new Color2(-2107160));
		ChartSeries header = new ChartSeries(SeriesKind.FirstRow);
		table.GetCells().Add(header);
		header.GetFont().SetBold(true);
		header.GetFont().SetForeColor(Color2.Black);
		// Header shading specific to this palette.
		header.GetCellFormat().SetShading(new Color2(-856074));
		ChartSeries totalRow = new ChartSeries(SeriesKind.LastRow);
		table.GetCells().Add(totalRow);
		totalRow.GetFont().SetBold(true);
		totalRow.GetFont().SetForeColor(Color2.Black);
		// The black 1.5 total row rule.
		totalRow.GetCellFormat().GetBorders().SetBorder(ElementKind3.Top, DashStyle3.Single, Color2.Black, 1.5, 0.0);
		totalRow.GetCellFormat().GetBorders().SetBorder(ElementKind3.All & ~ElementKind3.Top, DashStyle3.Nil, Color2.Empty, 0.0, 0.0);
		totalRow.GetCellFormat().SetShading(Color2.White);
		ChartSeries firstColumn = new ChartSeries(SeriesKind.FirstColumn);
		table.GetCells().Add(firstColumn);
		firstColumn.GetFont().SetBold(true);
		firstColumn.GetFont().SetForeColor(Color2.Black);
		// The first column has no edges, only white shading.
		firstColumn.GetCellFormat().GetBorders().SetBorder(ElementKind3.All, DashStyle3.Nil, Color2.Empty, 0.0, 0.0);
		firstColumn.GetCellFormat().SetShading(Color2.White);
		ChartSeries lastColumn = new ChartSeries(SeriesKind.LastColumn);
		table.GetCells().Add(lastColumn);
		// The last column is explicitly not bold.
		lastColumn.GetFont().SetBold(false);
		lastColumn.GetFont().SetForeColor(Color2.Black);
		lastColumn.GetCellFormat().GetBorders().SetBorder(ElementKind3.All, DashStyle3.Nil, Color2.Empty, 0.0, 0.0);
		// The last column's own shading.
		lastColumn.GetCellFormat().SetShading(new Color2(-1712148));
		ChartSeries rowBand = new ChartSeries(SeriesKind.OddColumnBand);
		table.GetCells().Add(rowBand);
		// The band value is shared with CreateMistChart.
		rowBand.GetCellFormat().SetShading(new Color2(-4214320));
		ChartSeries columnBand = new ChartSeries(SeriesKind.OddRowBand);
		table.GetCells().Add(columnBand);
		// A 0.75 Inside rule in the accent on odd row bands.
		columnBand.GetCellFormat().GetBorders().SetBorder(ElementKind3.Inside, DashStyle3.Single, new Color2(-8362846), 0.75, 0.0);
		columnBand.GetCellFormat().SetShading(new Color2(-4214320));
		ChartSeries topLeft = new ChartSeries(SeriesKind.TopLeftCell);
		table.GetCells().Add(topLeft);
		// The top-left corner is white.
		topLeft.GetCellFormat().SetShading(Color2.White);
		return table;
	}

	/// <summary>
	/// Same seven-series layout as CreateHighlightChart. Base and band values match
	/// CreateStoneChart, and the accent -11817786 is used for the grid and the inner band rule.
	/// </summary>
	private static IChart CreatePlumHighlightChart(DocumentModel document)
	{
		TableElement table = new TableElement(StringTable.GetString2(1268186599));
		table.AddChild((TableElement)document.alqm().adlo(ChartElementKind.RouteEmpty));
		table.GetTableFormat().SetForeColor(Color2.Black);
		table.GetRowFormat().SetSpaceAfter(0.0);
		table.GetRowFormat().SetLineSpacingRule(Alignment.Auto);
		table.GetRowFormat().SetLineSpacing(1.0);
		table.GetShadingFormat().SetRowBandSize(1);
		table.GetShadingFormat().SetColumnBandSize(1);
		table.GetShadingFormat().SetLeftIndent(0.0);
		table.GetShadingFormat().BorderSet().SetBorder(ElementKind3.All, DashStyle3.Single, new Color2(-11817786), 1.0, 0.0);
		table.GetShadingFormat().SetPadding(new Padding(5.4, 0.0, 5.4, 0.0));
		// Base shading shared with CreateStoneChart.
		table.GetBorderFormat().SetShading(new Color2(-2954511));
		ChartSeries header = new ChartSeries(SeriesKind.FirstRow);
		table.GetCells().Add(header);
		header.GetFont().SetBold(true);
		header.GetFont().SetForeColor(Color2.Black);
		// Header shading specific to this palette.
		header.GetCellFormat().SetShading(new Color2(-1181959));
		ChartSeries totalRow = new ChartSeries(SeriesKind.LastRow);
		table.GetCells().Add(totalRow);
		totalRow.GetFont().SetBold(true);
		totalRow.GetFont().SetForeColor(Color2.Black);
		// The black 1.5 total row rule.
		totalRow.GetCellFormat().GetBorders().SetBorder(ElementKind3.Top, DashStyle3.Single, Color2.Black, 1.5, 0.0);
		totalRow.GetCellFormat().GetBorders().SetBorder(ElementKind3.All & ~ElementKind3.Top, DashStyle3.Nil, Color2.Empty, 0.0, 0.0);
		totalRow.GetCellFormat().SetShading(Color2.White);
		ChartSeries firstColumn = new ChartSeries(SeriesKind.FirstColumn);
		table.GetCells().Add(firstColumn);
		firstColumn.GetFont().SetBold(true);
		firstColumn.GetFont().SetForeColor(Color2.Black);
		// The first column has no edges, only white shading.
		firstColumn.GetCellFormat().GetBorders().SetBorder(ElementKind3.All, DashStyle3.Nil, Color2.Empty, 0.0, 0.0);
		firstColumn.GetCellFormat().SetShading(Color2.White);
		ChartSeries lastColumn = new ChartSeries(SeriesKind.LastColumn);
		table.GetCells().Add(lastColumn);
		// The last column is explicitly not bold.
		lastColumn.GetFont().SetBold(false);
		lastColumn.GetFont().SetForeColor(Color2.Black);
		lastColumn.GetCellFormat().GetBorders().SetBorder(ElementKind3.All, DashStyle3.Nil, Color2.Empty, 0.0, 0.0);
		// The last column's own shading.
		lastColumn.GetCellFormat().SetShading(new Color2(-2429197));
		ChartSeries rowBand = new ChartSeries(SeriesKind.OddColumnBand);
		table.GetCells().Add(rowBand);
		// The band value is shared with CreateStoneChart.
		rowBand.GetCellFormat().SetShading(new Color2(-5909022));
		ChartSeries columnBand = new ChartSeries(SeriesKind.OddRowBand);
		table.GetCells().Add(columnBand);
		// A 0.75 Inside rule in the accent on odd row bands.
		columnBand.GetCellFormat().GetBorders().SetBorder(ElementKind3.Inside, DashStyle3.Single, new Color2(-11817786), 0.75, 0.0);
		columnBand.GetCellFormat().SetShading(new Color2(-5909022));
		ChartSeries topLeft = new ChartSeries(SeriesKind.TopLeftCell);
		table.GetCells().Add(topLeft);
		// The top-left corner is white.
		topLeft.GetCellFormat().SetShading(Color2.White);
		return table;
	}
}
