/// <summary>
/// Holds a fixed tree of Expression2 keys. RootKey comes from a StringTable string, and each other
/// key combines an earlier key with a suffix from StringTable, giving four branches under RootKey,
/// each with its own children. The private constructor keeps the class from being instantiated, so
/// the keys are reached only as static fields.
/// </summary>
internal sealed class ResourceKeys
{
	#region Constructors

	private ResourceKeys()
	{
	}
	#endregion

	#region Public Fields

	/// <summary>
	/// Static readonly fields are set in textual order, so every parent must stay above the keys
	/// built from it. Moving a parent lower would make its children read it before it is set.
	/// </summary>
	public static readonly Expression2 RootKey = new Expression2(StringTable.GetString2(1267967157));

	public static readonly Expression2 RootKeyFirst = new Expression2(RootKey + StringTable.GetString2(1267937860));

	public static readonly Expression2 RootKeySecond = new Expression2(RootKey + StringTable.GetString2(1267937841));

	public static readonly Expression2 RootKeyThird = new Expression2(RootKey + StringTable.GetString2(1267937838));

	public static readonly Expression2 SecondKey = new Expression2(RootKey + StringTable.GetString2(1267967142));

	public static readonly Expression2 SecondKeyFirst = new Expression2(SecondKey + StringTable.GetString2(1267937808));

	public static readonly Expression2 SecondKeySecond = new Expression2(SecondKey + StringTable.GetString2(1267929492));

	public static readonly Expression2 SecondKeyThird = new Expression2(SecondKey + StringTable.GetString2(1267929475));

	public static readonly Expression2 ThirdKey = new Expression2(RootKey + StringTable.GetString2(1267967123));

	/// <summary>
	/// The same suffix id appears under different parents. This one also builds FourthKeyA,
	/// FourthKeyB and FourthKeyC, and the suffix of SecondKeyFirst reappears in ThirdKeySecond and
	/// FourthKeyItem1.
	/// </summary>
	public static readonly Expression2 ThirdKeyFirst = new Expression2(ThirdKey + StringTable.GetString2(1267937869));

	public static readonly Expression2 ThirdKeySecond = new Expression2(ThirdKey + StringTable.GetString2(1267937808));

	public static readonly Expression2 FourthKey = new Expression2(RootKey + StringTable.GetString2(1267967112));

	/// <summary>
	/// FourthKeyA, FourthKeyB and FourthKeyC nest, each adding the same suffix to the one before.
	/// </summary>
	public static readonly Expression2 FourthKeyA = new Expression2(FourthKey + StringTable.GetString2(1267937869));

	public static readonly Expression2 FourthKeyB = new Expression2(FourthKeyA + StringTable.GetString2(1267937869));

	public static readonly Expression2 FourthKeyC = new Expression2(FourthKeyB + StringTable.GetString2(1267937869));

	/// <summary>
	/// The thirteen items hang from FourthKeyB, not FourthKeyC. Items 1 to 3 reuse the suffixes of
	/// the three SecondKey children.
	/// </summary>
	public static readonly Expression2 FourthKeyItem1 = new Expression2(FourthKeyB + StringTable.GetString2(1267937808));

	public static readonly Expression2 FourthKeyItem2 = new Expression2(FourthKeyB + StringTable.GetString2(1267929492));

	public static readonly Expression2 FourthKeyItem3 = new Expression2(FourthKeyB + StringTable.GetString2(1267929475));

	public static readonly Expression2 FourthKeyItem4 = new Expression2(FourthKeyB + StringTable.GetString2(1267929466));

	public static readonly Expression2 FourthKeyItem5 = new Expression2(FourthKeyB + StringTable.GetString2(1267925978));

	public static readonly Expression2 FourthKeyItem6 = new Expression2(FourthKeyB + StringTable.GetString2(1267925969));

	public static readonly Expression2 FourthKeyItem7 = new Expression2(FourthKeyB + StringTable.GetString2(1267925960));

	public static readonly Expression2 FourthKeyItem8 = new Expression2(FourthKeyB + StringTable.GetString2(1267925959));

	public static readonly Expression2 FourthKeyItem9 = new Expression2(FourthKeyB + StringTable.GetString2(1267925950));

	public static readonly Expression2 FourthKeyItem10 = new Expression2(FourthKeyB + StringTable.GetString2(1267925940));

	public static readonly Expression2 FourthKeyItem11 = new Expression2(FourthKeyB + StringTable.GetString2(1267925922));

	public static readonly Expression2 FourthKeyItem12 = new Expression2(FourthKeyB + StringTable.GetString2(1267925912));

	public static readonly Expression2 FourthKeyItem13 = new Expression2(FourthKeyB + StringTable.GetString2(1267925910));
	#endregion Public Fields
}
