/// <summary>
/// Holds a fixed set of hierarchical names as Expression2 values. Each name, except RootName and
/// PartRoot, is the string form of an earlier field with a string-table entry appended. Static
/// initializers run in textual order, so each base field is set before the fields built from it.
/// ChildName, GrandchildName and PartChild append the same entry, which makes GrandchildName the
/// root extended twice by that entry. PartSecond appends the same entry that PartBase added to the
/// root, which repeats that segment. PartRoot stands alone and is not built from RootName.
/// </summary>
internal abstract class ProductInfo
{
	public static readonly Expression2 RootName = new Expression2(StringTable.GetString2(1267925993));

	public static readonly Expression2 ChildName = new Expression2(RootName?.ToString() + StringTable.GetString2(1267937869));

	public static readonly Expression2 GrandchildName = new Expression2(ChildName?.ToString() + StringTable.GetString2(1267937869));

	public static readonly Expression2 PartBase = new Expression2(RootName?.ToString() + StringTable.GetString2(1267929492));

	public static readonly Expression2 PartChild = new Expression2(PartBase?.ToString() + StringTable.GetString2(1267937869));

	public static readonly Expression2 PartAlternate = new Expression2(PartBase?.ToString() + StringTable.GetString2(1267937808));

	public static readonly Expression2 PartSecond = new Expression2(PartBase?.ToString() + StringTable.GetString2(1267929492));

	public static readonly Expression2 PartThird = new Expression2(PartBase?.ToString() + StringTable.GetString2(1267929475));

	public static readonly Expression2 PartFourth = new Expression2(PartBase?.ToString() + StringTable.GetString2(1267929466));

	public static readonly Expression2 PartFifth = new Expression2(PartBase?.ToString() + StringTable.GetString2(1267925978));

	public static readonly Expression2 PartSixth = new Expression2(PartBase?.ToString() + StringTable.GetString2(1267925969));

	public static readonly Expression2 PartSeventh = new Expression2(PartBase?.ToString() + StringTable.GetString2(1267925960));

	public static readonly Expression2 PartEighth = new Expression2(PartBase?.ToString() + StringTable.GetString2(1267925959));

	public static readonly Expression2 PartNinth = new Expression2(PartBase?.ToString() + StringTable.GetString2(1267925950));

	public static readonly Expression2 PartTenth = new Expression2(PartBase?.ToString() + StringTable.GetString2(1267925940));

	public static readonly Expression2 PartEleventh = new Expression2(PartBase?.ToString() + StringTable.GetString2(1267925922));

	public static readonly Expression2 PartTwelfth = new Expression2(PartBase?.ToString() + StringTable.GetString2(1267925912));

	public static readonly Expression2 PartThirteenth = new Expression2(PartBase?.ToString() + StringTable.GetString2(1267925910));

	public static readonly Expression2 PartFourteenth = new Expression2(PartBase?.ToString() + StringTable.GetString2(1267925900));

	public static readonly Expression2 PartRoot = new Expression2(StringTable.GetString2(1267925882));
}
