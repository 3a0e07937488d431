/*
 * Holds the display strings, text direction and flag image for one interface language, in a shape
 * that XmlSerializer can read and write. Most members are plain string fields behind read/write
 * properties, and the serializer maps each property to an XML element of the same name. The flag
 * bitmap is kept out of the XML and travels instead as PNG bytes through FlagSerialized, whose
 * setter rebuilds the bitmap when the object is read back. CompareTo orders instances by their
 * Cultures string, so a sorted collection of languages is ordered by that text.
 */
using System.Windows;
using System.Drawing;
using System.Drawing.Imaging;
using System;
using System.IO;
using System.Xml.Serialization;
using System.ComponentModel;

namespace CalneVo
{
  /// <summary>
  /// Implements the non-generic IComparable, so non-generic sorts such as Array.Sort or
  /// ArrayList.Sort call CompareTo below and order languages by Cultures. Sorting fails with a
  /// NullReferenceException if a receiving instance has no Cultures value.
  /// </summary>
  public class CLanguage : IComparable
  {
    /// <summary>
    /// XmlSerializer needs a public parameterless constructor to create instances while reading.
    /// Every string property then starts as null and FlowDirection starts at its enum default,
    /// LeftToRight. Any property whose element is missing from the XML keeps that starting value.
    /// </summary>
    public CLanguage()
    {
    }

    private string native;
    /// <summary>
    /// XmlSerializer names each element after its public property. Renaming any property in this
    /// class changes the element it reads, and existing language files would then load that
    /// property as null.
    /// </summary>
    public string Native
    {
      get { return native; }
      set { native = value; }
    }

    private string cultures;
    /// <summary>
    /// This string is the only sort key used by CompareTo. It is compared as culture-sensitive
    /// text, not parsed, so ordering follows the characters as written (for example "de-DE" sorts
    /// before "en-US").
    /// </summary>
    public string Cultures
    {
      get { return cultures; }
      set { cultures = value; }
    }

    private FlowDirection flowDirection;
    /// <summary>
    /// The WPF FlowDirection enum is written to the XML as its member name, such as LeftToRight or
    /// RightToLeft. An unknown name makes deserialization throw instead of falling back to the
    /// default.
    /// </summary>
    public FlowDirection FlowDirection
    {
      get { return flowDirection; }
      set { flowDirection = value; }
    }

    private Bitmap flag;
    /// <summary>
    /// A Bitmap has no public parameterless constructor and cannot be written by XmlSerializer
    /// directly. The attribute keeps this property out of the XML, and FlagSerialized carries the
    /// image instead.
    /// </summary>
    [XmlIgnore]
    public Bitmap Flag
    {
      get { return flag; }
      set { flag = value; }
    }

    #region Convert Pdf
    private string convertionDirectionMicrosoftWord;
    /// <summary>
    /// The ConvertionDirection_ properties hold one caption for each output target: Word, PDF,
    /// Excel, XML, HTML, Image and Text. Their spelling and underscores are part of the element
    /// names, so they must match the XML files exactly.
    /// </summary>
    public string ConvertionDirection_MicrosoftWord
    {
      get { return convertionDirectionMicrosoftWord; }
      set { convertionDirectionMicrosoftWord = value; }
    }

    private string convertionDirectionPdf;
    public string ConvertionDirection_PDF
    {
      get { return convertionDirectionPdf; }
      set { convertionDirectionPdf = value; }
    }

    private string convertionDirectionMicrosoftExcel;
    public string ConvertionDirection_MicrosoftExcel
    {
      get { return convertionDirectionMicrosoftExcel; }
      set { convertionDirectionMicrosoftExcel = value; }
    }

    private string convertionDirectionXml;
    public string ConvertionDirection_XML
    {
      get { return convertionDirectionXml; }
      set { convertionDirectionXml = value; }
    }

    private string convertionDirectionHtml;
    public string ConvertionDirection_HTML
    {
      get { return convertionDirectionHtml; }
      set { convertionDirectionHtml = value; }
    }

