internal static partial class ChartFactory
{
	/// <summary>
	/// Builds the plain preset for palette one. Each call returns a new TableElement, so a caller
	/// can change it without affecting presets built earlier. Palette-coloured borders here use
	/// Color2.Black, where the other palettes pass a literal colour.
	/// </summary>
	private static IChart CreatePaletteOneChart(DocumentModel document)
	{
		// Every preset in this file passes the same key, 1268186599, to StringTable.GetString2 for
		// the table name. The presets differ only in the colours they pass and in which series
		// they add.
		TableElement schema = new TableElement(StringTable.GetString2(1268186599));
		// The element returned by document.alqm().adlo for kind 24 is cast through object to
		// TableElement. If it is some other type, the cast throws InvalidCastException before any
		// format is set. This is the only place the method uses document.
		schema.AddChild((TableElement)(object)document.alqm().adlo((ChartElementKind)24));
		schema.GetTableFormat().SetForeColor(Color2.Black);
		schema.GetRowFormat().SetSpaceAfter(0.0);
		// The rule is passed as (Alignment)2 and paired with a spacing of 1.0 on the row format.
		// Both values are the same in every preset.
		schema.GetRowFormat().SetLineSpacingRule((Alignment)2);
		schema.GetRowFormat().SetLineSpacing(1.0);
		// Row and column band sizes, left indent, outer border and padding go on the shading
		// format, not the row format. Both band sizes are 1 in every preset.
		schema.GetShadingFormat().SetRowBandSize(1);
		schema.GetShadingFormat().SetColumnBandSize(1);
		schema.GetShadingFormat().SetLeftIndent(0.0);
		schema.GetShadingFormat().BorderSet().SetBorder((ElementKind3)10, (DashStyle3)3, Color2.Black, 1.0, 0.0);
		// Padding gets 5.4 in its first and third positions and 0.0 in the other two. Every preset
		// builds a new Padding with these same values.
		schema.GetShadingFormat().SetPadding(new Padding(5.4, 0.0, 5.4, 0.0));
		ChartSeries chart;
		// Series 7 is added first. In the plain presets it gets exactly two border calls and
		// nothing else: a palette border of kind 8 and a cleared border of kind 2.
		ChartSeries chart2 = new ChartSeries((SeriesKind)7);
		schema.GetCells().Add(chart2);
		chart2.GetCellFormat().GetBorders().SetBorder((ElementKind3)8, (DashStyle3)3, Color2.Black, 1.0, 0.0);
		// Cleared borders in these presets always pair Color2.Empty with width 0 and style -1.
		// Palette borders use style 3 at width 1 or 3.
		chart2.GetCellFormat().GetBorders().SetBorder((ElementKind3)2, (DashStyle3)(-1), Color2.Empty, 0.0, 0.0);
		// Series 8 is the only series in the plain presets given a font colour. The literal
		// -14726787 is the same in all seven plain presets whatever the palette. The layered
		// presets set no font colour at all.
		chart = new ChartSeries((SeriesKind)8);
		schema.GetCells().Add(chart);
		chart.GetFont().SetBold(true);
		chart.GetFont().SetForeColor(new Color2(-14726787));
		chart.GetCellFormat().GetBorders().SetBorder((ElementKind3)10, (DashStyle3)3, Color2.Black, 1.0, 0.0);
		ChartSeries chart3;
		// Note that chart4 is series 5 and chart3 is series 6, so the variable numbers do not
		// follow add order. Series 5 gets bold text only, with no border or shading. Series 6 gets
		// bold text plus a kind 10 palette border.
		ChartSeries chart4 = new ChartSeries((SeriesKind)5);
		schema.GetCells().Add(chart4);
		chart4.GetFont().SetBold(true);
		chart3 = new ChartSeries((SeriesKind)6);
		schema.GetCells().Add(chart3);
		chart3.GetFont().SetBold(true);
		chart3.GetCellFormat().GetBorders().SetBorder((ElementKind3)10, (DashStyle3)3, Color2.Black, 1.0, 0.0);
		ChartSeries chart5 = new ChartSeries((SeriesKind)3);
		schema.GetCells().Add(chart5);
		chart5.GetCellFormat().SetShading(new Color2(-4144960));
		ChartSeries chart6 = new ChartSeries((SeriesKind)1);
		schema.GetCells().Add(chart6);
		chart6.GetCellFormat().SetShading(new Color2(-4144960));
		// Six series are attached, in the order 7, 8, 5, 6, 3, 1, before the table is returned as
		// IChart. TableElement must implement IChart for this return to compile.
		return schema;
	}

	/// <summary>
	/// Builds the plain palette-two preset with the same steps, series and order as palette one. It
	/// passes -11566659 wherever palette one passes Color2.Black for a border, and -2891794 as the
	/// fill of series 3 and 1. Both literals come back in the palette-two layered preset.
	/// </summary>
	private static IChart CreatePaletteTwoChart(DocumentModel document)
	{
		TableElement schema = new TableElement(StringTable.GetString2(1268186599));
		schema.AddChild((TableElement)(object)document.alqm().adlo((ChartElementKind)24));
		schema.GetTableFormat().SetForeColor(Color2.Black);
		schema.GetRowFormat().SetSpaceAfter(0.0);
		schema.GetRowFormat().SetLineSpacingRule((Alignment)2);
		schema.GetRowFormat().SetLineSpacing(1.0);
		schema.GetShadingFormat().SetRowBandSize(1);
		schema.GetShadingFormat().SetColumnBandSize(1);
		schema.GetShadingFormat().SetLeftIndent(0.0);
		schema.GetShadingFormat().BorderSet().SetBorder((ElementKind3)10, (DashStyle3)3, new Color2(-11566659), 1.0, 0.0);
		schema.GetShadingFormat().SetPadding(new Padding(5.4, 0.0, 5.4, 0.0));
		ChartSeries chart;
		ChartSeries chart2 = new ChartSeries((SeriesKind)7);
		schema.GetCells().Add(chart2);
		chart2.GetCellFormat().GetBorders().SetBorder((ElementKind3)8, (DashStyle3)3, new Color2(-11566659), 1.0, 0.0);
		// The cleared kind 2 border is identical in every plain preset and does not depend on the
		// palette.
		chart2.GetCellFormat().GetBorders().SetBorder((ElementKind3)2, (DashStyle3)(-1), Color2.Empty, 0.0, 0.0);
		chart = new ChartSeries((SeriesKind)8);
		schema.GetCells().Add(chart);
		chart.GetFont().SetBold(true);
		// The font colour stays -14726787, the same as in palette one. It does not follow this
		// palette's border colour.
		chart.GetFont().SetForeColor(new Color2(-14726787));
		chart.GetCellFormat().GetBorders().SetBorder((ElementKind3)10, (DashStyle3)3, new Color2(-11566659), 1.0, 0.0);
		ChartSeries chart3;
		ChartSeries chart4 = new ChartSeries((SeriesKind)5);
		schema.GetCells().Add(chart4);
		chart4.GetFont().SetBold(true);
		chart3 = new ChartSeries((SeriesKind)6);
		schema.GetCells().Add(chart3);
		chart3.GetFont().SetBold(true);
		chart3.GetCellFormat().GetBorders().SetBorder((ElementKind3)10, (DashStyle3)3, new Color2(-11566659), 1.0, 0.0);
		ChartSeries chart5 = new ChartSeries((SeriesKind)3);
		schema.GetCells().Add(chart5);
		chart5.GetCellFormat().SetShading(new Color2(-2891794));
		ChartSeries chart6 = new ChartSeries((SeriesKind)1);
		schema.GetCells().Add(chart6);
		chart6.GetCellFormat().SetShading(new Color2(-2891794));
		return schema;
	}

