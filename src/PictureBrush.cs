/// <summary>
/// A fill with a picture, stretched over the filled area.
/// </summary>
internal sealed class PictureBrush : BrushInfo
{
    private readonly PictureData picture;

    internal PictureBrush(Shape owner, PictureData picture) : base(owner)
    {
        this.picture = picture;
    }

    public PictureData GetPicture()
    {
        return picture;
    }

    /// <summary>True where there is no picture to fill with.</summary>
    public bool IsEmpty()
    {
        return picture == null || picture.GetData() == null || picture.GetData().Length == 0;
    }

    internal override BrushInfo __n0d6518fb510ff3b012c20d58(Shape newOwner)
    {
        return new PictureBrush(newOwner, picture);
    }
}
