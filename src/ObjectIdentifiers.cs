/// <summary>
/// Holds 26 shared identifier values and nothing else: the class is abstract, has a protected
/// constructor and declares no instance members. Each public static readonly field is an
/// Expression2 built once during type initialization from its own StringTable entry, and no two
/// fields use the same key. Because the fields are readonly, every caller sees the same instances
/// for the life of the program and none can be reassigned.
/// </summary>
internal abstract class ObjectIdentifiers
{
	protected ObjectIdentifiers()
	{
	}

	public static readonly Expression2 ObjectId01 = new Expression2(StringTable.GetString2(1267938143));

	public static readonly Expression2 ObjectId02 = new Expression2(StringTable.GetString2(1267938106));

	public static readonly Expression2 ObjectId03 = new Expression2(StringTable.GetString2(1267938085));

	public static readonly Expression2 ObjectId04 = new Expression2(StringTable.GetString2(1267938061));

	public static readonly Expression2 ObjectId05 = new Expression2(StringTable.GetString2(1267940597));

	public static readonly Expression2 ObjectId06 = new Expression2(StringTable.GetString2(1267940573));

	public static readonly Expression2 ObjectId07 = new Expression2(StringTable.GetString2(1267940549));

	public static readonly Expression2 ObjectId08 = new Expression2(StringTable.GetString2(1267940525));

	public static readonly Expression2 ObjectId09 = new Expression2(StringTable.GetString2(1267940501));

	public static readonly Expression2 ObjectId10 = new Expression2(StringTable.GetString2(1267940477));

	public static readonly Expression2 ObjectId11 = new Expression2(StringTable.GetString2(1267940452));

	public static readonly Expression2 ObjectId12 = new Expression2(StringTable.GetString2(1267940419));

	public static readonly Expression2 ObjectId13 = new Expression2(StringTable.GetString2(1267940394));

	public static readonly Expression2 ObjectId14 = new Expression2(StringTable.GetString2(1267940369));

	public static readonly Expression2 ObjectId15 = new Expression2(StringTable.GetString2(1267940856));

	public static readonly Expression2 ObjectId16 = new Expression2(StringTable.GetString2(1267940839));

	public static readonly Expression2 ObjectId17 = new Expression2(StringTable.GetString2(1267940814));

	public static readonly Expression2 ObjectId18 = new Expression2(StringTable.GetString2(1267940788));

	public static readonly Expression2 ObjectId19 = new Expression2(StringTable.GetString2(1267940754));

	public static readonly Expression2 ObjectId20 = new Expression2(StringTable.GetString2(1267940728));

	public static readonly Expression2 ObjectId21 = new Expression2(StringTable.GetString2(1267940710));

	public static readonly Expression2 ObjectId22 = new Expression2(StringTable.GetString2(1267940684));

	public static readonly Expression2 ObjectId23 = new Expression2(StringTable.GetString2(1267940650));

	public static readonly Expression2 ObjectId24 = new Expression2(StringTable.GetString2(1267940624));

	public static readonly Expression2 ObjectId25 = new Expression2(StringTable.GetString2(1267941118));

	public static readonly Expression2 ObjectId26 = new Expression2(StringTable.GetString2(1267941092));
}
