/// <summary>
/// Line spacing rule of a paragraph; its words both carry the default 0.
/// </summary>
internal enum RuleKind
{
	Auto = 0,
}
