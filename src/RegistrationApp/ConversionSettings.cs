using System.Collections.Generic;

namespace RegistrationApp
{
    /// <summary>
    /// The Options window's tabs in order; a target opens the tab of its output format.
    /// </summary>
    public enum ConversionTarget
    {
        Word = 0,
        Excel = 1,
        Html = 2,
        Pdf = 3,
        Text = 4,
        Image = 5,
        Xml = 6,
    }

    /// <summary>
    /// How the size of an output image is given, in the order of the size mode combo.
    /// </summary>
    public enum ImageSizeMode
    {
        Original = 0,
        Pixels = 1,
        Points = 2,
        Scale = 3,
    }

    public sealed class ImageSizeOptions
    {
        public ImageSizeMode Mode = ImageSizeMode.Original;
        public float Width = 1;
        public float Height = 1;
        public bool KeepAspectRatio = true;
    }

    /// <summary>
    /// Where converted files go: the folder, and the folders kept to choose from.
    /// </summary>
    public sealed class OutputOptions
    {
        public string Folder = string.Empty;
        public List<string> Targets = new List<string>();
        public string SelectedTarget;
        public int SelectedTargetIndex;
    }

    /// <summary>
    /// Every option the Options window sets, one part a tab.
    /// </summary>
    public sealed class ConversionSettings
    {
        public PdfConverter.WordOptions Word = new PdfConverter.WordOptions();
        public PdfConverter.ExcelOptions Excel = new PdfConverter.ExcelOptions();
        public PdfConverter.MetadataOptions Metadata = new PdfConverter.MetadataOptions();
        public PdfConverter.TextOptions Text = new PdfConverter.TextOptions();
        public PdfConverter.RenderOptions Image = new PdfConverter.RenderOptions();
        public ImageSizeOptions ImageSize = new ImageSizeOptions();
        public PdfConverter.OcrOptions Ocr = new PdfConverter.OcrOptions();
        public List<string> OcrLanguages = new List<string>();
        public OutputOptions Output = new OutputOptions();
    }
}
