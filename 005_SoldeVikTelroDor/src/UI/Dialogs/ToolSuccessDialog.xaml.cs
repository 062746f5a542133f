/*
 * Code-behind for a Metro dialog that reports a finished tool run, showing a message, an OK button
 * and an option about opening the output folder that stays collapsed unless a caller makes it
 * visible. Its texts and flags are dependency properties so the XAML can bind to them, with label
 * defaults taken from the Strings resources. WaitForButtonPressAsync wires keyboard and click
 * handlers and hands back a task that completes once, with Affirmative or Negative, after which
 * every handler is removed.
 */
using System;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using SoldeVik.TelroDor.MahApps.Metro.Controls;
using SoldeVik.TelroDor.MahApps.Metro.Controls.Dialogs;

namespace SoldeVik.TelroDor.UI.Dialogs
{
    public partial class ToolSuccessDialog : BaseMetroDialog
    {
        public static readonly DependencyProperty MessageProperty =
            DependencyProperty.Register(
                "Message",
                typeof(string),
                typeof(ToolSuccessDialog),
                new PropertyMetadata(default(string)));

        public static readonly DependencyProperty OpenOutputFolderTextProperty =
            DependencyProperty.Register(
                "OpenOutputFolderText",
                typeof(string),
                typeof(ToolSuccessDialog),
                new PropertyMetadata(Strings.MSG_OpenOutputFolder));

        public static readonly DependencyProperty OpenOutputFolderVisibilityProperty =
            DependencyProperty.Register(
                "OpenOutputFolderVisibility",
                typeof(Visibility),
                typeof(ToolSuccessDialog),
                new PropertyMetadata(Visibility.Collapsed));

        /// <summary>
        /// Holds the choice about opening the output folder; nothing in this class sets it, so it
        /// changes only through bindings or callers.
        /// </summary>
        public static readonly DependencyProperty OpenOutputFolderProperty =
            DependencyProperty.Register(
                "OpenOutputFolder",
                typeof(bool),
                typeof(ToolSuccessDialog),
                new PropertyMetadata(false));

        public static readonly DependencyProperty OkButtonTextProperty =
            DependencyProperty.Register(
                "OkButtonText",
                typeof(string),
                typeof(ToolSuccessDialog),
                new PropertyMetadata(Strings.MSG_Done));

        public ToolSuccessDialog(MetroWindow parent, MetroDialogSettings settings)
            : base(parent, settings)
        {
            InitializeComponent();
            ScrollBehavior.SetChildren(this.PART_MessageScrollViewer, () => this.PART_MessageTextBlock);
        }

        public string Message
        {
            get { return (string)GetValue(MessageProperty); }
            set { SetValue(MessageProperty, value); }
        }

        public string OpenOutputFolderText
        {
            get { return (string)GetValue(OpenOutputFolderTextProperty); }
            set { SetValue(OpenOutputFolderTextProperty, value); }
        }

        public Visibility OpenOutputFolderVisibility
        {
            get { return (Visibility)GetValue(OpenOutputFolderVisibilityProperty); }
            set { SetValue(OpenOutputFolderVisibilityProperty, value); }
        }

        public bool OpenOutputFolder
        {
            get { return (bool)GetValue(OpenOutputFolderProperty); }
            set { SetValue(OpenOutputFolderProperty, value); }
        }

        public string OkButtonText
        {
            get { return (string)GetValue(OkButtonTextProperty); }
            set { SetValue(OkButtonTextProperty, value); }
        }

        internal Task<MessageDialogResult> WaitForButtonPressAsync()
        {
            TaskCompletionSource<MessageDialogResult> tcs = new TaskCompletionSource<MessageDialogResult>();

            // Declared before assignment so the local DetachHandlers, called from inside each
            // handler, can unsubscribe all three.
            RoutedEventHandler? affirmativeHandler = null;
            KeyEventHandler? affirmativeKeyHandler = null;
            KeyEventHandler? escapeKeyHandler = null;

            // Focus is queued on the dispatcher instead of set here, so it happens after this
            // method returns; putting it on the OK button means that button, not another control,
            // receives the first Enter key.
            this.Dispatcher.BeginInvoke(new Action(() =>
            {
                this.Focus();
                this.PART_OkButton.Focus();
            }));

            escapeKeyHandler = (sender, e) =>
            {
                // Alt turns F4 into a system key, so Alt+F4 shows up as Key.System with SystemKey
                // F4; both it and Escape count as Negative.
                if (e.Key == Key.Escape || (e.Key == Key.System && e.SystemKey == Key.F4))
                {
                    DetachHandlers();
                    // TrySetResult, not SetResult, so a second handler reaching here for the same
                    // key, for example Enter on the button bubbling to the dialog, does nothing
                    // instead of throwing.
                    tcs.TrySetResult(MessageDialogResult.Negative);
                }
                else if (e.Key == Key.Enter)
                {
                    DetachHandlers();
                    tcs.TrySetResult(MessageDialogResult.Affirmative);
                }
            };
            this.KeyDown += escapeKeyHandler;

            affirmativeHandler = (sender, e) =>
            {
                DetachHandlers();
                tcs.TrySetResult(MessageDialogResult.Affirmative);
                // Marking the click handled stops it routing further up to ancestor elements.
                e.Handled = true;
            };
            this.PART_OkButton.Click += affirmativeHandler;

            affirmativeKeyHandler = (sender, e) =>
            {
                if (e.Key == System.Windows.Input.Key.Enter)
                {
                    DetachHandlers();
                    tcs.TrySetResult(MessageDialogResult.Affirmative);
                }
            };
            this.PART_OkButton.KeyDown += affirmativeKeyHandler;

            void DetachHandlers()
            {
                this.PART_OkButton.Click -= affirmativeHandler;
                this.PART_OkButton.KeyDown -= affirmativeKeyHandler;
                this.KeyDown -= escapeKeyHandler;
            }

            // The task stays pending until one of the handlers fires; this method offers no
            // timeout or cancellation.
            return tcs.Task;
        }
    }
}
