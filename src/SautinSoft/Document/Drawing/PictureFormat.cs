/*
 * Picture format codes for raster and metafile images, with 0 meaning unknown.
 */
namespace SautinSoft.Document.Drawing {
    internal enum PictureFormat : int {
        Unknown = 0,
        Jpeg = 1,
        Gif = 2,
        Png = 3,
        Tiff = 4,
        Emf = 5,
        Wmf = 6,
        Bmp = 7,
    }
}
