/// <summary>
/// Resolves a DataSource2 into an untyped object result.
/// </summary>
internal interface ISelectionResolver
{
	object Resolve(DataSource2 p0);
}