    private string convertionDirectionImage;
    public string ConvertionDirection_Image
    {
      get { return convertionDirectionImage; }
      set { convertionDirectionImage = value; }
    }

    private string convertionDirectionText;
    public string ConvertionDirection_Text
    {
      get { return convertionDirectionText; }
      set { convertionDirectionText = value; }
    }

    private string selectedPagesAll;
    /// <summary>
    /// SelectedPages_All and SelectedPages_Custom are two separate strings. Nothing in this class
    /// links them or checks that both are set.
    /// </summary>
    public string SelectedPages_All
    {
      get { return selectedPagesAll; }
      set { selectedPagesAll = value; }
    }

    private string selectedPagesCustom;
    public string SelectedPages_Custom
    {
      get { return selectedPagesCustom; }
      set { selectedPagesCustom = value; }
    }

    private string pdfConvertionModeFlowing;
    /// <summary>
    /// Each conversion mode here (Flowing, Continuous, Exact) comes as a caption plus a ToolTip
    /// string. Each property is read independently, so a file may supply one without the other.
    /// </summary>
    public string PdfConvertionModeFlowing
    {
      get { return pdfConvertionModeFlowing; }
      set { pdfConvertionModeFlowing = value; }
    }

    private string pdfConvertionModeFlowingToolTip;
    public string PdfConvertionModeFlowingToolTip
    {
      get { return pdfConvertionModeFlowingToolTip; }
      set { pdfConvertionModeFlowingToolTip = value; }
    }

    private string pdfConvertionModeContinuous;
    public string PdfConvertionModeContinuous
    {
      get { return pdfConvertionModeContinuous; }
      set { pdfConvertionModeContinuous = value; }
    }

    private string pdfConvertionModeContinuousToolTip;
    public string PdfConvertionModeContinuousToolTip
    {
      get { return pdfConvertionModeContinuousToolTip; }
      set { pdfConvertionModeContinuousToolTip = value; }
    }

    private string pdfConvertionModeExact;
    public string PdfConvertionModeExact
    {
      get { return pdfConvertionModeExact; }
      set { pdfConvertionModeExact = value; }
    }

    private string pdfConvertionModeExactToolTip;
    public string PdfConvertionModeExactToolTip
    {
      get { return pdfConvertionModeExactToolTip; }
      set { pdfConvertionModeExactToolTip = value; }
    }

    /// <summary>
    /// The color-depth captions are text only. Nothing here ties them to a System.Drawing
    /// PixelFormat; the bpp in each name is part of the element name.
    /// </summary>
    private string colorDepthBlackWhite1bpp;
    public string ColorDepthBlackWhite1bpp
    {
      get { return colorDepthBlackWhite1bpp; }
      set { colorDepthBlackWhite1bpp = value; }
    }

    private string colorDepthGrayscale8bpp;
    public string ColorDepthGrayscale8bpp
    {
      get { return colorDepthGrayscale8bpp; }
      set { colorDepthGrayscale8bpp = value; }
    }

    private string colorDepthGrayscale24bpp;
    public string ColorDepthGrayscale24bpp
    {
      get { return colorDepthGrayscale24bpp; }
      set { colorDepthGrayscale24bpp = value; }
    }

    private string colorDepthRgb24bpp;
    public string ColorDepthRgb24bpp
    {
      get { return colorDepthRgb24bpp; }
      set { colorDepthRgb24bpp = value; }
    }

    private string colorDepthGrayscale32bpp;
    public string ColorDepthGrayscale32bpp
    {
      get { return colorDepthGrayscale32bpp; }
      set { colorDepthGrayscale32bpp = value; }
    }

    private string colorDepthRgb32bpp;
    public string ColorDepthRgb32bpp
    {
      get { return colorDepthRgb32bpp; }
      set { colorDepthRgb32bpp = value; }
    }