	/// <summary>
	/// Builds the plain palette-three preset, which differs from palette two only in two literals.
	/// It uses -4173747 for the four palette borders and -1059886 for the fill of series 3 and 1.
	/// </summary>
	private static IChart CreatePaletteThreeChart(DocumentModel document)
	{
		TableElement schema = new TableElement(StringTable.GetString2(1268186599));
		schema.AddChild((TableElement)(object)document.alqm().adlo((ChartElementKind)24));
		schema.GetTableFormat().SetForeColor(Color2.Black);
		schema.GetRowFormat().SetSpaceAfter(0.0);
		schema.GetRowFormat().SetLineSpacingRule((Alignment)2);
		schema.GetRowFormat().SetLineSpacing(1.0);
		schema.GetShadingFormat().SetRowBandSize(1);
		schema.GetShadingFormat().SetColumnBandSize(1);
		schema.GetShadingFormat().SetLeftIndent(0.0);
		schema.GetShadingFormat().BorderSet().SetBorder((ElementKind3)10, (DashStyle3)3, new Color2(-4173747), 1.0, 0.0);
		schema.GetShadingFormat().SetPadding(new Padding(5.4, 0.0, 5.4, 0.0));
		ChartSeries chart;
		ChartSeries chart2 = new ChartSeries((SeriesKind)7);
		schema.GetCells().Add(chart2);
		// Series 7 takes the palette colour on kind 8 and has kind 2 cleared on the next line.
		// These two calls are its only settings in the plain presets.
		chart2.GetCellFormat().GetBorders().SetBorder((ElementKind3)8, (DashStyle3)3, new Color2(-4173747), 1.0, 0.0);
		chart2.GetCellFormat().GetBorders().SetBorder((ElementKind3)2, (DashStyle3)(-1), Color2.Empty, 0.0, 0.0);
		chart = new ChartSeries((SeriesKind)8);
		schema.GetCells().Add(chart);
		chart.GetFont().SetBold(true);
		chart.GetFont().SetForeColor(new Color2(-14726787));
		chart.GetCellFormat().GetBorders().SetBorder((ElementKind3)10, (DashStyle3)3, new Color2(-4173747), 1.0, 0.0);
		ChartSeries chart3;
		ChartSeries chart4 = new ChartSeries((SeriesKind)5);
		schema.GetCells().Add(chart4);
		// Series 5 is bold and borderless here, as in every plain preset. Only series 8 and 6
		// carry the kind 10 palette border.
		chart4.GetFont().SetBold(true);
		chart3 = new ChartSeries((SeriesKind)6);
		schema.GetCells().Add(chart3);
		chart3.GetFont().SetBold(true);
		chart3.GetCellFormat().GetBorders().SetBorder((ElementKind3)10, (DashStyle3)3, new Color2(-4173747), 1.0, 0.0);
		ChartSeries chart5 = new ChartSeries((SeriesKind)3);
		schema.GetCells().Add(chart5);
		chart5.GetCellFormat().SetShading(new Color2(-1059886));
		ChartSeries chart6 = new ChartSeries((SeriesKind)1);
		schema.GetCells().Add(chart6);
		chart6.GetCellFormat().SetShading(new Color2(-1059886));
		return schema;
	}

	/// <summary>
	/// Builds the plain palette-four preset, with -6571175 on the four palette borders and -1642795
	/// as the fill of series 3 and 1. The rest is identical to the other plain presets.
	/// </summary>
	private static IChart CreatePaletteFourChart(DocumentModel document)
	{
		TableElement schema = new TableElement(StringTable.GetString2(1268186599));
		schema.AddChild((TableElement)(object)document.alqm().adlo((ChartElementKind)24));
		schema.GetTableFormat().SetForeColor(Color2.Black);
		schema.GetRowFormat().SetSpaceAfter(0.0);
		schema.GetRowFormat().SetLineSpacingRule((Alignment)2);
		schema.GetRowFormat().SetLineSpacing(1.0);
		schema.GetShadingFormat().SetRowBandSize(1);
		schema.GetShadingFormat().SetColumnBandSize(1);
		schema.GetShadingFormat().SetLeftIndent(0.0);
		schema.GetShadingFormat().BorderSet().SetBorder((ElementKind3)10, (DashStyle3)3, new Color2(-6571175), 1.0, 0.0);
		schema.GetShadingFormat().SetPadding(new Padding(5.4, 0.0, 5.4, 0.0));
		ChartSeries chart;
		ChartSeries chart2 = new ChartSeries((SeriesKind)7);
		schema.GetCells().Add(chart2);
		chart2.GetCellFormat().GetBorders().SetBorder((ElementKind3)8, (DashStyle3)3, new Color2(-6571175), 1.0, 0.0);
		chart2.GetCellFormat().GetBorders().SetBorder((ElementKind3)2, (DashStyle3)(-1), Color2.Empty, 0.0, 0.0);
		chart = new ChartSeries((SeriesKind)8);
		schema.GetCells().Add(chart);
		chart.GetFont().SetBold(true);
		// Series 8 keeps the shared -14726787 font colour while its kind 10 border on the next
		// line switches to the palette colour.
		chart.GetFont().SetForeColor(new Color2(-14726787));
		chart.GetCellFormat().GetBorders().SetBorder((ElementKind3)10, (DashStyle3)3, new Color2(-6571175), 1.0, 0.0);
		ChartSeries chart3;
		ChartSeries chart4 = new ChartSeries((SeriesKind)5);
		schema.GetCells().Add(chart4);
		chart4.GetFont().SetBold(true);
		chart3 = new ChartSeries((SeriesKind)6);
		schema.GetCells().Add(chart3);
		chart3.GetFont().SetBold(true);
		chart3.GetCellFormat().GetBorders().SetBorder((ElementKind3)10, (DashStyle3)3, new Color2(-6571175), 1.0, 0.0);
		ChartSeries chart5 = new ChartSeries((SeriesKind)3);
		schema.GetCells().Add(chart5);
		chart5.GetCellFormat().SetShading(new Color2(-1642795));
		ChartSeries chart6 = new ChartSeries((SeriesKind)1);
		schema.GetCells().Add(chart6);
		chart6.GetCellFormat().SetShading(new Color2(-1642795));
		return schema;
	}

