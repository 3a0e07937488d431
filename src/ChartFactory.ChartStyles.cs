internal static partial class ChartFactory
{
	/// <summary>
	/// Builds one style table from the document, sets its table, row and shading defaults, then
	/// appends seven ChartSeries in the fixed kind order and styles each one. The finished
	/// TableElement is returned as IChart. Three of its custom colour integers also appear in the
	/// warm accent preset: -551354 (its header fill), -138032 (its border-format shading) and
	/// -275806 (its kinds 3 and 1 fill). The two methods do not share variables, so editing a value
	/// here leaves that preset unchanged, and the reverse holds too.
	/// </summary>
	private static IChart CreateAccentChartStyle(DocumentModel document)
	{
		// All nine presets pass the same StringTable.GetString2 id to the TableElement
		// constructor, so every table starts from the same string. To give one preset a different
		// string, change the id in that method only.
		TableElement table = new TableElement(StringTable.GetString2(1268186599));
		// The element returned for ChartElementKind 24 is cast to TableElement and attached before
		// any formatting. The explicit cast needs that call to return something convertible to
		// TableElement. This line is identical in all nine presets.
		table.AddChild((TableElement)document.alqm().adlo((ChartElementKind)24));
		// This preset and the plain preset are the only two that set a font colour on the table format.
		// In this one it is Color2.Black; in the plain preset it is Color2.White.
		table.GetTableFormat().SetForeColor(Color2.Black);
		table.GetRowFormat().SetSpaceAfter(0.0);
		// The row settings are the same in all eight presets: space after 0.0, Alignment 2 and line spacing 1.0.
		// Changing one preset alone makes it differ from the rest.
		table.GetRowFormat().SetLineSpacingRule((Alignment)2);
		table.GetRowFormat().SetLineSpacing(1.0);
		// The shading format gets row and column band sizes of 1, a left indent of 0.0 and, after
		// its line, the cell padding. Each call sets a different value, so keep them all.
		table.GetShadingFormat().SetRowBandSize(1);
		table.GetShadingFormat().SetColumnBandSize(1);
		table.GetShadingFormat().SetLeftIndent(0.0);
		// This preset sets a single table-level line: ElementKind3 63 in -551354 at 1.0. The seven
		// banded presets set two White entries instead (15 at 1.0 and 48 at 0.75), and the plain
		// preset sets none. The fifth SetBorder argument is 0.0 in every call in this file.
		table.GetShadingFormat().BorderSet().SetBorder((ElementKind3)63, (DashStyle3)3, new Color2(-551354), 1.0, 0.0);
		// The padding (5.4, 0.0, 5.4, 0.0) is the same in all nine presets. It puts 5.4 in the
		// first and third positions and zero in the other two.
		table.GetShadingFormat().SetPadding(new Padding(5.4, 0.0, 5.4, 0.0));
		// Here the border format's SetShading gets -138032, the same integer the warm accent
		// preset passes at this call. Every other preset uses its own value here, and the plain
		// preset uses Color2.Black.
		table.GetBorderFormat().SetShading(new Color2(-138032));
		// Each series is added to the cells with Add before it is configured. The order of kinds
		// is always 7, 8, 5, 6, 3, 1; this preset also adds kind 9 at the end.
		ChartSeries series = new ChartSeries((SeriesKind)7);
		table.GetCells().Add(series);
		// Kind 7 is bold with Black text and a fill of -68372, a value found nowhere else in the
		// file. Like kinds 3 and 9, it sets no line entries of its own.
		series.GetFont().SetBold(true);
		series.GetFont().SetForeColor(Color2.Black);
		series.GetCellFormat().SetShading(new Color2(-68372));
		ChartSeries series2 = new ChartSeries((SeriesKind)8);
		table.GetCells().Add(series2);
		series2.GetFont().SetBold(true);
		series2.GetFont().SetForeColor(Color2.Black);
		// Kind 8 is one of only two series here that draw a visible line; the other is kind 1. It
		// uses ElementKind3 2 in Color2.Black at 1.5, the only 1.5 width in the file.
		series2.GetCellFormat().GetBorders().SetBorder((ElementKind3)2, (DashStyle3)3, Color2.Black, 1.5, 0.0);
		// A DashStyle3 of -1 (Nil) with Color2.Empty and widths of 0.0 shows up throughout this file,
		// always with those same values. Copy the whole set of arguments when adding a similar
		// line.
		series2.GetCellFormat().GetBorders().SetBorder((ElementKind3)61, (DashStyle3)(-1), Color2.Empty, 0.0, 0.0);
		// Kinds 8, 5 and 9 are all filled Color2.White. The other series use custom integers:
		// -68372 for kind 7, -136743 for kind 6 and -275806 for kinds 3 and 1.
		series2.GetCellFormat().SetShading(Color2.White);
		ChartSeries series3 = new ChartSeries((SeriesKind)5);
		table.GetCells().Add(series3);
		series3.GetFont().SetBold(true);
		series3.GetFont().SetForeColor(Color2.Black);
		// Kind 5's only line setting is a zero-width entry for ElementKind3 63, the kind the
		// table-level line above uses. Kind 6 below repeats the same entry.
		series3.GetCellFormat().GetBorders().SetBorder((ElementKind3)63, (DashStyle3)(-1), Color2.Empty, 0.0, 0.0);
		series3.GetCellFormat().SetShading(Color2.White);
		ChartSeries series4 = new ChartSeries((SeriesKind)6);
		table.GetCells().Add(series4);
		// Unlike the other series here, kind 6 passes false to SetBold. Its
		// fill, -136743, is also separate from the header fill.
		series4.GetFont().SetBold(false);
		series4.GetFont().SetForeColor(Color2.Black);
		series4.GetCellFormat().GetBorders().SetBorder((ElementKind3)63, (DashStyle3)(-1), Color2.Empty, 0.0, 0.0);
		series4.GetCellFormat().SetShading(new Color2(-136743));
		ChartSeries series5 = new ChartSeries((SeriesKind)3);
		table.GetCells().Add(series5);
		// Kind 3 sets no font and no lines, only the fill -275806. Kind 1 uses the same fill and
		// differs only by its one drawn line.
		series5.GetCellFormat().SetShading(new Color2(-275806));
		ChartSeries series6 = new ChartSeries((SeriesKind)1);
		table.GetCells().Add(series6);
		// Kind 1 draws ElementKind3 48 at 0.75 in -551354. That reuses the colour of this preset's
		// table-level line, and also the 0.75 width the banded presets give their own table-level
		// kind 48 entry.
		series6.GetCellFormat().GetBorders().SetBorder((ElementKind3)48, (DashStyle3)3, new Color2(-551354), 0.75, 0.0);
		series6.GetCellFormat().SetShading(new Color2(-275806));
		// Only this preset adds a series of kind 9. It sets nothing but a fill, Color2.White.
		ChartSeries series7 = new ChartSeries((SeriesKind)9);
		table.GetCells().Add(series7);
		// Kind 9 is the last series added. After its fill the same table object is returned, with
		// all seven series already attached through GetCells().Add.
		series7.GetCellFormat().SetShading(Color2.White);
		return table;
	}

	/// <summary>
	/// Builds the first of seven presets that follow one layout line for line and differ only in
	/// three colour arguments. Those are the border-format shading, the fill of kinds 7, 8, 5 and
	/// 6, and the fill of kinds 3 and 1. Here they are -4144960, Color2.Black and -8355712. Like
	/// every banded preset, it never calls GetTableFormat, so no text colour is set at table level.
	/// </summary>
	private static IChart CreateMutedGrayChartStyle(DocumentModel document)
	{
		TableElement table = new TableElement(StringTable.GetString2(1268186599));
		table.AddChild((TableElement)document.alqm().adlo((ChartElementKind)24));
		// The row calls and the band, indent and padding calls match the accent preset exactly.
		// Only the table-level line entries between indent and padding differ.
		table.GetRowFormat().SetSpaceAfter(0.0);
		table.GetRowFormat().SetLineSpacingRule((Alignment)2);
		table.GetRowFormat().SetLineSpacing(1.0);
		table.GetShadingFormat().SetRowBandSize(1);
		table.GetShadingFormat().SetColumnBandSize(1);
		table.GetShadingFormat().SetLeftIndent(0.0);
		// The table lines are kind 15 at 1.0 and kind 48 at 0.75, both Color2.White with DashStyle3
		// 3. These values are shared by every preset that follows this pattern.
		table.GetShadingFormat().BorderSet().SetBorder((ElementKind3)15, (DashStyle3)3, Color2.White, 1.0, 0.0);
		table.GetShadingFormat().BorderSet().SetBorder((ElementKind3)48, (DashStyle3)3, Color2.White, 0.75, 0.0);
		table.GetShadingFormat().SetPadding(new Padding(5.4, 0.0, 5.4, 0.0));
		// In the seven banded presets, this border-format shading and the two fill values are the
		// only arguments that change from one method to the next. Everything else must stay
		// identical to keep them alike.
		table.GetBorderFormat().SetShading(new Color2(-4144960));
		ChartSeries series = new ChartSeries((SeriesKind)7);
		table.GetCells().Add(series);
		series.GetFont().SetBold(true);
		// Every series in this pattern calls SetBold(true) and SetItalic(false) and then sets the colour.
		// None of the presets changes the order of these three calls.
		series.GetFont().SetItalic(false);
		series.GetFont().SetForeColor(Color2.White);
		// Kind 7 always gets the same three entries: ElementKind3 39 at 1.0, ElementKind3 8 at
		// 3.0, and a zero-width Color2.Empty entry for 16. The 3.0 width is the heaviest set
		// anywhere in the file.
		series.GetCellFormat().GetBorders().SetBorder((ElementKind3)39, (DashStyle3)3, Color2.White, 1.0, 0.0);
		series.GetCellFormat().GetBorders().SetBorder((ElementKind3)8, (DashStyle3)3, Color2.White, 3.0, 0.0);
		series.GetCellFormat().GetBorders().SetBorder((ElementKind3)16, (DashStyle3)(-1), Color2.Empty, 0.0, 0.0);
		// Here the fill for kinds 7, 8, 5 and 6 is the named Color2.Black. Muted gray is the only
		// banded preset that does this; the other six build the header fill from an int.
		series.GetCellFormat().SetShading(Color2.Black);
		ChartSeries series2 = new ChartSeries((SeriesKind)8);
		table.GetCells().Add(series2);
		series2.GetFont().SetBold(true);
		series2.GetFont().SetItalic(false);
		series2.GetFont().SetForeColor(Color2.White);
		// Kind 8 follows kind 7's pattern with different ElementKind3 values: 45 at 1.0, 2 at 3.0,
		// and the same zero-width 16. ElementKind3 2 gets 3.0 here, 1.5 in the accent preset and
		// 2.25 in the plain preset.
		series2.GetCellFormat().GetBorders().SetBorder((ElementKind3)45, (DashStyle3)3, Color2.White, 1.0, 0.0);
		series2.GetCellFormat().GetBorders().SetBorder((ElementKind3)2, (DashStyle3)3, Color2.White, 3.0, 0.0);
		series2.GetCellFormat().GetBorders().SetBorder((ElementKind3)16, (DashStyle3)(-1), Color2.Empty, 0.0, 0.0);
		series2.GetCellFormat().SetShading(Color2.Black);
		ChartSeries series3 = new ChartSeries((SeriesKind)5);
		table.GetCells().Add(series3);
		series3.GetFont().SetBold(true);
		series3.GetFont().SetItalic(false);
		series3.GetFont().SetForeColor(Color2.White);
		// Kind 5 sets ElementKind3 1 at 1.0 and 4 at 3.0. It moves the zero-width entry to
		// ElementKind3 48, the kind the table level sets at 0.75.
		series3.GetCellFormat().GetBorders().SetBorder((ElementKind3)1, (DashStyle3)3, Color2.White, 1.0, 0.0);
		series3.GetCellFormat().GetBorders().SetBorder((ElementKind3)4, (DashStyle3)3, Color2.White, 3.0, 0.0);
		series3.GetCellFormat().GetBorders().SetBorder((ElementKind3)48, (DashStyle3)(-1), Color2.Empty, 0.0, 0.0);
		series3.GetCellFormat().SetShading(Color2.Black);
		ChartSeries series4 = new ChartSeries((SeriesKind)6);
		table.GetCells().Add(series4);
		series4.GetFont().SetBold(true);
		series4.GetFont().SetItalic(false);
		series4.GetFont().SetForeColor(Color2.White);
		// Kind 6 has only two entries. One is ElementKind3 1 at 3.0, heavier than the 1.0 that
		// kind 5 gives the same ElementKind3. The other is a zero-width 62.
		series4.GetCellFormat().GetBorders().SetBorder((ElementKind3)1, (DashStyle3)3, Color2.White, 3.0, 0.0);
		series4.GetCellFormat().GetBorders().SetBorder((ElementKind3)62, (DashStyle3)(-1), Color2.Empty, 0.0, 0.0);
		series4.GetCellFormat().SetShading(Color2.Black);
		ChartSeries series5 = new ChartSeries((SeriesKind)3);
		table.GetCells().Add(series5);
		// Kinds 3 and 1 make no font calls, so the bold, non-italic and White text settings above
		// apply only to kinds 7, 8, 5 and 6. Kind 3 repeats the table-level ElementKind3 15 at 1.0
		// and adds a zero-width 48.
		series5.GetCellFormat().GetBorders().SetBorder((ElementKind3)15, (DashStyle3)3, Color2.White, 1.0, 0.0);
		series5.GetCellFormat().GetBorders().SetBorder((ElementKind3)48, (DashStyle3)(-1), Color2.Empty, 0.0, 0.0);
		series5.GetCellFormat().SetShading(new Color2(-8355712));
		ChartSeries series6 = new ChartSeries((SeriesKind)1);
		table.GetCells().Add(series6);
		// Kind 1 sets one White ElementKind3 63 line at 1.0 with no zero-width entry. Its fill is
		// the same -8355712 that kind 3 uses.
		series6.GetCellFormat().GetBorders().SetBorder((ElementKind3)63, (DashStyle3)3, Color2.White, 1.0, 0.0);
		series6.GetCellFormat().SetShading(new Color2(-8355712));
		return table;
	}

	/// <summary>
	/// Same structure as the muted gray preset, line for line. Only the border-format shading
	/// (-2891794), the header fill for kinds 7, 8, 5 and 6 (-11566659) and the fill for kinds 3 and
	/// 1 (-5783586) differ. A change to the shared line pattern must be repeated in all seven
	/// banded methods.
	/// </summary>
	private static IChart CreateSlateChartStyle(DocumentModel document)
	{
		TableElement table = new TableElement(StringTable.GetString2(1268186599));
		table.AddChild((TableElement)document.alqm().adlo((ChartElementKind)24));
		table.GetRowFormat().SetSpaceAfter(0.0);
		table.GetRowFormat().SetLineSpacingRule((Alignment)2);
		table.GetRowFormat().SetLineSpacing(1.0);
		table.GetShadingFormat().SetRowBandSize(1);
		table.GetShadingFormat().SetColumnBandSize(1);
		table.GetShadingFormat().SetLeftIndent(0.0);
		table.GetShadingFormat().BorderSet().SetBorder((ElementKind3)15, (DashStyle3)3, Color2.White, 1.0, 0.0);
		table.GetShadingFormat().BorderSet().SetBorder((ElementKind3)48, (DashStyle3)3, Color2.White, 0.75, 0.0);
		table.GetShadingFormat().SetPadding(new Padding(5.4, 0.0, 5.4, 0.0));
		// -2891794 is used only at this call; no other method in the file passes it.
		table.GetBorderFormat().SetShading(new Color2(-2891794));
		ChartSeries series = new ChartSeries((SeriesKind)7);
		table.GetCells().Add(series);
		series.GetFont().SetBold(true);
		series.GetFont().SetItalic(false);
		series.GetFont().SetForeColor(Color2.White);
		series.GetCellFormat().GetBorders().SetBorder((ElementKind3)39, (DashStyle3)3, Color2.White, 1.0, 0.0);
		series.GetCellFormat().GetBorders().SetBorder((ElementKind3)8, (DashStyle3)3, Color2.White, 3.0, 0.0);
		series.GetCellFormat().GetBorders().SetBorder((ElementKind3)16, (DashStyle3)(-1), Color2.Empty, 0.0, 0.0);
		// The header fill -11566659 is written out separately for kinds 7, 8, 5 and 6. No variable
		// holds it, so changing this preset's header colour takes four matching edits.
		series.GetCellFormat().SetShading(new Color2(-11566659));
		ChartSeries series2 = new ChartSeries((SeriesKind)8);
		table.GetCells().Add(series2);
		series2.GetFont().SetBold(true);
		series2.GetFont().SetItalic(false);
		series2.GetFont().SetForeColor(Color2.White);
		series2.GetCellFormat().GetBorders().SetBorder((ElementKind3)45, (DashStyle3)3, Color2.White, 1.0, 0.0);
		series2.GetCellFormat().GetBorders().SetBorder((ElementKind3)2, (DashStyle3)3, Color2.White, 3.0, 0.0);
		series2.GetCellFormat().GetBorders().SetBorder((ElementKind3)16, (DashStyle3)(-1), Color2.Empty, 0.0, 0.0);
		series2.GetCellFormat().SetShading(new Color2(-11566659));
		ChartSeries series3 = new ChartSeries((SeriesKind)5);
		table.GetCells().Add(series3);
		series3.GetFont().SetBold(true);
		series3.GetFont().SetItalic(false);
		series3.GetFont().SetForeColor(Color2.White);
		series3.GetCellFormat().GetBorders().SetBorder((ElementKind3)1, (DashStyle3)3, Color2.White, 1.0, 0.0);
		series3.GetCellFormat().GetBorders().SetBorder((ElementKind3)4, (DashStyle3)3, Color2.White, 3.0, 0.0);
		series3.GetCellFormat().GetBorders().SetBorder((ElementKind3)48, (DashStyle3)(-1), Color2.Empty, 0.0, 0.0);
		series3.GetCellFormat().SetShading(new Color2(-11566659));
		ChartSeries series4 = new ChartSeries((SeriesKind)6);
		table.GetCells().Add(series4);
		series4.GetFont().SetBold(true);
		series4.GetFont().SetItalic(false);
		series4.GetFont().SetForeColor(Color2.White);
		series4.GetCellFormat().GetBorders().SetBorder((ElementKind3)1, (DashStyle3)3, Color2.White, 3.0, 0.0);
		series4.GetCellFormat().GetBorders().SetBorder((ElementKind3)62, (DashStyle3)(-1), Color2.Empty, 0.0, 0.0);
		series4.GetCellFormat().SetShading(new Color2(-11566659));
		ChartSeries series5 = new ChartSeries((SeriesKind)3);
		table.GetCells().Add(series5);
		series5.GetCellFormat().GetBorders().SetBorder((ElementKind3)15, (DashStyle3)3, Color2.White, 1.0, 0.0);
		series5.GetCellFormat().GetBorders().SetBorder((ElementKind3)48, (DashStyle3)(-1), Color2.Empty, 0.0, 0.0);
		// Kinds 3 and 1 each pass -5783586 on their own, so both calls must change together.
		series5.GetCellFormat().SetShading(new Color2(-5783586));
		ChartSeries series6 = new ChartSeries((SeriesKind)1);
		table.GetCells().Add(series6);
		series6.GetCellFormat().GetBorders().SetBorder((ElementKind3)63, (DashStyle3)3, Color2.White, 1.0, 0.0);
		series6.GetCellFormat().SetShading(new Color2(-5783586));
		return table;
	}

	/// <summary>
	/// Another copy of the banded layout. Its three colour values are -1059886 for the
	/// border-format shading, -4173747 for the header fill and -2119770 for kinds 3 and 1.
	/// </summary>
	private static IChart CreateSageChartStyle(DocumentModel document)
	{
		TableElement table = new TableElement(StringTable.GetString2(1268186599));
		table.AddChild((TableElement)document.alqm().adlo((ChartElementKind)24));
		table.GetRowFormat().SetSpaceAfter(0.0);
		table.GetRowFormat().SetLineSpacingRule((Alignment)2);
		table.GetRowFormat().SetLineSpacing(1.0);
		table.GetShadingFormat().SetRowBandSize(1);
		table.GetShadingFormat().SetColumnBandSize(1);
		table.GetShadingFormat().SetLeftIndent(0.0);
		table.GetShadingFormat().BorderSet().SetBorder((ElementKind3)15, (DashStyle3)3, Color2.White, 1.0, 0.0);
		table.GetShadingFormat().BorderSet().SetBorder((ElementKind3)48, (DashStyle3)3, Color2.White, 0.75, 0.0);
		table.GetShadingFormat().SetPadding(new Padding(5.4, 0.0, 5.4, 0.0));
		// This border-format shading value appears nowhere else in the file.
		table.GetBorderFormat().SetShading(new Color2(-1059886));
		ChartSeries series = new ChartSeries((SeriesKind)7);
		table.GetCells().Add(series);
		series.GetFont().SetBold(true);
		series.GetFont().SetItalic(false);
		series.GetFont().SetForeColor(Color2.White);
		series.GetCellFormat().GetBorders().SetBorder((ElementKind3)39, (DashStyle3)3, Color2.White, 1.0, 0.0);
		series.GetCellFormat().GetBorders().SetBorder((ElementKind3)8, (DashStyle3)3, Color2.White, 3.0, 0.0);
		series.GetCellFormat().GetBorders().SetBorder((ElementKind3)16, (DashStyle3)(-1), Color2.Empty, 0.0, 0.0);
		// -4173747 recurs on kinds 8, 5 and 6 below. All four calls must match, or one header
		// series will differ from the others.
		series.GetCellFormat().SetShading(new Color2(-4173747));
		ChartSeries series2 = new ChartSeries((SeriesKind)8);
		table.GetCells().Add(series2);
		series2.GetFont().SetBold(true);
		series2.GetFont().SetItalic(false);
		series2.GetFont().SetForeColor(Color2.White);
		series2.GetCellFormat().GetBorders().SetBorder((ElementKind3)45, (DashStyle3)3, Color2.White, 1.0, 0.0);
		series2.GetCellFormat().GetBorders().SetBorder((ElementKind3)2, (DashStyle3)3, Color2.White, 3.0, 0.0);
		series2.GetCellFormat().GetBorders().SetBorder((ElementKind3)16, (DashStyle3)(-1), Color2.Empty, 0.0, 0.0);
		series2.GetCellFormat().SetShading(new Color2(-4173747));
		ChartSeries series3 = new ChartSeries((SeriesKind)5);
		table.GetCells().Add(series3);
		series3.GetFont().SetBold(true);
		series3.GetFont().SetItalic(false);
		series3.GetFont().SetForeColor(Color2.White);
		series3.GetCellFormat().GetBorders().SetBorder((ElementKind3)1, (DashStyle3)3, Color2.White, 1.0, 0.0);
		series3.GetCellFormat().GetBorders().SetBorder((ElementKind3)4, (DashStyle3)3, Color2.White, 3.0, 0.0);
		series3.GetCellFormat().GetBorders().SetBorder((ElementKind3)48, (DashStyle3)(-1), Color2.Empty, 0.0, 0.0);
		series3.GetCellFormat().SetShading(new Color2(-4173747));
		ChartSeries series4 = new ChartSeries((SeriesKind)6);
		table.GetCells().Add(series4);
		series4.GetFont().SetBold(true);
		series4.GetFont().SetItalic(false);
		series4.GetFont().SetForeColor(Color2.White);
		series4.GetCellFormat().GetBorders().SetBorder((ElementKind3)1, (DashStyle3)3, Color2.White, 3.0, 0.0);
		series4.GetCellFormat().GetBorders().SetBorder((ElementKind3)62, (DashStyle3)(-1), Color2.Empty, 0.0, 0.0);
		series4.GetCellFormat().SetShading(new Color2(-4173747));
		ChartSeries series5 = new ChartSeries((SeriesKind)3);
		table.GetCells().Add(series5);
		series5.GetCellFormat().GetBorders().SetBorder((ElementKind3)15, (DashStyle3)3, Color2.White, 1.0, 0.0);
		series5.GetCellFormat().GetBorders().SetBorder((ElementKind3)48, (DashStyle3)(-1), Color2.Empty, 0.0, 0.0);
		// Kind 3's fill here and kind 1's fill below are both -2119770, keeping the two lower
		// series the same colour.
		series5.GetCellFormat().SetShading(new Color2(-2119770));
		ChartSeries series6 = new ChartSeries((SeriesKind)1);
		table.GetCells().Add(series6);
		series6.GetCellFormat().GetBorders().SetBorder((ElementKind3)63, (DashStyle3)3, Color2.White, 1.0, 0.0);
		series6.GetCellFormat().SetShading(new Color2(-2119770));
		return table;
	}

	/// <summary>
	/// Banded layout with -1642795 as border-format shading, -6571175 as the header fill and
	/// -3285588 for kinds 3 and 1. The SetBorder calls are the same as in the other six banded
	/// methods.
	/// </summary>
	private static IChart CreateAmberChartStyle(DocumentModel document)
	{
		TableElement table = new TableElement(StringTable.GetString2(1268186599));
		table.AddChild((TableElement)document.alqm().adlo((ChartElementKind)24));
		table.GetRowFormat().SetSpaceAfter(0.0);
		table.GetRowFormat().SetLineSpacingRule((Alignment)2);
		table.GetRowFormat().SetLineSpacing(1.0);
		table.GetShadingFormat().SetRowBandSize(1);
		table.GetShadingFormat().SetColumnBandSize(1);
		table.GetShadingFormat().SetLeftIndent(0.0);
		table.GetShadingFormat().BorderSet().SetBorder((ElementKind3)15, (DashStyle3)3, Color2.White, 1.0, 0.0);
		table.GetShadingFormat().BorderSet().SetBorder((ElementKind3)48, (DashStyle3)3, Color2.White, 0.75, 0.0);
		table.GetShadingFormat().SetPadding(new Padding(5.4, 0.0, 5.4, 0.0));
		// -1642795 is unique to this preset.
		table.GetBorderFormat().SetShading(new Color2(-1642795));
		ChartSeries series = new ChartSeries((SeriesKind)7);
		table.GetCells().Add(series);
		series.GetFont().SetBold(true);
		series.GetFont().SetItalic(false);
		series.GetFont().SetForeColor(Color2.White);
		series.GetCellFormat().GetBorders().SetBorder((ElementKind3)39, (DashStyle3)3, Color2.White, 1.0, 0.0);
		series.GetCellFormat().GetBorders().SetBorder((ElementKind3)8, (DashStyle3)3, Color2.White, 3.0, 0.0);
		series.GetCellFormat().GetBorders().SetBorder((ElementKind3)16, (DashStyle3)(-1), Color2.Empty, 0.0, 0.0);
		// Kind 7's fill is -6571175, repeated for kinds 8, 5 and 6 just below.
		series.GetCellFormat().SetShading(new Color2(-6571175));
		ChartSeries series2 = new ChartSeries((SeriesKind)8);
		table.GetCells().Add(series2);
		series2.GetFont().SetBold(true);
		series2.GetFont().SetItalic(false);
		series2.GetFont().SetForeColor(Color2.White);
		series2.GetCellFormat().GetBorders().SetBorder((ElementKind3)45, (DashStyle3)3, Color2.White, 1.0, 0.0);
		series2.GetCellFormat().GetBorders().SetBorder((ElementKind3)2, (DashStyle3)3, Color2.White, 3.0, 0.0);
		series2.GetCellFormat().GetBorders().SetBorder((ElementKind3)16, (DashStyle3)(-1), Color2.Empty, 0.0, 0.0);
		series2.GetCellFormat().SetShading(new Color2(-6571175));
		ChartSeries series3 = new ChartSeries((SeriesKind)5);
		table.GetCells().Add(series3);
		series3.GetFont().SetBold(true);
		series3.GetFont().SetItalic(false);
		series3.GetFont().SetForeColor(Color2.White);
		// As in every banded preset, kind 5 pairs a 1.0 entry for ElementKind3 1 with a 3.0 entry
		// for ElementKind3 4. Kind 6 below gives ElementKind3 1 the 3.0 width instead.
		series3.GetCellFormat().GetBorders().SetBorder((ElementKind3)1, (DashStyle3)3, Color2.White, 1.0, 0.0);
		series3.GetCellFormat().GetBorders().SetBorder((ElementKind3)4, (DashStyle3)3, Color2.White, 3.0, 0.0);
		series3.GetCellFormat().GetBorders().SetBorder((ElementKind3)48, (DashStyle3)(-1), Color2.Empty, 0.0, 0.0);
		series3.GetCellFormat().SetShading(new Color2(-6571175));
		ChartSeries series4 = new ChartSeries((SeriesKind)6);
		table.GetCells().Add(series4);
		series4.GetFont().SetBold(true);
		series4.GetFont().SetItalic(false);
		series4.GetFont().SetForeColor(Color2.White);
		series4.GetCellFormat().GetBorders().SetBorder((ElementKind3)1, (DashStyle3)3, Color2.White, 3.0, 0.0);
		series4.GetCellFormat().GetBorders().SetBorder((ElementKind3)62, (DashStyle3)(-1), Color2.Empty, 0.0, 0.0);
		series4.GetCellFormat().SetShading(new Color2(-6571175));
		ChartSeries series5 = new ChartSeries((SeriesKind)3);
		table.GetCells().Add(series5);
		series5.GetCellFormat().GetBorders().SetBorder((ElementKind3)15, (DashStyle3)3, Color2.White, 1.0, 0.0);
		series5.GetCellFormat().GetBorders().SetBorder((ElementKind3)48, (DashStyle3)(-1), Color2.Empty, 0.0, 0.0);
		// -3285588 is shared by kinds 3 and 1 only.
		series5.GetCellFormat().SetShading(new Color2(-3285588));
		ChartSeries series6 = new ChartSeries((SeriesKind)1);
		table.GetCells().Add(series6);
		series6.GetCellFormat().GetBorders().SetBorder((ElementKind3)63, (DashStyle3)3, Color2.White, 1.0, 0.0);
		series6.GetCellFormat().SetShading(new Color2(-3285588));
		return table;
	}

	/// <summary>
	/// Banded layout with -2107160 as border-format shading, -8362846 for the four header fills and
	/// -4214320 for kinds 3 and 1.
	/// </summary>
	private static IChart CreatePlumChartStyle(DocumentModel document)
	{
		TableElement table = new TableElement(StringTable.GetString2(1268186599));
		table.AddChild((TableElement)document.alqm().adlo((ChartElementKind)24));
		table.GetRowFormat().SetSpaceAfter(0.0);
		table.GetRowFormat().SetLineSpacingRule((Alignment)2);
		table.GetRowFormat().SetLineSpacing(1.0);
		table.GetShadingFormat().SetRowBandSize(1);
		table.GetShadingFormat().SetColumnBandSize(1);
		table.GetShadingFormat().SetLeftIndent(0.0);
		table.GetShadingFormat().BorderSet().SetBorder((ElementKind3)15, (DashStyle3)3, Color2.White, 1.0, 0.0);
		table.GetShadingFormat().BorderSet().SetBorder((ElementKind3)48, (DashStyle3)3, Color2.White, 0.75, 0.0);
		table.GetShadingFormat().SetPadding(new Padding(5.4, 0.0, 5.4, 0.0));
		// The border-format shading value -2107160 is used only here.
		table.GetBorderFormat().SetShading(new Color2(-2107160));
		ChartSeries series = new ChartSeries((SeriesKind)7);
		table.GetCells().Add(series);
		series.GetFont().SetBold(true);
		series.GetFont().SetItalic(false);
		series.GetFont().SetForeColor(Color2.White);
		series.GetCellFormat().GetBorders().SetBorder((ElementKind3)39, (DashStyle3)3, Color2.White, 1.0, 0.0);
		series.GetCellFormat().GetBorders().SetBorder((ElementKind3)8, (DashStyle3)3, Color2.White, 3.0, 0.0);
		series.GetCellFormat().GetBorders().SetBorder((ElementKind3)16, (DashStyle3)(-1), Color2.Empty, 0.0, 0.0);
		// The header fill -8362846 is set four times, once for each of kinds 7, 8, 5 and 6.
		series.GetCellFormat().SetShading(new Color2(-8362846));
		ChartSeries series2 = new ChartSeries((SeriesKind)8);
		table.GetCells().Add(series2);
		series2.GetFont().SetBold(true);
		series2.GetFont().SetItalic(false);
		series2.GetFont().SetForeColor(Color2.White);
		series2.GetCellFormat().GetBorders().SetBorder((ElementKind3)45, (DashStyle3)3, Color2.White, 1.0, 0.0);
		series2.GetCellFormat().GetBorders().SetBorder((ElementKind3)2, (DashStyle3)3, Color2.White, 3.0, 0.0);
		series2.GetCellFormat().GetBorders().SetBorder((ElementKind3)16, (DashStyle3)(-1), Color2.Empty, 0.0, 0.0);
		series2.GetCellFormat().SetShading(new Color2(-8362846));
		ChartSeries series3 = new ChartSeries((SeriesKind)5);
		table.GetCells().Add(series3);
		series3.GetFont().SetBold(true);
		series3.GetFont().SetItalic(false);
		series3.GetFont().SetForeColor(Color2.White);
		series3.GetCellFormat().GetBorders().SetBorder((ElementKind3)1, (DashStyle3)3, Color2.White, 1.0, 0.0);
		series3.GetCellFormat().GetBorders().SetBorder((ElementKind3)4, (DashStyle3)3, Color2.White, 3.0, 0.0);
		series3.GetCellFormat().GetBorders().SetBorder((ElementKind3)48, (DashStyle3)(-1), Color2.Empty, 0.0, 0.0);
		series3.GetCellFormat().SetShading(new Color2(-8362846));
		ChartSeries series4 = new ChartSeries((SeriesKind)6);
		table.GetCells().Add(series4);
		series4.GetFont().SetBold(true);
		series4.GetFont().SetItalic(false);
		series4.GetFont().SetForeColor(Color2.White);
		// Kind 6 keeps the two-entry form: ElementKind3 1 at 3.0 and a zero-width 62, the same
		// pair every banded preset uses for this kind.
		series4.GetCellFormat().GetBorders().SetBorder((ElementKind3)1, (DashStyle3)3, Color2.White, 3.0, 0.0);
		series4.GetCellFormat().GetBorders().SetBorder((ElementKind3)62, (DashStyle3)(-1), Color2.Empty, 0.0, 0.0);
		series4.GetCellFormat().SetShading(new Color2(-8362846));
		ChartSeries series5 = new ChartSeries((SeriesKind)3);
		table.GetCells().Add(series5);
		series5.GetCellFormat().GetBorders().SetBorder((ElementKind3)15, (DashStyle3)3, Color2.White, 1.0, 0.0);
		series5.GetCellFormat().GetBorders().SetBorder((ElementKind3)48, (DashStyle3)(-1), Color2.Empty, 0.0, 0.0);
		// Kinds 3 and 1 share -4214320.
		series5.GetCellFormat().SetShading(new Color2(-4214320));
		ChartSeries series6 = new ChartSeries((SeriesKind)1);
		table.GetCells().Add(series6);
		series6.GetCellFormat().GetBorders().SetBorder((ElementKind3)63, (DashStyle3)3, Color2.White, 1.0, 0.0);
		series6.GetCellFormat().SetShading(new Color2(-4214320));
		return table;
	}

	/// <summary>
	/// Banded layout with -2954511 as border-format shading, -11817786 for the header fills and
	/// -5909022 for kinds 3 and 1.
	/// </summary>
	private static IChart CreateTealChartStyle(DocumentModel document)
	{
		TableElement table = new TableElement(StringTable.GetString2(1268186599));
		table.AddChild((TableElement)document.alqm().adlo((ChartElementKind)24));
		table.GetRowFormat().SetSpaceAfter(0.0);
		table.GetRowFormat().SetLineSpacingRule((Alignment)2);
		table.GetRowFormat().SetLineSpacing(1.0);
		table.GetShadingFormat().SetRowBandSize(1);
		table.GetShadingFormat().SetColumnBandSize(1);
		table.GetShadingFormat().SetLeftIndent(0.0);
		table.GetShadingFormat().BorderSet().SetBorder((ElementKind3)15, (DashStyle3)3, Color2.White, 1.0, 0.0);
		table.GetShadingFormat().BorderSet().SetBorder((ElementKind3)48, (DashStyle3)3, Color2.White, 0.75, 0.0);
		table.GetShadingFormat().SetPadding(new Padding(5.4, 0.0, 5.4, 0.0));
		// -2954511 appears only in this method.
		table.GetBorderFormat().SetShading(new Color2(-2954511));
		ChartSeries series = new ChartSeries((SeriesKind)7);
		table.GetCells().Add(series);
		series.GetFont().SetBold(true);
		series.GetFont().SetItalic(false);
		series.GetFont().SetForeColor(Color2.White);
		series.GetCellFormat().GetBorders().SetBorder((ElementKind3)39, (DashStyle3)3, Color2.White, 1.0, 0.0);
		series.GetCellFormat().GetBorders().SetBorder((ElementKind3)8, (DashStyle3)3, Color2.White, 3.0, 0.0);
		series.GetCellFormat().GetBorders().SetBorder((ElementKind3)16, (DashStyle3)(-1), Color2.Empty, 0.0, 0.0);
		// -11817786 is the header fill for kinds 7, 8, 5 and 6 and is written once per series.
		series.GetCellFormat().SetShading(new Color2(-11817786));
		ChartSeries series2 = new ChartSeries((SeriesKind)8);
		table.GetCells().Add(series2);
		series2.GetFont().SetBold(true);
		series2.GetFont().SetItalic(false);
		series2.GetFont().SetForeColor(Color2.White);
		series2.GetCellFormat().GetBorders().SetBorder((ElementKind3)45, (DashStyle3)3, Color2.White, 1.0, 0.0);
		series2.GetCellFormat().GetBorders().SetBorder((ElementKind3)2, (DashStyle3)3, Color2.White, 3.0, 0.0);
		series2.GetCellFormat().GetBorders().SetBorder((ElementKind3)16, (DashStyle3)(-1), Color2.Empty, 0.0, 0.0);
		series2.GetCellFormat().SetShading(new Color2(-11817786));
		ChartSeries series3 = new ChartSeries((SeriesKind)5);
		table.GetCells().Add(series3);
		series3.GetFont().SetBold(true);
		series3.GetFont().SetItalic(false);
		series3.GetFont().SetForeColor(Color2.White);
		series3.GetCellFormat().GetBorders().SetBorder((ElementKind3)1, (DashStyle3)3, Color2.White, 1.0, 0.0);
		series3.GetCellFormat().GetBorders().SetBorder((ElementKind3)4, (DashStyle3)3, Color2.White, 3.0, 0.0);
		series3.GetCellFormat().GetBorders().SetBorder((ElementKind3)48, (DashStyle3)(-1), Color2.Empty, 0.0, 0.0);
		series3.GetCellFormat().SetShading(new Color2(-11817786));
		ChartSeries series4 = new ChartSeries((SeriesKind)6);
		table.GetCells().Add(series4);
		series4.GetFont().SetBold(true);
		series4.GetFont().SetItalic(false);
		series4.GetFont().SetForeColor(Color2.White);
		series4.GetCellFormat().GetBorders().SetBorder((ElementKind3)1, (DashStyle3)3, Color2.White, 3.0, 0.0);
		series4.GetCellFormat().GetBorders().SetBorder((ElementKind3)62, (DashStyle3)(-1), Color2.Empty, 0.0, 0.0);
		series4.GetCellFormat().SetShading(new Color2(-11817786));
		ChartSeries series5 = new ChartSeries((SeriesKind)3);
		table.GetCells().Add(series5);
		series5.GetCellFormat().GetBorders().SetBorder((ElementKind3)15, (DashStyle3)3, Color2.White, 1.0, 0.0);
		series5.GetCellFormat().GetBorders().SetBorder((ElementKind3)48, (DashStyle3)(-1), Color2.Empty, 0.0, 0.0);
		// -5909022 is the fill shared by kinds 3 and 1.
		series5.GetCellFormat().SetShading(new Color2(-5909022));
		ChartSeries series6 = new ChartSeries((SeriesKind)1);
		table.GetCells().Add(series6);
		series6.GetCellFormat().GetBorders().SetBorder((ElementKind3)63, (DashStyle3)3, Color2.White, 1.0, 0.0);
		series6.GetCellFormat().SetShading(new Color2(-5909022));
		return table;
	}

	/// <summary>
	/// Banded layout whose three colour integers also appear in the accent preset. -138032 is the
	/// border-format shading in both. -551354 is the header fill here but the line colour there.
	/// -275806 fills kinds 3 and 1 in both.
	/// </summary>
	private static IChart CreateWarmAccentChartStyle(DocumentModel document)
	{
		TableElement table = new TableElement(StringTable.GetString2(1268186599));
		table.AddChild((TableElement)document.alqm().adlo((ChartElementKind)24));
		table.GetRowFormat().SetSpaceAfter(0.0);
		table.GetRowFormat().SetLineSpacingRule((Alignment)2);
		table.GetRowFormat().SetLineSpacing(1.0);
		table.GetShadingFormat().SetRowBandSize(1);
		table.GetShadingFormat().SetColumnBandSize(1);
		table.GetShadingFormat().SetLeftIndent(0.0);
		table.GetShadingFormat().BorderSet().SetBorder((ElementKind3)15, (DashStyle3)3, Color2.White, 1.0, 0.0);
		table.GetShadingFormat().BorderSet().SetBorder((ElementKind3)48, (DashStyle3)3, Color2.White, 0.75, 0.0);
		table.GetShadingFormat().SetPadding(new Padding(5.4, 0.0, 5.4, 0.0));
		// This is the same -138032 the accent preset passes to SetShading at the same point.
		table.GetBorderFormat().SetShading(new Color2(-138032));
		ChartSeries series = new ChartSeries((SeriesKind)7);
		table.GetCells().Add(series);
		series.GetFont().SetBold(true);
		series.GetFont().SetItalic(false);
		series.GetFont().SetForeColor(Color2.White);
		series.GetCellFormat().GetBorders().SetBorder((ElementKind3)39, (DashStyle3)3, Color2.White, 1.0, 0.0);
		series.GetCellFormat().GetBorders().SetBorder((ElementKind3)8, (DashStyle3)3, Color2.White, 3.0, 0.0);
		series.GetCellFormat().GetBorders().SetBorder((ElementKind3)16, (DashStyle3)(-1), Color2.Empty, 0.0, 0.0);
		// -551354 is the header fill for all four bold series here. The accent preset uses this
		// same integer for its table-level line and its kind 1 line.
		series.GetCellFormat().SetShading(new Color2(-551354));
		ChartSeries series2 = new ChartSeries((SeriesKind)8);
		table.GetCells().Add(series2);
		series2.GetFont().SetBold(true);
		series2.GetFont().SetItalic(false);
		series2.GetFont().SetForeColor(Color2.White);
		series2.GetCellFormat().GetBorders().SetBorder((ElementKind3)45, (DashStyle3)3, Color2.White, 1.0, 0.0);
		series2.GetCellFormat().GetBorders().SetBorder((ElementKind3)2, (DashStyle3)3, Color2.White, 3.0, 0.0);
		series2.GetCellFormat().GetBorders().SetBorder((ElementKind3)16, (DashStyle3)(-1), Color2.Empty, 0.0, 0.0);
		series2.GetCellFormat().SetShading(new Color2(-551354));
		ChartSeries series3 = new ChartSeries((SeriesKind)5);
		table.GetCells().Add(series3);
		series3.GetFont().SetBold(true);
		series3.GetFont().SetItalic(false);
		series3.GetFont().SetForeColor(Color2.White);
		series3.GetCellFormat().GetBorders().SetBorder((ElementKind3)1, (DashStyle3)3, Color2.White, 1.0, 0.0);
		series3.GetCellFormat().GetBorders().SetBorder((ElementKind3)4, (DashStyle3)3, Color2.White, 3.0, 0.0);
		series3.GetCellFormat().GetBorders().SetBorder((ElementKind3)48, (DashStyle3)(-1), Color2.Empty, 0.0, 0.0);
		series3.GetCellFormat().SetShading(new Color2(-551354));
		ChartSeries series4 = new ChartSeries((SeriesKind)6);
		table.GetCells().Add(series4);
		series4.GetFont().SetBold(true);
		series4.GetFont().SetItalic(false);
		series4.GetFont().SetForeColor(Color2.White);
		series4.GetCellFormat().GetBorders().SetBorder((ElementKind3)1, (DashStyle3)3, Color2.White, 3.0, 0.0);
		series4.GetCellFormat().GetBorders().SetBorder((ElementKind3)62, (DashStyle3)(-1), Color2.Empty, 0.0, 0.0);
		series4.GetCellFormat().SetShading(new Color2(-551354));
		ChartSeries series5 = new ChartSeries((SeriesKind)3);
		table.GetCells().Add(series5);
		series5.GetCellFormat().GetBorders().SetBorder((ElementKind3)15, (DashStyle3)3, Color2.White, 1.0, 0.0);
		series5.GetCellFormat().GetBorders().SetBorder((ElementKind3)48, (DashStyle3)(-1), Color2.Empty, 0.0, 0.0);
		// -275806 fills kinds 3 and 1, matching the accent preset's fill for the same two kinds.
		series5.GetCellFormat().SetShading(new Color2(-275806));
		ChartSeries series6 = new ChartSeries((SeriesKind)1);
		table.GetCells().Add(series6);
		series6.GetCellFormat().GetBorders().SetBorder((ElementKind3)63, (DashStyle3)3, Color2.White, 1.0, 0.0);
		series6.GetCellFormat().SetShading(new Color2(-275806));
		return table;
	}

	/// <summary>
	/// This preset has no table-level lines. Each series gets a single 2.25 line plus a zero-width
	/// entry, and every fill is Color2.Black.
	/// </summary>
	private static IChart CreatePlainChartStyle(DocumentModel document)
	{
		// Unlike the banded presets, this one sets a table-format colour right after the child is
		// attached, at the same point the accent preset makes its own call.
		TableElement table = new TableElement(StringTable.GetString2(1268186599));
		table.AddChild((TableElement)document.alqm().adlo((ChartElementKind)24));
		// The table format colour here is Color2.White, while the border and all fills are
		// Color2.Black.
		table.GetTableFormat().SetForeColor(Color2.White);
		table.GetRowFormat().SetSpaceAfter(0.0);
		table.GetRowFormat().SetLineSpacingRule((Alignment)2);
		table.GetRowFormat().SetLineSpacing(1.0);
		table.GetShadingFormat().SetRowBandSize(1);
		table.GetShadingFormat().SetColumnBandSize(1);
		table.GetShadingFormat().SetLeftIndent(0.0);
		// No table-level SetBorder calls are made here, so padding follows the left indent
		// directly. The other eight presets put their line entries between these two calls.
		table.GetShadingFormat().SetPadding(new Padding(5.4, 0.0, 5.4, 0.0));
		// Color2.Black as the border-format shading is unique to this preset; all eight others
		// pass an integer-built Color2.
		table.GetBorderFormat().SetShading(Color2.Black);
		ChartSeries series = new ChartSeries((SeriesKind)7);
		table.GetCells().Add(series);
		// Only kind 7 calls SetBold(true) in this preset. No series calls SetItalic.
		series.GetFont().SetBold(true);
		// No series in this preset calls SetForeColor, so the only text colour set is the
		// table-format White above. Kind 7's 2.25 line is on ElementKind3 8, the same kind that
		// gets 3.0 in the banded presets' kind 7.
		series.GetCellFormat().GetBorders().SetBorder((ElementKind3)8, (DashStyle3)3, Color2.White, 2.25, 0.0);
		// ElementKind3 55 appears only in this zero-width entry.
		series.GetCellFormat().GetBorders().SetBorder((ElementKind3)55, (DashStyle3)(-1), Color2.Empty, 0.0, 0.0);
		series.GetCellFormat().SetShading(Color2.Black);
		ChartSeries series2 = new ChartSeries((SeriesKind)8);
		table.GetCells().Add(series2);
		// Kind 8 sets ElementKind3 2 at 2.25 and a zero-width 61. The accent preset's kind 8 uses
		// the same 61 for its own zero-width entry.
		series2.GetCellFormat().GetBorders().SetBorder((ElementKind3)2, (DashStyle3)3, Color2.White, 2.25, 0.0);
		series2.GetCellFormat().GetBorders().SetBorder((ElementKind3)61, (DashStyle3)(-1), Color2.Empty, 0.0, 0.0);
		series2.GetCellFormat().SetShading(Color2.Black);
		ChartSeries series3 = new ChartSeries((SeriesKind)5);
		table.GetCells().Add(series3);
		// Kind 5 draws ElementKind3 4 at 2.25. Its zero-width entry, 59, is used nowhere else in
		// the file.
		series3.GetCellFormat().GetBorders().SetBorder((ElementKind3)4, (DashStyle3)3, Color2.White, 2.25, 0.0);
		series3.GetCellFormat().GetBorders().SetBorder((ElementKind3)59, (DashStyle3)(-1), Color2.Empty, 0.0, 0.0);
		series3.GetCellFormat().SetShading(Color2.Black);
		ChartSeries series4 = new ChartSeries((SeriesKind)6);
		table.GetCells().Add(series4);
		// Kind 6 uses ElementKind3 1 at 2.25 with a zero-width 62. That is the same kind pair the
		// banded presets give kind 6, with 2.25 in place of 3.0.
		series4.GetCellFormat().GetBorders().SetBorder((ElementKind3)1, (DashStyle3)3, Color2.White, 2.25, 0.0);
		series4.GetCellFormat().GetBorders().SetBorder((ElementKind3)62, (DashStyle3)(-1), Color2.Empty, 0.0, 0.0);
		series4.GetCellFormat().SetShading(Color2.Black);
		ChartSeries series5 = new ChartSeries((SeriesKind)3);
		table.GetCells().Add(series5);
		// Kinds 3 and 1 draw no line. Each gets only a zero-width ElementKind3 63 entry and a
		// Black fill, so in this preset the two are configured identically.
		series5.GetCellFormat().GetBorders().SetBorder((ElementKind3)63, (DashStyle3)(-1), Color2.Empty, 0.0, 0.0);
		series5.GetCellFormat().SetShading(Color2.Black);
		ChartSeries series6 = new ChartSeries((SeriesKind)1);
		table.GetCells().Add(series6);
		series6.GetCellFormat().GetBorders().SetBorder((ElementKind3)63, (DashStyle3)(-1), Color2.Empty, 0.0, 0.0);
		series6.GetCellFormat().SetShading(Color2.Black);
		// The table is returned with six series, one fewer than the accent preset, which also adds
		// kind 9.
		return table;
	}
}
