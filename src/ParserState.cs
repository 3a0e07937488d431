/// <summary>
/// Cursor and flag state over a grid of cell styles. Reset restores the constructor's defaults,
/// with index back to -1, except position2, and calls ResetAsRoot, which the constructor does not.
/// </summary>
internal sealed class ParserState:CellStyle
{
	internal CellStyle[, ] cells;
	internal bool hasPending = false;
	internal bool hasResult = false;
	internal int  position2 = 0;
	internal int offset = 0;
	internal int depth = 0;
	internal bool isDone = false;
	internal int index = -1;
	internal int count2 = 0;

	internal ParserState()
	{
		position2 = 0;
		offset = 0;
		depth = 0;
		hasPending = false;
		hasResult = false;
		isDone = false;
		index = -1;
		count2 = (int) (0);
	}
	internal void Reset()
	{
		ResetAsRoot();
		offset = 0;
		depth = 0;
		hasPending = false;
		hasResult = false;
		isDone = false;
		index = -1;
		count2 = (int) (0);
	}
}