	/// <summary>
	/// Builds the plain palette-five preset, with -8362846 on the four palette borders and -2107160
	/// as the fill of series 3 and 1. Table, row and series settings match the other plain presets.
	/// </summary>
	private static IChart CreatePaletteFiveChart(DocumentModel document)
	{
		TableElement schema = new TableElement(StringTable.GetString2(1268186599));
		schema.AddChild((TableElement)(object)document.alqm().adlo((ChartElementKind)24));
		schema.GetTableFormat().SetForeColor(Color2.Black);
		schema.GetRowFormat().SetSpaceAfter(0.0);
		schema.GetRowFormat().SetLineSpacingRule((Alignment)2);
		schema.GetRowFormat().SetLineSpacing(1.0);
		schema.GetShadingFormat().SetRowBandSize(1);
		schema.GetShadingFormat().SetColumnBandSize(1);
		schema.GetShadingFormat().SetLeftIndent(0.0);
		schema.GetShadingFormat().BorderSet().SetBorder((ElementKind3)10, (DashStyle3)3, new Color2(-8362846), 1.0, 0.0);
		schema.GetShadingFormat().SetPadding(new Padding(5.4, 0.0, 5.4, 0.0));
		ChartSeries chart;
		ChartSeries chart2 = new ChartSeries((SeriesKind)7);
		schema.GetCells().Add(chart2);
		chart2.GetCellFormat().GetBorders().SetBorder((ElementKind3)8, (DashStyle3)3, new Color2(-8362846), 1.0, 0.0);
		chart2.GetCellFormat().GetBorders().SetBorder((ElementKind3)2, (DashStyle3)(-1), Color2.Empty, 0.0, 0.0);
		chart = new ChartSeries((SeriesKind)8);
		schema.GetCells().Add(chart);
		chart.GetFont().SetBold(true);
		chart.GetFont().SetForeColor(new Color2(-14726787));
		chart.GetCellFormat().GetBorders().SetBorder((ElementKind3)10, (DashStyle3)3, new Color2(-8362846), 1.0, 0.0);
		ChartSeries chart3;
		ChartSeries chart4 = new ChartSeries((SeriesKind)5);
		schema.GetCells().Add(chart4);
		chart4.GetFont().SetBold(true);
		chart3 = new ChartSeries((SeriesKind)6);
		schema.GetCells().Add(chart3);
		// Series 6 is bold and carries a kind 10 border, while series 5, added just before it, is
		// only bold.
		chart3.GetFont().SetBold(true);
		chart3.GetCellFormat().GetBorders().SetBorder((ElementKind3)10, (DashStyle3)3, new Color2(-8362846), 1.0, 0.0);
		ChartSeries chart5 = new ChartSeries((SeriesKind)3);
		schema.GetCells().Add(chart5);
		chart5.GetCellFormat().SetShading(new Color2(-2107160));
		ChartSeries chart6 = new ChartSeries((SeriesKind)1);
		schema.GetCells().Add(chart6);
		chart6.GetCellFormat().SetShading(new Color2(-2107160));
		return schema;
	}

	/// <summary>
	/// Builds the plain palette-six preset, with -11817786 on the four palette borders and -2954511
	/// as the fill of series 3 and 1.
	/// </summary>
	private static IChart CreatePaletteSixChart(DocumentModel document)
	{
		TableElement schema = new TableElement(StringTable.GetString2(1268186599));
		schema.AddChild((TableElement)(object)document.alqm().adlo((ChartElementKind)24));
		schema.GetTableFormat().SetForeColor(Color2.Black);
		schema.GetRowFormat().SetSpaceAfter(0.0);
		schema.GetRowFormat().SetLineSpacingRule((Alignment)2);
		schema.GetRowFormat().SetLineSpacing(1.0);
		schema.GetShadingFormat().SetRowBandSize(1);
		schema.GetShadingFormat().SetColumnBandSize(1);
		schema.GetShadingFormat().SetLeftIndent(0.0);
		schema.GetShadingFormat().BorderSet().SetBorder((ElementKind3)10, (DashStyle3)3, new Color2(-11817786), 1.0, 0.0);
		schema.GetShadingFormat().SetPadding(new Padding(5.4, 0.0, 5.4, 0.0));
		ChartSeries chart;
		ChartSeries chart2 = new ChartSeries((SeriesKind)7);
		schema.GetCells().Add(chart2);
		chart2.GetCellFormat().GetBorders().SetBorder((ElementKind3)8, (DashStyle3)3, new Color2(-11817786), 1.0, 0.0);
		chart2.GetCellFormat().GetBorders().SetBorder((ElementKind3)2, (DashStyle3)(-1), Color2.Empty, 0.0, 0.0);
		chart = new ChartSeries((SeriesKind)8);
		schema.GetCells().Add(chart);
		chart.GetFont().SetBold(true);
		chart.GetFont().SetForeColor(new Color2(-14726787));
		chart.GetCellFormat().GetBorders().SetBorder((ElementKind3)10, (DashStyle3)3, new Color2(-11817786), 1.0, 0.0);
		ChartSeries chart3;
		ChartSeries chart4 = new ChartSeries((SeriesKind)5);
		schema.GetCells().Add(chart4);
		chart4.GetFont().SetBold(true);
		chart3 = new ChartSeries((SeriesKind)6);
		schema.GetCells().Add(chart3);
		chart3.GetFont().SetBold(true);
		chart3.GetCellFormat().GetBorders().SetBorder((ElementKind3)10, (DashStyle3)3, new Color2(-11817786), 1.0, 0.0);
		ChartSeries chart5 = new ChartSeries((SeriesKind)3);
		schema.GetCells().Add(chart5);
		chart5.GetCellFormat().SetShading(new Color2(-2954511));
		ChartSeries chart6 = new ChartSeries((SeriesKind)1);
		schema.GetCells().Add(chart6);
		chart6.GetCellFormat().SetShading(new Color2(-2954511));
		return schema;
	}