    private string imageResizingModeNoResizing;
    /// <summary>
    /// The four resizing-mode captions are stored as independent strings. This class enforces no
    /// ordering or selection among them.
    /// </summary>
    public string ImageResizingModeNoResizing
    {
      get { return imageResizingModeNoResizing; }
      set { imageResizingModeNoResizing = value; }
    }

    private string imageResizingModeInPixels;
    public string ImageResizingModeInPixels
    {
      get { return imageResizingModeInPixels; }
      set { imageResizingModeInPixels = value; }
    }

    private string imageResizingModeInPoints;
    public string ImageResizingModeInPoints
    {
      get { return imageResizingModeInPoints; }
      set { imageResizingModeInPoints = value; }
    }

    private string imageResizingModeByFactor;
    public string ImageResizingModeByFactor
    {
      get { return imageResizingModeByFactor; }
      set { imageResizingModeByFactor = value; }
    }

    private string ocrOptions;
    /// <summary>
    /// The OCR-related strings that follow are separate captions and tooltips. Each stays null when
    /// its element is absent from the language file.
    /// </summary>
    public string OCROptions
    {
      get { return ocrOptions; }
      set { ocrOptions = value; }
    }

    private string whatsIsOcr;
    public string WhatsIsOCR
    {
      get { return whatsIsOcr; }
      set { whatsIsOcr = value; }
    }

    private string toolTipOcrModes;
    public string ToolTipOCRModes
    {
      get { return toolTipOcrModes; }
      set { toolTipOcrModes = value; }
    }

    private string optionScan;
    public string OptionScan
    {
      get { return optionScan; }
      set { optionScan = value; }
    }

    private string ocrModeDisabled;
    public string OCRModeDisabled
    {
      get { return ocrModeDisabled; }
      set { ocrModeDisabled = value; }
    }

    private string ocrModeAllImages;
    public string OCRModeAllImages
    {
      get { return ocrModeAllImages; }
      set { ocrModeAllImages = value; }
    }

    private string ocrModeAuto;
    public string OCRModeAuto
    {
      get { return ocrModeAuto; }
      set { ocrModeAuto = value; }
    }

    private string dragAndDropFiles;
    public string DragAndDropFiles
    {
      get { return dragAndDropFiles; }
      set { dragAndDropFiles = value; }
    }

    private string buttonAddFromFiles;
    /// <summary>
    /// Each Button_ property holds caption text only. Setting one has no effect on any control
    /// until other code reads it again.
    /// </summary>
    public string Button_AddFromFiles
    {
      get { return buttonAddFromFiles; }
      set { buttonAddFromFiles = value; }
    }

    private string buttonAddFromScan;
    public string Button_AddFromScan
    {
      get { return buttonAddFromScan; }
      set { buttonAddFromScan = value; }
    }

    private string buttonAddImage;
    public string Button_AddImage
    {
      get { return buttonAddImage; }
      set { buttonAddImage = value; }
    }

    private string buttonDetectRegion;
    public string Button_DetectRegion
    {
      get { return buttonDetectRegion; }
      set { buttonDetectRegion = value; }
    }

    private string buttonDeleteRegion;
    public string Button_DeleteRegion
    {
      get { return buttonDeleteRegion; }
      set { buttonDeleteRegion = value; }
    }

    private string buttonTextRegion;
    public string Button_TextRegion
    {
      get { return buttonTextRegion; }
      set { buttonTextRegion = value; }
    }

    private string buttonPictureRegion;
    public string Button_PictureRegion
    {
      get { return buttonPictureRegion; }
      set { buttonPictureRegion = value; }
    }

    private string buttonTableRegion;
    public string Button_TableRegion
    {
      get { return buttonTableRegion; }
      set { buttonTableRegion = value; }
    }

    private string buttonBuyNow;
    public string Button_BuyNow
    {
      get { return buttonBuyNow; }
      set { buttonBuyNow = value; }
    }

