/*
 * Per-document view model for a bound list item. Setters store a value and raise PropertyChanged
 * for the names of computed properties that depend on it, so the bound UI re-reads labels,
 * tooltips and visibilities. The computed text depends on SourceKind. For image sources it reads
 * PictureBook.PictureFileNames, so PictureBook must hold at least one entry before those
 * properties are read. SourceKind and PictureBook raise no notices themselves; RefreshAll
 * re-announces the source-related properties after they change.
 */
using System;
using System.IO;
using System.Drawing;
using System.Windows;
using System.Windows.Controls;
using System.Collections.Generic;
using System.Diagnostics;

public sealed class NotificationMessage : System.ComponentModel.INotifyPropertyChanged
{
    public CalneVo.CLanguage Language;

    public enum EDocumentType {Unknown, ImagesFile, TextFile, XPSFile}

    public EDocumentType SourceKind = EDocumentType.Unknown;

    [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
    private bool _CalneVo_Editing_PagesPanelListBoxItem_IsChecked;
    private ConversionState _FileStatus = ConversionState.Empty;
    private string _SourceFileName = string.Empty;
    private string _OutputFullName = string.Empty;
    private int _ConvertingProgess = 0;
    private PictureCollection _PictureBook;
    private int _TotalPages;
    private int _FileSize;

    public NotificationMessage() {
        SourceKind = EDocumentType.Unknown;
        IsChecked = true;
    }
    public bool IsChecked {
        get {
            return _CalneVo_Editing_PagesPanelListBoxItem_IsChecked;
        }
        set {
            _CalneVo_Editing_PagesPanelListBoxItem_IsChecked = value;
        }
    }
    public ConversionState FileStatus {
        // The setter announces every status-dependent property, because the button text, tooltip
        // visibility and progress visibility are all derived from this single field.
        get  { ConversionState tmr = _FileStatus; return tmr; }
        set
            { 
                _FileStatus = value;
                RaisePropertyChanged("Ready");
                RaisePropertyChanged("OutputButtonText");
                RaisePropertyChanged("ConvertingProgess");
                RaisePropertyChanged("ProgessBarVisible");
                RaisePropertyChanged("OutputVisible");
                RaisePropertyChanged("ErrorLabelVisible");
            }
    }
    public string SourceFileName {            // what use in GUI as Source File description
        get
            {
                string o;
                // For image sources, the stored _SourceFileName is ignored and the first picture's
                // full path is returned instead. An empty picture list throws here.
                if ((SourceKind == EDocumentType.ImagesFile))  o = PictureBook.PictureFileNames[0].FullFileName;
                else  o = _SourceFileName;
                return o;
            }
        set   {  _SourceFileName = value; RaisePropertyChanged("SourceFileName"); RaisePropertyChanged("SourceLabelText");  }
    }
    public string OutputFullName {
        get  { string czy = _OutputFullName;  return czy; }
        set   {  _OutputFullName = value; RaisePropertyChanged("Ready"); RaisePropertyChanged("OutputButtonText");  }
    }
    public int ConvertingProgess  {            // for ProgressBar
        get  { int ccz = _ConvertingProgess;  return ccz; }
        set   {  _ConvertingProgess = value; RaisePropertyChanged("ConvertingProgess");  }
    }
    public PictureCollection PictureBook {
        get  { PictureCollection ppb = _PictureBook;  return ppb; }
        set   {  _PictureBook = value;  }
    }

    public int[][] SelectedPages { get; set; } = null;

    public int TotalPages {
        get  { int ddd = _TotalPages;  return ddd; }
        set   {  _TotalPages = value; RaisePropertyChanged("SourceInfoLabelText");  RaisePropertyChanged("TotalPages"); }
    }
    private bool _UseOCRWhenAvailable = false;

    public bool OCREnabled
    {
        get { return _UseOCRWhenAvailable; }
        set
        {
            _UseOCRWhenAvailable = value;
            RaisePropertyChanged("OCREnabled");
        }
    }

    public int FileSize {
        get  { int eee = _FileSize;  return eee; }
        set   {  _FileSize = value; RaisePropertyChanged("SourceInfoLabelText");  }
    }
    public string SourceLabelText         // fixed string in GUI as Source File description
    {
        get {
            if ((SourceKind == EDocumentType.ImagesFile))
            {
                string ef = string.Empty;
                for (int if_i=0; if_i < PictureBook.PictureFileNames.Count; ++if_i) {
                    if (if_i != 0)  ef += ", ";
                    ef += Path.GetFileName(PictureBook.PictureFileNames[if_i].FullFileName);
                    // A nonzero TypeImageOrPage appends a suffix from the string table followed by
                    // that number.
                    if (0 != PictureBook.PictureFileNames[if_i].TypeImageOrPage)
                        ef = ef + StringTable.GetString2(1267861826) + PictureBook.PictureFileNames[if_i].TypeImageOrPage.ToString();
                    // Truncates as soon as the joined text passes 22 characters. For example,
                    // names of 15 and 12 characters give 29 characters, which become the first 22
                    // plus "...". The remaining files are not visited.
                    if (ef.Length > 22)  return ef.Remove(22) + "...";
                }
                return ef;
            }
            if (Path.GetFileName(_SourceFileName).Length > 22)  return Path.GetFileName(_SourceFileName).Remove(22) + "...";
            return Path.GetFileName(_SourceFileName);
        }
    }
    public string SourceLabelTooltip        // fixed string in GUI as Source File description
    {
        get {
            if ((SourceKind == EDocumentType.ImagesFile))  return Path.GetFileName(PictureBook.PictureFileNames[0].FullFileName);
            return Path.GetFileName(_SourceFileName);
        }
    }
    public string SourceInfoLabelText        // fixed string in GUI as Source File description
    {
        get {
            string fFix_SourceInfoLabel;
            // Integer division truncates. For example, 1536 shows as "1 KB", and 3,000,000 shows
            // as "2 MB" because 3,000,000 / 1,048,576 = 2.86.
            string ffg = (_FileSize<1024) ? _FileSize.ToString()+" B" : (_FileSize<0x100000) ? (_FileSize/0x400).ToString()+" KB" : (_FileSize/0x100000).ToString()+" MB";
            if ((SourceKind == EDocumentType.ImagesFile))
            {
                // With several image files, the label shows only the count and drops the size. A
                // single image shows its size and its pixel dimensions instead.
                if (PictureBook.PictureFileNames.Count > 1)
                    fFix_SourceInfoLabel = this.TotalPages.ToString() + " " + (Language != null ? Language.Label_Images : "Image(s)");
                else fFix_SourceInfoLabel = String.Format("{0}, {1}x{2}px", ffg, PictureBook.PictureFileNames[0].Image.PixelWidth, PictureBook.PictureFileNames[0].Image.PixelHeight);
            } else if (TotalPages > 0) {
                fFix_SourceInfoLabel = string.Format("{0}, {1}", ffg, (this.TotalPages.ToString() + " " + (Language != null ? Language.Label_NPages : "Page(s)")));
            }
            else fFix_SourceInfoLabel =  ffg;
            return fFix_SourceInfoLabel;
        }
    }
    public string OutputButtonText   // the GUI Button-Text
    {
        get {
            if (_FileStatus == ConversionState.Error) return "! warning !  ";
            // Any exception from Path.GetFileName is swallowed, and the button then shows empty
            // text.
            try {
                if (_FileStatus == ConversionState.Ready) return Path.GetFileName(_OutputFullName);
            } catch   {}
            return string.Empty;
        }
    }
    public string OutputButtonTooltip
    {
        get {
            if (_FileStatus == ConversionState.Ready) return _OutputFullName;
            return string.Empty;
        }
    }
    public Visibility ProgessBarVisible
    {
        // Hidden, unlike Collapsed, keeps the element's layout space, so surrounding controls do
        // not shift when the status changes.
        get  {  if (_FileStatus == ConversionState.Converting) return System.Windows.Visibility.Visible;  return System.Windows.Visibility.Hidden; }
    }
    public Visibility OutputVisible
    {
        get  {  if (_FileStatus == ConversionState.Ready) return System.Windows.Visibility.Visible;  return System.Windows.Visibility.Hidden; }
    }
    public Visibility ErrorLabelVisible
    {
        get  {  if (_FileStatus == ConversionState.Error) return System.Windows.Visibility.Visible;  return System.Windows.Visibility.Hidden; }
    }
    public string SourceImageIcon
    {
        get {
            if (SourceKind == EDocumentType.ImagesFile) { 
                // For image sources, one glyph is used when TotalPages is above 1 and a
                // single-page glyph otherwise.
                return (TotalPages > 1) ? " 🗐 " : " 📃 ";
            } else  return string.Empty;
        }
    }

    public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;
    /// <summary>
    /// Call this after changing SourceKind, PictureBook or other inputs that raise nothing
    /// themselves.
    /// </summary>
    public void RefreshAll() {
        RaisePropertyChanged("SourceFileName");
        RaisePropertyChanged("SourceLabelText");
        RaisePropertyChanged("SourceInfoLabelText");
        RaisePropertyChanged("TotalPages");
    }
    /// <summary>
    /// Without subscribers this does nothing.
    /// </summary>
    public void RaisePropertyChanged(string info)  { if (PropertyChanged != null) { PropertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(info)); } }
};                                 // NotificationMessage
