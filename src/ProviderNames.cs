/// <summary>
/// Collects ten identifier strings, read once in the static constructor from other classes'
/// constants, into named fields and into the Entries list. Entries is filled with DefaultName
/// first, then Primary through Nonary in declaration order, so position 0 holds the default and
/// position 9 holds NonaryName.
/// </summary>
internal abstract class ProviderNames
{
    public static readonly string PrimaryName;
    public static readonly string SecondaryName;
    public static readonly string TertiaryName;
    public static readonly string QuaternaryName;
    public static readonly string QuinaryName;
    public static readonly string SenaryName;
    public static readonly string SeptenaryName;
    public static readonly string OctonaryName;
    public static readonly string NonaryName;
	public static readonly string DefaultName;
    public static readonly System.Collections.IList Entries;
	static ProviderNames()
	{
		PrimaryName = AlgorithmIds.LookupKey034.GetId();
		SecondaryName = DigestOids.Identifier.GetId();
		TertiaryName = AesOids.RootSubOid4.GetId();
		QuaternaryName = AesOids.RootSubOid1.GetId();
		QuinaryName = AesOids.RootSubOid2.GetId();
		SenaryName = AesOids.RootSubOid3.GetId();
		SeptenaryName = ResourceKeys.RootKeySecond.GetId();
		OctonaryName = ResourceKeys.RootKeyFirst.GetId();
		NonaryName = ResourceKeys.RootKeyThird.GetId();
		DefaultName = XmlNames.ElementNameOne.GetId();
		string[] s = { DefaultName, PrimaryName, SecondaryName, TertiaryName, QuaternaryName, QuinaryName, SenaryName, SeptenaryName, OctonaryName, NonaryName };
		Entries = Platform.CreateArrayList();
		foreach (string t in s)
		{
			Entries.Add(t);
		}

	}
	protected ProviderNames()
	{
	}
}