    private string buttonRegister;
    public string Button_Register
    {
      get { return buttonRegister; }
      set { buttonRegister = value; }
    }

    private string buttonUpgrade;
    public string Button_Upgrade
    {
      get { return buttonUpgrade; }
      set { buttonUpgrade = value; }
    }

    private string buttonAdvanceSettings;
    public string Button_AdvanceSettings
    {
      get { return buttonAdvanceSettings; }
      set { buttonAdvanceSettings = value; }
    }

    private string radioButtonSameAsSource;
    /// <summary>
    /// RadioButton_SameAsSource and RadioButton_Custom are independent strings. Nothing here
    /// enforces that they belong to one group.
    /// </summary>
    public string RadioButton_SameAsSource
    {
      get { return radioButtonSameAsSource; }
      set { radioButtonSameAsSource = value; }
    }

    private string radioButtonCustom;
    public string RadioButton_Custom
    {
      get { return radioButtonCustom; }
      set { radioButtonCustom = value; }
    }

    private string buttonStartConvertion;
    public string Button_StartConvertion
    {
      get { return buttonStartConvertion; }
      set { buttonStartConvertion = value; }
    }

    private string buttonStopConvertion;
    public string Button_StopConvertion
    {
      get { return buttonStopConvertion; }
      set { buttonStopConvertion = value; }
    }

    private string buttonOpenOutputFolderToolTip;
    public string Button_OpenOutputFolderToolTip
    {
      get { return buttonOpenOutputFolderToolTip; }
      set { buttonOpenOutputFolderToolTip = value; }
    }

    private string buttonDefaults;
    public string Button_Defaults
    {
      get { return buttonDefaults; }
      set { buttonDefaults = value; }
    }

    private string buttonOk;
    public string Button_OK
    {
      get { return buttonOk; }
      set { buttonOk = value; }
    }

    private string buttonCancel;
    public string Button_Cancel
    {
      get { return buttonCancel; }
      set { buttonCancel = value; }
    }

    private string buttonActivateSerialNumber;
    public string Button_ActivateSerialNumber
    {
      get { return buttonActivateSerialNumber; }
      set { buttonActivateSerialNumber = value; }
    }

    private string buttonAcceptLicense;
    public string Button_AcceptLicense
    {
      get { return buttonAcceptLicense; }
      set { buttonAcceptLicense = value; }
    }

    private string tipsMoveUp;
    /// <summary>
    /// The Tips_ strings sit beside the ToolTip-prefixed ones. The two prefixes produce different
    /// element names and must not be swapped in the XML.
    /// </summary>
    public string Tips_MoveUp
    {
      get { return tipsMoveUp; }
      set { tipsMoveUp = value; }
    }

    private string tipsMoveDown;
    public string Tips_MoveDown
    {
      get { return tipsMoveDown; }
      set { tipsMoveDown = value; }
    }

    private string tipsOcrOptions;
    public string Tips_OcrOptions
    {
      get { return tipsOcrOptions; }
      set { tipsOcrOptions = value; }
    }

    private string toolTipImageSettings;
    public string ToolTipImageSettings
    {
      get { return toolTipImageSettings; }
      set { toolTipImageSettings = value; }
    }

    private string toolTipSelectedPages;
    public string ToolTipSelectedPages
    {
      get { return toolTipSelectedPages; }
      set { toolTipSelectedPages = value; }
    }

    private string labelFileInfo;
    /// <summary>
    /// Label_ properties hold caption text for labels. Each one is copied into and out of the XML
    /// unchanged, so whitespace and line breaks survive as the serializer writes them.
    /// </summary>
    public string Label_FileInfo
    {
      get { return labelFileInfo; }
      set { labelFileInfo = value; }
    }

    private string labelSelectedPages;
    public string Label_SelectedPages
    {
      get { return labelSelectedPages; }
      set { labelSelectedPages = value; }
    }

    private string labelOptions;
    public string Label_Options
    {
      get { return labelOptions; }
      set { labelOptions = value; }
    }

