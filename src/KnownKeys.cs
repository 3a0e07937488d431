/// <summary>
/// Holds a fixed tree of identifier expressions: Root has branches A, B and C, and every deeper
/// constant appends a string-table suffix to its parent's text. Below the first level the same
/// suffix entries recur by position, so a name's last letter A, B, C, D or E always picks the same
/// entry. Static fields initialize in textual order, so each parent must stay declared above its
/// children, or a child would read a null parent and lose its prefix. The abstract modifier and
/// protected constructor keep the class from being instantiated directly.
/// </summary>
internal abstract class KnownKeys
{
	protected KnownKeys()
	{
	}
	public static readonly Expression2 Root = new Expression2(StringTable.GetString2(1267929551));
	public static readonly Expression2 RootA = new Expression2(Root + StringTable.GetString2(1267929523));
	public static readonly Expression2 RootAA = new Expression2(RootA + StringTable.GetString2(1267937869));
	public static readonly Expression2 RootAB = new Expression2(RootA + StringTable.GetString2(1267937808));
	public static readonly Expression2 RootB = new Expression2(Root + StringTable.GetString2(1267929518));
	public static readonly Expression2 RootBA = new Expression2(RootB + StringTable.GetString2(1267937869));
	public static readonly Expression2 RootBAA = new Expression2(RootBA + StringTable.GetString2(1267937869));
	public static readonly Expression2 RootBB = new Expression2(RootB + StringTable.GetString2(1267937808));
	public static readonly Expression2 RootBBA = new Expression2(RootBB + StringTable.GetString2(1267937869));
	public static readonly Expression2 RootC = new Expression2(Root + StringTable.GetString2(1267929497));
	public static readonly Expression2 RootCA = new Expression2(RootC + StringTable.GetString2(1267937869));
	public static readonly Expression2 RootCAA = new Expression2(RootCA + StringTable.GetString2(1267937869));
	public static readonly Expression2 RootCAB = new Expression2(RootCA + StringTable.GetString2(1267937808));
	public static readonly Expression2 RootCAC = new Expression2(RootCA + StringTable.GetString2(1267929492));
	public static readonly Expression2 RootCAD = new Expression2(RootCA + StringTable.GetString2(1267929475));
	public static readonly Expression2 RootCB = new Expression2(RootC + StringTable.GetString2(1267937808));
	public static readonly Expression2 RootCBA = new Expression2(RootCB + StringTable.GetString2(1267937869));
	public static readonly Expression2 RootCBB = new Expression2(RootCB + StringTable.GetString2(1267937808));
	public static readonly Expression2 RootCBC = new Expression2(RootCB + StringTable.GetString2(1267929492));
	public static readonly Expression2 RootCBD = new Expression2(RootCB + StringTable.GetString2(1267929475));
	public static readonly Expression2 RootCBE = new Expression2(RootCB + StringTable.GetString2(1267929466));
}
