/*
 * Adapts an XtProgressDialogController to the IMahappCancelTracker interface and defines
 * XtProgressDialog, a metro dialog whose bindable properties drive its message, its buttons and
 * its progress bar brush. The tracker turns integer positions within a Min/Max range into a 0 to 1
 * fraction before passing it to the controller. It forwards message, indeterminate and
 * cancellation calls to the controller without keeping that state itself. The dialog's cancel and
 * background buttons are shown or hidden from property-changed callbacks.
 */
using System;
using System.CodeDom.Compiler;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Threading;
using SoldeVik.TelroDor.MahApps.Metro.Controls.Dialogs;
using SoldeVik.TelroDor.MahApps.Metro.Controls;

namespace SoldeVik.TelroDor.UI.View
{
    /// <summary>
    /// Drop in replacment for the ProgressDialog, but supporting MahApps colors
    /// </summary>
    public sealed class MahappCancelTracker : IMahappCancelTracker
    {
        /// <summary>
        /// Target for all progress, message, indeterminate and cancellation calls; the setters skip
        /// it when null, but IsCanceled reads it directly.
        /// </summary>
        private readonly XtProgressDialogController controller;
        private int minRange;
        private int currentPosition;
        /// <summary>
        /// With the defaults of 0 to 100 and a step of 1, positions read as whole percentages.
        /// </summary>
        private int maxRange = 100;
        private int stepValue = 1;

        public MahappCancelTracker(XtProgressDialogController mahappController)
        {
            controller = mahappController;
        }

        #region IMahappCancelTracker Members

        public bool IsCanceled
        {
            get { return controller.IsCanceled; }
        }

        public string Message
        {
            // Write-only: a null value is passed on as string.Empty.
            set
            {
                if (controller != null)
                    controller.SetMessage(!string.IsNullOrEmpty(value) ? value : string.Empty);
            }
        }

        public void SetIndeterminate()
        {
            if (controller != null)
                controller.SetIndeterminate();
        }

        public int CurrentPosition
        {
            get { return currentPosition; }
            set
            {
                // The stored position is kept even without a controller. The fraction is the
                // position over the absolute span, so MinRange 0, MaxRange 200 and position 50
                // send 0.25.
                currentPosition = value;
                if (controller != null)
                {
                    int range = Math.Abs(MaxRange - MinRange);
                    // An empty span sends 0 rather than dividing by zero, and values past the span
                    // are capped at 1, so 250 of 200 sends 1.
                    double position = range <= 0 ? 0 : currentPosition / (double)range;
                    controller.SetProgress(position > 1D ? 1D : position);
                }
            }
        }

        public void Step()
        {
            if (controller != null)
            {
                // Unlike the CurrentPosition setter, the position only advances when a controller
                // is present. With StepValue 5 over 0 to 100, four steps from 0 send 0.2.
                currentPosition += StepValue;
                int range = Math.Abs(MaxRange - MinRange);
                double position = range <= 0 ? 0 : currentPosition / (double)range;
                controller.SetProgress(position > 1D ? 1D : position);
            }
        }

        public int MinRange
        {
            get { return minRange; }
            set { minRange = value; }
        }

        public int MaxRange
        {
            get { return maxRange; }
            set { maxRange = value; }
        }

        public int StepValue
        {
            get { return stepValue; }
            set { stepValue = value; }
        }

        #endregion
    }

    public partial class XtProgressDialog : BaseMetroDialog
    {
        internal XtProgressDialog(MetroWindow parentWindow, MetroDialogSettings settings)
            : base(parentWindow, settings)
        {
            InitializeComponent();
            // If the brush resource is missing, TryFindResource returns null and the as-cast
            // leaves the foreground null.
            ProgressBarForeground = Application.Current.TryFindResource("XtPrimaryHueMidBrush") as Brush;
        }

        /// <summary>
        /// Same as the main constructor with null settings.
        /// </summary>
        internal XtProgressDialog(MetroWindow parentWindow)
            : this(parentWindow, null)
        { }

        #region Dependency properties

        /// <summary>
        /// Defaults to null; the constructor overwrites it with the application brush.
        /// </summary>
        public static readonly DependencyProperty ProgressBarForegroundProperty =
            DependencyProperty.Register("ProgressBarForeground", typeof(Brush), typeof(XtProgressDialog), new PropertyMetadata(null));

        public static readonly DependencyProperty MessageProperty =
            DependencyProperty.Register("Message", typeof(string), typeof(XtProgressDialog), new PropertyMetadata(null));

        public string Message
        {
            get { return (string)GetValue(MessageProperty); }
            set { SetValue(MessageProperty, value); }
        }

        /// <summary>
        /// The callback switches PART_NegativeButton between Visible and Hidden, so the button
        /// keeps its layout space when hidden. It runs only on a change, so the button's first
        /// visibility comes from its markup until the value changes.
        /// </summary>
        public static readonly DependencyProperty IsCancelableProperty =
            DependencyProperty.Register("IsCancelable", typeof(bool), typeof(XtProgressDialog), new PropertyMetadata(false, (s, e) => ((XtProgressDialog)s).PART_NegativeButton.Visibility = (bool)e.NewValue ? System.Windows.Visibility.Visible : System.Windows.Visibility.Hidden));

        public bool IsCancelable
        {
            get { return (bool)GetValue(IsCancelableProperty); }
            set { SetValue(IsCancelableProperty, value); }
        }

        /// <summary>
        /// Same pattern as IsCancelable, applied to PART_BackgroundButton.
        /// </summary>
        public static readonly DependencyProperty IsBackgroundableProperty =
            DependencyProperty.Register("IsBackgroundable", typeof(bool), typeof(XtProgressDialog), new PropertyMetadata(false, (s, e) => ((XtProgressDialog)s).PART_BackgroundButton.Visibility = (bool)e.NewValue ? System.Windows.Visibility.Visible : System.Windows.Visibility.Hidden));

        public bool IsBackgroundable
        {
            get { return (bool)GetValue(IsBackgroundableProperty); }
            set { SetValue(IsBackgroundableProperty, value); }
        }

        /// <summary>
        /// Default label of the negative button unless a caller sets another.
        /// </summary>
        public static readonly DependencyProperty NegativeButtonTextProperty =
            DependencyProperty.Register("NegativeButtonText", typeof(string), typeof(XtProgressDialog), new PropertyMetadata("Cancel"));

        public string NegativeButtonText
        {
            get { return (string)GetValue(NegativeButtonTextProperty); }
            set { SetValue(NegativeButtonTextProperty, value); }
        }

        /// <summary>
        /// Default label of the background button unless a caller sets another.
        /// </summary>
        public static readonly DependencyProperty BackgroundButtonTextProperty =
            DependencyProperty.Register("BackgroundButtonText", typeof(string), typeof(XtProgressDialog), new PropertyMetadata("Background"));

        public string BackgroundButtonText
        {
            get { return (string)GetValue(BackgroundButtonTextProperty); }
            set { SetValue(BackgroundButtonTextProperty, value); }
        }

        /// <summary>
        /// Gets or sets the foreground color of the progress bar..
        /// </summary>
        public Brush ProgressBarForeground
        {
            get { return (Brush)GetValue(ProgressBarForegroundProperty); }
            set { SetValue(ProgressBarForegroundProperty, value); }
        }

        #endregion

        private void PART_NegativeButton_Click(object sender, RoutedEventArgs e)
        {
        }
    }
}
