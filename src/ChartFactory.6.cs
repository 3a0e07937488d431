internal static partial class ChartFactory
{
	/// <summary>
	/// Builds one preset as a new TableElement on every call, so callers never share an instance.
	/// The string key 1268186599 is the same in every preset in this file; the presets differ only
	/// in the formats set below.
	/// </summary>
	private static IChart CreateAccentChartStyle(DocumentModel document)
	{
		TableElement table = new TableElement(StringTable.GetString2(1268186599));
		// Every preset adds this child first, with ChartElementKind 24, before any format is set.
		// Keep that order the same in all the presets.
		table.AddChild(document.alqm().adlo((ChartElementKind)24));
		// This preset and the plain preset are the only two that call aakt on the table format. In
		// this one it gets Color2.lqu; in the plain preset it gets Color2.lrn.
		table.GetTableFormat().aakt(Color2.lqu);
		table.GetRowFormat().sns(0.0);
		// The row settings are the same in all eight presets: sns 0.0, Alignment 2 and snq 1.0.
		// Changing one preset alone makes it differ from the rest.
		table.GetRowFormat().snp((Alignment)2);
		table.GetRowFormat().snq(1.0);
		// aegx and aegw are each called twice on the shading format, once with the int 1 and once
		// with a double or a Padding. These are separate overloads, so the later call does not
		// stand in for the earlier one. Keep both calls.
		table.GetShadingFormat().aegx(1);
		table.GetShadingFormat().aegw(1);
		table.GetShadingFormat().aegx(0.0);
		// This is the only table-level line in this preset, drawn 1.0 wide with ElementKind3 63.
		// The other coloured presets set two table lines instead: kind 15 at 1.0 and kind 48 at
		// 0.75.
		table.GetShadingFormat().alvm().tqx((ElementKind3)63, (DashStyle3)3, new Color2(-551354), 1.0, 0.0);
		// The padding is 5.4 on the first and third sides and 0.0 on the other two. All eight
		// presets use the same values.
		table.GetShadingFormat().aegw(new Padding(5.4, 0.0, 5.4, 0.0));
		table.GetBorderFormat().ocw(new Color2(-138032));
		// Each series is added to the cells with xap before it is configured. The order of kinds
		// is always 7, 8, 5, 6, 3, 1; this preset also adds kind 9 at the end.
		ChartSeries series = new ChartSeries((SeriesKind)7);
		table.GetCells().xap(series);
		series.oql().aakt(true);
		series.oql().aakt(Color2.lqu);
		series.aixp().ocw(new Color2(-68372));
		ChartSeries series2 = new ChartSeries((SeriesKind)8);
		table.GetCells().xap(series2);
		series2.oql().aakt(true);
		series2.oql().aakt(Color2.lqu);
		// In this preset only, the line for kind 8 uses ElementKind3 2 at width 1.5, which is
		// thicker than its table line of 1.0.
		series2.aixp().aiuw().tqx((ElementKind3)2, (DashStyle3)3, Color2.lqu, 1.5, 0.0);
		// A DashStyle3 of -1 with Color2.lrp and widths of 0.0 shows up throughout this file,
		// always with those same values. Copy the whole set of arguments when adding a similar
		// line.
		series2.aixp().aiuw().tqx((ElementKind3)61, (DashStyle3)(-1), Color2.lrp, 0.0, 0.0);
		series2.aixp().ocw(Color2.lrn);
		ChartSeries series3 = new ChartSeries((SeriesKind)5);
		table.GetCells().xap(series3);
		series3.oql().aakt(true);
		series3.oql().aakt(Color2.lqu);
		series3.aixp().aiuw().tqx((ElementKind3)63, (DashStyle3)(-1), Color2.lrp, 0.0, 0.0);
		series3.aixp().ocw(Color2.lrn);
		ChartSeries series4 = new ChartSeries((SeriesKind)6);
		table.GetCells().xap(series4);
		// Unlike the other series here, kind 6 passes false to the bool overload of aakt. Its
		// fill, -136743, is also separate from the header fill.
		series4.oql().aakt(false);
		series4.oql().aakt(Color2.lqu);
		series4.aixp().aiuw().tqx((ElementKind3)63, (DashStyle3)(-1), Color2.lrp, 0.0, 0.0);
		// Fills are written as signed int colour literals, so the same value in two places means
		// the same colour. For example, -551354 here and in the warm accent preset are equal
		// values.
		series4.aixp().ocw(new Color2(-136743));
		ChartSeries series5 = new ChartSeries((SeriesKind)3);
		table.GetCells().xap(series5);
		// Kinds 3 and 1 share the fill -275806, so both get the same shading. The warm accent
		// preset uses this value for the same two kinds.
		series5.aixp().ocw(new Color2(-275806));
		ChartSeries series6 = new ChartSeries((SeriesKind)1);
		table.GetCells().xap(series6);
		// The line for kind 1 reuses the table's line colour -551354, drawn thinner at 0.75.
		series6.aixp().aiuw().tqx((ElementKind3)48, (DashStyle3)3, new Color2(-551354), 0.75, 0.0);
		series6.aixp().ocw(new Color2(-275806));
		// Only this preset adds a series of kind 9. It sets nothing but a fill, Color2.lrn.
		ChartSeries series7 = new ChartSeries((SeriesKind)9);
		table.GetCells().xap(series7);
		series7.aixp().ocw(Color2.lrn);
		return table;
	}

	/// <summary>
	/// This has the same layout as the slate, sage, amber, plum, teal and warm accent presets. Only
	/// the border colour and two fill colours change. A change to the structure must be made in all
	/// seven.
	/// </summary>
	private static IChart CreateMutedGrayChartStyle(DocumentModel document)
	{
		TableElement table = new TableElement(StringTable.GetString2(1268186599));
		table.AddChild(document.alqm().adlo((ChartElementKind)24));
		table.GetRowFormat().sns(0.0);
		table.GetRowFormat().snp((Alignment)2);
		table.GetRowFormat().snq(1.0);
		table.GetShadingFormat().aegx(1);
		table.GetShadingFormat().aegw(1);
		table.GetShadingFormat().aegx(0.0);
		// The table lines are kind 15 at 1.0 and kind 48 at 0.75, both Color2.lrn with DashStyle3
		// 3. These values are shared by every preset that follows this pattern.
		table.GetShadingFormat().alvm().tqx((ElementKind3)15, (DashStyle3)3, Color2.lrn, 1.0, 0.0);
		table.GetShadingFormat().alvm().tqx((ElementKind3)48, (DashStyle3)3, Color2.lrn, 0.75, 0.0);
		table.GetShadingFormat().aegw(new Padding(5.4, 0.0, 5.4, 0.0));
		// In each preset of this pattern, this border colour is the one value that differs at
		// table level.
		table.GetBorderFormat().ocw(new Color2(-4144960));
		ChartSeries series = new ChartSeries((SeriesKind)7);
		table.GetCells().xap(series);
		series.oql().aakt(true);
		// Every series in this pattern calls aakt(true) and aakw(false) and then sets the colour.
		// None of the presets changes the order of these three calls.
		series.oql().aakw(false);
		series.oql().aakt(Color2.lrn);
		// Kind 7 gets kind 39 at 1.0, kind 8 at 3.0, then a zero-width kind 16 entry. The 3.0 line
		// is three times the width of the 1.0 line.
		series.aixp().aiuw().tqx((ElementKind3)39, (DashStyle3)3, Color2.lrn, 1.0, 0.0);
		series.aixp().aiuw().tqx((ElementKind3)8, (DashStyle3)3, Color2.lrn, 3.0, 0.0);
		series.aixp().aiuw().tqx((ElementKind3)16, (DashStyle3)(-1), Color2.lrp, 0.0, 0.0);
		series.aixp().ocw(Color2.lqu);
		ChartSeries series2 = new ChartSeries((SeriesKind)8);
		table.GetCells().xap(series2);
		series2.oql().aakt(true);
		series2.oql().aakw(false);
		series2.oql().aakt(Color2.lrn);
		// Kind 8 mirrors kind 7 with kinds 45 and 2 in place of 39 and 8. The widths are the same,
		// 1.0 and 3.0.
		series2.aixp().aiuw().tqx((ElementKind3)45, (DashStyle3)3, Color2.lrn, 1.0, 0.0);
		series2.aixp().aiuw().tqx((ElementKind3)2, (DashStyle3)3, Color2.lrn, 3.0, 0.0);
		series2.aixp().aiuw().tqx((ElementKind3)16, (DashStyle3)(-1), Color2.lrp, 0.0, 0.0);
		series2.aixp().ocw(Color2.lqu);
		ChartSeries series3 = new ChartSeries((SeriesKind)5);
		table.GetCells().xap(series3);
		series3.oql().aakt(true);
		series3.oql().aakw(false);
		series3.oql().aakt(Color2.lrn);
		// Kind 5 uses kinds 1 and 4, and its zero-width entry is kind 48, not kind 16.
		series3.aixp().aiuw().tqx((ElementKind3)1, (DashStyle3)3, Color2.lrn, 1.0, 0.0);
		series3.aixp().aiuw().tqx((ElementKind3)4, (DashStyle3)3, Color2.lrn, 3.0, 0.0);
		series3.aixp().aiuw().tqx((ElementKind3)48, (DashStyle3)(-1), Color2.lrp, 0.0, 0.0);
		series3.aixp().ocw(Color2.lqu);
		ChartSeries series4 = new ChartSeries((SeriesKind)6);
		table.GetCells().xap(series4);
		series4.oql().aakt(true);
		series4.oql().aakw(false);
		series4.oql().aakt(Color2.lrn);
		// Kind 6 sets only one visible line: kind 1 at 3.0, with no 1.0 line.
		series4.aixp().aiuw().tqx((ElementKind3)1, (DashStyle3)3, Color2.lrn, 3.0, 0.0);
		series4.aixp().aiuw().tqx((ElementKind3)62, (DashStyle3)(-1), Color2.lrp, 0.0, 0.0);
		series4.aixp().ocw(Color2.lqu);
		ChartSeries series5 = new ChartSeries((SeriesKind)3);
		table.GetCells().xap(series5);
		series5.aixp().aiuw().tqx((ElementKind3)15, (DashStyle3)3, Color2.lrn, 1.0, 0.0);
		series5.aixp().aiuw().tqx((ElementKind3)48, (DashStyle3)(-1), Color2.lrp, 0.0, 0.0);
		// Kinds 3 and 1 share this fill. Each preset keeps that pairing with its own value, such
		// as -5783586 in slate and -2119770 in sage.
		series5.aixp().ocw(new Color2(-8355712));
		ChartSeries series6 = new ChartSeries((SeriesKind)1);
		table.GetCells().xap(series6);
		// Kind 1 gets a single 1.0 line of kind 63 and no zero-width entry.
		series6.aixp().aiuw().tqx((ElementKind3)63, (DashStyle3)3, Color2.lrn, 1.0, 0.0);
		series6.aixp().ocw(new Color2(-8355712));
		return table;
	}

	private static IChart CreateSlateChartStyle(DocumentModel document)
	{
		TableElement table = new TableElement(StringTable.GetString2(1268186599));
		table.AddChild(document.alqm().adlo((ChartElementKind)24));
		table.GetRowFormat().sns(0.0);
		table.GetRowFormat().snp((Alignment)2);
		table.GetRowFormat().snq(1.0);
		table.GetShadingFormat().aegx(1);
		table.GetShadingFormat().aegw(1);
		table.GetShadingFormat().aegx(0.0);
		table.GetShadingFormat().alvm().tqx((ElementKind3)15, (DashStyle3)3, Color2.lrn, 1.0, 0.0);
		table.GetShadingFormat().alvm().tqx((ElementKind3)48, (DashStyle3)3, Color2.lrn, 0.75, 0.0);
		table.GetShadingFormat().aegw(new Padding(5.4, 0.0, 5.4, 0.0));
		// Slate: border -2891794, header series fill -11566659, fill for kinds 3 and 1 -5783586.
		table.GetBorderFormat().ocw(new Color2(-2891794));
		ChartSeries series = new ChartSeries((SeriesKind)7);
		table.GetCells().xap(series);
		series.oql().aakt(true);
		series.oql().aakw(false);
		series.oql().aakt(Color2.lrn);
		series.aixp().aiuw().tqx((ElementKind3)39, (DashStyle3)3, Color2.lrn, 1.0, 0.0);
		series.aixp().aiuw().tqx((ElementKind3)8, (DashStyle3)3, Color2.lrn, 3.0, 0.0);
		series.aixp().aiuw().tqx((ElementKind3)16, (DashStyle3)(-1), Color2.lrp, 0.0, 0.0);
		series.aixp().ocw(new Color2(-11566659));
		ChartSeries series2 = new ChartSeries((SeriesKind)8);
		table.GetCells().xap(series2);
		series2.oql().aakt(true);
		series2.oql().aakw(false);
		series2.oql().aakt(Color2.lrn);
		series2.aixp().aiuw().tqx((ElementKind3)45, (DashStyle3)3, Color2.lrn, 1.0, 0.0);
		series2.aixp().aiuw().tqx((ElementKind3)2, (DashStyle3)3, Color2.lrn, 3.0, 0.0);
		series2.aixp().aiuw().tqx((ElementKind3)16, (DashStyle3)(-1), Color2.lrp, 0.0, 0.0);
		series2.aixp().ocw(new Color2(-11566659));
		ChartSeries series3 = new ChartSeries((SeriesKind)5);
		table.GetCells().xap(series3);
		series3.oql().aakt(true);
		series3.oql().aakw(false);
		series3.oql().aakt(Color2.lrn);
		series3.aixp().aiuw().tqx((ElementKind3)1, (DashStyle3)3, Color2.lrn, 1.0, 0.0);
		series3.aixp().aiuw().tqx((ElementKind3)4, (DashStyle3)3, Color2.lrn, 3.0, 0.0);
		series3.aixp().aiuw().tqx((ElementKind3)48, (DashStyle3)(-1), Color2.lrp, 0.0, 0.0);
		series3.aixp().ocw(new Color2(-11566659));
		ChartSeries series4 = new ChartSeries((SeriesKind)6);
		table.GetCells().xap(series4);
		series4.oql().aakt(true);
		series4.oql().aakw(false);
		series4.oql().aakt(Color2.lrn);
		series4.aixp().aiuw().tqx((ElementKind3)1, (DashStyle3)3, Color2.lrn, 3.0, 0.0);
		series4.aixp().aiuw().tqx((ElementKind3)62, (DashStyle3)(-1), Color2.lrp, 0.0, 0.0);
		series4.aixp().ocw(new Color2(-11566659));
		ChartSeries series5 = new ChartSeries((SeriesKind)3);
		table.GetCells().xap(series5);
		series5.aixp().aiuw().tqx((ElementKind3)15, (DashStyle3)3, Color2.lrn, 1.0, 0.0);
		series5.aixp().aiuw().tqx((ElementKind3)48, (DashStyle3)(-1), Color2.lrp, 0.0, 0.0);
		series5.aixp().ocw(new Color2(-5783586));
		ChartSeries series6 = new ChartSeries((SeriesKind)1);
		table.GetCells().xap(series6);
		series6.aixp().aiuw().tqx((ElementKind3)63, (DashStyle3)3, Color2.lrn, 1.0, 0.0);
		series6.aixp().ocw(new Color2(-5783586));
		return table;
	}

	private static IChart CreateSageChartStyle(DocumentModel document)
	{
		TableElement table = new TableElement(StringTable.GetString2(1268186599));
		table.AddChild(document.alqm().adlo((ChartElementKind)24));
		table.GetRowFormat().sns(0.0);
		table.GetRowFormat().snp((Alignment)2);
		table.GetRowFormat().snq(1.0);
		table.GetShadingFormat().aegx(1);
		table.GetShadingFormat().aegw(1);
		table.GetShadingFormat().aegx(0.0);
		table.GetShadingFormat().alvm().tqx((ElementKind3)15, (DashStyle3)3, Color2.lrn, 1.0, 0.0);
		table.GetShadingFormat().alvm().tqx((ElementKind3)48, (DashStyle3)3, Color2.lrn, 0.75, 0.0);
		table.GetShadingFormat().aegw(new Padding(5.4, 0.0, 5.4, 0.0));
		// Sage: border -1059886, header series fill -4173747, fill for kinds 3 and 1 -2119770.
		table.GetBorderFormat().ocw(new Color2(-1059886));
		ChartSeries series = new ChartSeries((SeriesKind)7);
		table.GetCells().xap(series);
		series.oql().aakt(true);
		series.oql().aakw(false);
		series.oql().aakt(Color2.lrn);
		series.aixp().aiuw().tqx((ElementKind3)39, (DashStyle3)3, Color2.lrn, 1.0, 0.0);
		series.aixp().aiuw().tqx((ElementKind3)8, (DashStyle3)3, Color2.lrn, 3.0, 0.0);
		series.aixp().aiuw().tqx((ElementKind3)16, (DashStyle3)(-1), Color2.lrp, 0.0, 0.0);
		series.aixp().ocw(new Color2(-4173747));
		ChartSeries series2 = new ChartSeries((SeriesKind)8);
		table.GetCells().xap(series2);
		series2.oql().aakt(true);
		series2.oql().aakw(false);
		series2.oql().aakt(Color2.lrn);
		series2.aixp().aiuw().tqx((ElementKind3)45, (DashStyle3)3, Color2.lrn, 1.0, 0.0);
		series2.aixp().aiuw().tqx((ElementKind3)2, (DashStyle3)3, Color2.lrn, 3.0, 0.0);
		series2.aixp().aiuw().tqx((ElementKind3)16, (DashStyle3)(-1), Color2.lrp, 0.0, 0.0);
		series2.aixp().ocw(new Color2(-4173747));
		ChartSeries series3 = new ChartSeries((SeriesKind)5);
		table.GetCells().xap(series3);
		series3.oql().aakt(true);
		series3.oql().aakw(false);
		series3.oql().aakt(Color2.lrn);
		series3.aixp().aiuw().tqx((ElementKind3)1, (DashStyle3)3, Color2.lrn, 1.0, 0.0);
		series3.aixp().aiuw().tqx((ElementKind3)4, (DashStyle3)3, Color2.lrn, 3.0, 0.0);
		series3.aixp().aiuw().tqx((ElementKind3)48, (DashStyle3)(-1), Color2.lrp, 0.0, 0.0);
		series3.aixp().ocw(new Color2(-4173747));
		ChartSeries series4 = new ChartSeries((SeriesKind)6);
		table.GetCells().xap(series4);
		series4.oql().aakt(true);
		series4.oql().aakw(false);
		series4.oql().aakt(Color2.lrn);
		series4.aixp().aiuw().tqx((ElementKind3)1, (DashStyle3)3, Color2.lrn, 3.0, 0.0);
		series4.aixp().aiuw().tqx((ElementKind3)62, (DashStyle3)(-1), Color2.lrp, 0.0, 0.0);
		series4.aixp().ocw(new Color2(-4173747));
		ChartSeries series5 = new ChartSeries((SeriesKind)3);
		table.GetCells().xap(series5);
		series5.aixp().aiuw().tqx((ElementKind3)15, (DashStyle3)3, Color2.lrn, 1.0, 0.0);
		series5.aixp().aiuw().tqx((ElementKind3)48, (DashStyle3)(-1), Color2.lrp, 0.0, 0.0);
		series5.aixp().ocw(new Color2(-2119770));
		ChartSeries series6 = new ChartSeries((SeriesKind)1);
		table.GetCells().xap(series6);
		series6.aixp().aiuw().tqx((ElementKind3)63, (DashStyle3)3, Color2.lrn, 1.0, 0.0);
		series6.aixp().ocw(new Color2(-2119770));
		return table;
	}

	private static IChart CreateAmberChartStyle(DocumentModel document)
	{
		TableElement table = new TableElement(StringTable.GetString2(1268186599));
		table.AddChild(document.alqm().adlo((ChartElementKind)24));
		table.GetRowFormat().sns(0.0);
		table.GetRowFormat().snp((Alignment)2);
		table.GetRowFormat().snq(1.0);
		table.GetShadingFormat().aegx(1);
		table.GetShadingFormat().aegw(1);
		table.GetShadingFormat().aegx(0.0);
		table.GetShadingFormat().alvm().tqx((ElementKind3)15, (DashStyle3)3, Color2.lrn, 1.0, 0.0);
		table.GetShadingFormat().alvm().tqx((ElementKind3)48, (DashStyle3)3, Color2.lrn, 0.75, 0.0);
		table.GetShadingFormat().aegw(new Padding(5.4, 0.0, 5.4, 0.0));
		// Amber: border -1642795, header series fill -6571175, fill for kinds 3 and 1 -3285588.
		table.GetBorderFormat().ocw(new Color2(-1642795));
		ChartSeries series = new ChartSeries((SeriesKind)7);
		table.GetCells().xap(series);
		series.oql().aakt(true);
		series.oql().aakw(false);
		series.oql().aakt(Color2.lrn);
		series.aixp().aiuw().tqx((ElementKind3)39, (DashStyle3)3, Color2.lrn, 1.0, 0.0);
		series.aixp().aiuw().tqx((ElementKind3)8, (DashStyle3)3, Color2.lrn, 3.0, 0.0);
		series.aixp().aiuw().tqx((ElementKind3)16, (DashStyle3)(-1), Color2.lrp, 0.0, 0.0);
		series.aixp().ocw(new Color2(-6571175));
		ChartSeries series2 = new ChartSeries((SeriesKind)8);
		table.GetCells().xap(series2);
		series2.oql().aakt(true);
		series2.oql().aakw(false);
		series2.oql().aakt(Color2.lrn);
		series2.aixp().aiuw().tqx((ElementKind3)45, (DashStyle3)3, Color2.lrn, 1.0, 0.0);
		series2.aixp().aiuw().tqx((ElementKind3)2, (DashStyle3)3, Color2.lrn, 3.0, 0.0);
		series2.aixp().aiuw().tqx((ElementKind3)16, (DashStyle3)(-1), Color2.lrp, 0.0, 0.0);
		series2.aixp().ocw(new Color2(-6571175));
		ChartSeries series3 = new ChartSeries((SeriesKind)5);
		table.GetCells().xap(series3);
		series3.oql().aakt(true);
		series3.oql().aakw(false);
		series3.oql().aakt(Color2.lrn);
		series3.aixp().aiuw().tqx((ElementKind3)1, (DashStyle3)3, Color2.lrn, 1.0, 0.0);
		series3.aixp().aiuw().tqx((ElementKind3)4, (DashStyle3)3, Color2.lrn, 3.0, 0.0);
		series3.aixp().aiuw().tqx((ElementKind3)48, (DashStyle3)(-1), Color2.lrp, 0.0, 0.0);
		series3.aixp().ocw(new Color2(-6571175));
		ChartSeries series4 = new ChartSeries((SeriesKind)6);
		table.GetCells().xap(series4);
		series4.oql().aakt(true);
		series4.oql().aakw(false);
		series4.oql().aakt(Color2.lrn);
		series4.aixp().aiuw().tqx((ElementKind3)1, (DashStyle3)3, Color2.lrn, 3.0, 0.0);
		series4.aixp().aiuw().tqx((ElementKind3)62, (DashStyle3)(-1), Color2.lrp, 0.0, 0.0);
		series4.aixp().ocw(new Color2(-6571175));
		ChartSeries series5 = new ChartSeries((SeriesKind)3);
		table.GetCells().xap(series5);
		series5.aixp().aiuw().tqx((ElementKind3)15, (DashStyle3)3, Color2.lrn, 1.0, 0.0);
		series5.aixp().aiuw().tqx((ElementKind3)48, (DashStyle3)(-1), Color2.lrp, 0.0, 0.0);
		series5.aixp().ocw(new Color2(-3285588));
		ChartSeries series6 = new ChartSeries((SeriesKind)1);
		table.GetCells().xap(series6);
		series6.aixp().aiuw().tqx((ElementKind3)63, (DashStyle3)3, Color2.lrn, 1.0, 0.0);
		series6.aixp().ocw(new Color2(-3285588));
		return table;
	}

	private static IChart CreatePlumChartStyle(DocumentModel document)
	{
		TableElement table = new TableElement(StringTable.GetString2(1268186599));
		table.AddChild(document.alqm().adlo((ChartElementKind)24));
		table.GetRowFormat().sns(0.0);
		table.GetRowFormat().snp((Alignment)2);
		table.GetRowFormat().snq(1.0);
		table.GetShadingFormat().aegx(1);
		table.GetShadingFormat().aegw(1);
		table.GetShadingFormat().aegx(0.0);
		table.GetShadingFormat().alvm().tqx((ElementKind3)15, (DashStyle3)3, Color2.lrn, 1.0, 0.0);
		table.GetShadingFormat().alvm().tqx((ElementKind3)48, (DashStyle3)3, Color2.lrn, 0.75, 0.0);
		table.GetShadingFormat().aegw(new Padding(5.4, 0.0, 5.4, 0.0));
		// Plum: border -2107160, header series fill -8362846, fill for kinds 3 and 1 -4214320.
		table.GetBorderFormat().ocw(new Color2(-2107160));
		ChartSeries series = new ChartSeries((SeriesKind)7);
		table.GetCells().xap(series);
		series.oql().aakt(true);
		series.oql().aakw(false);
		series.oql().aakt(Color2.lrn);
		series.aixp().aiuw().tqx((ElementKind3)39, (DashStyle3)3, Color2.lrn, 1.0, 0.0);
		series.aixp().aiuw().tqx((ElementKind3)8, (DashStyle3)3, Color2.lrn, 3.0, 0.0);
		series.aixp().aiuw().tqx((ElementKind3)16, (DashStyle3)(-1), Color2.lrp, 0.0, 0.0);
		series.aixp().ocw(new Color2(-8362846));
		ChartSeries series2 = new ChartSeries((SeriesKind)8);
		table.GetCells().xap(series2);
		series2.oql().aakt(true);
		series2.oql().aakw(false);
		series2.oql().aakt(Color2.lrn);
		series2.aixp().aiuw().tqx((ElementKind3)45, (DashStyle3)3, Color2.lrn, 1.0, 0.0);
		series2.aixp().aiuw().tqx((ElementKind3)2, (DashStyle3)3, Color2.lrn, 3.0, 0.0);
		series2.aixp().aiuw().tqx((ElementKind3)16, (DashStyle3)(-1), Color2.lrp, 0.0, 0.0);
		series2.aixp().ocw(new Color2(-8362846));
		ChartSeries series3 = new ChartSeries((SeriesKind)5);
		table.GetCells().xap(series3);
		series3.oql().aakt(true);
		series3.oql().aakw(false);
		series3.oql().aakt(Color2.lrn);
		series3.aixp().aiuw().tqx((ElementKind3)1, (DashStyle3)3, Color2.lrn, 1.0, 0.0);
		series3.aixp().aiuw().tqx((ElementKind3)4, (DashStyle3)3, Color2.lrn, 3.0, 0.0);
		series3.aixp().aiuw().tqx((ElementKind3)48, (DashStyle3)(-1), Color2.lrp, 0.0, 0.0);
		series3.aixp().ocw(new Color2(-8362846));
		ChartSeries series4 = new ChartSeries((SeriesKind)6);
		table.GetCells().xap(series4);
		series4.oql().aakt(true);
		series4.oql().aakw(false);
		series4.oql().aakt(Color2.lrn);
		series4.aixp().aiuw().tqx((ElementKind3)1, (DashStyle3)3, Color2.lrn, 3.0, 0.0);
		series4.aixp().aiuw().tqx((ElementKind3)62, (DashStyle3)(-1), Color2.lrp, 0.0, 0.0);
		series4.aixp().ocw(new Color2(-8362846));
		ChartSeries series5 = new ChartSeries((SeriesKind)3);
		table.GetCells().xap(series5);
		series5.aixp().aiuw().tqx((ElementKind3)15, (DashStyle3)3, Color2.lrn, 1.0, 0.0);
		series5.aixp().aiuw().tqx((ElementKind3)48, (DashStyle3)(-1), Color2.lrp, 0.0, 0.0);
		series5.aixp().ocw(new Color2(-4214320));
		ChartSeries series6 = new ChartSeries((SeriesKind)1);
		table.GetCells().xap(series6);
		series6.aixp().aiuw().tqx((ElementKind3)63, (DashStyle3)3, Color2.lrn, 1.0, 0.0);
		series6.aixp().ocw(new Color2(-4214320));
		return table;
	}

	private static IChart CreateTealChartStyle(DocumentModel document)
	{
		TableElement table = new TableElement(StringTable.GetString2(1268186599));
		table.AddChild(document.alqm().adlo((ChartElementKind)24));
		table.GetRowFormat().sns(0.0);
		table.GetRowFormat().snp((Alignment)2);
		table.GetRowFormat().snq(1.0);
		table.GetShadingFormat().aegx(1);
		table.GetShadingFormat().aegw(1);
		table.GetShadingFormat().aegx(0.0);
		table.GetShadingFormat().alvm().tqx((ElementKind3)15, (DashStyle3)3, Color2.lrn, 1.0, 0.0);
		table.GetShadingFormat().alvm().tqx((ElementKind3)48, (DashStyle3)3, Color2.lrn, 0.75, 0.0);
		table.GetShadingFormat().aegw(new Padding(5.4, 0.0, 5.4, 0.0));
		// Teal: border -2954511, header series fill -11817786, fill for kinds 3 and 1 -5909022.
		table.GetBorderFormat().ocw(new Color2(-2954511));
		ChartSeries series = new ChartSeries((SeriesKind)7);
		table.GetCells().xap(series);
		series.oql().aakt(true);
		series.oql().aakw(false);
		series.oql().aakt(Color2.lrn);
		series.aixp().aiuw().tqx((ElementKind3)39, (DashStyle3)3, Color2.lrn, 1.0, 0.0);
		series.aixp().aiuw().tqx((ElementKind3)8, (DashStyle3)3, Color2.lrn, 3.0, 0.0);
		series.aixp().aiuw().tqx((ElementKind3)16, (DashStyle3)(-1), Color2.lrp, 0.0, 0.0);
		series.aixp().ocw(new Color2(-11817786));
		ChartSeries series2 = new ChartSeries((SeriesKind)8);
		table.GetCells().xap(series2);
		series2.oql().aakt(true);
		series2.oql().aakw(false);
		series2.oql().aakt(Color2.lrn);
		series2.aixp().aiuw().tqx((ElementKind3)45, (DashStyle3)3, Color2.lrn, 1.0, 0.0);
		series2.aixp().aiuw().tqx((ElementKind3)2, (DashStyle3)3, Color2.lrn, 3.0, 0.0);
		series2.aixp().aiuw().tqx((ElementKind3)16, (DashStyle3)(-1), Color2.lrp, 0.0, 0.0);
		series2.aixp().ocw(new Color2(-11817786));
		ChartSeries series3 = new ChartSeries((SeriesKind)5);
		table.GetCells().xap(series3);
		series3.oql().aakt(true);
		series3.oql().aakw(false);
		series3.oql().aakt(Color2.lrn);
		series3.aixp().aiuw().tqx((ElementKind3)1, (DashStyle3)3, Color2.lrn, 1.0, 0.0);
		series3.aixp().aiuw().tqx((ElementKind3)4, (DashStyle3)3, Color2.lrn, 3.0, 0.0);
		series3.aixp().aiuw().tqx((ElementKind3)48, (DashStyle3)(-1), Color2.lrp, 0.0, 0.0);
		series3.aixp().ocw(new Color2(-11817786));
		ChartSeries series4 = new ChartSeries((SeriesKind)6);
		table.GetCells().xap(series4);
		series4.oql().aakt(true);
		series4.oql().aakw(false);
		series4.oql().aakt(Color2.lrn);
		series4.aixp().aiuw().tqx((ElementKind3)1, (DashStyle3)3, Color2.lrn, 3.0, 0.0);
		series4.aixp().aiuw().tqx((ElementKind3)62, (DashStyle3)(-1), Color2.lrp, 0.0, 0.0);
		series4.aixp().ocw(new Color2(-11817786));
		ChartSeries series5 = new ChartSeries((SeriesKind)3);
		table.GetCells().xap(series5);
		series5.aixp().aiuw().tqx((ElementKind3)15, (DashStyle3)3, Color2.lrn, 1.0, 0.0);
		series5.aixp().aiuw().tqx((ElementKind3)48, (DashStyle3)(-1), Color2.lrp, 0.0, 0.0);
		series5.aixp().ocw(new Color2(-5909022));
		ChartSeries series6 = new ChartSeries((SeriesKind)1);
		table.GetCells().xap(series6);
		series6.aixp().aiuw().tqx((ElementKind3)63, (DashStyle3)3, Color2.lrn, 1.0, 0.0);
		series6.aixp().ocw(new Color2(-5909022));
		return table;
	}

	private static IChart CreateWarmAccentChartStyle(DocumentModel document)
	{
		TableElement table = new TableElement(StringTable.GetString2(1268186599));
		table.AddChild(document.alqm().adlo((ChartElementKind)24));
		table.GetRowFormat().sns(0.0);
		table.GetRowFormat().snp((Alignment)2);
		table.GetRowFormat().snq(1.0);
		table.GetShadingFormat().aegx(1);
		table.GetShadingFormat().aegw(1);
		table.GetShadingFormat().aegx(0.0);
		table.GetShadingFormat().alvm().tqx((ElementKind3)15, (DashStyle3)3, Color2.lrn, 1.0, 0.0);
		table.GetShadingFormat().alvm().tqx((ElementKind3)48, (DashStyle3)3, Color2.lrn, 0.75, 0.0);
		table.GetShadingFormat().aegw(new Padding(5.4, 0.0, 5.4, 0.0));
		// Warm accent uses the same three colour values as the first preset (-138032, -551354,
		// -275806), but in the shared seven-preset layout.
		table.GetBorderFormat().ocw(new Color2(-138032));
		ChartSeries series = new ChartSeries((SeriesKind)7);
		table.GetCells().xap(series);
		series.oql().aakt(true);
		series.oql().aakw(false);
		series.oql().aakt(Color2.lrn);
		series.aixp().aiuw().tqx((ElementKind3)39, (DashStyle3)3, Color2.lrn, 1.0, 0.0);
		series.aixp().aiuw().tqx((ElementKind3)8, (DashStyle3)3, Color2.lrn, 3.0, 0.0);
		series.aixp().aiuw().tqx((ElementKind3)16, (DashStyle3)(-1), Color2.lrp, 0.0, 0.0);
		series.aixp().ocw(new Color2(-551354));
		ChartSeries series2 = new ChartSeries((SeriesKind)8);
		table.GetCells().xap(series2);
		series2.oql().aakt(true);
		series2.oql().aakw(false);
		series2.oql().aakt(Color2.lrn);
		series2.aixp().aiuw().tqx((ElementKind3)45, (DashStyle3)3, Color2.lrn, 1.0, 0.0);
		series2.aixp().aiuw().tqx((ElementKind3)2, (DashStyle3)3, Color2.lrn, 3.0, 0.0);
		series2.aixp().aiuw().tqx((ElementKind3)16, (DashStyle3)(-1), Color2.lrp, 0.0, 0.0);
		series2.aixp().ocw(new Color2(-551354));
		ChartSeries series3 = new ChartSeries((SeriesKind)5);
		table.GetCells().xap(series3);
		series3.oql().aakt(true);
		series3.oql().aakw(false);
		series3.oql().aakt(Color2.lrn);
		series3.aixp().aiuw().tqx((ElementKind3)1, (DashStyle3)3, Color2.lrn, 1.0, 0.0);
		series3.aixp().aiuw().tqx((ElementKind3)4, (DashStyle3)3, Color2.lrn, 3.0, 0.0);
		series3.aixp().aiuw().tqx((ElementKind3)48, (DashStyle3)(-1), Color2.lrp, 0.0, 0.0);
		series3.aixp().ocw(new Color2(-551354));
		ChartSeries series4 = new ChartSeries((SeriesKind)6);
		table.GetCells().xap(series4);
		series4.oql().aakt(true);
		series4.oql().aakw(false);
		series4.oql().aakt(Color2.lrn);
		series4.aixp().aiuw().tqx((ElementKind3)1, (DashStyle3)3, Color2.lrn, 3.0, 0.0);
		series4.aixp().aiuw().tqx((ElementKind3)62, (DashStyle3)(-1), Color2.lrp, 0.0, 0.0);
		series4.aixp().ocw(new Color2(-551354));
		ChartSeries series5 = new ChartSeries((SeriesKind)3);
		table.GetCells().xap(series5);
		series5.aixp().aiuw().tqx((ElementKind3)15, (DashStyle3)3, Color2.lrn, 1.0, 0.0);
		series5.aixp().aiuw().tqx((ElementKind3)48, (DashStyle3)(-1), Color2.lrp, 0.0, 0.0);
		series5.aixp().ocw(new Color2(-275806));
		ChartSeries series6 = new ChartSeries((SeriesKind)1);
		table.GetCells().xap(series6);
		series6.aixp().aiuw().tqx((ElementKind3)63, (DashStyle3)3, Color2.lrn, 1.0, 0.0);
		series6.aixp().ocw(new Color2(-275806));
		return table;
	}

	/// <summary>
	/// This preset has no table-level lines. Each series gets a single 2.25 line plus a zero-width
	/// entry, and every fill is Color2.lqu.
	/// </summary>
	private static IChart CreatePlainChartStyle(DocumentModel document)
	{
		TableElement table = new TableElement(StringTable.GetString2(1268186599));
		table.AddChild(document.alqm().adlo((ChartElementKind)24));
		// The table format colour here is Color2.lrn, while the border and all fills are
		// Color2.lqu.
		table.GetTableFormat().aakt(Color2.lrn);
		table.GetRowFormat().sns(0.0);
		table.GetRowFormat().snp((Alignment)2);
		table.GetRowFormat().snq(1.0);
		table.GetShadingFormat().aegx(1);
		table.GetShadingFormat().aegw(1);
		table.GetShadingFormat().aegx(0.0);
		table.GetShadingFormat().aegw(new Padding(5.4, 0.0, 5.4, 0.0));
		table.GetBorderFormat().ocw(Color2.lqu);
		ChartSeries series = new ChartSeries((SeriesKind)7);
		table.GetCells().xap(series);
		// Only kind 7 calls aakt(true) in this preset. No series calls aakw.
		series.oql().aakt(true);
		// All the visible lines here are 2.25 wide, between the 1.0 and 3.0 widths used by the
		// other presets.
		series.aixp().aiuw().tqx((ElementKind3)8, (DashStyle3)3, Color2.lrn, 2.25, 0.0);
		series.aixp().aiuw().tqx((ElementKind3)55, (DashStyle3)(-1), Color2.lrp, 0.0, 0.0);
		series.aixp().ocw(Color2.lqu);
		ChartSeries series2 = new ChartSeries((SeriesKind)8);
		table.GetCells().xap(series2);
		series2.aixp().aiuw().tqx((ElementKind3)2, (DashStyle3)3, Color2.lrn, 2.25, 0.0);
		series2.aixp().aiuw().tqx((ElementKind3)61, (DashStyle3)(-1), Color2.lrp, 0.0, 0.0);
		series2.aixp().ocw(Color2.lqu);
		ChartSeries series3 = new ChartSeries((SeriesKind)5);
		table.GetCells().xap(series3);
		series3.aixp().aiuw().tqx((ElementKind3)4, (DashStyle3)3, Color2.lrn, 2.25, 0.0);
		series3.aixp().aiuw().tqx((ElementKind3)59, (DashStyle3)(-1), Color2.lrp, 0.0, 0.0);
		series3.aixp().ocw(Color2.lqu);
		ChartSeries series4 = new ChartSeries((SeriesKind)6);
		table.GetCells().xap(series4);
		series4.aixp().aiuw().tqx((ElementKind3)1, (DashStyle3)3, Color2.lrn, 2.25, 0.0);
		series4.aixp().aiuw().tqx((ElementKind3)62, (DashStyle3)(-1), Color2.lrp, 0.0, 0.0);
		series4.aixp().ocw(Color2.lqu);
		ChartSeries series5 = new ChartSeries((SeriesKind)3);
		table.GetCells().xap(series5);
		// Kinds 3 and 1 get only the zero-width kind 63 entry, so no line of theirs has a width
		// above zero.
		series5.aixp().aiuw().tqx((ElementKind3)63, (DashStyle3)(-1), Color2.lrp, 0.0, 0.0);
		series5.aixp().ocw(Color2.lqu);
		ChartSeries series6 = new ChartSeries((SeriesKind)1);
		table.GetCells().xap(series6);
		series6.aixp().aiuw().tqx((ElementKind3)63, (DashStyle3)(-1), Color2.lrp, 0.0, 0.0);
		series6.aixp().ocw(Color2.lqu);
		return table;
	}
}
