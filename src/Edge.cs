/// <summary>
/// What a framed paragraph's horizontal position is measured from; None is the first word's
/// default, which needs no word.
/// </summary>
internal enum Edge
{
	None = 0,
	Page = 1,
	Margin = 2,
}
