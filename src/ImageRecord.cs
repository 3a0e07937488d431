using System.Drawing;

/// <summary>
/// A picture of a converted page: where it is (veq), its address once tried (vev), its alternate
/// text (vet), the image (veu), the size to draw it at (ver by ves) and whether it loaded (vew).
/// </summary>
internal sealed class ImageRecord
{
    internal string veq = string.Empty;
    internal string vev = string.Empty;
    internal string vet = string.Empty;
    internal Image veu;
    internal int ver = -1;
    internal int ves = -1;
    internal LoadStatus vew = LoadStatus.next;
}