    private string labelPdfStatus;
    public string Label_PDFStatus
    {
      get { return labelPdfStatus; }
      set { labelPdfStatus = value; }
    }

    private string labelOutputFormat;
    public string Label_OutputFormat
    {
      get { return labelOutputFormat; }
      set { labelOutputFormat = value; }
    }

    private string labelOutputFolder;
    public string Label_OutputFolder
    {
      get { return labelOutputFolder; }
      set { labelOutputFolder = value; }
    }

    private string labelWordOutputFormat;
    public string Label_WordOutputFormat
    {
      get { return labelWordOutputFormat; }
      set { labelWordOutputFormat = value; }
    }

    private string labelPdfConvertionMode;
    public string Label_PdfConvertionMode
    {
      get { return labelPdfConvertionMode; }
      set { labelPdfConvertionMode = value; }
    }

    private string labelOther;
    public string Label_Other
    {
      get { return labelOther; }
      set { labelOther = value; }
    }

    private string labelOcr;
    public string Label_OCR
    {
      get { return labelOcr; }
      set { labelOcr = value; }
    }

    private string labelOcrMode;
    public string Label_OCRMode
    {
      get { return labelOcrMode; }
      set { labelOcrMode = value; }
    }

    private string labelOcrLanguages;
    public string Label_OCRLanguages
    {
      get { return labelOcrLanguages; }
      set { labelOcrLanguages = value; }
    }

    private string labelScan;
    public string Label_Scan
    {
      get { return labelScan; }
      set { labelScan = value; }
    }

    private string labelScanDevice;
    public string Label_ScanDevice
    {
      get { return labelScanDevice; }
      set { labelScanDevice = value; }
    }

    private string labelScanFolder;
    public string Label_ScanFolder
    {
      get { return labelScanFolder; }
      set { labelScanFolder = value; }
    }

    private string labelWorksheetFormat;
    public string Label_WorksheetFormat
    {
      get { return labelWorksheetFormat; }
      set { labelWorksheetFormat = value; }
    }

    private string labelCellAlignment;
    public string Label_CellAlignment
    {
      get { return labelCellAlignment; }
      set { labelCellAlignment = value; }
    }

    private string labelExcelLeftIndent;
    public string Label_ExcelLeftIndent
    {
      get { return labelExcelLeftIndent; }
      set { labelExcelLeftIndent = value; }
    }

    private string labelExcelTopIndent;
    public string Label_ExcelTopIndent
    {
      get { return labelExcelTopIndent; }
      set { labelExcelTopIndent = value; }
    }

    private string labelExcelSpacingBetweenTables;
    public string Label_ExcelSpacingBetweenTables
    {
      get { return labelExcelSpacingBetweenTables; }
      set { labelExcelSpacingBetweenTables = value; }
    }

    private string labelXmlTags;
    public string Label_XMLTags
    {
      get { return labelXmlTags; }
      set { labelXmlTags = value; }
    }

    private string labelXmlNodeLevel1;
    /// <summary>
    /// Label_XMLNodeLevel1 through Label_XMLNodeLevel5 are five separate properties, not a list. A
    /// sixth level would need its own field and property.
    /// </summary>
    public string Label_XMLNodeLevel1
    {
      get { return labelXmlNodeLevel1; }
      set { labelXmlNodeLevel1 = value; }
    }

    private string labelXmlNodeLevel2;
    public string Label_XMLNodeLevel2
    {
      get { return labelXmlNodeLevel2; }
      set { labelXmlNodeLevel2 = value; }
    }

    private string labelXmlNodeLevel3;
    public string Label_XMLNodeLevel3
    {
      get { return labelXmlNodeLevel3; }
      set { labelXmlNodeLevel3 = value; }
    }

    private string labelXmlNodeLevel4;
    public string Label_XMLNodeLevel4
    {
      get { return labelXmlNodeLevel4; }
      set { labelXmlNodeLevel4 = value; }
    }

