namespace RegistrationApp
{
    public sealed class TrialDialog : System.Windows.Window, System.Windows.Markup.IComponentConnector
    {
        private bool isPrimaryMode;
        private MainWindow mainWindow;

        internal System.Windows.Controls.Border outerBorder;
        internal System.Windows.Controls.Border dragBorder;
        internal System.Windows.Controls.Button secondaryButton;
        internal System.Windows.Controls.Label titleLabel;
        internal System.Windows.Controls.Border contentBorder;
        internal System.Windows.Controls.TextBlock headlineText;
        internal System.Windows.Controls.Label filesLabel;
        internal System.Windows.Controls.Label filesCountLabel;
        internal System.Windows.Controls.Label filesNoteLabel;
        internal System.Windows.Controls.Label daysCountLabel;
        internal System.Windows.Controls.TextBlock daysNoteText;
        internal System.Windows.Controls.Button websiteButton;
        internal System.Windows.Controls.Button confirmButton;
        internal System.Windows.Controls.Button cancelButton;
        internal System.Windows.Controls.TextBlock noteText;
        private bool contentLoaded;
        private bool trialAvailable = true;

        public TrialDialog(System.Windows.Window owner)
        {
            InitializeComponent();
            Owner = owner;
            base.DataContext = owner.DataContext;
            MainWindow window = base.Owner as MainWindow;
            mainWindow = window;
            isPrimaryMode = window.agil();
            if (isPrimaryMode)
            {
                headlineText.Text = StringTable.GetString2(1267945307);
                filesLabel.Content = StringTable.GetString2(1267943670);
                filesNoteLabel.Content = StringTable.GetString2(1267943625);
                daysNoteText.Text = StringTable.GetString2(1267943610);
                noteText.Text = StringTable.GetString2(1267943605);
                titleLabel.Content = StringTable.GetString2(1267943572);
            }
            else
            {
                headlineText.Text = StringTable.GetString2(1267943441);
                filesLabel.Content = StringTable.GetString2(1267943905);
                filesNoteLabel.Content = StringTable.GetString2(1267943895);
                daysNoteText.Text = StringTable.GetString2(1267943884);
                noteText.Text = StringTable.GetString2(1267943867);
                titleLabel.Content = StringTable.GetString2(1267943849);
            }
            if (window.TrialPeriodRemainFiles <= 0)
            {
                filesCountLabel.Foreground = (System.Windows.Media.Brush)System.Windows.Media.Brushes.Red;
                trialAvailable = false;
            }
            else
            {
                filesCountLabel.Foreground = (System.Windows.Media.Brush)System.Windows.Media.Brushes.Black;
            }
            if (window.TrialPeriodRemainDays <= 0)
            {
                daysCountLabel.Foreground = (System.Windows.Media.Brush)System.Windows.Media.Brushes.Red;
                trialAvailable = false;
            }
            else
            {
                daysCountLabel.Foreground = (System.Windows.Media.Brush)System.Windows.Media.Brushes.Black;
            }
            filesCountLabel.Content = window.TrialPeriodRemainFiles.ToString();
            daysCountLabel.Content = window.TrialPeriodRemainDays.ToString();
            dragBorder.MouseLeftButtonDown += DragBorder_MouseLeftButtonDown;
            cancelButton.IsEnabled = trialAvailable;
        }

        private void DragBorder_MouseLeftButtonDown(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            DragMove();
        }

        private void WebsiteButton_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            System.Diagnostics.Process.Start(StringTable.GetString2(1267941535));
        }

        private void ConfirmButton_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            base.DialogResult = true;
            trialAvailable = true;
            if (mainWindow != null)
            {
                mainWindow.agiz(sender, e);
            }
        }

        private void CancelButton_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            base.DialogResult = false;
            Close();
        }

        private void Window_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
        }

        [System.Diagnostics.DebuggerNonUserCode]
        [System.CodeDom.Compiler.GeneratedCode("PresentationBuildTasks", "4.0.0.0")]
        public void InitializeComponent()
        {
            if (contentLoaded)
            {
                return;
            }
            contentLoaded = true;
            System.Uri resourceLocator = new System.Uri(StringTable.GetString2(1267943805), System.UriKind.Relative);
            System.Windows.Application.LoadComponent(this, resourceLocator);
        }

        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
        [System.CodeDom.Compiler.GeneratedCode("PresentationBuildTasks", "4.0.0.0")]
        [System.Diagnostics.DebuggerNonUserCode]
        void System.Windows.Markup.IComponentConnector.Connect(int connectionId, object target)
        {
            switch (connectionId)
            {
                case 1:
                    ((TrialDialog)target).Closing += Window_Closing;
                    break;
                case 2:
                    outerBorder = (System.Windows.Controls.Border)target;
                    break;
                case 3:
                    dragBorder = (System.Windows.Controls.Border)target;
                    break;
                case 4:
                    secondaryButton = (System.Windows.Controls.Button)target;
                    break;
                case 5:
                    titleLabel = (System.Windows.Controls.Label)target;
                    break;
                case 6:
                    contentBorder = (System.Windows.Controls.Border)target;
                    break;
                case 7:
                    headlineText = (System.Windows.Controls.TextBlock)target;
                    break;
                case 8:
                    filesLabel = (System.Windows.Controls.Label)target;
                    break;
                case 9:
                    filesCountLabel = (System.Windows.Controls.Label)target;
                    break;
                case 10:
                    filesNoteLabel = (System.Windows.Controls.Label)target;
                    break;
                case 11:
                    daysCountLabel = (System.Windows.Controls.Label)target;
                    break;
                case 12:
                    daysNoteText = (System.Windows.Controls.TextBlock)target;
                    break;
                case 13:
                    websiteButton = (System.Windows.Controls.Button)target;
                    websiteButton.Click += WebsiteButton_Click;
                    break;
                case 14:
                    confirmButton = (System.Windows.Controls.Button)target;
                    confirmButton.Click += ConfirmButton_Click;
                    break;
                case 15:
                    cancelButton = (System.Windows.Controls.Button)target;
                    cancelButton.Click += CancelButton_Click;
                    break;
                case 16:
                    noteText = (System.Windows.Controls.TextBlock)target;
                    break;
                default:
                    contentLoaded = true;
                    break;
            }
        }
    }
}
