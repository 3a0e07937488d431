using System;
using System.Globalization;
using System.Xml.Linq;

/// <summary>
/// The attribute value kinds of the WordprocessingML converter table. They are the markup's own
/// spellings of a value (an attribute holds one of a fixed set of tokens), kept apart from the
/// document model's enums of the same names, which hold other sets of values.
/// </summary>
internal static partial class ValueConverters
{
  /// <summary>Horizontal alignment of a frame or a positioned object (None: not set).</summary>
  internal enum Alignment3 { None = 0, Left, Center, Right }

  /// <summary>Vertical alignment of text in a run: a token kept as read.</summary>
  internal struct VerticalAlignment
  {
    private readonly string value;

    private VerticalAlignment(string value)
    {
      this.value = value;
    }

    public static explicit operator VerticalAlignment(string value)
    {
      return new VerticalAlignment(value);
    }

    public override string ToString()
    {
      return value ?? string.Empty;
    }
  }

  /// <summary>Text case of a run's capitals setting.</summary>
  internal enum TextCase { Normal = 0, Upper }

  internal enum RubyAlign { Default = 0, Center, DistributeLetter, DistributeSpace, Left, Right }

  /// <summary>Justification of a paragraph or a table (Default: as the markup's own default).</summary>
  internal enum JustifyRule { Default = 0, Left, Center, Both }

  /// <summary>Justification of a table cell's content; it shares the JustifyRule tokens.</summary>
  internal enum CellAlignment { Default = 0, Left, Both }

  /// <summary>Side a frame's caption or a label stands on.</summary>
  internal enum LabelSide { None = 0, Left, Right }

  /// <summary>The rule of a line spacing: exact, at least, or a multiple of single lines.</summary>
  internal enum AnchorRelation { Auto = 0, Exact, AtLeast }

  internal enum OnOffValue { On = 0, Off }

  /// <summary>Measurement unit of the document's rulers.</summary>
  internal enum LengthUnit { Millimeter = 0, Inch, Centimeter }

  internal enum UnitSymbol { Centimeter = 0, Inch, Millimeter, Point, Pica, Pixel, Twip, Emu }

  internal enum SizeUnit { Inch = 0, Centimeter, Millimeter }

  internal enum UnitCode { Centimeter = 0, Inch, Percent, Dxa, Pixel, Point, Twip, Emu }

  /// <summary>Horizontal position of a frame relative to its anchor.</summary>
  internal enum LengthRule { None = 0, Left, Right, Inside, Outside }

  /// <summary>Vertical position of a frame relative to its anchor.</summary>
  internal enum LineRule { Default = 0, Left, Both, Inside, Outside }

  internal enum LineType { Other = 0, Single, Double }

  internal enum PageVerticalAlign { Top = 0, Center }

  /// <summary>Number or bullet picture of a list level.</summary>
  internal enum BulletKind { Unknown = 0, None, Letter, Disc, Square, Circle, Dash, Arrow, Check, Star, Diamond, Number }

  internal enum LineBreakKind { None = 0, Page, Word, Char, Line }

  internal enum YesNo { No = 0, Yes }

  internal enum YesNoPartial { No = 0, Yes, Partial }

  /// <summary>What follows a list label.</summary>
  internal enum TabLeader { None = 0, Auto, Dot }

  internal enum Direction { Default = 0, Right, Down }

  internal enum PageSide { Both = 0, Odd, Even }

  /// <summary>The font slot a run's text is shown with.</summary>
  internal enum FontHint { Default = 0, Ascii, HighAnsi, EastAsia, ComplexScript, Symbol, Major, Minor, Theme, Other }

  internal enum ShowState { Hidden = 0, Shown }

  /// <summary>The kind of a break in a run.</summary>
  internal enum BreakKind2 { None = 0, Page, Column }

  internal enum TextFlow { LeftToRight = 0, TopToBottom, BottomToTop, RightToLeft, Vertical, VerticalRotated, HorizontalRotated, Stacked }

