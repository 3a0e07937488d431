/// <summary>
/// Holds one static method that returns a fixed descriptive string.
/// </summary>
internal sealed class Strings
{
	public Strings()
	{
	}

	public static string GetDescription()
	{
		return "*** IL Code Successfully Deobfuscated with ConfuserEx ***";
	}
}
