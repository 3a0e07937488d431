/// <summary>
/// Stores two positions and an optional offset in readonly fields set once at construction, and
/// returns each of them as-is from its own getter.
/// </summary>
internal sealed class LayoutContext : Element
{
	private readonly Position primary;
	private readonly Position secondary;
	private readonly Offset offset;
	/// <summary>
	/// Chains with a null offset, so GetOptional returns null for contexts built this way.
	/// </summary>
	public LayoutContext(Position primary, Position secondary) : this(primary, secondary, null) { }
	public LayoutContext(Position primary, Position secondary, Offset offset)
	{
		this.primary = primary;
		this.secondary = secondary;
		this.offset = offset;
	}
	public Position GetPrimary()
	{
		var result = primary;
		return result;
	}
	public Position GetSecondary()
	{
		var result = secondary;
		return result;
	}
	public Offset GetOptional()
	{
		var result = offset;
		return result;
	}
}
