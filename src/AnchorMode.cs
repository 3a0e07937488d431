/// <summary>
/// How text wraps around a shape; the numbers are the wrap codes ElementLayout writes and reads.
/// </summary>
internal enum AnchorMode
{
	TopBottom = 1,
	Square = 2,
	None = 3,
	Tight = 4,
	Through = 5,
}
