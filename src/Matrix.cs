/*
 * Abstract base that holds an int array and a Size value on top of Raster. Create picks
 * CompactMatrix when the stream's vcj is 1 and WideMatrix otherwise. ToString reports Size and the
 * base Count, and FormatBlocks lists the values ten per row.
 */
using System.Text;

internal abstract class Matrix : Raster
{
	protected internal Matrix(int A_0, int A_1) : base(null, A_0)
	{
		this.Values = new int[A_0];
		this.Size = A_1;
	}

	protected internal Matrix(SourceStream2 A_0, int A_1, int A_2) : base(A_0, A_1)
	{
		this.Size = A_2;
		this.Values = new int[A_1];
	}

	public override string ToString()
	{
		StringBuilder stringBuilder = new StringBuilder();
		stringBuilder.Append("[");
		stringBuilder.Append("firstLevelSize = " + this.Size.ToString());
		stringBuilder.Append(", secondLevelSize = " + base.Count.ToString());
		return stringBuilder.Append(']').ToString();
	}

	/// <summary>
	/// Prints Count/10 full rows of ten, each prefixed with its start index, then one row with the
	/// remainder. Example: Count 23 gives rows [0] and [10], then [20] with three values. Count 20
	/// ends with an empty [20] row.
	/// </summary>
	public virtual string FormatBlocks()
	{
		StringBuilder stringBuilder = new StringBuilder("{\n" + Raster.NewLine);
		stringBuilder.Append("firstLevelSize = " + this.Size.ToString() + Raster.NewLine);
		int num = base.Count / 10;
		for (int i = 0; i < num; i++)
		{
			stringBuilder.Append("[" + (10 * i).ToString() + "]\t");
			for (int j = 0; j < 10; j++)
			{
				stringBuilder.Append(this.Values[10 * i + j].ToString() + " ");
			}
			stringBuilder.Append(Raster.NewLine);
		}
		stringBuilder.Append("[" + (10 * num).ToString() + "]\t");
		for (int j = 0; j < base.Count % 10; j++)
		{
			stringBuilder.Append(this.Values[10 * num + j].ToString() + " ");
		}
		stringBuilder.Append(Raster.NewLine + Raster.NewLine);
		return stringBuilder.ToString();
	}

	public static Matrix Create(SourceStream2 A_0, int A_1, int A_2)
	{
		bool flag = A_0.vcj == 1;
		Matrix result;
		if (flag)
		{
			result = new CompactMatrix(A_0, A_1, A_2);
		}
		else
		{
			result = new WideMatrix(A_0, A_1, A_2);
		}
		return result;
	}

	/// <summary>
	/// A_1 must lie within Values; no other range check is made.
	/// </summary>
	public int GetValue(int A_1)
	{
		return this.Values[A_1];
	}

	protected internal int Size;

	public int[] Values;
}
