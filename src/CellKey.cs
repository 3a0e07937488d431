/// <summary>
/// Identifies a cell by row, column and sheet for use as an equality and hashing key. Two extra
/// integers, tag and mark, can be read and changed without affecting either Equals or GetHashCode.
/// </summary>
internal sealed class CellKey
{
	private int row;

	private int column;

	/// <summary>
	/// tag and mark start at 0, since the constructor sets neither.
	/// </summary>
	private int tag;

	private int mark;

	private int sheet;

	#region Constructors

	public CellKey(int row, int column, int sheet)
	{
		this.row = row;
		this.column = column;
		this.sheet = sheet;
	}
	#endregion

	#region Overloaded Methods

	public override bool Equals(object other)
	{
		CellKey key = other as CellKey;

		// If the object that we are being asked to compare with is null, then return false.
		bool result;
		if (key == null)
		{
			result = false;
		}
		else
		{
			result = (key.Row() == Row() && key.Column() == Column() && key.Sheet() == Sheet());
		}

		// Return whether the comparison succeeded.
		return result;
	}

	public override int GetHashCode()
	{
		// Mixes row, column and sheet by shift-and-add and multiplying by 33. For example, (1, 2,
		// 3) gives 1, then 36, then 1191 + 37 = 1228.
		int hash = Row();
		hash += hash >> 5;
		hash = 33 * hash + Column();
		hash += hash >> 5;
		hash = 33 * hash + Sheet();
		hash += hash >> 5;

		int result = hash;
		return result;
	}
	#endregion

	#region Properties

	public int Row()
	{
		int value = row;
		return value;
	}

	public int Column()
	{
		int value = column;
		return value;
	}

	public int Sheet()
	{
		int value = sheet;
		return value;
	}

	public int Tag()
	{
		int value = tag;
		return value;
	}

	public void SetTag(int value)
	{
		tag = value;
	}

	public int Mark()
	{
		int value = mark;
		return value;
	}

	public void SetMark(int value)
	{
		mark = value;
	}

	#endregion
}