	/// <summary>
	/// Builds the plain palette-seven preset, with -551354 on the four palette borders and -138032
	/// as the fill of series 3 and 1. Every other step matches the plain palette-one preset.
	/// </summary>
	private static IChart CreatePaletteSevenChart(DocumentModel document)
	{
		TableElement schema = new TableElement(StringTable.GetString2(1268186599));
		schema.AddChild((TableElement)(object)document.alqm().adlo((ChartElementKind)24));
		schema.GetTableFormat().SetForeColor(Color2.Black);
		schema.GetRowFormat().SetSpaceAfter(0.0);
		schema.GetRowFormat().SetLineSpacingRule((Alignment)2);
		schema.GetRowFormat().SetLineSpacing(1.0);
		schema.GetShadingFormat().SetRowBandSize(1);
		schema.GetShadingFormat().SetColumnBandSize(1);
		schema.GetShadingFormat().SetLeftIndent(0.0);
		schema.GetShadingFormat().BorderSet().SetBorder((ElementKind3)10, (DashStyle3)3, new Color2(-551354), 1.0, 0.0);
		schema.GetShadingFormat().SetPadding(new Padding(5.4, 0.0, 5.4, 0.0));
		ChartSeries chart;
		ChartSeries chart2 = new ChartSeries((SeriesKind)7);
		schema.GetCells().Add(chart2);
		chart2.GetCellFormat().GetBorders().SetBorder((ElementKind3)8, (DashStyle3)3, new Color2(-551354), 1.0, 0.0);
		chart2.GetCellFormat().GetBorders().SetBorder((ElementKind3)2, (DashStyle3)(-1), Color2.Empty, 0.0, 0.0);
		chart = new ChartSeries((SeriesKind)8);
		schema.GetCells().Add(chart);
		chart.GetFont().SetBold(true);
		chart.GetFont().SetForeColor(new Color2(-14726787));
		chart.GetCellFormat().GetBorders().SetBorder((ElementKind3)10, (DashStyle3)3, new Color2(-551354), 1.0, 0.0);
		ChartSeries chart3;
		ChartSeries chart4 = new ChartSeries((SeriesKind)5);
		schema.GetCells().Add(chart4);
		chart4.GetFont().SetBold(true);
		chart3 = new ChartSeries((SeriesKind)6);
		schema.GetCells().Add(chart3);
		chart3.GetFont().SetBold(true);
		chart3.GetCellFormat().GetBorders().SetBorder((ElementKind3)10, (DashStyle3)3, new Color2(-551354), 1.0, 0.0);
		ChartSeries chart5 = new ChartSeries((SeriesKind)3);
		schema.GetCells().Add(chart5);
		chart5.GetCellFormat().SetShading(new Color2(-138032));
		ChartSeries chart6 = new ChartSeries((SeriesKind)1);
		schema.GetCells().Add(chart6);
		chart6.GetCellFormat().SetShading(new Color2(-138032));
		return schema;
	}

	/// <summary>
	/// Layered preset for palette one. It starts from the same table, row and shading settings as
	/// the plain preset. It differs in four ways: outer border kind 15 instead of 10, a 12-point
	/// font and 3-wide border on kind 7, a Color2.White fill on kinds 7, 8, 5, 6 and 9, and
	/// two extra series, 9 and 11. Colours match the plain palette-one preset.
	/// </summary>
	private static IChart CreatePaletteOneLayeredChart(DocumentModel document)
	{
		TableElement schema = new TableElement(StringTable.GetString2(1268186599));
		schema.AddChild((TableElement)(object)document.alqm().adlo((ChartElementKind)24));
		schema.GetTableFormat().SetForeColor(Color2.Black);
		schema.GetRowFormat().SetSpaceAfter(0.0);
		schema.GetRowFormat().SetLineSpacingRule((Alignment)2);
		schema.GetRowFormat().SetLineSpacing(1.0);
		schema.GetShadingFormat().SetRowBandSize(1);
		schema.GetShadingFormat().SetColumnBandSize(1);
		schema.GetShadingFormat().SetLeftIndent(0.0);
		// Kind 15 takes the place of the plain presets' kind 10, keeping the same style, width,
		// colour and final 0.0.
		schema.GetShadingFormat().BorderSet().SetBorder((ElementKind3)15, (DashStyle3)3, Color2.Black, 1.0, 0.0);
		schema.GetShadingFormat().SetPadding(new Padding(5.4, 0.0, 5.4, 0.0));
		// Variables here are numbered in add order: chart2 is series 7, chart3 series 8, chart4
		// series 5, chart5 series 6, chart6 series 3, chart7 series 1, chart8 series 9 and chart9
		// series 11. The same name can point to a different series in a plain preset, so check the
		// SeriesKind before copying a line between the two groups.
		ChartSeries chart2 = new ChartSeries((SeriesKind)7);
		schema.GetCells().Add(chart2);
		// This is the only SetFontSize call in the file. No layered series is made bold or given a
		// font colour, unlike series 8, 5 and 6 in the plain presets.
		chart2.GetFont().SetFontSize(12.0);
		// 3.0 is the only border width in the file other than 1.0 and 0.0, and it is used only on
		// this kind 8 border of series 7 in the layered presets.
		chart2.GetCellFormat().GetBorders().SetBorder((ElementKind3)8, (DashStyle3)3, Color2.Black, 3.0, 0.0);
		// Series 7, 8, 5 and 6 each pair one palette border with one cleared border. The pairs of
		// kinds are 8 and 55, 2 and 61, 4 and 59, and 1 and 62.
		chart2.GetCellFormat().GetBorders().SetBorder((ElementKind3)55, (DashStyle3)(-1), Color2.Empty, 0.0, 0.0);
		chart2.GetCellFormat().SetShading(Color2.White);
		ChartSeries chart3 = new ChartSeries((SeriesKind)8);
		schema.GetCells().Add(chart3);
		// Series 8 takes its palette border on kind 2, the kind that series 7 clears in the plain
		// presets, and no longer uses kind 10.
		chart3.GetCellFormat().GetBorders().SetBorder((ElementKind3)2, (DashStyle3)3, Color2.Black, 1.0, 0.0);
		chart3.GetCellFormat().GetBorders().SetBorder((ElementKind3)61, (DashStyle3)(-1), Color2.Empty, 0.0, 0.0);
		chart3.GetCellFormat().SetShading(Color2.White);
		ChartSeries chart4 = new ChartSeries((SeriesKind)5);
		schema.GetCells().Add(chart4);
		// Series 5 gets a kind 4 palette border here, whereas in the plain presets it has no
		// border at all.
		chart4.GetCellFormat().GetBorders().SetBorder((ElementKind3)4, (DashStyle3)3, Color2.Black, 1.0, 0.0);
		chart4.GetCellFormat().GetBorders().SetBorder((ElementKind3)59, (DashStyle3)(-1), Color2.Empty, 0.0, 0.0);
		chart4.GetCellFormat().SetShading(Color2.White);
		ChartSeries chart5 = new ChartSeries((SeriesKind)6);
		schema.GetCells().Add(chart5);
		// Series 6 uses kind 1 for its palette border, instead of the kind 10 it receives in the
		// plain presets.
		chart5.GetCellFormat().GetBorders().SetBorder((ElementKind3)1, (DashStyle3)3, Color2.Black, 1.0, 0.0);
		chart5.GetCellFormat().GetBorders().SetBorder((ElementKind3)62, (DashStyle3)(-1), Color2.Empty, 0.0, 0.0);
		chart5.GetCellFormat().SetShading(Color2.White);
		ChartSeries chart6 = new ChartSeries((SeriesKind)3);
		schema.GetCells().Add(chart6);
		chart6.GetCellFormat().GetBorders().SetBorder((ElementKind3)53, (DashStyle3)(-1), Color2.Empty, 0.0, 0.0);
		chart6.GetCellFormat().SetShading(new Color2(-4144960));
		ChartSeries chart7 = new ChartSeries((SeriesKind)1);
		schema.GetCells().Add(chart7);
		chart7.GetCellFormat().GetBorders().SetBorder((ElementKind3)58, (DashStyle3)(-1), Color2.Empty, 0.0, 0.0);
		chart7.GetCellFormat().SetShading(new Color2(-4144960));
		// Series 9 is not added by any plain preset. It receives only the white fill.
		ChartSeries chart8 = new ChartSeries((SeriesKind)9);
		schema.GetCells().Add(chart8);
		chart8.GetCellFormat().SetShading(Color2.White);
		// Series 11 is the last of the eight series and gets only a cleared kind 2 border, with no
		// shading.
		ChartSeries chart9 = new ChartSeries((SeriesKind)11);
		schema.GetCells().Add(chart9);
		chart9.GetCellFormat().GetBorders().SetBorder((ElementKind3)2, (DashStyle3)(-1), Color2.Empty, 0.0, 0.0);
		// The table carries eight series in the order 7, 8, 5, 6, 3, 1, 9, 11.
		return schema;
	}

