/// <summary>
/// The PDF version or PDF/A level a PDF file is written for (None: the writer's own default).
/// </summary>
internal enum PdfConformance
{
    None = 0,
    PdfA1a = 1,
    PdfA1b = 2,
    PdfA2a = 3,
    PdfA2b = 4,
    PdfA2u = 5,
    PdfA3a = 6,
    PdfA3b = 7,
    PdfA3u = 8,
    Pdf14 = 9,
    Pdf15 = 10,
    Pdf16 = 11,
    Pdf17 = 12,
    Pdf20 = 13,
}
