/*
 * Groups fax, territory, value and code fields, and Describe joins all but Value into one text.
 */
using System.Globalization;

internal sealed class BuildInfo
{
	public FaxConstants Fax;

	public Territory Territory;

	public int Value;

	public uint Code;

	public BuildInfo()
	{
	}

	public string Describe()
	{
		// The invariant culture keeps Code's digits the same under any locale.
		string result = Fax.ToString() + StringTable.GetString2(1267882140) + Territory.ToString() + StringTable.GetString2(1267884061) + Code.ToString(CultureInfo.InvariantCulture);
		return result;
	}
}