	/// <summary>
	/// Builds the layered palette-two preset, identical in structure to layered palette one. Every
	/// Color2.Black border becomes -11566659, and the fill of series 3 and 1 becomes -2891794,
	/// matching the plain palette-two preset.
	/// </summary>
	private static IChart CreatePaletteTwoLayeredChart(DocumentModel document)
	{
		TableElement schema = new TableElement(StringTable.GetString2(1268186599));
		schema.AddChild((TableElement)(object)document.alqm().adlo((ChartElementKind)24));
		schema.GetTableFormat().SetForeColor(Color2.Black);
		schema.GetRowFormat().SetSpaceAfter(0.0);
		schema.GetRowFormat().SetLineSpacingRule((Alignment)2);
		schema.GetRowFormat().SetLineSpacing(1.0);
		schema.GetShadingFormat().SetRowBandSize(1);
		schema.GetShadingFormat().SetColumnBandSize(1);
		schema.GetShadingFormat().SetLeftIndent(0.0);
		schema.GetShadingFormat().BorderSet().SetBorder((ElementKind3)15, (DashStyle3)3, new Color2(-11566659), 1.0, 0.0);
		schema.GetShadingFormat().SetPadding(new Padding(5.4, 0.0, 5.4, 0.0));
		ChartSeries chart2 = new ChartSeries((SeriesKind)7);
		schema.GetCells().Add(chart2);
		chart2.GetFont().SetFontSize(12.0);
		// The kind 8 border keeps width 3.0 in every layered preset; only its colour varies by
		// palette.
		chart2.GetCellFormat().GetBorders().SetBorder((ElementKind3)8, (DashStyle3)3, new Color2(-11566659), 3.0, 0.0);
		chart2.GetCellFormat().GetBorders().SetBorder((ElementKind3)55, (DashStyle3)(-1), Color2.Empty, 0.0, 0.0);
		chart2.GetCellFormat().SetShading(Color2.White);
		ChartSeries chart3 = new ChartSeries((SeriesKind)8);
		schema.GetCells().Add(chart3);
		chart3.GetCellFormat().GetBorders().SetBorder((ElementKind3)2, (DashStyle3)3, new Color2(-11566659), 1.0, 0.0);
		chart3.GetCellFormat().GetBorders().SetBorder((ElementKind3)61, (DashStyle3)(-1), Color2.Empty, 0.0, 0.0);
		chart3.GetCellFormat().SetShading(Color2.White);
		ChartSeries chart4 = new ChartSeries((SeriesKind)5);
		schema.GetCells().Add(chart4);
		chart4.GetCellFormat().GetBorders().SetBorder((ElementKind3)4, (DashStyle3)3, new Color2(-11566659), 1.0, 0.0);
		chart4.GetCellFormat().GetBorders().SetBorder((ElementKind3)59, (DashStyle3)(-1), Color2.Empty, 0.0, 0.0);
		chart4.GetCellFormat().SetShading(Color2.White);
		ChartSeries chart5 = new ChartSeries((SeriesKind)6);
		schema.GetCells().Add(chart5);
		chart5.GetCellFormat().GetBorders().SetBorder((ElementKind3)1, (DashStyle3)3, new Color2(-11566659), 1.0, 0.0);
		chart5.GetCellFormat().GetBorders().SetBorder((ElementKind3)62, (DashStyle3)(-1), Color2.Empty, 0.0, 0.0);
		chart5.GetCellFormat().SetShading(Color2.White);
		ChartSeries chart6 = new ChartSeries((SeriesKind)3);
		schema.GetCells().Add(chart6);
		chart6.GetCellFormat().GetBorders().SetBorder((ElementKind3)53, (DashStyle3)(-1), Color2.Empty, 0.0, 0.0);
		// -2891794 is the same fill the plain palette-two preset gives series 3 and 1.
		chart6.GetCellFormat().SetShading(new Color2(-2891794));
		ChartSeries chart7 = new ChartSeries((SeriesKind)1);
		schema.GetCells().Add(chart7);
		chart7.GetCellFormat().GetBorders().SetBorder((ElementKind3)58, (DashStyle3)(-1), Color2.Empty, 0.0, 0.0);
		chart7.GetCellFormat().SetShading(new Color2(-2891794));
		// Series 9 and 11 are set the same way in every layered preset and do not depend on the
		// palette.
		ChartSeries chart8 = new ChartSeries((SeriesKind)9);
		schema.GetCells().Add(chart8);
		chart8.GetCellFormat().SetShading(Color2.White);
		ChartSeries chart9 = new ChartSeries((SeriesKind)11);
		schema.GetCells().Add(chart9);
		chart9.GetCellFormat().GetBorders().SetBorder((ElementKind3)2, (DashStyle3)(-1), Color2.Empty, 0.0, 0.0);
		return schema;
	}

