/// <summary>
/// Accepts colour spaces, path and image commands, bitmaps and export targets, and emits to a
/// target.
/// </summary>
internal interface IItemSink
{
    void Accept(ColorSpace colorSpace);
    void AcceptFormat(PathCommand command);
    void AcceptHeader(ImageCommand command);
    void AcceptBitmap(Bitmap2 bitmap);
    void AcceptTarget(ExportTarget target);
    void Emit(ExportTarget target);
}
