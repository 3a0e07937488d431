/*
 * Main window of a conversion program: the user queues files, picks an output format, edits
 * options and converts the checked entries one after another on a worker task. One
 * ConversionSettings instance is handed to the Options window, which calls back into
 * LoadOutputTargets and EditOutputTargets to show and extend the list of output folders. Trial
 * state lives in a TrialSettings object: the first-run date is stamped on the first launch, and
 * each conversion that returns without an exception raises the converted-file count, with Save
 * called right after each change. agil gates every conversion on those counts.
 */
using System;
using System.Collections.ObjectModel;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Interop;
using System.Windows.Media.Imaging;
using BellaNor.Models.Responses;

namespace RegistrationApp
{
    /// <summary>
    /// The queue of files, the output format, the Options window and Convert; the trial's counts.
    /// </summary>
    public partial class MainWindow : Window
    {
        /// <summary>
        /// Trial limits: 10 converted files and 30 days from the first-run date.
        /// </summary>
        public const int TrialFiles = 10;
        public const int TrialDays = 30;

        public static readonly string[] OcrLanguageNames = PdfConverter.OcrLanguageNames;

        private static readonly string[] ImageExtensions = { ".png", ".bmp", ".jpg", ".jpeg", ".gif", ".tif", ".tiff" };

        private readonly ConversionSettings settings = new ConversionSettings();
        private readonly TrialSettings trial = new TrialSettings();

        public ObservableCollection<NotificationMessage> Queue { get; } = new ObservableCollection<NotificationMessage>();

        public MainWindow()
        {
            InitializeComponent();
            DataContext = this;
            // DateTime.MinValue means no first run has been stored; it is stamped once, so the
            // days count from the first launch.
            if (trial.FirstRun == DateTime.MinValue)
            {
                trial.FirstRun = DateTime.Now;
                trial.Save();
            }
            // The Documents folder is the default output, the first kept folder and the selected
            // one.
            settings.Output.Folder = Environment.GetFolderPath(Environment.SpecialFolder.MyDocuments);
            settings.Output.Targets.Add(settings.Output.Folder);
            settings.Output.SelectedTarget = settings.Output.Folder;
            // The trial dialog waits for Loaded so it opens over a main window already on screen.
            Loaded += (sender, e) => ShowTrialDialog();
        }

        /// <summary>
        /// Shows the trial dialog; where it cannot be created or shown, tells the user why and
        /// goes on.
        /// </summary>
        private void ShowTrialDialog()
        {
            try
            {
                new TrialDialog(this).ShowDialog();
            }
            catch (Exception ex)
            {
                MessageBox.Show(this, "The trial dialog could not be opened: " + ex.Message, Title);
            }
        }

        public int TrialPeriodRemainFiles
        {
            // Never negative: 12 converted files give 0, not -2.
            get { return Math.Max(0, TrialFiles - trial.ConvertedFiles); }
        }

        public int TrialPeriodRemainDays
        {
            // Counts calendar dates rather than hours: a first run at 23:00 yesterday has used one
            // day, and on the 30th day after the first run none remain.
            get { return Math.Max(0, TrialDays - (DateTime.Today - trial.FirstRun.Date).Days); }
        }

        /// <summary>
        /// True while the trial runs: files and days are both left.
        /// </summary>
        public bool agil()
        {
            // Running out of either files or days ends the trial.
            return TrialPeriodRemainFiles > 0 && TrialPeriodRemainDays > 0;
        }

        /// <summary>
        /// Registers this machine with the licence server.
        /// </summary>
        public void agiz(object sender, RoutedEventArgs e)
        {
            var machine = new UserPCID();
            // Only a refused activation is reported; success shows nothing.
            if (!LicenseServer.Activate(machine.Email, machine.Key, machine.Hash))
            {
                MessageBox.Show(this, "The registration was refused.", Title);
            }
        }

