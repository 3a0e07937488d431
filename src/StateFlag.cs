/// <summary>
/// What kind of rich-text model object a FormatBase2 is (FormatBase2.wtx).
/// </summary>
internal enum StateFlag
{
	None = 0,
	/// <summary>A control word (ConfigOption).</summary>
	Option = 1,
	/// <summary>A group written between braces with its own destination word.</summary>
	wvk = 2,
	/// <summary>A shape (ElementLayout).</summary>
	Layout = 3,
}
