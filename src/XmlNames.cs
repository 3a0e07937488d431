/// <summary>
/// Holds twenty-one shared, read-only Expression2 values, each created once during type
/// initialization from a StringTable lookup. The class is abstract and has no instance state, so
/// its values are reached through the static fields.
/// </summary>
abstract class XmlNames
{
	/// <summary>
	/// Protected and empty, so only derived classes can call it.
	/// </summary>
	protected XmlNames()
	{
	}
	/// <summary>
	/// Each field is assigned once and shared by every user; readonly fixes the reference only, not
	/// the state of the Expression2 it points to.
	/// </summary>
	public static readonly Expression2 ElementNameOne=new Expression2(StringTable.GetString2(1267934246));
	public static readonly Expression2 ElementNameTwo=new Expression2(StringTable.GetString2(1267934218));
	public static readonly Expression2 ElementNameThree=new Expression2(StringTable.GetString2(1267934717));
	public static readonly Expression2 ElementNameFour=new Expression2(StringTable.GetString2(1267934688));
	public static readonly Expression2 ElementNameFive=new Expression2(StringTable.GetString2(1267934667));
	public static readonly Expression2 ElementNameSix=new Expression2(StringTable.GetString2(1267934655));
	public static readonly Expression2 ElementNameSeven=new Expression2(StringTable.GetString2(1267934627));
	public static readonly Expression2 ElementNameEight=new Expression2(StringTable.GetString2(1267934612));
	public static readonly Expression2 ElementNameNine=new Expression2(StringTable.GetString2(1267934589));
	public static readonly Expression2 ElementNameTen=new Expression2(StringTable.GetString2(1267934566));
	public static readonly Expression2 ElementNameEleven=new Expression2(StringTable.GetString2(1267934543));
	public static readonly Expression2 ElementNameTwelve=new Expression2(StringTable.GetString2(1267934512));
	public static readonly Expression2 ElementNameThirteen=new Expression2(StringTable.GetString2(1267934489));
	public static readonly Expression2 ElementNameFourteen=new Expression2(StringTable.GetString2(1267934466));
	public static readonly Expression2 ElementNameFifteen=new Expression2(StringTable.GetString2(1267934955));
	public static readonly Expression2 ElementNameSixteen=new Expression2(StringTable.GetString2(1267934940));
	public static readonly Expression2 ElementNameSeventeen=new Expression2(StringTable.GetString2(1267934917));
	public static readonly Expression2 ElementNameEighteen=new Expression2(StringTable.GetString2(1267934894));
	public static readonly Expression2 ElementNameNineteen=new Expression2(StringTable.GetString2(1267934871));
	public static readonly Expression2 ElementNameTwenty=new Expression2(StringTable.GetString2(1267934894));
	public static readonly Expression2 ElementNameTwentyOne=new Expression2(StringTable.GetString2(1267934871));
}
