/// <summary>
/// Fills the table's last two entries and its padding character, then runs base initialization.
/// </summary>
internal sealed class CharTableInitializer : CharTableBase
{
	public CharTableInitializer()
	{
		valueInternal[valueInternal.Length - 2] = 45;
		valueInternal[valueInternal.Length - 1] = 95;
		paddingChar = 46;
		Initialize();
	}
}
