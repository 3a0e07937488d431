/// <summary>
/// A curve over a binary field. Where it is a Koblitz curve (HasFastMultiply), multiplying each
/// point on its own is faster than Shamir's trick, so ArithmeticHelper does that. No curve of
/// this kind is built here yet.
/// </summary>
internal abstract class FieldCurve : KeySource
{
	public abstract bool HasFastMultiply();
}