  internal enum ShadingPattern { None = 0, Solid, Horizontal, Vertical, DiagonalDown, DiagonalUp, Cross, Light, Medium, Dense, Dark, Darker, Darkest }

  internal enum Emphasis { None = 0, Dot, Comma, Circle }

  internal enum RevisionView { Final = 0, Markup, Original }

  internal enum ScopeKind { Local = 0, Global }

  internal enum SideKind { None = 0, Left, Right }

  internal enum WrapKind { None = 0, Auto, Around, Right }

  internal enum NumberKind { None = 0, Decimal, Roman, Letter, Chicago }

  internal enum ZoomKind { None = 0, BestFit, TextFit, FullPage, Custom }

  internal enum ProtectionKind { None = 0, ReadOnly, Comments, Forms }

  /// <summary>How notes are numbered: on through the document, or again in each section or page.</summary>
  internal enum SequenceKind { Continuous = 0, Each, Restart }

  /// <summary>The kind of a node a style or a range applies to.</summary>
  internal enum ElementKind { None = 0, Paragraph, Run, Table, Cell }

  /// <summary>The parts of a table that a table style's conditional formats apply to.</summary>
  [Flags]
  internal enum TableLookFlags
  {
    None = 0,
    HeaderRow = 1,
    TotalRow = 2,
    FirstColumn = 4,
    LastColumn = 8,
    NoRowBands = 16,
    NoColumnBands = 32,
  }

  /// <summary>A length in points, written with the point suffix.</summary>
  internal struct MeasureValue
  {
    private readonly double points;

    public MeasureValue(double points)
    {
      this.points = points;
    }

    public double GetPoints()
    {
      return points;
    }

    /// <summary>Reads a number with an optional unit suffix, as ParseLength does.</summary>
    public static explicit operator MeasureValue(string value)
    {
      return new MeasureValue(ParseLength(value));
    }

    public static explicit operator string(MeasureValue value)
    {
      return value.points.ToString(CultureInfo.InvariantCulture) + "pt";
    }
  }

  /// <summary>
  /// A fraction (1.0 = whole), written as a percentage. Read from "n%" (percent), "nf" (16.16
  /// fixed point) or a bare number (thousandths of a percent).
  /// </summary>
  internal struct FractionValue
  {
    private readonly double value;

    public FractionValue(double value)
    {
      this.value = value;
    }

    public double GetValue()
    {
      return value;
    }

    public static explicit operator FractionValue(string text)
    {
      double number;
      if (string.IsNullOrWhiteSpace(text))
        return new FractionValue(0.0);
      text = text.Trim();
      if (text.EndsWith("%"))
      {
        double.TryParse(text.Substring(0, text.Length - 1), NumberStyles.Any, CultureInfo.InvariantCulture, out number);
        return new FractionValue(number / 100.0);
      }
      if (text.EndsWith("f"))
      {
        double.TryParse(text.Substring(0, text.Length - 1), NumberStyles.Any, CultureInfo.InvariantCulture, out number);
        return new FractionValue(number / 65536.0);
      }
      double.TryParse(text, NumberStyles.Any, CultureInfo.InvariantCulture, out number);
      return new FractionValue(number / 100000.0);
    }

    public static explicit operator string(FractionValue fraction)
    {
      return (fraction.value * 100.0).ToString(CultureInfo.InvariantCulture) + "%";
    }
  }

  /// <summary>A paragraph's line spacing: its rule, and the height in points (for Auto, in lines).</summary>
  internal struct LineSpacing
  {
    private readonly AnchorRelation? rule;
    private readonly double value;

    public LineSpacing(AnchorRelation? rule, double value)
    {
      this.rule = rule;
      this.value = value;
    }

    public AnchorRelation? GetRule()
    {
      return rule;
    }

    public double GetValue()
    {
      return value;
    }
  }

  /// <summary>A width in points.</summary>
  internal struct WidthValue
  {
    private readonly double width;

