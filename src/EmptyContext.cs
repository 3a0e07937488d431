/// <summary>
/// Stateless sealed class; its public constructor does no work.
/// </summary>
internal sealed class EmptyContext
{
	public EmptyContext()
	{
	}
}
