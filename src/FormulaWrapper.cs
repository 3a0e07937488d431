/// <summary>
/// A Child that holds one Point3. Kind reports ValueKind.Move, GetFormula returns the held value,
/// and Clone builds a new wrapper around that same value.
/// </summary>
internal sealed class FormulaWrapper : Child
{
	/// <summary>The value.</summary>
	private Point3 value;

	#region Constructors

	internal FormulaWrapper(Point3 value)
	{
		this.value = value;
	}
	#endregion

	#region Child

	public override ValueKind Kind()
	{
		return ValueKind.Move;
	}
	#endregion

	#region Friend Methods

	public Point3 GetFormula()
	{
		Point3 result = value;
		return result;
	}
	#endregion

	#region Child

	internal override Child Clone()
	{
		Child copy = new FormulaWrapper(GetFormula());
		return copy;
	}
	#endregion
}
