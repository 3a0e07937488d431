/// <summary>
/// Declares one method, GetStreamSource, which takes no input and returns a Node2.
/// </summary>
internal interface IStreamProvider
{
	Node2 GetStreamSource();
}