    private string labelXmlNodeLevel5;
    public string Label_XMLNodeLevel5
    {
      get { return labelXmlNodeLevel5; }
      set { labelXmlNodeLevel5 = value; }
    }

    private string labelImages;
    public string Label_Images
    {
      get { return labelImages; }
      set { labelImages = value; }
    }

    private string labelHtmlImageFileName;
    public string Label_HTMLImageFileName
    {
      get { return labelHtmlImageFileName; }
      set { labelHtmlImageFileName = value; }
    }

    private string labelHtmlImageNumStart;
    public string Label_HTMLImageNumStart
    {
      get { return labelHtmlImageNumStart; }
      set { labelHtmlImageNumStart = value; }
    }

    private string labelImageFormat;
    public string Label_ImageFormat
    {
      get { return labelImageFormat; }
      set { labelImageFormat = value; }
    }

    private string labelFormat;
    public string Label_Format
    {
      get { return labelFormat; }
      set { labelFormat = value; }
    }

    private string labelColorDepth;
    public string Label_ColorDepth
    {
      get { return labelColorDepth; }
      set { labelColorDepth = value; }
    }

    private string labelDpi;
    public string Label_DPI
    {
      get { return labelDpi; }
      set { labelDpi = value; }
    }

    private string labelImageResizing;
    public string Label_ImageResizing
    {
      get { return labelImageResizing; }
      set { labelImageResizing = value; }
    }

    private string labelImageResizingMode;
    public string Label_ImageResizingMode
    {
      get { return labelImageResizingMode; }
      set { labelImageResizingMode = value; }
    }

    private string labelXDimension;
    public string Label_XDimension
    {
      get { return labelXDimension; }
      set { labelXDimension = value; }
    }

    private string labelYDimension;
    public string Label_YDimension
    {
      get { return labelYDimension; }
      set { labelYDimension = value; }
    }

    private string labelRegistrationStep1;
    /// <summary>
    /// The four registration-step labels are likewise separate properties, numbered 1 to 4 in their
    /// names.
    /// </summary>
    public string Label_RegistrationStep1
    {
      get { return labelRegistrationStep1; }
      set { labelRegistrationStep1 = value; }
    }

    private string labelRegistrationStep2;
    public string Label_RegistrationStep2
    {
      get { return labelRegistrationStep2; }
      set { labelRegistrationStep2 = value; }
    }

    private string labelRegistrationStep3;
    public string Label_RegistrationStep3
    {
      get { return labelRegistrationStep3; }
      set { labelRegistrationStep3 = value; }
    }

    private string labelRegistrationStep4;
    public string Label_RegistrationStep4
    {
      get { return labelRegistrationStep4; }
      set { labelRegistrationStep4 = value; }
    }

    private string labelCopyLinkFromHere;
    public string Label_CopyLinkFromHere
    {
      get { return labelCopyLinkFromHere; }
      set { labelCopyLinkFromHere = value; }
    }

    private string labelLicensedTo;
    public string Label_LicensedTo
    {
      get { return labelLicensedTo; }
      set { labelLicensedTo = value; }
    }

    private string labelToLearnMorePleaseVisit;
    public string Label_ToLearnMorePleaseVisit
    {
      get { return labelToLearnMorePleaseVisit; }
      set { labelToLearnMorePleaseVisit = value; }
    }

    private string labelNPages;
    /// <summary>
    /// This value is stored and returned exactly as written; the class does no formatting or
    /// substitution on it.
    /// </summary>
    public string Label_NPages
    {
      get { return labelNPages; }
      set { labelNPages = value; }
    }

    private string checkBoxPdfDetectTables;
    /// <summary>
    /// CheckBox_ captions follow, some with a matching ToolTip property. They are stored exactly
    /// like the labels above.
    /// </summary>
    public string CheckBox_PdfDetectTables
    {
      get { return checkBoxPdfDetectTables; }
      set { checkBoxPdfDetectTables = value; }
    }

