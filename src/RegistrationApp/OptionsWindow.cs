/*
 * Lets the user view and edit a shared ConversionSettings object through a tabbed WPF dialog. The
 * constructor builds the OCR language list, attaches range tags to the numeric text boxes, picks a
 * starting tab from the conversion target, and calls LoadSettings(true) to copy every settings
 * group into the controls. Text boxes are re-checked on focus loss through their Tag objects, and
 * the size-mode combo box swaps the width and height tags. OkButton_Click writes every control
 * back into the settings object and ends the dialog. ResetButton_Click replaces one group with
 * fresh defaults and reloads only the current tab, and output targets are loaded and edited
 * through the owning MainWindow.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing.Imaging;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Interop;
using System.Windows.Media;
using System.Windows.Threading;
using RegistrationApp;

namespace RegistrationApp
{
	/// <summary>
	/// Interaction logic for OptionsWindow.xaml
	/// </summary>
	public sealed partial class OptionsWindow : System.Windows.Window, System.ComponentModel.INotifyPropertyChanged
	{
		/// <summary>
		/// One item per name in MainWindow.OcrLanguageNames, in that order; LoadSettings ticks
		/// items from the settings list and OkButton_Click rebuilds that list from the ticked
		/// items.
		/// </summary>
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private ObservableCollection<OptionsWindow.OcrLanguageItem> ocrLanguages;
		/// <summary>
		/// Held by reference and changed in place by OkButton_Click and ResetButton_Click, so the
		/// caller sees the edits through its own reference.
		/// </summary>
		private ConversionSettings settings;
		/// <summary>
		/// Owner window; it supplies the output target list (LoadOutputTargets, EditOutputTargets)
		/// and the WindowWrapper used to parent the folder dialog.
		/// </summary>
		private MainWindow mainWindow;
		/// <summary>
		/// Backing delegate for this window's PropertyChanged; it stays null until the first
		/// handler is added.
		/// </summary>
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private PropertyChangedEventHandler propertyChanged;
		
		public sealed partial class FloatRange
		{
			/// <summary>
			/// Bounds and fallback for a text box whose Tag is this object, checked in
			/// InputBox_LostFocus; size mode 3 uses 0.001 to 20 with default 1.
			/// </summary>
			public float Min;
			public float Max;
			public float Default;
		}
		
		public sealed partial class IntRange
		{
			/// <summary>
			/// Integer bounds for a tagged text box; for example, ResolutionTextBox gets Min 72,
			/// Default 72 and Max int.MaxValue, while the Excel row, column and spacing boxes get 0
			/// to 65536.
			/// </summary>
			public int Min;
			public int Max;
			public int Default;
		}
		
		public sealed partial class PathValidator
		{
		}
		
		public sealed partial class OcrLanguageItem : System.ComponentModel.INotifyPropertyChanged
		{
			/// <summary>
			/// Display name of the language; it is compared by exact string equality against the
			/// names stored in the settings.
			/// </summary>
			[DebuggerBrowsable(DebuggerBrowsableState.Never)]
			private string language;
			/// <summary>
			/// Tick state of the language; it is reset and recomputed from the settings on every
			/// load of tab 6.
			/// </summary>
			[DebuggerBrowsable(DebuggerBrowsableState.Never)]
			private bool isSelected;
			[DebuggerBrowsable(DebuggerBrowsableState.Never)]
			private PropertyChangedEventHandler propertyChanged;
			public string Language
			{
				get
				{
					return language;
				}
				set
				{
					language = value;
				}
			}
			/// <summary>
			/// The setter only stores the flag and raises no change notification, which is why
			/// LoadSettings raises one on the item after updating it.
			/// </summary>
			public bool IsSelected
			{
				get
				{
					return isSelected;
				}
				set
				{
					isSelected = value;
				}
			}
			/// <summary>
			/// Lock-free subscription: each pass combines the current delegate with the new handler
			/// and publishes it with CompareExchange. If another thread replaced the field in the
			/// meantime, the returned value differs from the snapshot and the loop retries with the
			/// fresher delegate.
			/// </summary>
			public event PropertyChangedEventHandler PropertyChanged
			{
				add
				{
					var propertyChangedEventHandler = propertyChanged;
					PropertyChangedEventHandler propertyChangedEventHandler2;
					do
					{
						propertyChangedEventHandler2 = propertyChangedEventHandler;
						PropertyChangedEventHandler value2 = (PropertyChangedEventHandler)System.Delegate.Combine(propertyChangedEventHandler2, value);
						propertyChangedEventHandler = System.Threading.Interlocked.CompareExchange(ref propertyChanged, value2, propertyChangedEventHandler2);
					}
					while (propertyChangedEventHandler != propertyChangedEventHandler2);
				}
				// Same compare-and-retry loop as add, using Delegate.Remove; removing a handler
				// that was never added leaves the delegate unchanged.
				remove
				{
					var propertyChangedEventHandler = propertyChanged;
					PropertyChangedEventHandler propertyChangedEventHandler2;
					do
					{
						propertyChangedEventHandler2 = propertyChangedEventHandler;
						PropertyChangedEventHandler value2 = (PropertyChangedEventHandler)System.Delegate.Remove(propertyChangedEventHandler2, value);
						propertyChangedEventHandler = System.Threading.Interlocked.CompareExchange(ref propertyChanged, value2, propertyChangedEventHandler2);
					}
					while (propertyChangedEventHandler != propertyChangedEventHandler2);
				}
			}
		}
		
		/// <summary>
		/// The order matters: the language list is built first, the XAML is loaded next, the tags
		/// and handlers are attached after that, and only then are settings copied into the
		/// controls.
		/// </summary>
		public OptionsWindow(MainWindow owner, ConversionSettings conversionSettings, ConversionTarget target)
		{
			settings = conversionSettings;
			mainWindow = owner;
			// Filled before InitializeComponent, so the collection already exists and is populated
			// when the XAML loads.
			OCRLanguages = new ObservableCollection<OcrLanguageItem>();
			for (int i = 0; i < MainWindow.OcrLanguageNames.Length; ++i)
			{
				OCRLanguages.Add(new OcrLanguageItem
				{
					IsSelected = false,
					Language = MainWindow.OcrLanguageNames[i]
				});
			}
			// Named controls such as TitleBar and the text boxes are null until this call creates
			// them, so every line that touches them has to come after it.
			InitializeComponent();
			TitleBar.MouseLeftButtonDown += new System.Windows.Input.MouseButtonEventHandler(this.TitleBar_MouseLeftButtonDown);
			// Each numeric text box carries its allowed range in Tag; InputBox_LostFocus reads the
			// Tag type to decide how the text is re-checked.
			RowOffsetTextBox.Tag = new IntRange
			{
				Min = 0,
				Max = 65536,
				Default = 0
			};
			ColumnOffsetTextBox.Tag = new IntRange
			{
				Min = 0,
				Max = 65536,
				Default = 0
			};
			PageSpacingTextBox.Tag = new IntRange
			{
				Min = 0,
				Max = 65536,
				Default = 0
			};
			LineLengthTextBox.Tag = new IntRange
			{
				Min = 0,
				Max = 2147483647,
				Default = 0
			};
			ResolutionTextBox.Tag = new IntRange
			{
				Min = 72,
				Max = 2147483647,
				Default = 72
			};
			// Attached before LoadSettings, so setting SizeModeComboBox.SelectedIndex during
			// loading already enables or disables the size fields and retags them.
			SizeModeComboBox.SelectionChanged += new System.Windows.Controls.SelectionChangedEventHandler(this.SizeModeComboBox_SelectionChanged);
			OutputFolderTextBox.Tag = new PathValidator();
			// Targets 0 to 5 open the tab with the same index, and any larger value opens tab 0;
			// for example, target 3 opens tab 3 and target 7 opens tab 0.
			OptionsTabs.SelectedIndex = ((int)target <= 5) ? ((int)target) : 0;
			// Passing true fills every tab, not just the one that is selected.
			this.LoadSettings(true);
		}

		/// <summary>
		/// Item list for the OCR language picker; replacing the collection through the setter
		/// raises no change notification.
		/// </summary>
		public System.Collections.ObjectModel.ObservableCollection<OcrLanguageItem> OCRLanguages
		{
			get
			{
				return ocrLanguages;
			}
			set
			{
				ocrLanguages = value;
			}
		}
		
		/// <summary>
		/// Returns defaultValue when parsing fails, for example for empty text or "abc". Commas are
		/// turned into periods before parsing, and NumberStyles.Float accepts a sign, a decimal
		/// point, an exponent and surrounding whitespace, but no thousands separators.
		/// </summary>
		public static float ParseFloat(string text, float defaultValue)
		{
			// A freshly constructed NumberFormatInfo does not follow the current culture; only its
			// decimal separator is changed here.
			var numberFormat = new System.Globalization.NumberFormatInfo();
			numberFormat.NumberDecimalSeparator = StringTable.GetString2(1267862275);
			text = text.Replace(',', '.');
			float result;
			bool flag = float.TryParse(text, System.Globalization.NumberStyles.Float, numberFormat, out result);
			float result2;
			if (flag)
			{
				result2 = result;
			}
			else
			{
				result2 = defaultValue;
			}
			return result2;
		}

		/// <summary>
		/// Parses with NumberStyles.Integer, which allows only whitespace and a leading sign. Empty
		/// text, a decimal such as "1.5", or a value beyond int range such as "3000000000" all make
		/// TryParse fail, so defaultValue is returned.
		/// </summary>
		public static int ParseInt(string text, int defaultValue)
		{
			var numberFormat = new System.Globalization.NumberFormatInfo();
			int result;
			bool flag = int.TryParse(text, System.Globalization.NumberStyles.Integer, numberFormat, out result);
			int result2;
			if (flag)
			{
				result2 = result;
			}
			else
			{
				result2 = defaultValue;
			}
			return result2;
		}

		/// <summary>
		/// With all set to true every block runs; with false, only the block whose index equals the
		/// selected tab runs, which is how ResetButton_Click refreshes a single tab.
		/// </summary>
		private void LoadSettings(bool all)
		{
			if ((OptionsTabs.SelectedIndex == 0) || all)
			{
				// Docx maps to combo index 0 and any other format maps to index 1; OkButton_Click
				// reverses this by searching the selected text.
				if (settings.Word.GetFormat() == PdfConverter.WordOptions.WordFormat.Docx)
				{
					WordFormatComboBox.SelectedIndex = 0;
				}
				else
				{
					WordFormatComboBox.SelectedIndex = 1;
				}
			}
			if ((OptionsTabs.SelectedIndex == 1) || all)
			{
				DetectTablesCheckBox.IsChecked = new bool?(settings.Excel.GetDetectTables());
				MergeSheetsCheckBox.IsChecked = new bool?(settings.Excel.GetMergeSheets());
				this.RowOffsetTextBox.Text = settings.Excel.GetRowOffset().ToString();
				this.ColumnOffsetTextBox.Text = settings.Excel.GetColumnOffset().ToString();
				this.PageSpacingTextBox.Text = settings.Excel.GetPageSpacing().ToString();
			}
			if ((OptionsTabs.SelectedIndex == 2) || all)
			{
				// A layout that matches none of the three cases leaves the radio buttons as they
				// were.
				var laybackOptions = settings.Word.GetLayout();
				switch (laybackOptions)
				{
					case PdfConverter.WordOptions.WordLayout.Flowing:
						FlowingRadioButton.IsChecked = new bool?(true);
						break;
					case PdfConverter.WordOptions.WordLayout.Continuous:
						ContinuousRadioButton.IsChecked = new bool?(true);
						break;
					case PdfConverter.WordOptions.WordLayout.Exact:
						ExactRadioButton.IsChecked = new bool?(true);
						break;
				}
				KeepImagesCheckBox.IsChecked = new bool?(settings.Word.GetKeepImages());
				KeepHyperlinksCheckBox.IsChecked = new bool?(settings.Word.GetKeepHyperlinks());
				KeepHeadersCheckBox.IsChecked = new bool?(settings.Word.GetKeepHeaders());
			}
			if ((OptionsTabs.SelectedIndex == 3) || all)
			{
				this.UseSourceMetadataCheckBox.IsChecked = new bool?(settings.Metadata.GetUseSourceMetadata());
				this.OverwriteMetadataCheckBox.IsChecked = new bool?(settings.Metadata.GetOverwriteMetadata());
				this.TitleTextBox.Text = settings.Metadata.GetTitle();
				this.AuthorTextBox.Text = settings.Metadata.GetAuthor();
				this.SubjectTextBox.Text = settings.Metadata.GetSubject();
				this.KeywordsTextBox.Text = settings.Metadata.GetKeywords();
				this.CreatorTextBox.Text = settings.Metadata.GetCreator();
			}
			if ((OptionsTabs.SelectedIndex == 4) || all)
			{
				this.KeepLayoutCheckBox.IsChecked = new bool?(settings.Text.GetKeepLayout());
				this.EncodingTextBox.Text = settings.Text.GetEncoding();
				this.LineLengthTextBox.Text = settings.Text.GetLineLength().ToString();
			}
			if ((OptionsTabs.SelectedIndex == 5) || all)
			{
				// Combo indexes follow this mapping: Png 0, Bmp 1, Jpeg 2, Tiff 3, null 4, Gif 5,
				// Wmf 6, Emf 7. The switch in OkButton_Click uses the same mapping in reverse, and
				// a format outside this list leaves the combo unchanged.
				if (settings.Image.GetImageFormat() == null)
				{
					this.ImageFormatComboBox.SelectedIndex = 4;
				}
				else if (settings.Image.GetImageFormat() == ImageFormat.Png)
				{
					this.ImageFormatComboBox.SelectedIndex = 0;
				}
				else if (settings.Image.GetImageFormat() == ImageFormat.Bmp)
				{
					this.ImageFormatComboBox.SelectedIndex = 1;
				}
				else if (settings.Image.GetImageFormat() == ImageFormat.Jpeg)
				{
					this.ImageFormatComboBox.SelectedIndex = 2;
				}
				else if (settings.Image.GetImageFormat() == ImageFormat.Tiff)
				{
					this.ImageFormatComboBox.SelectedIndex = 3;
				}
				else if (settings.Image.GetImageFormat() == ImageFormat.Gif)
				{
					this.ImageFormatComboBox.SelectedIndex = 5;
				}
				else if (settings.Image.GetImageFormat() == ImageFormat.Wmf)
				{
					this.ImageFormatComboBox.SelectedIndex = 6;
				}
				else if (settings.Image.GetImageFormat() == ImageFormat.Emf)
				{
					this.ImageFormatComboBox.SelectedIndex = 7;
				}
				KeepAspectRatioCheckBox.IsChecked = new bool?(settings.ImageSize.KeepAspectRatio);
				// The enum value is used directly as the combo index, so the combo item order must
				// match the enum order; OkButton_Click uses the same order (Color, Grayscale,
				// BlackAndWhite, Cmyk, Indexed, ColorWithAlpha).
				this.ColorModeComboBox.SelectedIndex = (int)settings.Image.GetColorMode();
				this.ResolutionTextBox.Text = settings.Image.GetResolution().ToString();
				// Setting this index fires SizeModeComboBox_SelectionChanged when the value
				// changes, which retags and re-checks the size boxes. The width and height texts
				// are written on the next lines, so the stored values replace whatever that
				// re-check produced.
				this.SizeModeComboBox.SelectedIndex = (int)settings.ImageSize.Mode;
				this.WidthTextBox.Text = settings.ImageSize.Width.ToString();
				this.HeightTextBox.Text = settings.ImageSize.Height.ToString();
			}
			if ((OptionsTabs.SelectedIndex == 6) || all)
			{
				this.OcrModeComboBox.SelectedIndex = (int)settings.Ocr.GetMode();
				this.UseOcrCheckBox.IsChecked = new bool?(settings.Word.GetUseOcr());
				// Every item is cleared first and then ticked only if its name appears in the
				// settings list, so names in the settings that have no matching item are ignored.
				string[] langNames = settings.OcrLanguages.ToArray();
				foreach (OcrLanguageItem language in OCRLanguages)
				{
					language.IsSelected = false;
					for (int i = 0; i < langNames.Length; ++i)
					{
						if (language.Language == langNames[i])
						{
							language.IsSelected = true;
							break;
						}
					}
					// Raised explicitly because the IsSelected setter sends no notification, so
					// bound check boxes would otherwise keep showing the old state.
					language.OnPropertyChanged(StringTable.GetString2(1267944774));
				}
			}
			if ((OptionsTabs.SelectedIndex == 7) || all)
			{
				this.OutputFolderTextBox.Text = settings.Output.Folder;
				// The owner refills the target list before the first entry is selected; setting
				// the index can fire OutputTargetComboBox_SelectionChanged.
				mainWindow.LoadOutputTargets();
				this.OutputTargetComboBox.SelectedIndex = 0;
			}
		}

		private void TitleBar_MouseLeftButtonDown(object sender, System.Windows.Input.MouseButtonEventArgs e)
		{
			DragMove();
		}

		/// <summary>
		/// Shared focus-loss handler that rewrites the box text with the result of its Tag's
		/// Validate. Boxes whose Tag is none of the three known types are left untouched, and
		/// SizeModeComboBox_SelectionChanged calls this handler directly to re-check text after a
		/// retag.
		/// </summary>
		private void InputBox_LostFocus(object sender, System.Windows.RoutedEventArgs e)
		{
			var textBox = (System.Windows.Controls.TextBox)sender;
			if (textBox.Tag is FloatRange)
			{
				float num = ((FloatRange)textBox.Tag).Validate(textBox.Text);
				textBox.Text = num.ToString();
			}
			else if (textBox.Tag is IntRange)
			{
				float num2 = ((IntRange)textBox.Tag).Validate(textBox.Text);
				textBox.Text = num2.ToString();
			}
			else if (textBox.Tag is PathValidator)
			{
				textBox.Text = ((PathValidator)textBox.Tag).Validate(textBox.Text);
			}
		}

		/// <summary>
		/// Index 0 disables the width, height and aspect-ratio controls. Indexes 1 to 3 enable them
		/// and attach a range that fits the mode: index 1 uses whole numbers from 1 up, index 2
		/// uses decimals from 1 up, and index 3 uses decimals from 0.001 to 20. Any other index
		/// enables the controls without retagging.
		/// </summary>
		private void SizeModeComboBox_SelectionChanged(object sender, SelectionChangedEventArgs e)
		{
			if (SizeModeComboBox.SelectedIndex != 0)
			{
				this.KeepAspectRatioCheckBox.IsEnabled = true;
				this.WidthTextBox.IsEnabled = true;
				this.HeightTextBox.IsEnabled = true;
				switch (SizeModeComboBox.SelectedIndex)
				{
					case 1:
						this.WidthTextBox.Tag = new IntRange
						{
							Min = 1,
							Max = int.MaxValue,
							Default = 1
						};
						this.HeightTextBox.Tag = new IntRange
						{
							Min = 1,
							Max = int.MaxValue,
							Default = 1
						};
						// The current text is re-checked at once against the new range rather than
						// waiting for the box to lose focus.
						this.InputBox_LostFocus(this.WidthTextBox, new System.Windows.RoutedEventArgs());
						this.InputBox_LostFocus(this.HeightTextBox, new System.Windows.RoutedEventArgs());
						return;
					case 2:
						this.WidthTextBox.Tag = new FloatRange
						{
							Min = 1,
							Max = float.MaxValue,
							Default = 1
						};
						this.HeightTextBox.Tag = new FloatRange
						{
							Min = 1,
							Max = float.MaxValue,
							Default = 1
						};
						this.InputBox_LostFocus(this.WidthTextBox, new System.Windows.RoutedEventArgs());
						this.InputBox_LostFocus(this.HeightTextBox, new System.Windows.RoutedEventArgs());
						return;
					case 3:
						break;
					default:
						// Any other nonzero index, including -1 when nothing is selected, leaves
						// the controls enabled and keeps the old tags.
						return;
				}
				this.WidthTextBox.Tag = new FloatRange
				{
					Min = 0.001f,
					Max = 20,
					Default = 1
				};
				this.HeightTextBox.Tag = new FloatRange
				{
					Min = 0.001f,
					Max = 20,
					Default = 1
				};
				this.InputBox_LostFocus(this.WidthTextBox, new System.Windows.RoutedEventArgs());
				this.InputBox_LostFocus(this.HeightTextBox, new System.Windows.RoutedEventArgs());
				return;
			}
			{
				this.KeepAspectRatioCheckBox.IsEnabled = false;
				this.WidthTextBox.IsEnabled = false;
				this.HeightTextBox.IsEnabled = false;
			}
		}

		/// <summary>
		/// Copies every tab's controls into the settings, whichever tab is showing. Parsed numbers
		/// fall back to 0, except resolution, which falls back to 72.
		/// </summary>
		private void OkButton_Click(object sender, System.Windows.RoutedEventArgs e)
		{
			// Rtf is chosen when the lowercased text of the selected item contains the
			// string-table fragment; every other selection, including no match, gives Docx.
			if (WordFormatComboBox.SelectedValue.ToString().ToLower().IndexOf(StringTable.GetString2(1267944757)) > -1)
			{
				settings.Word.SetFormat(PdfConverter.WordOptions.WordFormat.Rtf);
			}
			else
			{
				settings.Word.SetFormat(PdfConverter.WordOptions.WordFormat.Docx);
			}
			// Exact is the fallback when neither of the other two layout buttons is checked.
			if (FlowingRadioButton.IsChecked == true)
			{
				settings.Word.SetLayout(PdfConverter.WordOptions.WordLayout.Flowing);
			}
			else if (ContinuousRadioButton.IsChecked == true)
			{
				settings.Word.SetLayout(PdfConverter.WordOptions.WordLayout.Continuous);
			}
			else
			{
				settings.Word.SetLayout(PdfConverter.WordOptions.WordLayout.Exact);
			}
			this.settings.Word.SetKeepImages(KeepImagesCheckBox.IsChecked == true);
			this.settings.Word.SetKeepHyperlinks(KeepHyperlinksCheckBox.IsChecked == true);
			this.settings.Word.SetKeepHeaders(KeepHeadersCheckBox.IsChecked == true);
			this.settings.Excel.SetMergeSheets(MergeSheetsCheckBox.IsChecked == true);
			this.settings.Excel.SetDetectTables(DetectTablesCheckBox.IsChecked == true);
			this.settings.Excel.SetRowOffset(ParseInt(this.RowOffsetTextBox.Text, 0));
			this.settings.Excel.SetColumnOffset(ParseInt(this.ColumnOffsetTextBox.Text, 0));
			this.settings.Excel.SetPageSpacing(ParseInt(this.PageSpacingTextBox.Text, 0));
			this.settings.Metadata.SetUseSourceMetadata(UseSourceMetadataCheckBox.IsChecked == true);
			this.settings.Metadata.SetOverwriteMetadata(OverwriteMetadataCheckBox.IsChecked == true);
			this.settings.Metadata.SetTitle(this.TitleTextBox.Text);
			this.settings.Metadata.SetAuthor(this.AuthorTextBox.Text);
			this.settings.Metadata.SetSubject(this.SubjectTextBox.Text);
			this.settings.Metadata.SetKeywords(this.KeywordsTextBox.Text);
			this.settings.Metadata.SetCreator(this.CreatorTextBox.Text);
			this.settings.Text.SetEncoding(this.EncodingTextBox.Text);
			this.settings.Text.SetLineLength(ParseInt(this.LineLengthTextBox.Text, 0));
			this.settings.Text.SetKeepLayout(KeepLayoutCheckBox.IsChecked == true);
			// The inverse of the image-format mapping in LoadSettings; an index outside 0 to 7
			// keeps the previous format.
			switch (ImageFormatComboBox.SelectedIndex)
			{
				case 0:
					settings.Image.SetImageFormat(ImageFormat.Png);
					break;
				case 1:
					settings.Image.SetImageFormat(ImageFormat.Bmp);
					break;
				case 2:
					settings.Image.SetImageFormat(ImageFormat.Jpeg);
					break;
				case 3:
					settings.Image.SetImageFormat(ImageFormat.Tiff);
					break;
				case 4:
					settings.Image.SetImageFormat(null);
					break;
				case 5:
					settings.Image.SetImageFormat(ImageFormat.Gif);
					break;
				case 6:
					settings.Image.SetImageFormat(ImageFormat.Wmf);
					break;
				case 7:
					settings.Image.SetImageFormat(ImageFormat.Emf);
					break;
			}
			this.settings.ImageSize.KeepAspectRatio = KeepAspectRatioCheckBox.IsChecked == true;
			switch (ColorModeComboBox.SelectedIndex)
			{
				case 0:
					this.settings.Image.SetColorMode(PdfConverter.RenderOptions.OutputColorMode.Color);
					break;
				case 1:
					this.settings.Image.SetColorMode(PdfConverter.RenderOptions.OutputColorMode.Grayscale);
					break;
				case 2:
					this.settings.Image.SetColorMode(PdfConverter.RenderOptions.OutputColorMode.BlackAndWhite);
					break;
				case 3:
					this.settings.Image.SetColorMode(PdfConverter.RenderOptions.OutputColorMode.Cmyk);
					break;
				case 4:
					this.settings.Image.SetColorMode(PdfConverter.RenderOptions.OutputColorMode.Indexed);
					break;
				case 5:
					this.settings.Image.SetColorMode(PdfConverter.RenderOptions.OutputColorMode.ColorWithAlpha);
					break;
			}
			this.settings.Image.SetResolution(ParseInt(this.ResolutionTextBox.Text, 72));
			// The combo index is cast straight to ImageSizeMode, matching the cast used in
			// LoadSettings.
			this.settings.ImageSize.Mode = (ImageSizeMode)SizeModeComboBox.SelectedIndex;
			this.settings.ImageSize.Width = ParseFloat(this.WidthTextBox.Text, 0f);
			this.settings.ImageSize.Height = ParseFloat(this.HeightTextBox.Text, 0f);
			this.settings.Ocr.SetMode((PdfConverter.OcrOptions.OcrMode)OcrModeComboBox.SelectedIndex);
			this.settings.Word.SetUseOcr(UseOcrCheckBox.IsChecked == true);
			// The list is rebuilt from scratch, so its order follows OCRLanguages and not the
			// order in which the user ticked the items.
			this.settings.OcrLanguages.Clear();
			foreach (OcrLanguageItem language in this.OCRLanguages)
			{
				if (language.IsSelected)
				{
					this.settings.OcrLanguages.Add(language.Language);
				}
			}
			this.settings.Output.Folder = OutputFolderTextBox.Text;
			// Makes the folder end with the string-table suffix: the suffix is added unless its
			// last occurrence starts at the final character.
			if (settings.Output.Folder.LastIndexOf(StringTable.GetString2(1267944739)) != settings.Output.Folder.Length - 1)
			{
				settings.Output.Folder += StringTable.GetString2(1267944739);
			}
			settings.Output.SelectedTargetIndex = OutputTargetComboBox.SelectedIndex;
			// Setting DialogResult on a window opened with ShowDialog ends the modal loop and
			// returns true to the caller.
			DialogResult = true;
			Hide();
		}

		/// <summary>
		/// Replaces only the current tab's settings group with a new default instance, then reloads
		/// just that tab. Tabs 0 and 2 both reset the Word options, tab 5 resets both the image and
		/// size groups, and the output tab or any other index does nothing.
		/// </summary>
		private void ResetButton_Click(object sender, System.Windows.RoutedEventArgs e)
		{
			switch (OptionsTabs.SelectedIndex)
			{
				case 0:
					settings.Word = new PdfConverter.WordOptions();
					this.LoadSettings(false);
					break;
				case 1:
					settings.Excel = new PdfConverter.ExcelOptions();
					this.LoadSettings(false);
					break;
				case 2:
					settings.Word = new PdfConverter.WordOptions();
					this.LoadSettings(false);
					break;
				case 3:
					settings.Metadata = new PdfConverter.MetadataOptions();
					this.LoadSettings(false);
					break;
				case 4:
					settings.Text = new PdfConverter.TextOptions();
					this.LoadSettings(false);
					break;
				case 5:
					settings.Image = new PdfConverter.RenderOptions();
					settings.ImageSize = new ImageSizeOptions();
					this.LoadSettings(false);
					break;
				case 6:
					settings.Ocr = new PdfConverter.OcrOptions();
					// After creating fresh OCR options, the mode is set to Auto explicitly, and
					// the converter's default language is added when one exists.
					settings.Ocr.SetMode(PdfConverter.OcrOptions.OcrMode.Auto);
					if (PdfConverter.HasDefaultOcrLanguage())
					{
						settings.OcrLanguages.Add(StringTable.GetString2(1267948859));
					}
					this.LoadSettings(false);
					break;
			}
		}

		/// <summary>
		/// Index -1 is ignored, which covers the list being cleared while it reloads. The last item
		/// opens the owner's target editor, reloads the list and returns to index 0. Any other
		/// index below Targets.Count stores both that index and the matching target in the output
		/// settings.
		/// </summary>
		private void OutputTargetComboBox_SelectionChanged(object sender, System.Windows.Controls.SelectionChangedEventArgs e)
		{
			if ((sender as System.Windows.Controls.ComboBox).SelectedIndex == -1)
			{
			}
			else if ((sender as System.Windows.Controls.ComboBox).SelectedIndex == (sender as System.Windows.Controls.ComboBox).Items.Count - 1)
			{
				mainWindow.EditOutputTargets();
				mainWindow.LoadOutputTargets();
				// Setting index 0 raises this handler again, which then takes the last branch when
				// Targets holds at least one entry.
				this.OutputTargetComboBox.SelectedIndex = 0;
			}
			else if ((sender as System.Windows.Controls.ComboBox).SelectedIndex < settings.Output.Targets.Count)
			{
				settings.Output.SelectedTargetIndex = (sender as System.Windows.Controls.ComboBox).SelectedIndex;
				settings.Output.SelectedTarget = settings.Output.Targets[settings.Output.SelectedTargetIndex];
			}
		}

		/// <summary>
		/// Notifies subscribers that the named property changed; with no subscribers it does
		/// nothing.
		/// </summary>
		public void OnPropertyChanged(string propertyName)
		{
			if (propertyChanged != null)
			{
				propertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
			}
		}

		/// <summary>
		/// Same compare-and-retry subscription scheme as OcrLanguageItem.PropertyChanged, applied
		/// to this window's delegate.
		/// </summary>
		public event PropertyChangedEventHandler PropertyChanged
		{
			add
			{
				var propertyChangedEventHandler = propertyChanged;
				PropertyChangedEventHandler propertyChangedEventHandler2;
				do
				{
					propertyChangedEventHandler2 = propertyChangedEventHandler;
					PropertyChangedEventHandler value2 = (PropertyChangedEventHandler)System.Delegate.Combine(propertyChangedEventHandler2, value);
					propertyChangedEventHandler = System.Threading.Interlocked.CompareExchange(ref propertyChanged, value2, propertyChangedEventHandler2);
				}
				while (propertyChangedEventHandler != propertyChangedEventHandler2);
			}
			remove
			{
				var propertyChangedEventHandler = propertyChanged;
				PropertyChangedEventHandler propertyChangedEventHandler2;
				do
				{
					propertyChangedEventHandler2 = propertyChangedEventHandler;
					PropertyChangedEventHandler value2 = (PropertyChangedEventHandler)System.Delegate.Remove(propertyChangedEventHandler2, value);
					propertyChangedEventHandler = System.Threading.Interlocked.CompareExchange(ref propertyChanged, value2, propertyChangedEventHandler2);
				}
				while (propertyChangedEventHandler != propertyChangedEventHandler2);
			}
		}

		/// <summary>
		/// Opens the WinForms folder picker owned by this window's native handle, through
		/// MainWindow.WindowWrapper, and starts it at the current folder text. The text box is
		/// updated only when the user confirms with OK.
		/// </summary>
		private void BrowseButton_Click(object sender, System.Windows.RoutedEventArgs e)
		{
			var folderBrowserDialog = new System.Windows.Forms.FolderBrowserDialog();
			var hwndSource = System.Windows.PresentationSource.FromVisual(this) as System.Windows.Interop.HwndSource;
			System.Windows.Forms.IWin32Window owner = new MainWindow.WindowWrapper(hwndSource.Handle);
			folderBrowserDialog.SelectedPath = this.OutputFolderTextBox.Text;
			System.Windows.Forms.DialogResult dialogResult = folderBrowserDialog.ShowDialog(owner);
			if (dialogResult == System.Windows.Forms.DialogResult.OK)
			{
				this.OutputFolderTextBox.Text = folderBrowserDialog.SelectedPath;
			}
		}

		private void OptionsTabs_SelectionChanged(object sender, System.Windows.Controls.SelectionChangedEventArgs e)
		{
		}
	}
}
