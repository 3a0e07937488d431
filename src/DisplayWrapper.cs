/// <summary>
/// Reuses another name's label and shows it behind a fixed prefix string.
/// </summary>
internal sealed class DisplayWrapper : PlainName
{
	public DisplayWrapper(PlainName seq) : base(seq.GetLabel())
	{
	}

	public override string ToString()
	{
		string text = StringTable.GetString2(1267928602) + GetLabel();
		return text;
	}
}