        /// <summary>
        /// Fills the open Options window's destination list: the kept folders, then the entry that
        /// edits them.
        /// </summary>
        public void LoadOutputTargets()
        {
            // Fills every open Options window; with none open, nothing happens.
            foreach (var options in Application.Current.Windows.OfType<OptionsWindow>())
            {
                options.OutputTargetComboBox.Items.Clear();
                foreach (string target in settings.Output.Targets)
                {
                    options.OutputTargetComboBox.Items.Add(target);
                }
                // "..." is always the last entry, after every kept folder.
                options.OutputTargetComboBox.Items.Add("...");
            }
        }

        /// <summary>
        /// Adds a folder that the user picks to the kept folders.
        /// </summary>
        public void EditOutputTargets()
        {
            var dialog = new System.Windows.Forms.FolderBrowserDialog();
            // With no Options window open, the main window owns the dialog; the WPF handle is
            // wrapped because the Forms dialog takes an IWin32Window.
            Window owner = Application.Current.Windows.OfType<OptionsWindow>().FirstOrDefault() ?? (Window)this;
            // A cancelled dialog or a folder already in the list leaves the list unchanged.
            if (dialog.ShowDialog(new WindowWrapper(new WindowInteropHelper(owner).Handle)) == System.Windows.Forms.DialogResult.OK
                && !settings.Output.Targets.Contains(dialog.SelectedPath))
            {
                settings.Output.Targets.Add(dialog.SelectedPath);
            }
        }

        private void AddButton_Click(object sender, RoutedEventArgs e)
        {
            var dialog = new Microsoft.Win32.OpenFileDialog
            {
                Multiselect = true,
                Filter = "PDF, image, text and XPS files|*.pdf;*.png;*.bmp;*.jpg;*.jpeg;*.gif;*.tif;*.tiff;*.txt;*.xps|All files|*.*",
            };
            if (dialog.ShowDialog(this) == true)
            {
                foreach (string fileName in dialog.FileNames)
                {
                    // Each selected file becomes one queue entry.
                    Queue.Add(CreateItem(fileName));
                }
            }
        }

        private static NotificationMessage CreateItem(string fileName)
        {
            var item = new NotificationMessage();
            string extension = Path.GetExtension(fileName).ToLowerInvariant();
            // The extension is lowercased first, so ".JPG" matches.
            if (ImageExtensions.Contains(extension))
            {
                item.SourceKind = NotificationMessage.EDocumentType.ImagesFile;
                item.PictureBook = new PictureCollection();
                // OnLoad decodes the picture at once rather than on first use.
                var decoder = BitmapDecoder.Create(new Uri(fileName), BitmapCreateOptions.None, BitmapCacheOption.OnLoad);
                // A multi-page TIFF is queued a page an entry; any other picture is one entry.
                int pages = decoder is TiffBitmapDecoder ? decoder.Frames.Count : 1;
                // Every frame goes into the one entry's picture list; with several frames,
                // TypeImageOrPage numbers them from 1 (a 3-page TIFF gives 1, 2, 3 and TotalPages
                // 3), while a single frame gets 0.
                for (int i = 0; i < pages; i++)
                {
                    item.PictureBook.PictureFileNames.Add(new PictureCollection.PictureFile
                    {
                        FullFileName = fileName,
                        TypeImageOrPage = pages > 1 ? i + 1 : 0,
                        Image = decoder.Frames[i],
                    });
                }
                item.TotalPages = pages;
            }
            else if (extension == ".pdf")
            {
                // A file that does not read as a PDF shows no page count; Convert reports it.
                try
                {
                    // On failure TotalPages keeps its default value. A PDF, like any extension not
                    // tested here, keeps the default SourceKind.
                    item.TotalPages = new PageSource(File.ReadAllBytes(fileName)).GetPageCount();
                }
                catch (Exception)
                {
                }
            }
            else if (extension == ".txt")
            {
                item.SourceKind = NotificationMessage.EDocumentType.TextFile;
            }
            else if (extension == ".xps")
            {
                item.SourceKind = NotificationMessage.EDocumentType.XPSFile;
            }
            item.SourceFileName = fileName;
            item.FileSize = (int)new FileInfo(fileName).Length;
            item.RefreshAll();
            return item;
        }

