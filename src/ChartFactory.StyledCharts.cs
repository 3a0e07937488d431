internal static partial class ChartFactory
{
/// <summary>
/// Builds one table style preset and returns it as IChart. Each call creates a fresh TableElement
/// and changes no static or shared state, so repeated calls give independent objects. The steps run
/// in a fixed order: name the table, add the document's kind-24 style as a child, set table-wide
/// row and shading formats, then add and style seven conditional sections with SeriesKind 7, 8, 5,
/// 6, 3, 1 and 2. The document is used only for the alqm call, so a null document throws
/// NullReferenceException there, after the element is created but before any formatting is set.
/// </summary>
private static IChart CreateStyledChart01(DocumentModel document)
{
// Every method in this class passes the same string-table id, so all eleven presets receive the
// same name string. The name alone therefore does not tell one preset from another.
TableElement chart = new TableElement(StringTable.GetString2(1268186599));
// Puts the preset on top of the document's default style of kind 24. The cast through object
// compiles whatever adlo returns, but an object that is not a TableElement throws
// InvalidCastException here.
chart.AddChild((TableElement)(object)document.alqm().adlo((ChartElementKind)24));
// Table-level paragraph settings are zero space after, line-spacing rule value 2, and spacing 1.0.
// The header and total sections repeat the rule and the spacing, and they also zero the space
// before, which the table level leaves alone.
chart.GetRowFormat().SetSpaceAfter(0.0);
chart.GetRowFormat().SetLineSpacingRule((Alignment)2);
chart.GetRowFormat().SetLineSpacing(1.0);
// Band size 1 is set for both rows and columns. Only the rowBand and columnBand sections further
// down get shading, so these sizes decide how those shaded sections repeat.
chart.GetShadingFormat().SetRowBandSize(1);
chart.GetShadingFormat().SetColumnBandSize(1);
chart.GetShadingFormat().SetLeftIndent(0.0);
// This is the table-wide border: kind 63, dash style 3, width 1.0. The colour literal -11566659
// recurs in every coloured border of this method, and no constant is shared. Changing this
// preset's border colour means editing each occurrence, nine in this method.
chart.GetShadingFormat().BorderSet().SetBorder((ElementKind3)63, (DashStyle3)3, new Color2(-11566659), 1.0, 0.0);
// The four nullable values are 5.4, 0.0, 5.4, 0.0. The first and third sides get 5.4 and the other
// two get zero. All eleven presets use the same padding.
chart.GetShadingFormat().SetPadding(new Padding(new double?(5.4), new double?(0.0), new double?(5.4), new double?(0.0)));
// Header row (SeriesKind 7). It gets bold text, the zeroed paragraph spacing and two
// coloured borders.
ChartSeries headerRow = new ChartSeries((SeriesKind)7);
chart.GetCells().Add(headerRow);
headerRow.GetFont().SetBold(true);
headerRow.GetParagraphFormat().SetSpaceBefore(0.0);
headerRow.GetParagraphFormat().SetSpaceAfter(0.0);
headerRow.GetParagraphFormat().SetLineSpacingRule((Alignment)2);
headerRow.GetParagraphFormat().SetLineSpacing(1.0);
// Kind 39 at width 1.0 and kind 8 at width 2.25 share the colour and dash style 3. At 2.25, kind 8
// is the widest border in the preset, three times the 0.75 used on the total row.
headerRow.GetCellFormat().GetBorders().SetBorder((ElementKind3)39, (DashStyle3)3, new Color2(-11566659), 1.0, 0.0);
headerRow.GetCellFormat().GetBorders().SetBorder((ElementKind3)8, (DashStyle3)3, new Color2(-11566659), 2.25, 0.0);
// Dash style -1 (Nil) with Color2.Empty and width 0.0 is the combination used throughout to switch a
// border off. Here it removes kind 16 from header cells, and the total row does the same below.
headerRow.GetCellFormat().GetBorders().SetBorder((ElementKind3)16, (DashStyle3)(-1), Color2.Empty, 0.0, 0.0);
// The total row (SeriesKind 8) repeats the header's bold font and its four paragraph settings
// exactly. Only its border calls differ from the header's.
ChartSeries totalRow = new ChartSeries((SeriesKind)8);
chart.GetCells().Add(totalRow);
totalRow.GetFont().SetBold(true);
totalRow.GetParagraphFormat().SetSpaceBefore(0.0);
totalRow.GetParagraphFormat().SetSpaceAfter(0.0);
totalRow.GetParagraphFormat().SetLineSpacingRule((Alignment)2);
totalRow.GetParagraphFormat().SetLineSpacing(1.0);
// Kind 2 is the only border in this method drawn with dash style 5 and width 0.75. Kind 45 uses
// the usual style 3 at 1.0, and kind 16 is switched off just as in the header.
totalRow.GetCellFormat().GetBorders().SetBorder((ElementKind3)2, (DashStyle3)5, new Color2(-11566659), 0.75, 0.0);
totalRow.GetCellFormat().GetBorders().SetBorder((ElementKind3)45, (DashStyle3)3, new Color2(-11566659), 1.0, 0.0);
totalRow.GetCellFormat().GetBorders().SetBorder((ElementKind3)16, (DashStyle3)(-1), Color2.Empty, 0.0, 0.0);
// The first column (kind 5) gets only bold text. The last column (kind 6) is bold and also gets a
// kind-15 border in the accent colour.
ChartSeries firstColumn = new ChartSeries((SeriesKind)5);
chart.GetCells().Add(firstColumn);
firstColumn.GetFont().SetBold(true);
ChartSeries lastColumn = new ChartSeries((SeriesKind)6);
chart.GetCells().Add(lastColumn);
lastColumn.GetFont().SetBold(true);
lastColumn.GetCellFormat().GetBorders().SetBorder((ElementKind3)15, (DashStyle3)3, new Color2(-11566659), 1.0, 0.0);
// The row band (kind 3) gets the same kind-15 border as the last column and is shaded with
// -2891794. No section for SeriesKind 4 is created, so no other row-band kind receives settings
// from this method.
ChartSeries rowBand = new ChartSeries((SeriesKind)3);
chart.GetCells().Add(rowBand);
rowBand.GetCellFormat().GetBorders().SetBorder((ElementKind3)15, (DashStyle3)3, new Color2(-11566659), 1.0, 0.0);
rowBand.GetCellFormat().SetShading(new Color2(-2891794));
// Kinds 1 and 2 both get a kind-47 border at 1.0. Only kind 1 is shaded, and that shading is the
// only difference between the two sections.
ChartSeries columnBand = new ChartSeries((SeriesKind)1);
chart.GetCells().Add(columnBand);
columnBand.GetCellFormat().GetBorders().SetBorder((ElementKind3)47, (DashStyle3)3, new Color2(-11566659), 1.0, 0.0);
columnBand.GetCellFormat().SetShading(new Color2(-2891794));
ChartSeries secondColumnBand = new ChartSeries((SeriesKind)2);
chart.GetCells().Add(secondColumnBand);
secondColumnBand.GetCellFormat().GetBorders().SetBorder((ElementKind3)47, (DashStyle3)3, new Color2(-11566659), 1.0, 0.0);
// The assignment compiles because TableElement is assignable to IChart. The returned object is the
// same instance that all the calls above configured.
IChart result = chart;
return result;
}

/// <summary>
/// Repeats CreateStyledChart01 line for line. Only two colour literals change: -4173747 in every
/// coloured border and -1059886 for band shading. The base style, padding, widths, dash styles and
/// border kinds are identical. A structural change to one of the first six presets has to be copied
/// into the other five by hand to keep them alike.
/// </summary>
private static IChart CreateStyledChart02(DocumentModel document)
{
TableElement chart = new TableElement(StringTable.GetString2(1268186599));
chart.AddChild((TableElement)(object)document.alqm().adlo((ChartElementKind)24));
chart.GetRowFormat().SetSpaceAfter(0.0);
chart.GetRowFormat().SetLineSpacingRule((Alignment)2);
chart.GetRowFormat().SetLineSpacing(1.0);
chart.GetShadingFormat().SetRowBandSize(1);
chart.GetShadingFormat().SetColumnBandSize(1);
chart.GetShadingFormat().SetLeftIndent(0.0);
// The outer border has the same kind 63, style 3 and width 1.0 as in 01, drawn in -4173747.
chart.GetShadingFormat().BorderSet().SetBorder((ElementKind3)63, (DashStyle3)3, new Color2(-4173747), 1.0, 0.0);
chart.GetShadingFormat().SetPadding(new Padding(new double?(5.4), new double?(0.0), new double?(5.4), new double?(0.0)));
ChartSeries headerRow = new ChartSeries((SeriesKind)7);
chart.GetCells().Add(headerRow);
headerRow.GetFont().SetBold(true);
headerRow.GetParagraphFormat().SetSpaceBefore(0.0);
headerRow.GetParagraphFormat().SetSpaceAfter(0.0);
headerRow.GetParagraphFormat().SetLineSpacingRule((Alignment)2);
headerRow.GetParagraphFormat().SetLineSpacing(1.0);
headerRow.GetCellFormat().GetBorders().SetBorder((ElementKind3)39, (DashStyle3)3, new Color2(-4173747), 1.0, 0.0);
// The header still pairs kind 39 at 1.0 with kind 8 at 2.25. Only the colour argument differs from
// 01.
headerRow.GetCellFormat().GetBorders().SetBorder((ElementKind3)8, (DashStyle3)3, new Color2(-4173747), 2.25, 0.0);
headerRow.GetCellFormat().GetBorders().SetBorder((ElementKind3)16, (DashStyle3)(-1), Color2.Empty, 0.0, 0.0);
ChartSeries totalRow = new ChartSeries((SeriesKind)8);
chart.GetCells().Add(totalRow);
totalRow.GetFont().SetBold(true);
totalRow.GetParagraphFormat().SetSpaceBefore(0.0);
totalRow.GetParagraphFormat().SetSpaceAfter(0.0);
totalRow.GetParagraphFormat().SetLineSpacingRule((Alignment)2);
totalRow.GetParagraphFormat().SetLineSpacing(1.0);
// The total-row border widths follow the same pattern as 01: 0.75 for dashed kind 2, 1.0 for kind
// 45, and 0.0 for the switched-off kind 16.
totalRow.GetCellFormat().GetBorders().SetBorder((ElementKind3)2, (DashStyle3)5, new Color2(-4173747), 0.75, 0.0);
totalRow.GetCellFormat().GetBorders().SetBorder((ElementKind3)45, (DashStyle3)3, new Color2(-4173747), 1.0, 0.0);
totalRow.GetCellFormat().GetBorders().SetBorder((ElementKind3)16, (DashStyle3)(-1), Color2.Empty, 0.0, 0.0);
ChartSeries firstColumn = new ChartSeries((SeriesKind)5);
chart.GetCells().Add(firstColumn);
firstColumn.GetFont().SetBold(true);
ChartSeries lastColumn = new ChartSeries((SeriesKind)6);
chart.GetCells().Add(lastColumn);
lastColumn.GetFont().SetBold(true);
lastColumn.GetCellFormat().GetBorders().SetBorder((ElementKind3)15, (DashStyle3)3, new Color2(-4173747), 1.0, 0.0);
ChartSeries rowBand = new ChartSeries((SeriesKind)3);
chart.GetCells().Add(rowBand);
rowBand.GetCellFormat().GetBorders().SetBorder((ElementKind3)15, (DashStyle3)3, new Color2(-4173747), 1.0, 0.0);
// The band shading -1059886 also appears as the band shading of CreateStyledChart09. The two
// methods hold separate literals, so editing one leaves the other unchanged.
rowBand.GetCellFormat().SetShading(new Color2(-1059886));
ChartSeries columnBand = new ChartSeries((SeriesKind)1);
chart.GetCells().Add(columnBand);
columnBand.GetCellFormat().GetBorders().SetBorder((ElementKind3)47, (DashStyle3)3, new Color2(-4173747), 1.0, 0.0);
columnBand.GetCellFormat().SetShading(new Color2(-1059886));
ChartSeries secondColumnBand = new ChartSeries((SeriesKind)2);
chart.GetCells().Add(secondColumnBand);
// Kind 2 receives only the kind-47 border and no shading, as in the other presets of this layout.
secondColumnBand.GetCellFormat().GetBorders().SetBorder((ElementKind3)47, (DashStyle3)3, new Color2(-4173747), 1.0, 0.0);
IChart result = chart;
return result;
}

/// <summary>
/// Another preset of the first layout, with -6571175 for every coloured border and -1642795 for the
/// kind-3 and kind-1 shading. Apart from those two literals it matches CreateStyledChart01 exactly.
/// </summary>
private static IChart CreateStyledChart03(DocumentModel document)
{
TableElement chart = new TableElement(StringTable.GetString2(1268186599));
chart.AddChild((TableElement)(object)document.alqm().adlo((ChartElementKind)24));
chart.GetRowFormat().SetSpaceAfter(0.0);
chart.GetRowFormat().SetLineSpacingRule((Alignment)2);
chart.GetRowFormat().SetLineSpacing(1.0);
chart.GetShadingFormat().SetRowBandSize(1);
chart.GetShadingFormat().SetColumnBandSize(1);
chart.GetShadingFormat().SetLeftIndent(0.0);
// Kind 63 is the table-wide border kind in presets 01 to 06. Presets 07 to 11 use kind 31 at this
// call instead.
chart.GetShadingFormat().BorderSet().SetBorder((ElementKind3)63, (DashStyle3)3, new Color2(-6571175), 1.0, 0.0);
chart.GetShadingFormat().SetPadding(new Padding(new double?(5.4), new double?(0.0), new double?(5.4), new double?(0.0)));
ChartSeries headerRow = new ChartSeries((SeriesKind)7);
chart.GetCells().Add(headerRow);
headerRow.GetFont().SetBold(true);
headerRow.GetParagraphFormat().SetSpaceBefore(0.0);
headerRow.GetParagraphFormat().SetSpaceAfter(0.0);
headerRow.GetParagraphFormat().SetLineSpacingRule((Alignment)2);
headerRow.GetParagraphFormat().SetLineSpacing(1.0);
headerRow.GetCellFormat().GetBorders().SetBorder((ElementKind3)39, (DashStyle3)3, new Color2(-6571175), 1.0, 0.0);
headerRow.GetCellFormat().GetBorders().SetBorder((ElementKind3)8, (DashStyle3)3, new Color2(-6571175), 2.25, 0.0);
// In this layout, kind 16 is switched off on the header and total sections only. The band and
// column sections never touch kind 16.
headerRow.GetCellFormat().GetBorders().SetBorder((ElementKind3)16, (DashStyle3)(-1), Color2.Empty, 0.0, 0.0);
ChartSeries totalRow = new ChartSeries((SeriesKind)8);
chart.GetCells().Add(totalRow);
totalRow.GetFont().SetBold(true);
totalRow.GetParagraphFormat().SetSpaceBefore(0.0);
totalRow.GetParagraphFormat().SetSpaceAfter(0.0);
totalRow.GetParagraphFormat().SetLineSpacingRule((Alignment)2);
totalRow.GetParagraphFormat().SetLineSpacing(1.0);
totalRow.GetCellFormat().GetBorders().SetBorder((ElementKind3)2, (DashStyle3)5, new Color2(-6571175), 0.75, 0.0);
totalRow.GetCellFormat().GetBorders().SetBorder((ElementKind3)45, (DashStyle3)3, new Color2(-6571175), 1.0, 0.0);
totalRow.GetCellFormat().GetBorders().SetBorder((ElementKind3)16, (DashStyle3)(-1), Color2.Empty, 0.0, 0.0);
ChartSeries firstColumn = new ChartSeries((SeriesKind)5);
chart.GetCells().Add(firstColumn);
firstColumn.GetFont().SetBold(true);
ChartSeries lastColumn = new ChartSeries((SeriesKind)6);
chart.GetCells().Add(lastColumn);
lastColumn.GetFont().SetBold(true);
// The last column's kind-15 border uses the same colour, style and width as the row band's kind-15
// border two sections below.
lastColumn.GetCellFormat().GetBorders().SetBorder((ElementKind3)15, (DashStyle3)3, new Color2(-6571175), 1.0, 0.0);
ChartSeries rowBand = new ChartSeries((SeriesKind)3);
chart.GetCells().Add(rowBand);
rowBand.GetCellFormat().GetBorders().SetBorder((ElementKind3)15, (DashStyle3)3, new Color2(-6571175), 1.0, 0.0);
// The shading -1642795 is repeated as the band shading of CreateStyledChart10, with a different
// border colour there.
rowBand.GetCellFormat().SetShading(new Color2(-1642795));
ChartSeries columnBand = new ChartSeries((SeriesKind)1);
chart.GetCells().Add(columnBand);
columnBand.GetCellFormat().GetBorders().SetBorder((ElementKind3)47, (DashStyle3)3, new Color2(-6571175), 1.0, 0.0);
columnBand.GetCellFormat().SetShading(new Color2(-1642795));
ChartSeries secondColumnBand = new ChartSeries((SeriesKind)2);
chart.GetCells().Add(secondColumnBand);
secondColumnBand.GetCellFormat().GetBorders().SetBorder((ElementKind3)47, (DashStyle3)3, new Color2(-6571175), 1.0, 0.0);
IChart result = chart;
return result;
}

/// <summary>
/// A first-layout preset with -8362846 for borders and -2107160 for band shading. The shading
/// literal also appears in CreateStyledChart11.
/// </summary>
private static IChart CreateStyledChart04(DocumentModel document)
{
TableElement chart = new TableElement(StringTable.GetString2(1268186599));
chart.AddChild((TableElement)(object)document.alqm().adlo((ChartElementKind)24));
chart.GetRowFormat().SetSpaceAfter(0.0);
chart.GetRowFormat().SetLineSpacingRule((Alignment)2);
chart.GetRowFormat().SetLineSpacing(1.0);
chart.GetShadingFormat().SetRowBandSize(1);
chart.GetShadingFormat().SetColumnBandSize(1);
chart.GetShadingFormat().SetLeftIndent(0.0);
chart.GetShadingFormat().BorderSet().SetBorder((ElementKind3)63, (DashStyle3)3, new Color2(-8362846), 1.0, 0.0);
chart.GetShadingFormat().SetPadding(new Padding(new double?(5.4), new double?(0.0), new double?(5.4), new double?(0.0)));
// Each section is added to the cell collection first and then styled through the same local
// variable. Every preset adds the sections in the order 7, 8, 5, 6, 3, 1, 2.
ChartSeries headerRow = new ChartSeries((SeriesKind)7);
chart.GetCells().Add(headerRow);
headerRow.GetFont().SetBold(true);
headerRow.GetParagraphFormat().SetSpaceBefore(0.0);
headerRow.GetParagraphFormat().SetSpaceAfter(0.0);
headerRow.GetParagraphFormat().SetLineSpacingRule((Alignment)2);
headerRow.GetParagraphFormat().SetLineSpacing(1.0);
headerRow.GetCellFormat().GetBorders().SetBorder((ElementKind3)39, (DashStyle3)3, new Color2(-8362846), 1.0, 0.0);
headerRow.GetCellFormat().GetBorders().SetBorder((ElementKind3)8, (DashStyle3)3, new Color2(-8362846), 2.25, 0.0);
headerRow.GetCellFormat().GetBorders().SetBorder((ElementKind3)16, (DashStyle3)(-1), Color2.Empty, 0.0, 0.0);
ChartSeries totalRow = new ChartSeries((SeriesKind)8);
chart.GetCells().Add(totalRow);
totalRow.GetFont().SetBold(true);
totalRow.GetParagraphFormat().SetSpaceBefore(0.0);
totalRow.GetParagraphFormat().SetSpaceAfter(0.0);
totalRow.GetParagraphFormat().SetLineSpacingRule((Alignment)2);
totalRow.GetParagraphFormat().SetLineSpacing(1.0);
// The total row's borders, worked through: kind 2 at 0.75 with style 5, kind 45 at 1.0 with style
// 3, and kind 16 at 0.0 with style -1 and Color2.Empty.
totalRow.GetCellFormat().GetBorders().SetBorder((ElementKind3)2, (DashStyle3)5, new Color2(-8362846), 0.75, 0.0);
totalRow.GetCellFormat().GetBorders().SetBorder((ElementKind3)45, (DashStyle3)3, new Color2(-8362846), 1.0, 0.0);
totalRow.GetCellFormat().GetBorders().SetBorder((ElementKind3)16, (DashStyle3)(-1), Color2.Empty, 0.0, 0.0);
ChartSeries firstColumn = new ChartSeries((SeriesKind)5);
chart.GetCells().Add(firstColumn);
firstColumn.GetFont().SetBold(true);
ChartSeries lastColumn = new ChartSeries((SeriesKind)6);
chart.GetCells().Add(lastColumn);
lastColumn.GetFont().SetBold(true);
lastColumn.GetCellFormat().GetBorders().SetBorder((ElementKind3)15, (DashStyle3)3, new Color2(-8362846), 1.0, 0.0);
ChartSeries rowBand = new ChartSeries((SeriesKind)3);
chart.GetCells().Add(rowBand);
rowBand.GetCellFormat().GetBorders().SetBorder((ElementKind3)15, (DashStyle3)3, new Color2(-8362846), 1.0, 0.0);
// The band shading -2107160 is applied to both kind 3 and kind 1 here. Kind 2 receives no shading.
rowBand.GetCellFormat().SetShading(new Color2(-2107160));
ChartSeries columnBand = new ChartSeries((SeriesKind)1);
chart.GetCells().Add(columnBand);
columnBand.GetCellFormat().GetBorders().SetBorder((ElementKind3)47, (DashStyle3)3, new Color2(-8362846), 1.0, 0.0);
columnBand.GetCellFormat().SetShading(new Color2(-2107160));
ChartSeries secondColumnBand = new ChartSeries((SeriesKind)2);
chart.GetCells().Add(secondColumnBand);
secondColumnBand.GetCellFormat().GetBorders().SetBorder((ElementKind3)47, (DashStyle3)3, new Color2(-8362846), 1.0, 0.0);
IChart result = chart;
return result;
}

/// <summary>
/// A first-layout preset with -11817786 for borders and -2954511 for shading. Unlike the shading in
/// 01 to 04, this shading value is used by no other method in the class.
/// </summary>
private static IChart CreateStyledChart05(DocumentModel document)
{
TableElement chart = new TableElement(StringTable.GetString2(1268186599));
chart.AddChild((TableElement)(object)document.alqm().adlo((ChartElementKind)24));
chart.GetRowFormat().SetSpaceAfter(0.0);
chart.GetRowFormat().SetLineSpacingRule((Alignment)2);
chart.GetRowFormat().SetLineSpacing(1.0);
chart.GetShadingFormat().SetRowBandSize(1);
chart.GetShadingFormat().SetColumnBandSize(1);
chart.GetShadingFormat().SetLeftIndent(0.0);
// Only the colour argument separates this outer border from the other first-layout presets.
chart.GetShadingFormat().BorderSet().SetBorder((ElementKind3)63, (DashStyle3)3, new Color2(-11817786), 1.0, 0.0);
chart.GetShadingFormat().SetPadding(new Padding(new double?(5.4), new double?(0.0), new double?(5.4), new double?(0.0)));
ChartSeries headerRow = new ChartSeries((SeriesKind)7);
chart.GetCells().Add(headerRow);
headerRow.GetFont().SetBold(true);
headerRow.GetParagraphFormat().SetSpaceBefore(0.0);
headerRow.GetParagraphFormat().SetSpaceAfter(0.0);
headerRow.GetParagraphFormat().SetLineSpacingRule((Alignment)2);
headerRow.GetParagraphFormat().SetLineSpacing(1.0);
headerRow.GetCellFormat().GetBorders().SetBorder((ElementKind3)39, (DashStyle3)3, new Color2(-11817786), 1.0, 0.0);
headerRow.GetCellFormat().GetBorders().SetBorder((ElementKind3)8, (DashStyle3)3, new Color2(-11817786), 2.25, 0.0);
headerRow.GetCellFormat().GetBorders().SetBorder((ElementKind3)16, (DashStyle3)(-1), Color2.Empty, 0.0, 0.0);
ChartSeries totalRow = new ChartSeries((SeriesKind)8);
chart.GetCells().Add(totalRow);
totalRow.GetFont().SetBold(true);
totalRow.GetParagraphFormat().SetSpaceBefore(0.0);
totalRow.GetParagraphFormat().SetSpaceAfter(0.0);
totalRow.GetParagraphFormat().SetLineSpacingRule((Alignment)2);
totalRow.GetParagraphFormat().SetLineSpacing(1.0);
totalRow.GetCellFormat().GetBorders().SetBorder((ElementKind3)2, (DashStyle3)5, new Color2(-11817786), 0.75, 0.0);
totalRow.GetCellFormat().GetBorders().SetBorder((ElementKind3)45, (DashStyle3)3, new Color2(-11817786), 1.0, 0.0);
totalRow.GetCellFormat().GetBorders().SetBorder((ElementKind3)16, (DashStyle3)(-1), Color2.Empty, 0.0, 0.0);
ChartSeries firstColumn = new ChartSeries((SeriesKind)5);
chart.GetCells().Add(firstColumn);
firstColumn.GetFont().SetBold(true);
ChartSeries lastColumn = new ChartSeries((SeriesKind)6);
chart.GetCells().Add(lastColumn);
lastColumn.GetFont().SetBold(true);
// The last column keeps its kind-15 border here. The second layout, 07 to 11, makes the last
// column bold only and draws no border on it.
lastColumn.GetCellFormat().GetBorders().SetBorder((ElementKind3)15, (DashStyle3)3, new Color2(-11817786), 1.0, 0.0);
ChartSeries rowBand = new ChartSeries((SeriesKind)3);
chart.GetCells().Add(rowBand);
rowBand.GetCellFormat().GetBorders().SetBorder((ElementKind3)15, (DashStyle3)3, new Color2(-11817786), 1.0, 0.0);
// The row band repeats the kind-15 border and adds shading with the same literal that kind 1 uses
// below.
rowBand.GetCellFormat().SetShading(new Color2(-2954511));
ChartSeries columnBand = new ChartSeries((SeriesKind)1);
chart.GetCells().Add(columnBand);
columnBand.GetCellFormat().GetBorders().SetBorder((ElementKind3)47, (DashStyle3)3, new Color2(-11817786), 1.0, 0.0);
columnBand.GetCellFormat().SetShading(new Color2(-2954511));
ChartSeries secondColumnBand = new ChartSeries((SeriesKind)2);
chart.GetCells().Add(secondColumnBand);
secondColumnBand.GetCellFormat().GetBorders().SetBorder((ElementKind3)47, (DashStyle3)3, new Color2(-11817786), 1.0, 0.0);
IChart result = chart;
return result;
}

/// <summary>
/// The last of the six presets that share the kind-63 layout. Borders use -551354 and the bands use
/// -138032, and neither literal is shared with another method.
/// </summary>
private static IChart CreateStyledChart06(DocumentModel document)
{
TableElement chart = new TableElement(StringTable.GetString2(1268186599));
chart.AddChild((TableElement)(object)document.alqm().adlo((ChartElementKind)24));
chart.GetRowFormat().SetSpaceAfter(0.0);
chart.GetRowFormat().SetLineSpacingRule((Alignment)2);
chart.GetRowFormat().SetLineSpacing(1.0);
chart.GetShadingFormat().SetRowBandSize(1);
chart.GetShadingFormat().SetColumnBandSize(1);
chart.GetShadingFormat().SetLeftIndent(0.0);
chart.GetShadingFormat().BorderSet().SetBorder((ElementKind3)63, (DashStyle3)3, new Color2(-551354), 1.0, 0.0);
chart.GetShadingFormat().SetPadding(new Padding(new double?(5.4), new double?(0.0), new double?(5.4), new double?(0.0)));
ChartSeries headerRow = new ChartSeries((SeriesKind)7);
chart.GetCells().Add(headerRow);
headerRow.GetFont().SetBold(true);
headerRow.GetParagraphFormat().SetSpaceBefore(0.0);
headerRow.GetParagraphFormat().SetSpaceAfter(0.0);
headerRow.GetParagraphFormat().SetLineSpacingRule((Alignment)2);
headerRow.GetParagraphFormat().SetLineSpacing(1.0);
headerRow.GetCellFormat().GetBorders().SetBorder((ElementKind3)39, (DashStyle3)3, new Color2(-551354), 1.0, 0.0);
// Kind 8 is again the one header border drawn at 2.25. Every other coloured border in this method
// is 1.0 wide except the total row's kind 2.
headerRow.GetCellFormat().GetBorders().SetBorder((ElementKind3)8, (DashStyle3)3, new Color2(-551354), 2.25, 0.0);
headerRow.GetCellFormat().GetBorders().SetBorder((ElementKind3)16, (DashStyle3)(-1), Color2.Empty, 0.0, 0.0);
ChartSeries totalRow = new ChartSeries((SeriesKind)8);
chart.GetCells().Add(totalRow);
totalRow.GetFont().SetBold(true);
totalRow.GetParagraphFormat().SetSpaceBefore(0.0);
totalRow.GetParagraphFormat().SetSpaceAfter(0.0);
totalRow.GetParagraphFormat().SetLineSpacingRule((Alignment)2);
totalRow.GetParagraphFormat().SetLineSpacing(1.0);
totalRow.GetCellFormat().GetBorders().SetBorder((ElementKind3)2, (DashStyle3)5, new Color2(-551354), 0.75, 0.0);
totalRow.GetCellFormat().GetBorders().SetBorder((ElementKind3)45, (DashStyle3)3, new Color2(-551354), 1.0, 0.0);
totalRow.GetCellFormat().GetBorders().SetBorder((ElementKind3)16, (DashStyle3)(-1), Color2.Empty, 0.0, 0.0);
ChartSeries firstColumn = new ChartSeries((SeriesKind)5);
chart.GetCells().Add(firstColumn);
firstColumn.GetFont().SetBold(true);
ChartSeries lastColumn = new ChartSeries((SeriesKind)6);
chart.GetCells().Add(lastColumn);
lastColumn.GetFont().SetBold(true);
lastColumn.GetCellFormat().GetBorders().SetBorder((ElementKind3)15, (DashStyle3)3, new Color2(-551354), 1.0, 0.0);
ChartSeries rowBand = new ChartSeries((SeriesKind)3);
chart.GetCells().Add(rowBand);
rowBand.GetCellFormat().GetBorders().SetBorder((ElementKind3)15, (DashStyle3)3, new Color2(-551354), 1.0, 0.0);
// The row band gets the kind-15 border as well as the shading, the same pairing used throughout 01
// to 06.
rowBand.GetCellFormat().SetShading(new Color2(-138032));
ChartSeries columnBand = new ChartSeries((SeriesKind)1);
chart.GetCells().Add(columnBand);
columnBand.GetCellFormat().GetBorders().SetBorder((ElementKind3)47, (DashStyle3)3, new Color2(-551354), 1.0, 0.0);
columnBand.GetCellFormat().SetShading(new Color2(-138032));
ChartSeries secondColumnBand = new ChartSeries((SeriesKind)2);
chart.GetCells().Add(secondColumnBand);
// Kind 2 receives the kind-47 border and no shading, matching 01 to 05.
secondColumnBand.GetCellFormat().GetBorders().SetBorder((ElementKind3)47, (DashStyle3)3, new Color2(-551354), 1.0, 0.0);
IChart result = chart;
return result;
}

/// <summary>
/// Starts the second layout, shared by 07 to 11. It keeps the base style, row spacing, band sizes
/// and padding. It changes the border plan: the table-wide kind is 31 instead of 63, the header
/// also gets white text, kind 48 is switched off instead of 16, the last column is only bold, and
/// the row band is shaded without a border. Borders use -12566464 and shading uses -4144960.
/// </summary>
private static IChart CreateStyledChart07(DocumentModel document)
{
TableElement chart = new TableElement(StringTable.GetString2(1268186599));
chart.AddChild((TableElement)(object)document.alqm().adlo((ChartElementKind)24));
chart.GetRowFormat().SetSpaceAfter(0.0);
chart.GetRowFormat().SetLineSpacingRule((Alignment)2);
chart.GetRowFormat().SetLineSpacing(1.0);
chart.GetShadingFormat().SetRowBandSize(1);
chart.GetShadingFormat().SetColumnBandSize(1);
chart.GetShadingFormat().SetLeftIndent(0.0);
// Kind 31 at style 3 and width 1.0 replaces the kind-63 table border of the first layout.
chart.GetShadingFormat().BorderSet().SetBorder((ElementKind3)31, (DashStyle3)3, new Color2(-12566464), 1.0, 0.0);
chart.GetShadingFormat().SetPadding(new Padding(new double?(5.4), new double?(0.0), new double?(5.4), new double?(0.0)));
ChartSeries headerRow = new ChartSeries((SeriesKind)7);
chart.GetCells().Add(headerRow);
headerRow.GetFont().SetBold(true);
// Only the header sets a foreground colour in this layout. The total row is made bold but gets no
// colour call.
headerRow.GetFont().SetForeColor(Color2.White);
headerRow.GetParagraphFormat().SetSpaceBefore(0.0);
headerRow.GetParagraphFormat().SetSpaceAfter(0.0);
headerRow.GetParagraphFormat().SetLineSpacingRule((Alignment)2);
headerRow.GetParagraphFormat().SetLineSpacing(1.0);
// The header border set shrinks to two calls: kind 15 in the accent colour, and kind 48 switched
// off. This replaces the 39, 8 and 16 calls of the first layout, so no header border here is drawn
// at 2.25.
headerRow.GetCellFormat().GetBorders().SetBorder((ElementKind3)15, (DashStyle3)3, new Color2(-12566464), 1.0, 0.0);
headerRow.GetCellFormat().GetBorders().SetBorder((ElementKind3)48, (DashStyle3)(-1), Color2.Empty, 0.0, 0.0);
ChartSeries totalRow = new ChartSeries((SeriesKind)8);
chart.GetCells().Add(totalRow);
totalRow.GetFont().SetBold(true);
totalRow.GetParagraphFormat().SetSpaceBefore(0.0);
totalRow.GetParagraphFormat().SetSpaceAfter(0.0);
totalRow.GetParagraphFormat().SetLineSpacingRule((Alignment)2);
totalRow.GetParagraphFormat().SetLineSpacing(1.0);
// The total row keeps dashed kind 2 at style 5 and 0.75. Its second border is kind 13 rather than
// 45, and kind 48 replaces kind 16 as the kind that is switched off.
totalRow.GetCellFormat().GetBorders().SetBorder((ElementKind3)2, (DashStyle3)5, new Color2(-12566464), 0.75, 0.0);
totalRow.GetCellFormat().GetBorders().SetBorder((ElementKind3)13, (DashStyle3)3, new Color2(-12566464), 1.0, 0.0);
totalRow.GetCellFormat().GetBorders().SetBorder((ElementKind3)48, (DashStyle3)(-1), Color2.Empty, 0.0, 0.0);
ChartSeries firstColumn = new ChartSeries((SeriesKind)5);
chart.GetCells().Add(firstColumn);
firstColumn.GetFont().SetBold(true);
ChartSeries lastColumn = new ChartSeries((SeriesKind)6);
chart.GetCells().Add(lastColumn);
// The last column gets bold text only. The kind-15 border the first layout puts here is not set.
lastColumn.GetFont().SetBold(true);
ChartSeries rowBand = new ChartSeries((SeriesKind)3);
chart.GetCells().Add(rowBand);
// The row band only gets shading; it makes no border call.
rowBand.GetCellFormat().SetShading(new Color2(-4144960));
ChartSeries columnBand = new ChartSeries((SeriesKind)1);
chart.GetCells().Add(columnBand);
// Both column-band kinds switch kind 48 off, but only kind 1 is shaded with -4144960. Kind 2
// receives the border call alone.
columnBand.GetCellFormat().GetBorders().SetBorder((ElementKind3)48, (DashStyle3)(-1), Color2.Empty, 0.0, 0.0);
columnBand.GetCellFormat().SetShading(new Color2(-4144960));
ChartSeries secondColumnBand = new ChartSeries((SeriesKind)2);
chart.GetCells().Add(secondColumnBand);
secondColumnBand.GetCellFormat().GetBorders().SetBorder((ElementKind3)48, (DashStyle3)(-1), Color2.Empty, 0.0, 0.0);
IChart result = chart;
return result;
}

/// <summary>
/// A second-layout preset with -8675123 for borders and -2891794 for shading. The shading literal
/// equals the one in CreateStyledChart01, while the border colours differ.
/// </summary>
private static IChart CreateStyledChart08(DocumentModel document)
{
TableElement chart = new TableElement(StringTable.GetString2(1268186599));
chart.AddChild((TableElement)(object)document.alqm().adlo((ChartElementKind)24));
chart.GetRowFormat().SetSpaceAfter(0.0);
chart.GetRowFormat().SetLineSpacingRule((Alignment)2);
chart.GetRowFormat().SetLineSpacing(1.0);
chart.GetShadingFormat().SetRowBandSize(1);
chart.GetShadingFormat().SetColumnBandSize(1);
chart.GetShadingFormat().SetLeftIndent(0.0);
// The kind-31 table border here takes the same colour as the header's kind-15 border and the total
// row's two coloured borders. Those four calls are the only ones in this method that draw a
// coloured border.
chart.GetShadingFormat().BorderSet().SetBorder((ElementKind3)31, (DashStyle3)3, new Color2(-8675123), 1.0, 0.0);
chart.GetShadingFormat().SetPadding(new Padding(new double?(5.4), new double?(0.0), new double?(5.4), new double?(0.0)));
ChartSeries headerRow = new ChartSeries((SeriesKind)7);
chart.GetCells().Add(headerRow);
headerRow.GetFont().SetBold(true);
headerRow.GetFont().SetForeColor(Color2.White);
headerRow.GetParagraphFormat().SetSpaceBefore(0.0);
headerRow.GetParagraphFormat().SetSpaceAfter(0.0);
headerRow.GetParagraphFormat().SetLineSpacingRule((Alignment)2);
headerRow.GetParagraphFormat().SetLineSpacing(1.0);
headerRow.GetCellFormat().GetBorders().SetBorder((ElementKind3)15, (DashStyle3)3, new Color2(-8675123), 1.0, 0.0);
// Kind 48 is switched off on the header, the total row and both column bands, so this method has
// four switch-off calls. Kind 3 is the only band section that makes no border call.
headerRow.GetCellFormat().GetBorders().SetBorder((ElementKind3)48, (DashStyle3)(-1), Color2.Empty, 0.0, 0.0);
ChartSeries totalRow = new ChartSeries((SeriesKind)8);
chart.GetCells().Add(totalRow);
totalRow.GetFont().SetBold(true);
totalRow.GetParagraphFormat().SetSpaceBefore(0.0);
totalRow.GetParagraphFormat().SetSpaceAfter(0.0);
totalRow.GetParagraphFormat().SetLineSpacingRule((Alignment)2);
totalRow.GetParagraphFormat().SetLineSpacing(1.0);
totalRow.GetCellFormat().GetBorders().SetBorder((ElementKind3)2, (DashStyle3)5, new Color2(-8675123), 0.75, 0.0);
totalRow.GetCellFormat().GetBorders().SetBorder((ElementKind3)13, (DashStyle3)3, new Color2(-8675123), 1.0, 0.0);
totalRow.GetCellFormat().GetBorders().SetBorder((ElementKind3)48, (DashStyle3)(-1), Color2.Empty, 0.0, 0.0);
ChartSeries firstColumn = new ChartSeries((SeriesKind)5);
chart.GetCells().Add(firstColumn);
firstColumn.GetFont().SetBold(true);
ChartSeries lastColumn = new ChartSeries((SeriesKind)6);
chart.GetCells().Add(lastColumn);
lastColumn.GetFont().SetBold(true);
ChartSeries rowBand = new ChartSeries((SeriesKind)3);
chart.GetCells().Add(rowBand);
// The band shading -2891794 is applied to kind 3 and kind 1 only.
rowBand.GetCellFormat().SetShading(new Color2(-2891794));
ChartSeries columnBand = new ChartSeries((SeriesKind)1);
chart.GetCells().Add(columnBand);
columnBand.GetCellFormat().GetBorders().SetBorder((ElementKind3)48, (DashStyle3)(-1), Color2.Empty, 0.0, 0.0);
columnBand.GetCellFormat().SetShading(new Color2(-2891794));
ChartSeries secondColumnBand = new ChartSeries((SeriesKind)2);
chart.GetCells().Add(secondColumnBand);
secondColumnBand.GetCellFormat().GetBorders().SetBorder((ElementKind3)48, (DashStyle3)(-1), Color2.Empty, 0.0, 0.0);
IChart result = chart;
return result;
}

/// <summary>
/// A second-layout preset with -3179655 for borders and -1059886 for shading. The shading literal
/// equals the one in CreateStyledChart02.
/// </summary>
private static IChart CreateStyledChart09(DocumentModel document)
{
TableElement chart = new TableElement(StringTable.GetString2(1268186599));
chart.AddChild((TableElement)(object)document.alqm().adlo((ChartElementKind)24));
chart.GetRowFormat().SetSpaceAfter(0.0);
chart.GetRowFormat().SetLineSpacingRule((Alignment)2);
chart.GetRowFormat().SetLineSpacing(1.0);
chart.GetShadingFormat().SetRowBandSize(1);
chart.GetShadingFormat().SetColumnBandSize(1);
chart.GetShadingFormat().SetLeftIndent(0.0);
chart.GetShadingFormat().BorderSet().SetBorder((ElementKind3)31, (DashStyle3)3, new Color2(-3179655), 1.0, 0.0);
chart.GetShadingFormat().SetPadding(new Padding(new double?(5.4), new double?(0.0), new double?(5.4), new double?(0.0)));
ChartSeries headerRow = new ChartSeries((SeriesKind)7);
chart.GetCells().Add(headerRow);
headerRow.GetFont().SetBold(true);
// The header gets white text together with bold, as in every preset from 07 to 11.
headerRow.GetFont().SetForeColor(Color2.White);
headerRow.GetParagraphFormat().SetSpaceBefore(0.0);
headerRow.GetParagraphFormat().SetSpaceAfter(0.0);
headerRow.GetParagraphFormat().SetLineSpacingRule((Alignment)2);
headerRow.GetParagraphFormat().SetLineSpacing(1.0);
headerRow.GetCellFormat().GetBorders().SetBorder((ElementKind3)15, (DashStyle3)3, new Color2(-3179655), 1.0, 0.0);
headerRow.GetCellFormat().GetBorders().SetBorder((ElementKind3)48, (DashStyle3)(-1), Color2.Empty, 0.0, 0.0);
ChartSeries totalRow = new ChartSeries((SeriesKind)8);
chart.GetCells().Add(totalRow);
totalRow.GetFont().SetBold(true);
totalRow.GetParagraphFormat().SetSpaceBefore(0.0);
totalRow.GetParagraphFormat().SetSpaceAfter(0.0);
totalRow.GetParagraphFormat().SetLineSpacingRule((Alignment)2);
totalRow.GetParagraphFormat().SetLineSpacing(1.0);
// The total-row widths are the same as in the other presets: 0.75 for dashed kind 2 and 1.0 for
// kind 13.
totalRow.GetCellFormat().GetBorders().SetBorder((ElementKind3)2, (DashStyle3)5, new Color2(-3179655), 0.75, 0.0);
totalRow.GetCellFormat().GetBorders().SetBorder((ElementKind3)13, (DashStyle3)3, new Color2(-3179655), 1.0, 0.0);
totalRow.GetCellFormat().GetBorders().SetBorder((ElementKind3)48, (DashStyle3)(-1), Color2.Empty, 0.0, 0.0);
ChartSeries firstColumn = new ChartSeries((SeriesKind)5);
chart.GetCells().Add(firstColumn);
firstColumn.GetFont().SetBold(true);
ChartSeries lastColumn = new ChartSeries((SeriesKind)6);
chart.GetCells().Add(lastColumn);
lastColumn.GetFont().SetBold(true);
ChartSeries rowBand = new ChartSeries((SeriesKind)3);
chart.GetCells().Add(rowBand);
// -1059886 shades the kind-3 and kind-1 bands. Editing this literal does not change
// CreateStyledChart02, which has its own copy.
rowBand.GetCellFormat().SetShading(new Color2(-1059886));
ChartSeries columnBand = new ChartSeries((SeriesKind)1);
chart.GetCells().Add(columnBand);
columnBand.GetCellFormat().GetBorders().SetBorder((ElementKind3)48, (DashStyle3)(-1), Color2.Empty, 0.0, 0.0);
columnBand.GetCellFormat().SetShading(new Color2(-1059886));
ChartSeries secondColumnBand = new ChartSeries((SeriesKind)2);
chart.GetCells().Add(secondColumnBand);
// Kind 2 switches kind 48 off and is not shaded, the same as in 07 and 08.
secondColumnBand.GetCellFormat().GetBorders().SetBorder((ElementKind3)48, (DashStyle3)(-1), Color2.Empty, 0.0, 0.0);
IChart result = chart;
return result;
}

/// <summary>
/// A second-layout preset with -4993918 for borders and -1642795 for shading. The shading literal
/// is shared with CreateStyledChart03.
/// </summary>
private static IChart CreateStyledChart10(DocumentModel document)
{
TableElement chart = new TableElement(StringTable.GetString2(1268186599));
chart.AddChild((TableElement)(object)document.alqm().adlo((ChartElementKind)24));
chart.GetRowFormat().SetSpaceAfter(0.0);
chart.GetRowFormat().SetLineSpacingRule((Alignment)2);
chart.GetRowFormat().SetLineSpacing(1.0);
chart.GetShadingFormat().SetRowBandSize(1);
chart.GetShadingFormat().SetColumnBandSize(1);
chart.GetShadingFormat().SetLeftIndent(0.0);
// Apart from the colour, this call matches the kind-31 table border of 07 to 09.
chart.GetShadingFormat().BorderSet().SetBorder((ElementKind3)31, (DashStyle3)3, new Color2(-4993918), 1.0, 0.0);
chart.GetShadingFormat().SetPadding(new Padding(new double?(5.4), new double?(0.0), new double?(5.4), new double?(0.0)));
ChartSeries headerRow = new ChartSeries((SeriesKind)7);
chart.GetCells().Add(headerRow);
headerRow.GetFont().SetBold(true);
headerRow.GetFont().SetForeColor(Color2.White);
headerRow.GetParagraphFormat().SetSpaceBefore(0.0);
headerRow.GetParagraphFormat().SetSpaceAfter(0.0);
headerRow.GetParagraphFormat().SetLineSpacingRule((Alignment)2);
headerRow.GetParagraphFormat().SetLineSpacing(1.0);
headerRow.GetCellFormat().GetBorders().SetBorder((ElementKind3)15, (DashStyle3)3, new Color2(-4993918), 1.0, 0.0);
headerRow.GetCellFormat().GetBorders().SetBorder((ElementKind3)48, (DashStyle3)(-1), Color2.Empty, 0.0, 0.0);
ChartSeries totalRow = new ChartSeries((SeriesKind)8);
chart.GetCells().Add(totalRow);
totalRow.GetFont().SetBold(true);
totalRow.GetParagraphFormat().SetSpaceBefore(0.0);
totalRow.GetParagraphFormat().SetSpaceAfter(0.0);
totalRow.GetParagraphFormat().SetLineSpacingRule((Alignment)2);
totalRow.GetParagraphFormat().SetLineSpacing(1.0);
totalRow.GetCellFormat().GetBorders().SetBorder((ElementKind3)2, (DashStyle3)5, new Color2(-4993918), 0.75, 0.0);
// The total row's kind-13 border uses the accent colour at 1.0. Kind 48 is then switched off for
// that section.
totalRow.GetCellFormat().GetBorders().SetBorder((ElementKind3)13, (DashStyle3)3, new Color2(-4993918), 1.0, 0.0);
totalRow.GetCellFormat().GetBorders().SetBorder((ElementKind3)48, (DashStyle3)(-1), Color2.Empty, 0.0, 0.0);
ChartSeries firstColumn = new ChartSeries((SeriesKind)5);
chart.GetCells().Add(firstColumn);
firstColumn.GetFont().SetBold(true);
ChartSeries lastColumn = new ChartSeries((SeriesKind)6);
chart.GetCells().Add(lastColumn);
lastColumn.GetFont().SetBold(true);
ChartSeries rowBand = new ChartSeries((SeriesKind)3);
chart.GetCells().Add(rowBand);
rowBand.GetCellFormat().SetShading(new Color2(-1642795));
ChartSeries columnBand = new ChartSeries((SeriesKind)1);
chart.GetCells().Add(columnBand);
columnBand.GetCellFormat().GetBorders().SetBorder((ElementKind3)48, (DashStyle3)(-1), Color2.Empty, 0.0, 0.0);
// Kind 1 gets both the kind-48 switch-off and the -1642795 shading. Kind 3 above gets only the
// shading.
columnBand.GetCellFormat().SetShading(new Color2(-1642795));
ChartSeries secondColumnBand = new ChartSeries((SeriesKind)2);
chart.GetCells().Add(secondColumnBand);
secondColumnBand.GetCellFormat().GetBorders().SetBorder((ElementKind3)48, (DashStyle3)(-1), Color2.Empty, 0.0, 0.0);
IChart result = chart;
return result;
}

/// <summary>
/// The last second-layout preset, with -6321479 for borders and -2107160 for shading. The shading
/// literal is shared with CreateStyledChart04. Like every method here, it builds a new TableElement
/// from the document's kind-24 style and returns it without storing it anywhere.
/// </summary>
private static IChart CreateStyledChart11(DocumentModel document)
{
TableElement chart = new TableElement(StringTable.GetString2(1268186599));
chart.AddChild((TableElement)(object)document.alqm().adlo((ChartElementKind)24));
chart.GetRowFormat().SetSpaceAfter(0.0);
chart.GetRowFormat().SetLineSpacingRule((Alignment)2);
chart.GetRowFormat().SetLineSpacing(1.0);
chart.GetShadingFormat().SetRowBandSize(1);
chart.GetShadingFormat().SetColumnBandSize(1);
chart.GetShadingFormat().SetLeftIndent(0.0);
// The table border keeps kind 31, style 3 and width 1.0. The colour literal is repeated four times
// in this method and has no shared constant.
chart.GetShadingFormat().BorderSet().SetBorder((ElementKind3)31, (DashStyle3)3, new Color2(-6321479), 1.0, 0.0);
chart.GetShadingFormat().SetPadding(new Padding(new double?(5.4), new double?(0.0), new double?(5.4), new double?(0.0)));
ChartSeries headerRow = new ChartSeries((SeriesKind)7);
chart.GetCells().Add(headerRow);
headerRow.GetFont().SetBold(true);
headerRow.GetFont().SetForeColor(Color2.White);
headerRow.GetParagraphFormat().SetSpaceBefore(0.0);
headerRow.GetParagraphFormat().SetSpaceAfter(0.0);
headerRow.GetParagraphFormat().SetLineSpacingRule((Alignment)2);
headerRow.GetParagraphFormat().SetLineSpacing(1.0);
// The header's kind-15 border and the kind-48 switch-off follow the same pattern as 07 to 10.
headerRow.GetCellFormat().GetBorders().SetBorder((ElementKind3)15, (DashStyle3)3, new Color2(-6321479), 1.0, 0.0);
headerRow.GetCellFormat().GetBorders().SetBorder((ElementKind3)48, (DashStyle3)(-1), Color2.Empty, 0.0, 0.0);
ChartSeries totalRow = new ChartSeries((SeriesKind)8);
chart.GetCells().Add(totalRow);
totalRow.GetFont().SetBold(true);
totalRow.GetParagraphFormat().SetSpaceBefore(0.0);
totalRow.GetParagraphFormat().SetSpaceAfter(0.0);
totalRow.GetParagraphFormat().SetLineSpacingRule((Alignment)2);
totalRow.GetParagraphFormat().SetLineSpacing(1.0);
totalRow.GetCellFormat().GetBorders().SetBorder((ElementKind3)2, (DashStyle3)5, new Color2(-6321479), 0.75, 0.0);
totalRow.GetCellFormat().GetBorders().SetBorder((ElementKind3)13, (DashStyle3)3, new Color2(-6321479), 1.0, 0.0);
totalRow.GetCellFormat().GetBorders().SetBorder((ElementKind3)48, (DashStyle3)(-1), Color2.Empty, 0.0, 0.0);
ChartSeries firstColumn = new ChartSeries((SeriesKind)5);
chart.GetCells().Add(firstColumn);
firstColumn.GetFont().SetBold(true);
ChartSeries lastColumn = new ChartSeries((SeriesKind)6);
chart.GetCells().Add(lastColumn);
lastColumn.GetFont().SetBold(true);
ChartSeries rowBand = new ChartSeries((SeriesKind)3);
chart.GetCells().Add(rowBand);
// The -2107160 shading is set on kind 3 and kind 1. Kind 2 gets only the kind-48 switch-off.
rowBand.GetCellFormat().SetShading(new Color2(-2107160));
ChartSeries columnBand = new ChartSeries((SeriesKind)1);
chart.GetCells().Add(columnBand);
columnBand.GetCellFormat().GetBorders().SetBorder((ElementKind3)48, (DashStyle3)(-1), Color2.Empty, 0.0, 0.0);
columnBand.GetCellFormat().SetShading(new Color2(-2107160));
ChartSeries secondColumnBand = new ChartSeries((SeriesKind)2);
chart.GetCells().Add(secondColumnBand);
secondColumnBand.GetCellFormat().GetBorders().SetBorder((ElementKind3)48, (DashStyle3)(-1), Color2.Empty, 0.0, 0.0);
// The configured TableElement is returned through its IChart type.
IChart result = chart;
return result;
}
}