    private string checkBoxPdfDetectTablesToolTip;
    public string CheckBox_PdfDetectTablesToolTip
    {
      get { return checkBoxPdfDetectTablesToolTip; }
      set { checkBoxPdfDetectTablesToolTip = value; }
    }

    private string checkBoxPdfShowInvisibleText;
    public string CheckBox_PdfShowInvisibleText
    {
      get { return checkBoxPdfShowInvisibleText; }
      set { checkBoxPdfShowInvisibleText = value; }
    }

    private string checkBoxPdfCharScaling;
    public string CheckBox_PdfCharScaling
    {
      get { return checkBoxPdfCharScaling; }
      set { checkBoxPdfCharScaling = value; }
    }

    private string checkBoxOcrCharScaling;
    public string CheckBox_OCRCharScaling
    {
      get { return checkBoxOcrCharScaling; }
      set { checkBoxOcrCharScaling = value; }
    }

    private string checkBoxExcelSingleSheet;
    public string CheckBox_ExcelSingleSheet
    {
      get { return checkBoxExcelSingleSheet; }
      set { checkBoxExcelSingleSheet = value; }
    }

    private string checkBoxConvertNonTabularDataToSpreadsheet;
    public string CheckBox_ConvertNonTabularDataToSpreadsheet
    {
      get { return checkBoxConvertNonTabularDataToSpreadsheet; }
      set { checkBoxConvertNonTabularDataToSpreadsheet = value; }
    }

    private string checkBoxXmlUseRowColSpan;
    public string CheckBox_XMLUseRowColSpan
    {
      get { return checkBoxXmlUseRowColSpan; }
      set { checkBoxXmlUseRowColSpan = value; }
    }

    private string checkBoxHtmlPreserveImages;
    public string CheckBox_HTMLPreserveImages
    {
      get { return checkBoxHtmlPreserveImages; }
      set { checkBoxHtmlPreserveImages = value; }
    }

    private string checkBoxHtmlImagesAsBase64;
    public string CheckBox_HTMLImagesAsBase64
    {
      get { return checkBoxHtmlImagesAsBase64; }
      set { checkBoxHtmlImagesAsBase64 = value; }
    }

    private string checkBoxImageKeepAspectRatio;
    public string CheckBox_ImageKeepAspectRatio
    {
      get { return checkBoxImageKeepAspectRatio; }
      set { checkBoxImageKeepAspectRatio = value; }
    }

    private string checkBoxOpenAfterConvertion;
    public string CheckBox_OpenAfterConvertion
    {
      get { return checkBoxOpenAfterConvertion; }
      set { checkBoxOpenAfterConvertion = value; }
    }

    private string checkBoxOcrEnabled;
    public string CheckBox_OCREnabled
    {
      get { return checkBoxOcrEnabled; }
      set { checkBoxOcrEnabled = value; }
    }

    private string menuItemHelp;
    /// <summary>
    /// Menu item captions are plain strings with no accelerator handling in this class.
    /// </summary>
    public string MenuItem_Help
    {
      get { return menuItemHelp; }
      set { menuItemHelp = value; }
    }

    private string menuItemAbout;
    public string MenuItem_About
    {
      get { return menuItemAbout; }
      set { menuItemAbout = value; }
    }

    private string messageAllSupportedTypes;
    /// <summary>
    /// The Message_ strings are returned unchanged. Any placeholders or formatting they contain are
    /// handled by the code that displays them, not here.
    /// </summary>
    public string Message_AllSupportedTypes
    {
      get { return messageAllSupportedTypes; }
      set { messageAllSupportedTypes = value; }
    }

    private string messageScanNotFound;
    public string Message_ScanNotFound
    {
      get { return messageScanNotFound; }
      set { messageScanNotFound = value; }
    }

    private string messageSearchScan;
    public string Message_SearchScan
    {
      get { return messageSearchScan; }
      set { messageSearchScan = value; }
    }

