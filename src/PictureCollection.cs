using System.Collections.Generic;
using System.Windows.Media.Imaging;

/// <summary>
/// The pictures of a queued image source, in the order they were added.
/// </summary>
public sealed class PictureCollection
{
    /// <summary>
    /// One picture: its file, the frame it stands for (0 for a single-frame file, else the frame's
    /// number counted from 1) and the decoded image.
    /// </summary>
    public sealed class PictureFile
    {
        public string FullFileName { get; set; }
        public int TypeImageOrPage { get; set; }
        public BitmapSource Image { get; set; }
    }

    public List<PictureFile> PictureFileNames { get; } = new List<PictureFile>();
}
