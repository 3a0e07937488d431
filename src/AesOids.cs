/// <summary>
/// Holds a fixed tree of Expression2 values built once at type initialization, each from a parent
/// value combined with a suffix string fetched from StringTable. The private constructor keeps the
/// class from being created, so only the static fields are used. RootOid is the base, and six
/// direct children hang under it. The fifth and sixth children carry their own child lists,
/// twenty-one and four long. Several suffix ids repeat, so two fields that share an id differ only
/// by their parent.
/// </summary>
internal sealed class AesOids
{
	private AesOids()
	{
	}

	/// <summary>
	/// Static field initializers run in textual order, so every parent here must stay declared
	/// above the fields that use it; if it were moved below them, it would still be null when a
	/// child reads it.
	/// </summary>
	public static readonly Expression2 RootOid = new Expression2(StringTable.GetString2(1267928905));

	public static readonly Expression2 RootSubOid1 = new Expression2(RootOid + StringTable.GetString2(1267937860));

	public static readonly Expression2 RootSubOid2 = new Expression2(RootOid + StringTable.GetString2(1267937841));

	public static readonly Expression2 RootSubOid3 = new Expression2(RootOid + StringTable.GetString2(1267937838));

	public static readonly Expression2 RootSubOid4 = new Expression2(RootOid + StringTable.GetString2(1267937819));

	public static readonly Expression2 RootSubOid5 = new Expression2(RootOid + StringTable.GetString2(1267937869));

	/// <summary>
	/// Uses the same suffix id as RootSubOid5 itself, so this value is RootSubOid5 followed by that
	/// suffix a second time.
	/// </summary>
	public static readonly Expression2 SubOid5Child1 = new Expression2(RootSubOid5 + StringTable.GetString2(1267937869));

	public static readonly Expression2 SubOid5Child2 = new Expression2(RootSubOid5 + StringTable.GetString2(1267937808));

	public static readonly Expression2 SubOid5Child3 = new Expression2(RootSubOid5 + StringTable.GetString2(1267929492));

	public static readonly Expression2 SubOid5Child4 = new Expression2(RootSubOid5 + StringTable.GetString2(1267929475));

	public static readonly Expression2 SubOid5Child5 = new Expression2(RootSubOid5 + StringTable.GetString2(1267929466));

	public static readonly Expression2 SubOid5Child6 = new Expression2(RootSubOid5 + StringTable.GetString2(1267925978));

	public static readonly Expression2 SubOid5Child7 = new Expression2(RootSubOid5 + StringTable.GetString2(1267925969));

	public static readonly Expression2 SubOid5Child8 = new Expression2(RootSubOid5 + StringTable.GetString2(1267928880));

	public static readonly Expression2 SubOid5Child9 = new Expression2(RootSubOid5 + StringTable.GetString2(1267928878));

	public static readonly Expression2 SubOid5Child10 = new Expression2(RootSubOid5 + StringTable.GetString2(1267928868));

	public static readonly Expression2 SubOid5Child11 = new Expression2(RootSubOid5 + StringTable.GetString2(1267928850));

	public static readonly Expression2 SubOid5Child12 = new Expression2(RootSubOid5 + StringTable.GetString2(1267928840));

	public static readonly Expression2 SubOid5Child13 = new Expression2(RootSubOid5 + StringTable.GetString2(1267928838));

	public static readonly Expression2 SubOid5Child14 = new Expression2(RootSubOid5 + StringTable.GetString2(1267927292));

	public static readonly Expression2 SubOid5Child15 = new Expression2(RootSubOid5 + StringTable.GetString2(1267927274));

	public static readonly Expression2 SubOid5Child16 = new Expression2(RootSubOid5 + StringTable.GetString2(1267927264));

	public static readonly Expression2 SubOid5Child17 = new Expression2(RootSubOid5 + StringTable.GetString2(1267927262));

	public static readonly Expression2 SubOid5Child18 = new Expression2(RootSubOid5 + StringTable.GetString2(1267927252));

	public static readonly Expression2 SubOid5Child19 = new Expression2(RootSubOid5 + StringTable.GetString2(1267927234));

	public static readonly Expression2 SubOid5Child20 = new Expression2(RootSubOid5 + StringTable.GetString2(1267927224));

	public static readonly Expression2 SubOid5Child21 = new Expression2(RootSubOid5 + StringTable.GetString2(1267927222));

	/// <summary>
	/// Shares its suffix id with SubOid5Child3, so the two differ only in that one sits under
	/// RootOid and the other under RootSubOid5.
	/// </summary>
	public static readonly Expression2 RootSubOid6 = new Expression2(RootOid + StringTable.GetString2(1267929492));

	/// <summary>
	/// The four children below reuse, in order, the suffix ids of SubOid5Child1 through
	/// SubOid5Child4.
	/// </summary>
	public static readonly Expression2 SubOid6Child1 = new Expression2(RootSubOid6 + StringTable.GetString2(1267937869));

	public static readonly Expression2 SubOid6Child2 = new Expression2(RootSubOid6 + StringTable.GetString2(1267937808));

	public static readonly Expression2 SubOid6Child3 = new Expression2(RootSubOid6 + StringTable.GetString2(1267929492));

	public static readonly Expression2 SubOid6Child4 = new Expression2(RootSubOid6 + StringTable.GetString2(1267929475));
}