    private string messageAddScan;
    public string Message_AddScan
    {
      get { return messageAddScan; }
      set { messageAddScan = value; }
    }

    private string messageScanProcessing;
    public string Message_ScanProcessing
    {
      get { return messageScanProcessing; }
      set { messageScanProcessing = value; }
    }

    private string messageLicenseAccepted;
    public string Message_LicenseAccepted
    {
      get { return messageLicenseAccepted; }
      set { messageLicenseAccepted = value; }
    }

    private string messageIncorrectLicense;
    public string Message_IncorrectLicense
    {
      get { return messageIncorrectLicense; }
      set { messageIncorrectLicense = value; }
    }

    private string messageInvalidSerialNumber;
    public string Message_InvalidSerialNumber
    {
      get { return messageInvalidSerialNumber; }
      set { messageInvalidSerialNumber = value; }
    }

    private string messageErrorConverting;
    public string Message_ErrorConverting
    {
      get { return messageErrorConverting; }
      set { messageErrorConverting = value; }
    }

    private string buttonAddPdfFiles;
    /// <summary>
    /// This property sits at the end of the region, away from the other Button_ entries. The
    /// serializer still reads it by name, so its position does not change how files load.
    /// </summary>
    public string Button_AddPdfFiles
    {
      get { return buttonAddPdfFiles; }
      set { buttonAddPdfFiles = value; }
    }
    #endregion

    #region Flag
    /// <summary>
    /// Gets/sets Flag Image as non serializable object
    /// </summary>
    [XmlElement("FlagBitmap")] // Only in XMLSerialization
    [Browsable(false)]
    [EditorBrowsable(EditorBrowsableState.Never)]
    public byte[] FlagSerialized
    {
      // The serializer reads this property while writing XML. Each call encodes the current Flag
      // afresh and returns a new array, so changing the returned bytes has no effect on Flag.
      get
      {
        // A null return tells the serializer there is no flag to write, so the XML carries no
        // FlagBitmap content for it.
        if (Flag == null)
          return null;

        // ToArray copies only the bytes written so far. The using block then frees the stream
        // after the copy, because the bitmap does not depend on this stream.
        using (MemoryStream ms = new MemoryStream())
        {
          // PNG is lossless, so pixels survive the round trip whatever format the bitmap was first
          // loaded from. XmlSerializer writes the resulting byte array as base64 text.
          Flag.Save(ms, ImageFormat.Png);
          return ms.ToArray();
        }
      }
      // The serializer calls this setter with the bytes decoded from the FlagBitmap element. Bytes
      // that are not a readable image make the Bitmap constructor throw, and XmlSerializer reports
      // that as an InvalidOperationException from Deserialize.
      set
      {
        // Clearing Flag on null keeps FlagSerialized and Flag consistent, so a later write
        // produces no image.
        if (value == null)
        {
          Flag = null;
        }
        else
        {
          // GDI+ reads from the source stream for the bitmap's whole lifetime, so the stream is
          // left open and is collected together with the bitmap.
          Flag = new Bitmap(new MemoryStream(value));
        }
      }
    }
    #endregion

    /// <summary>
    /// The result follows the usual sign rule: negative means this language sorts before obj. For
    /// example, "de-DE" against "en-US" gives a negative number. A null obj or one of another type
    /// gives 1, so such entries sort before every language.
    /// </summary>
    public int CompareTo(object obj)
    {
      if (obj == null)
        return 1;

      // The as cast yields null for any other type instead of throwing, and that case falls
      // through to returning 1.
      var otherOrder = obj as CLanguage;
      // String.CompareTo returns a positive value when the other Cultures is null. A language
      // without Cultures therefore sorts first when it is the argument, but throws when it is the
      // receiver.
      if (otherOrder != null)
        return this.Cultures.CompareTo(otherOrder.Cultures);
      else
        return 1;
    }
  }
} // end of namespace