    public WidthValue(double width)
    {
      this.width = width;
    }

    public double GetWidth()
    {
      return width;
    }
  }

  /// <summary>A tab stop: its kind and leader, and its position (written in twips) in points.</summary>
  private static Breakpoint ReadBreakpoint(XElement element, XNamespace ns)
  {
    BreakKind? kind = ReadOptionalAttribute<BreakKind?>(element, ns, StringTable.GetString2(1267767519));
    LeaderKind? leader = ReadOptionalAttribute<LeaderKind?>(element, ns, StringTable.GetString2(1267765149));
    int position = ReadOptionalAttribute<int>(element, ns, StringTable.GetString2(1267765128));
    return new Breakpoint(UnitConverter.adwy(position, UnitKind.Twip), kind.GetValueOrDefault(BreakKind.Unknown), leader.GetValueOrDefault(LeaderKind.None));
  }

  /// <summary>
  /// A preferred width: fiftieths of a percent for the percent unit, twips for the twip unit; any
  /// other unit carries no value.
  /// </summary>
  private static CellSize ReadCellSize(XElement element, XNamespace ns)
  {
    DimensionUnit unit = ReadOptionalAttribute<DimensionUnit?>(element, ns, StringTable.GetString2(1267729112)).GetValueOrDefault(DimensionUnit.Auto);
    int? width = ReadOptionalAttribute<int?>(element, ns, StringTable.GetString2(1267767509));
    switch (unit)
    {
      case DimensionUnit.Percent:
        return new CellSize(width.GetValueOrDefault(0) / 50.0, unit);
      case DimensionUnit.Twip:
        return new CellSize(UnitConverter.adwy(width.GetValueOrDefault(0), UnitKind.Twip), unit);
      default:
        return new CellSize(0.0, unit);
    }
  }

  /// <summary>
  /// The rule and the value, in twips, that WriteValue writes; with no rule the spacing is Auto.
  /// </summary>
  private static LineSpacing ReadLineSpacing(XElement element, XNamespace ns)
  {
    AnchorRelation? rule = ReadOptionalAttribute<AnchorRelation?>(element, ns, StringTable.GetString2(1267765118));
    int value = ReadDefaultAttribute<int>(element, ns);
    return new LineSpacing(rule.GetValueOrDefault(AnchorRelation.Auto), UnitConverter.adwy(value, UnitKind.Twip));
  }

  /// <summary>
  /// The table look read from its attributes; the banding attributes say where bands are shown,
  /// the flags where they are not.
  /// </summary>
  private static TableLookFlags ReadTableLook(XElement element, XNamespace ns)
  {
    TableLookFlags look = TableLookFlags.None;
    if (ReadOptionalAttribute<bool>(element, ns, StringTable.GetString2(1267765098)))
      look |= TableLookFlags.HeaderRow;
    if (ReadOptionalAttribute<bool>(element, ns, StringTable.GetString2(1267761362)))
      look |= TableLookFlags.FirstColumn;
    if (ReadOptionalAttribute<bool>(element, ns, StringTable.GetString2(1267765080)))
      look |= TableLookFlags.TotalRow;
    if (ReadOptionalAttribute<bool>(element, ns, StringTable.GetString2(1267761341)))
      look |= TableLookFlags.LastColumn;
    if (!ReadOptionalAttribute<bool>(element, ns, StringTable.GetString2(1267765071)))
      look |= TableLookFlags.NoRowBands;
    if (!ReadOptionalAttribute<bool>(element, ns, StringTable.GetString2(1267765049)))
      look |= TableLookFlags.NoColumnBands;
    return look;
  }

  /// <summary>A width written in twips, in points.</summary>
  private static WidthValue ReadWidthValue(XElement element, XNamespace ns)
  {
    int? width = ReadOptionalAttribute<int?>(element, ns, StringTable.GetString2(1267767509));
    return new WidthValue(UnitConverter.adwy(width.GetValueOrDefault(0), UnitKind.Twip));
  }
}