	/// <summary>
	/// Builds the layered palette-three preset, with -4173747 on its five palette borders and
	/// -1059886 as the fill of series 3 and 1. Both values are taken from the plain palette-three
	/// preset.
	/// </summary>
	private static IChart CreatePaletteThreeLayeredChart(DocumentModel document)
	{
		TableElement schema = new TableElement(StringTable.GetString2(1268186599));
		schema.AddChild((TableElement)(object)document.alqm().adlo((ChartElementKind)24));
		schema.GetTableFormat().SetForeColor(Color2.Black);
		schema.GetRowFormat().SetSpaceAfter(0.0);
		schema.GetRowFormat().SetLineSpacingRule((Alignment)2);
		schema.GetRowFormat().SetLineSpacing(1.0);
		schema.GetShadingFormat().SetRowBandSize(1);
		schema.GetShadingFormat().SetColumnBandSize(1);
		schema.GetShadingFormat().SetLeftIndent(0.0);
		schema.GetShadingFormat().BorderSet().SetBorder((ElementKind3)15, (DashStyle3)3, new Color2(-4173747), 1.0, 0.0);
		schema.GetShadingFormat().SetPadding(new Padding(5.4, 0.0, 5.4, 0.0));
		ChartSeries chart2 = new ChartSeries((SeriesKind)7);
		schema.GetCells().Add(chart2);
		chart2.GetFont().SetFontSize(12.0);
		chart2.GetCellFormat().GetBorders().SetBorder((ElementKind3)8, (DashStyle3)3, new Color2(-4173747), 3.0, 0.0);
		// The cleared kinds 55, 61, 59 and 62 differ from the palette kinds they are paired with
		// on the same series.
		chart2.GetCellFormat().GetBorders().SetBorder((ElementKind3)55, (DashStyle3)(-1), Color2.Empty, 0.0, 0.0);
		chart2.GetCellFormat().SetShading(Color2.White);
		ChartSeries chart3 = new ChartSeries((SeriesKind)8);
		schema.GetCells().Add(chart3);
		chart3.GetCellFormat().GetBorders().SetBorder((ElementKind3)2, (DashStyle3)3, new Color2(-4173747), 1.0, 0.0);
		chart3.GetCellFormat().GetBorders().SetBorder((ElementKind3)61, (DashStyle3)(-1), Color2.Empty, 0.0, 0.0);
		chart3.GetCellFormat().SetShading(Color2.White);
		ChartSeries chart4 = new ChartSeries((SeriesKind)5);
		schema.GetCells().Add(chart4);
		chart4.GetCellFormat().GetBorders().SetBorder((ElementKind3)4, (DashStyle3)3, new Color2(-4173747), 1.0, 0.0);
		chart4.GetCellFormat().GetBorders().SetBorder((ElementKind3)59, (DashStyle3)(-1), Color2.Empty, 0.0, 0.0);
		chart4.GetCellFormat().SetShading(Color2.White);
		ChartSeries chart5 = new ChartSeries((SeriesKind)6);
		schema.GetCells().Add(chart5);
		chart5.GetCellFormat().GetBorders().SetBorder((ElementKind3)1, (DashStyle3)3, new Color2(-4173747), 1.0, 0.0);
		chart5.GetCellFormat().GetBorders().SetBorder((ElementKind3)62, (DashStyle3)(-1), Color2.Empty, 0.0, 0.0);
		chart5.GetCellFormat().SetShading(Color2.White);
		ChartSeries chart6 = new ChartSeries((SeriesKind)3);
		schema.GetCells().Add(chart6);
		chart6.GetCellFormat().GetBorders().SetBorder((ElementKind3)53, (DashStyle3)(-1), Color2.Empty, 0.0, 0.0);
		chart6.GetCellFormat().SetShading(new Color2(-1059886));
		ChartSeries chart7 = new ChartSeries((SeriesKind)1);
		schema.GetCells().Add(chart7);
		chart7.GetCellFormat().GetBorders().SetBorder((ElementKind3)58, (DashStyle3)(-1), Color2.Empty, 0.0, 0.0);
		chart7.GetCellFormat().SetShading(new Color2(-1059886));
		ChartSeries chart8 = new ChartSeries((SeriesKind)9);
		schema.GetCells().Add(chart8);
		chart8.GetCellFormat().SetShading(Color2.White);
		ChartSeries chart9 = new ChartSeries((SeriesKind)11);
		schema.GetCells().Add(chart9);
		chart9.GetCellFormat().GetBorders().SetBorder((ElementKind3)2, (DashStyle3)(-1), Color2.Empty, 0.0, 0.0);
		return schema;
	}

