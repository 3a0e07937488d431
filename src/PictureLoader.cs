/// <summary>
/// Adds nothing to PictureBase and only passes the given settings to its constructor.
/// </summary>
internal sealed class PictureLoader : PictureBase {
	public PictureLoader (PictureSettings settings) : base (settings)
	{
	}
}