        private void RemoveButton_Click(object sender, RoutedEventArgs e)
        {
            // ToList takes a snapshot first, because removing from Queue while enumerating it
            // would throw.
            foreach (var item in Queue.Where(i => i.IsChecked).ToList())
            {
                Queue.Remove(item);
            }
        }

        private ExportFormat SelectedFormat
        {
            // The combo's index is cast directly, so its items must follow the order of
            // ExportFormat.
            get { return (ExportFormat)FormatComboBox.SelectedIndex; }
        }

        private void OptionsButton_Click(object sender, RoutedEventArgs e)
        {
            // The Options window gets the same settings object, so its changes apply to the next
            // Convert.
            var options = new OptionsWindow(this, settings, TargetOf(SelectedFormat));
            options.Owner = this;
            options.ShowDialog();
        }

        private static ConversionTarget TargetOf(ExportFormat format)
        {
            switch (format)
            {
                case ExportFormat.ToExcel: return ConversionTarget.Excel;
                case ExportFormat.ToPdf: return ConversionTarget.Pdf;
                case ExportFormat.ToXML: return ConversionTarget.Xml;
                case ExportFormat.ToHTML: return ConversionTarget.Html;
                case ExportFormat.ToImage: return ConversionTarget.Image;
                case ExportFormat.ToText: return ConversionTarget.Text;
                // Word, and any format not listed, opens the Word tab.
                default: return ConversionTarget.Word;
            }
        }

        /// <summary>
        /// Hands each checked item to the converter. Each converted file counts against the
        /// trial; once the trial has run out, the trial dialog shows and nothing more converts.
        /// </summary>
        private async void ConvertButton_Click(object sender, RoutedEventArgs e)
        {
            // One converter serves the whole run, built from the settings as they are at the
            // click.
            var converter = new PdfConverter(settings);
            ExportFormat format = SelectedFormat;
            // A snapshot, so adding or removing queue entries during the awaits does not disturb
            // the loop.
            foreach (var item in Queue.Where(i => i.IsChecked).ToList())
            {
                // Checked before every file, so a trial that runs out partway leaves the earlier
                // files converted and stops the rest.
                if (!agil())
                {
                    ShowTrialDialog();
                    return;
                }
                item.ConvertingProgess = 0;
                item.FileStatus = ConversionState.Converting;
                string source = item.SourceFileName;
                // An empty output folder means the source file's own folder.
                string folder = settings.Output.Folder.Length > 0 ? settings.Output.Folder : Path.GetDirectoryName(source);
                try
                {
                    // Conversion runs on the thread pool; the await resumes on the UI thread,
                    // where the item's status is set.
                    item.OutputFullName = await Task.Run(() => converter.Convert(source, item.SourceKind, item.SelectedPages, format, folder));
                    item.ConvertingProgess = 100;
                    item.FileStatus = ConversionState.Ready;
                    // Only files that convert without an exception count against the trial.
                    trial.ConvertedFiles++;
                    trial.Save();
                }
                catch (Exception)
                {
                    // The exception itself is discarded; the item only shows Error.
                    item.FileStatus = ConversionState.Error;
                }
            }
        }

        private void OutputButton_Click(object sender, RoutedEventArgs e)
        {
            // The button sits in a queue row, so its DataContext is that row's entry; a missing
            // output file does nothing.
            var item = ((FrameworkElement)sender).DataContext as NotificationMessage;
            if (item != null && File.Exists(item.OutputFullName))
            {
                // Hands the output file's path to Process.Start.
                System.Diagnostics.Process.Start(item.OutputFullName);
            }
        }

        /// <summary>
        /// Hands a WPF window's handle to a Windows Forms dialog as its owner.
        /// </summary>
        public sealed class WindowWrapper : System.Windows.Forms.IWin32Window
        {
            public WindowWrapper(IntPtr handle)
            {
                Handle = handle;
            }

            public IntPtr Handle { get; private set; }
        }
    }
}