	/// <summary>
	/// Builds the layered palette-four preset. It uses -6571175 for the five palette borders and
	/// -1642795 for the fill of series 3 and 1, the same pair as the plain palette-four preset.
	/// </summary>
	private static IChart CreatePaletteFourLayeredChart(DocumentModel document)
	{
		TableElement schema = new TableElement(StringTable.GetString2(1268186599));
		schema.AddChild((TableElement)(object)document.alqm().adlo((ChartElementKind)24));
		schema.GetTableFormat().SetForeColor(Color2.Black);
		schema.GetRowFormat().SetSpaceAfter(0.0);
		schema.GetRowFormat().SetLineSpacingRule((Alignment)2);
		schema.GetRowFormat().SetLineSpacing(1.0);
		schema.GetShadingFormat().SetRowBandSize(1);
		schema.GetShadingFormat().SetColumnBandSize(1);
		schema.GetShadingFormat().SetLeftIndent(0.0);
		schema.GetShadingFormat().BorderSet().SetBorder((ElementKind3)15, (DashStyle3)3, new Color2(-6571175), 1.0, 0.0);
		schema.GetShadingFormat().SetPadding(new Padding(5.4, 0.0, 5.4, 0.0));
		ChartSeries chart2 = new ChartSeries((SeriesKind)7);
		schema.GetCells().Add(chart2);
		chart2.GetFont().SetFontSize(12.0);
		chart2.GetCellFormat().GetBorders().SetBorder((ElementKind3)8, (DashStyle3)3, new Color2(-6571175), 3.0, 0.0);
		chart2.GetCellFormat().GetBorders().SetBorder((ElementKind3)55, (DashStyle3)(-1), Color2.Empty, 0.0, 0.0);
		chart2.GetCellFormat().SetShading(Color2.White);
		ChartSeries chart3 = new ChartSeries((SeriesKind)8);
		schema.GetCells().Add(chart3);
		chart3.GetCellFormat().GetBorders().SetBorder((ElementKind3)2, (DashStyle3)3, new Color2(-6571175), 1.0, 0.0);
		chart3.GetCellFormat().GetBorders().SetBorder((ElementKind3)61, (DashStyle3)(-1), Color2.Empty, 0.0, 0.0);
		chart3.GetCellFormat().SetShading(Color2.White);
		ChartSeries chart4 = new ChartSeries((SeriesKind)5);
		schema.GetCells().Add(chart4);
		chart4.GetCellFormat().GetBorders().SetBorder((ElementKind3)4, (DashStyle3)3, new Color2(-6571175), 1.0, 0.0);
		chart4.GetCellFormat().GetBorders().SetBorder((ElementKind3)59, (DashStyle3)(-1), Color2.Empty, 0.0, 0.0);
		chart4.GetCellFormat().SetShading(Color2.White);
		ChartSeries chart5 = new ChartSeries((SeriesKind)6);
		schema.GetCells().Add(chart5);
		chart5.GetCellFormat().GetBorders().SetBorder((ElementKind3)1, (DashStyle3)3, new Color2(-6571175), 1.0, 0.0);
		chart5.GetCellFormat().GetBorders().SetBorder((ElementKind3)62, (DashStyle3)(-1), Color2.Empty, 0.0, 0.0);
		chart5.GetCellFormat().SetShading(Color2.White);
		ChartSeries chart6 = new ChartSeries((SeriesKind)3);
		schema.GetCells().Add(chart6);
		chart6.GetCellFormat().GetBorders().SetBorder((ElementKind3)53, (DashStyle3)(-1), Color2.Empty, 0.0, 0.0);
		chart6.GetCellFormat().SetShading(new Color2(-1642795));
		ChartSeries chart7 = new ChartSeries((SeriesKind)1);
		schema.GetCells().Add(chart7);
		chart7.GetCellFormat().GetBorders().SetBorder((ElementKind3)58, (DashStyle3)(-1), Color2.Empty, 0.0, 0.0);
		chart7.GetCellFormat().SetShading(new Color2(-1642795));
		ChartSeries chart8 = new ChartSeries((SeriesKind)9);
		schema.GetCells().Add(chart8);
		chart8.GetCellFormat().SetShading(Color2.White);
		ChartSeries chart9 = new ChartSeries((SeriesKind)11);
		schema.GetCells().Add(chart9);
		chart9.GetCellFormat().GetBorders().SetBorder((ElementKind3)2, (DashStyle3)(-1), Color2.Empty, 0.0, 0.0);
		return schema;
	}

	/// <summary>
	/// Builds the layered palette-five preset, with -8362846 on the five palette borders and
	/// -2107160 as the fill of series 3 and 1, matching the plain palette-five preset.
	/// </summary>
	private static IChart CreatePaletteFiveLayeredChart(DocumentModel document)
	{
		TableElement schema = new TableElement(StringTable.GetString2(1268186599));
		schema.AddChild((TableElement)(object)document.alqm().adlo((ChartElementKind)24));
		schema.GetTableFormat().SetForeColor(Color2.Black);
		schema.GetRowFormat().SetSpaceAfter(0.0);
		schema.GetRowFormat().SetLineSpacingRule((Alignment)2);
		schema.GetRowFormat().SetLineSpacing(1.0);
		schema.GetShadingFormat().SetRowBandSize(1);
		schema.GetShadingFormat().SetColumnBandSize(1);
		schema.GetShadingFormat().SetLeftIndent(0.0);
		schema.GetShadingFormat().BorderSet().SetBorder((ElementKind3)15, (DashStyle3)3, new Color2(-8362846), 1.0, 0.0);
		schema.GetShadingFormat().SetPadding(new Padding(5.4, 0.0, 5.4, 0.0));
		ChartSeries chart2 = new ChartSeries((SeriesKind)7);
		schema.GetCells().Add(chart2);
		chart2.GetFont().SetFontSize(12.0);
		chart2.GetCellFormat().GetBorders().SetBorder((ElementKind3)8, (DashStyle3)3, new Color2(-8362846), 3.0, 0.0);
		chart2.GetCellFormat().GetBorders().SetBorder((ElementKind3)55, (DashStyle3)(-1), Color2.Empty, 0.0, 0.0);
		chart2.GetCellFormat().SetShading(Color2.White);
		ChartSeries chart3 = new ChartSeries((SeriesKind)8);
		schema.GetCells().Add(chart3);
		chart3.GetCellFormat().GetBorders().SetBorder((ElementKind3)2, (DashStyle3)3, new Color2(-8362846), 1.0, 0.0);
		chart3.GetCellFormat().GetBorders().SetBorder((ElementKind3)61, (DashStyle3)(-1), Color2.Empty, 0.0, 0.0);
		chart3.GetCellFormat().SetShading(Color2.White);
		ChartSeries chart4 = new ChartSeries((SeriesKind)5);
		schema.GetCells().Add(chart4);
		chart4.GetCellFormat().GetBorders().SetBorder((ElementKind3)4, (DashStyle3)3, new Color2(-8362846), 1.0, 0.0);
		chart4.GetCellFormat().GetBorders().SetBorder((ElementKind3)59, (DashStyle3)(-1), Color2.Empty, 0.0, 0.0);
		chart4.GetCellFormat().SetShading(Color2.White);
		ChartSeries chart5 = new ChartSeries((SeriesKind)6);
		schema.GetCells().Add(chart5);
		chart5.GetCellFormat().GetBorders().SetBorder((ElementKind3)1, (DashStyle3)3, new Color2(-8362846), 1.0, 0.0);
		chart5.GetCellFormat().GetBorders().SetBorder((ElementKind3)62, (DashStyle3)(-1), Color2.Empty, 0.0, 0.0);
		chart5.GetCellFormat().SetShading(Color2.White);
		ChartSeries chart6 = new ChartSeries((SeriesKind)3);
		schema.GetCells().Add(chart6);
		chart6.GetCellFormat().GetBorders().SetBorder((ElementKind3)53, (DashStyle3)(-1), Color2.Empty, 0.0, 0.0);
		chart6.GetCellFormat().SetShading(new Color2(-2107160));
		ChartSeries chart7 = new ChartSeries((SeriesKind)1);
		schema.GetCells().Add(chart7);
		chart7.GetCellFormat().GetBorders().SetBorder((ElementKind3)58, (DashStyle3)(-1), Color2.Empty, 0.0, 0.0);
		chart7.GetCellFormat().SetShading(new Color2(-2107160));
		ChartSeries chart8 = new ChartSeries((SeriesKind)9);
		schema.GetCells().Add(chart8);
		chart8.GetCellFormat().SetShading(Color2.White);
		ChartSeries chart9 = new ChartSeries((SeriesKind)11);
		schema.GetCells().Add(chart9);
		chart9.GetCellFormat().GetBorders().SetBorder((ElementKind3)2, (DashStyle3)(-1), Color2.Empty, 0.0, 0.0);
		return schema;
	}

