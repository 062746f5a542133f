/*
 * An error dialog for a metro window that shows a message, an OK button and an optional report
 * button. The OK handler hides the dialog through the window passed to the constructor. Assigning
 * ReportCommand through its property also shows or hides the report button. ErrorMessage returns
 * Message when it has visible text and falls back to ExceptionString otherwise.
 */
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using SoldeVik.TelroDor.MahApps.Metro.Controls;
using SoldeVik.TelroDor.MahApps.Metro.Controls.Dialogs;

namespace SoldeVik.TelroDor.UI.View
{
    /// <summary>
    /// Interaction logic for XtErrorDialogTool.xaml
    /// </summary>
    public partial class XtErrorDialogTool : BaseMetroDialog
    {
        /// <summary>
        /// The owning window is kept so the OK handler can ask it to hide this dialog.
        /// </summary>
        private MetroWindow _parent;
        /// <summary>
        /// The default is Hidden rather than Collapsed, so the report button keeps its layout space
        /// even while it is not shown.
        /// </summary>
        public static readonly DependencyProperty ReportButtonVisibilityProperty = DependencyProperty.Register(nameof(ReportButtonVisibility), 
            typeof(Visibility), typeof(XtErrorDialogTool), new PropertyMetadata(Visibility.Hidden));
        /// <summary>
        /// The null default matches the hidden report button.
        /// </summary>
        public static readonly DependencyProperty ReportCommandProperty = DependencyProperty.Register(nameof(ReportCommand), typeof(ICommand),
            typeof(XtErrorDialogTool), new PropertyMetadata(null));
        public static readonly DependencyProperty ReportButtonTextProperty = DependencyProperty.Register(nameof(ReportButtonText), typeof(string),
            typeof(XtErrorDialogTool), new PropertyMetadata(Properties.Resources.TextOpenInExplorer));
        public static readonly DependencyProperty OkButtonTextProperty = DependencyProperty.Register(nameof(OkButtonText), typeof(string),
            typeof(XtErrorDialogTool), new PropertyMetadata(Properties.Resources.TextOK));
        public static readonly DependencyProperty MessageProperty = DependencyProperty.Register(nameof(Message), typeof(string),
            typeof(XtErrorDialogTool), new PropertyMetadata(null));


        public XtErrorDialogTool(SoldeVik.TelroDor.MahApps.Metro.Controls.MetroWindow parent, SoldeVik.TelroDor.MahApps.Metro.Controls.Dialogs.MetroDialogSettings settings)
            : base(parent, settings)
        {
            _parent = parent;
            InitializeComponent();
        }

        public Visibility ReportButtonVisibility
        {
            get { return (Visibility)GetValue(ReportButtonVisibilityProperty); }
            set { SetValue(ReportButtonVisibilityProperty, value); }
        }
        public ICommand ReportCommand
        {
            get { return (ICommand)GetValue(ReportCommandProperty); }
            set
            {
                // The visibility is synced only in this CLR setter. A binding or a direct SetValue
                // on ReportCommandProperty skips the wrapper and leaves ReportButtonVisibility as
                // it was.
                SetValue(ReportCommandProperty, value);
                //if report Command != null, we will show the button, otherwise we do not show the button
                if (value != null)
                    this.ReportButtonVisibility = Visibility.Visible;
                else
                    this.ReportButtonVisibility = Visibility.Hidden;
            }
        }
        public string ReportButtonText
        {
            get { return (string)GetValue(ReportButtonTextProperty); }
            set { SetValue(ReportButtonTextProperty, value); }
        }
        public string OkButtonText
        {
            get { return (string)GetValue(OkButtonTextProperty); }
            set { SetValue(OkButtonTextProperty, value); }
        }
        public string Message
        {
            get { return (string)GetValue(MessageProperty); }
            set { SetValue(MessageProperty, value); }
        }

        /// <summary>
        /// ExceptionString is a plain CLR property, not a dependency property, so a change to it
        /// raises no notification to bindings.
        /// </summary>
        public string ExceptionString { get; set; }

        /// <summary>
        /// The dialog is hidden from the window given to the constructor. The returned task is not
        /// awaited, so the handler returns at once.
        /// </summary>
        private void Ok_Button_Click(object sender, RoutedEventArgs e)
        {
            _parent.HideMetroDialogAsync(this);
        }
       
        /// <summary>
        /// this will return a cleaned error message
        /// </summary>
        public string ErrorMessage
        {
            get
            {
                // Message is returned only when it has visible text. For example, Message "  "
                // gives ExceptionString, and if both are null the result is null.
                return !string.IsNullOrWhiteSpace(this.Message) ? this.Message : this.ExceptionString;
            }
        }
    }
}
