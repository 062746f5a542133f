using System.Windows;
using System.Windows.Input;
using SoldeVik.TelroDor.MahApps.Metro.Controls;
using SoldeVik.TelroDor.MahApps.Metro.Controls.Dialogs;

namespace SoldeVik.TelroDor.UI.Dialogs
{
    /// <summary>
    ///     Represents an error dialog presenting a throwed exception.
    /// </summary>
    public partial class ErrorDialog : BaseMetroDialog
    {
        /// <summary>Identifies the <see cref="Message" /> dependency property.</summary>
        public static readonly DependencyProperty MessageProperty =
            DependencyProperty.Register(nameof(Message), typeof(string), typeof(ErrorDialog));

        /// <summary>Identifies the <see cref="ReportButtonText" /> dependency property.</summary>
        public static readonly DependencyProperty ReportButtonTextProperty =
            DependencyProperty.Register(nameof(ReportButtonText), typeof(string), typeof(ErrorDialog),
                new PropertyMetadata(Strings.REPORT));

        /// <summary>
        ///     Identifies the <see cref="ReportButtonVisibility" /> property.
        /// </summary>
        public static readonly DependencyProperty ReportButtonVisibilityProperty =
            DependencyProperty.Register(nameof(ReportButtonVisibility), typeof(Visibility), typeof(ErrorDialog),
                new PropertyMetadata(Visibility.Hidden));

        /// <summary>Identifies the <see cref="ReportCommand" /> dependency property.</summary>
        public static readonly DependencyProperty ReportCommandProperty =
            DependencyProperty.Register(nameof(ReportCommand), typeof(ICommand), typeof(ErrorDialog));

        /// <summary>Identifies the <see cref="OkButtonText" /> dependency property.</summary>
        public static readonly DependencyProperty OkButtonTextProperty =
            DependencyProperty.Register(nameof(OkButtonText), typeof(string), typeof(ErrorDialog),
                new PropertyMetadata(Strings.OK));

        /// <summary>Initializes a new instance of the <see cref="ErrorDialog" /> class.</summary>
        /// <param name="parent">The parent <see cref="MetroWindow" /> of the dialog.</param>
        /// <param name="settings">The custom settings for the dialog, or <see langword="null" /> to use default settings.</param>
        public ErrorDialog(MetroWindow parent, MetroDialogSettings settings)
            : base(parent, settings)
        {
            InitializeComponent();

            PART_MessageScrollViewer.Content = Message;

            PART_OkButton.Click += PART_OkButton_Click;
        }

        /// <summary>The throwed exception message to display.</summary>
        public string Message
        {
            get => (string)GetValue(MessageProperty);
            set => SetValue(MessageProperty, value);
        }

        /// <summary>The text that appears on the ReportButton. Default is <see cref="Strings.REPORT" />.</summary>
        public string ReportButtonText
        {
            get => (string)GetValue(ReportButtonTextProperty);
            set => SetValue(ReportButtonTextProperty, value);
        }

        /// <summary>The visibility of the ReportButton.</summary>
        public Visibility ReportButtonVisibility
        {
            get => (Visibility)GetValue(ReportButtonVisibilityProperty);
            set => SetValue(ReportButtonVisibilityProperty, value);
        }

        /// <summary>
        ///     Gets or sets the command to execute when a report should be done.
        /// </summary>
        public ICommand ReportCommand
        {
            get => (ICommand)GetValue(ReportCommandProperty);
            set
            {
                SetValue(ReportCommandProperty, value);
                ReportButtonVisibility = value != null ? Visibility.Visible : Visibility.Hidden;
            }
        }

        /// <summary>The text that appears on the OKButton. Default is <see cref="Strings.OK" />.</summary>
        public string OkButtonText
        {
            get => (string)GetValue(OkButtonTextProperty);
            set => SetValue(OkButtonTextProperty, value);
        }

        private void OnKeyCopyExecuted(object sender, ExecutedRoutedEventArgs e)
        {
            Clipboard.SetText(Message);
        }

        private void PART_OkButton_Click(object sender, RoutedEventArgs e)
        {
            PART_OkButton.Click -= PART_OkButton_Click;
            e.Handled = true;
            ReportCommand?.Execute(this);
        }
    }
}