	/// <summary>
	/// Builds the layered palette-six preset, with -11817786 on the five palette borders and
	/// -2954511 as the fill of series 3 and 1. It is the last preset in this file.
	/// </summary>
	private static IChart CreatePaletteSixLayeredChart(DocumentModel document)
	{
		TableElement schema = new TableElement(StringTable.GetString2(1268186599));
		schema.AddChild((TableElement)(object)document.alqm().adlo((ChartElementKind)24));
		schema.GetTableFormat().SetForeColor(Color2.Black);
		schema.GetRowFormat().SetSpaceAfter(0.0);
		schema.GetRowFormat().SetLineSpacingRule((Alignment)2);
		schema.GetRowFormat().SetLineSpacing(1.0);
		schema.GetShadingFormat().SetRowBandSize(1);
		schema.GetShadingFormat().SetColumnBandSize(1);
		schema.GetShadingFormat().SetLeftIndent(0.0);
		schema.GetShadingFormat().BorderSet().SetBorder((ElementKind3)15, (DashStyle3)3, new Color2(-11817786), 1.0, 0.0);
		schema.GetShadingFormat().SetPadding(new Padding(5.4, 0.0, 5.4, 0.0));
		ChartSeries chart2 = new ChartSeries((SeriesKind)7);
		schema.GetCells().Add(chart2);
		chart2.GetFont().SetFontSize(12.0);
		chart2.GetCellFormat().GetBorders().SetBorder((ElementKind3)8, (DashStyle3)3, new Color2(-11817786), 3.0, 0.0);
		chart2.GetCellFormat().GetBorders().SetBorder((ElementKind3)55, (DashStyle3)(-1), Color2.Empty, 0.0, 0.0);
		chart2.GetCellFormat().SetShading(Color2.White);
		ChartSeries chart3 = new ChartSeries((SeriesKind)8);
		schema.GetCells().Add(chart3);
		chart3.GetCellFormat().GetBorders().SetBorder((ElementKind3)2, (DashStyle3)3, new Color2(-11817786), 1.0, 0.0);
		chart3.GetCellFormat().GetBorders().SetBorder((ElementKind3)61, (DashStyle3)(-1), Color2.Empty, 0.0, 0.0);
		chart3.GetCellFormat().SetShading(Color2.White);
		ChartSeries chart4 = new ChartSeries((SeriesKind)5);
		schema.GetCells().Add(chart4);
		chart4.GetCellFormat().GetBorders().SetBorder((ElementKind3)4, (DashStyle3)3, new Color2(-11817786), 1.0, 0.0);
		chart4.GetCellFormat().GetBorders().SetBorder((ElementKind3)59, (DashStyle3)(-1), Color2.Empty, 0.0, 0.0);
		chart4.GetCellFormat().SetShading(Color2.White);
		ChartSeries chart5 = new ChartSeries((SeriesKind)6);
		schema.GetCells().Add(chart5);
		chart5.GetCellFormat().GetBorders().SetBorder((ElementKind3)1, (DashStyle3)3, new Color2(-11817786), 1.0, 0.0);
		chart5.GetCellFormat().GetBorders().SetBorder((ElementKind3)62, (DashStyle3)(-1), Color2.Empty, 0.0, 0.0);
		chart5.GetCellFormat().SetShading(Color2.White);
		ChartSeries chart6 = new ChartSeries((SeriesKind)3);
		schema.GetCells().Add(chart6);
		chart6.GetCellFormat().GetBorders().SetBorder((ElementKind3)53, (DashStyle3)(-1), Color2.Empty, 0.0, 0.0);
		chart6.GetCellFormat().SetShading(new Color2(-2954511));
		ChartSeries chart7 = new ChartSeries((SeriesKind)1);
		schema.GetCells().Add(chart7);
		chart7.GetCellFormat().GetBorders().SetBorder((ElementKind3)58, (DashStyle3)(-1), Color2.Empty, 0.0, 0.0);
		chart7.GetCellFormat().SetShading(new Color2(-2954511));
		ChartSeries chart8 = new ChartSeries((SeriesKind)9);
		schema.GetCells().Add(chart8);
		chart8.GetCellFormat().SetShading(Color2.White);
		ChartSeries chart9 = new ChartSeries((SeriesKind)11);
		schema.GetCells().Add(chart9);
		chart9.GetCellFormat().GetBorders().SetBorder((ElementKind3)2, (DashStyle3)(-1), Color2.Empty, 0.0, 0.0);
		// The same eight series, in the same order as the other layered presets, are attached
		// before the table is returned.
		return schema;
	}
}
