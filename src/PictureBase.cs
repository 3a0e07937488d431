/// <summary>
/// An OpenPGP packet whose body is read as a stream (encrypted, compressed or literal data).
/// </summary>
internal class PictureBase : Element2
{
	private readonly PictureSettings input;

	public PictureBase(PictureSettings input)
	{
		this.input = input;
	}

	/// <summary>
	/// The rest of the packet's body.
	/// </summary>
	public PictureSettings GetInputStream()
	{
		return input;
	}
}
