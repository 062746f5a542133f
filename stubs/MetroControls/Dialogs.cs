// Stand-in for the metro controls library: dialogs shown inside a metro window, their settings and results.
using System;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;

namespace SoldeVik.TelroDor.MahApps.Metro.Controls.Dialogs
{
    public enum MessageDialogStyle
    {
        Affirmative = 0,
        AffirmativeAndNegative = 1,
        AffirmativeAndNegativeAndSingleAuxiliary = 2,
    }

    public enum MessageDialogResult
    {
        Canceled = -1,
        Negative = 0,
        Affirmative = 1,
        FirstAuxiliary = 2,
    }

    public enum MetroDialogColorScheme
    {
        Theme = 0,
        Accented = 1,
    }

    public class MetroDialogSettings
    {
        public MetroDialogColorScheme ColorScheme { get; set; }
        public string AffirmativeButtonText { get; set; } = "OK";
        public string NegativeButtonText { get; set; } = "Cancel";
        public string FirstAuxiliaryButtonText { get; set; }
        public MessageDialogResult DialogResultOnCancel { get; set; } = MessageDialogResult.Canceled;
        public bool AnimateShow { get; set; } = true;
        public bool AnimateHide { get; set; } = true;
        public MessageDialogResult DefaultButtonFocus { get; set; } = MessageDialogResult.Affirmative;
        public System.Threading.CancellationToken CancellationToken { get; set; }
    }

    public class BaseMetroDialog : ContentControl
    {
        public static readonly DependencyProperty TitleProperty = DependencyProperty.Register(
            nameof(Title), typeof(string), typeof(BaseMetroDialog));

        public static readonly DependencyProperty DialogBottomProperty = DependencyProperty.Register(
            nameof(DialogBottom), typeof(object), typeof(BaseMetroDialog));

        protected BaseMetroDialog() : this(null, null) { }

        protected BaseMetroDialog(MetroWindow owningWindow, MetroDialogSettings settings)
        {
            this.OwningWindow = owningWindow;
            this.DialogSettings = settings ?? owningWindow?.MetroDialogOptions ?? new MetroDialogSettings();
        }

        public string Title
        {
            get => (string)this.GetValue(TitleProperty);
            set => this.SetValue(TitleProperty, value);
        }

        public object DialogBottom
        {
            get => this.GetValue(DialogBottomProperty);
            set => this.SetValue(DialogBottomProperty, value);
        }

        public MetroDialogSettings DialogSettings { get; }

        public MetroWindow OwningWindow { get; internal set; }

        protected virtual void OnShown() { }

        protected virtual void OnClose() { }

        internal void Shown() => this.OnShown();

        internal void Closed() => this.OnClose();
    }

    public class MessageDialog : BaseMetroDialog
    {
        private readonly TaskCompletionSource<MessageDialogResult> _result = new TaskCompletionSource<MessageDialogResult>();

        public MessageDialog(MetroWindow parentWindow, MetroDialogSettings settings) : base(parentWindow, settings)
        {
            // A cancelled token closes the dialog with the settings' result on cancel.
            this.DialogSettings.CancellationToken.Register(() => _result.TrySetResult(this.DialogSettings.DialogResultOnCancel));
        }

        public string Message { get; set; }

        public MessageDialogStyle ButtonStyle { get; set; }

        public Task<MessageDialogResult> WaitForButtonPressAsync() => _result.Task;
    }

    public class ProgressDialog : BaseMetroDialog
    {
        public ProgressDialog(MetroWindow parentWindow) : base(parentWindow, null) { }

        public string Message { get; set; }

        public bool IsCancelable { get; set; }

        public bool IsCanceled { get; internal set; }

        public bool IsIndeterminate { get; internal set; }

        public double Progress { get; internal set; }
    }

    public class ProgressDialogController
    {
        private readonly ProgressDialog _dialog;
        private readonly Func<Task> _closeCallback;

        public ProgressDialogController(ProgressDialog dialog, Func<Task> closeCallback)
        {
            _dialog = dialog;
            _closeCallback = closeCallback;
            this.IsOpen = true;
        }

        public bool IsOpen { get; private set; }

        public bool IsCanceled => _dialog.IsCanceled;

        public void SetMessage(string message) => _dialog.Message = message;

        public void SetIndeterminate() => _dialog.IsIndeterminate = true;

        public void SetProgress(double value)
        {
            _dialog.IsIndeterminate = false;
            _dialog.Progress = value;
        }

        public async Task CloseAsync()
        {
            if (!this.IsOpen)
                return;
            this.IsOpen = false;
            await _closeCallback();
        }
    }

    public static class DialogManager
    {
        public static Task<TDialog> GetCurrentDialogAsync<TDialog>(MetroWindow window) where TDialog : BaseMetroDialog
            => Task.FromResult(window.Dialogs.OfType<TDialog>().LastOrDefault());

        public static Task ShowMetroDialogAsync(this MetroWindow window, BaseMetroDialog dialog, MetroDialogSettings settings = null)
        {
            if (window.Dialogs.Contains(dialog))
                throw new InvalidOperationException("The dialog is already shown.");
            dialog.OwningWindow = window;
            window.Dialogs.Add(dialog);
            dialog.Shown();
            return Task.CompletedTask;
        }

        // A message dialog in the window: shown, the button pressed awaited, hidden.
        public static async Task<MessageDialogResult> ShowMessageAsync(this MetroWindow window, string title, string message,
            MessageDialogStyle style = MessageDialogStyle.Affirmative, MetroDialogSettings settings = null)
        {
            var dialog = new MessageDialog(window, settings) { Title = title, Message = message, ButtonStyle = style };
            await window.ShowMetroDialogAsync(dialog, settings);
            MessageDialogResult result = await dialog.WaitForButtonPressAsync();
            await window.HideMetroDialogAsync(dialog, settings);
            return result;
        }

        public static Task HideMetroDialogAsync(this MetroWindow window, BaseMetroDialog dialog, MetroDialogSettings settings = null)
        {
            if (!window.Dialogs.Remove(dialog))
                throw new InvalidOperationException("The dialog is not shown in this window.");
            dialog.Closed();
            return Task.CompletedTask;
        }
    }

    public static class DialogParticipation
    {
        public static readonly DependencyProperty RegisterProperty = DependencyProperty.RegisterAttached(
            "Register", typeof(object), typeof(DialogParticipation));

        public static object GetRegister(DependencyObject element) => element.GetValue(RegisterProperty);

        public static void SetRegister(DependencyObject element, object context) => element.SetValue(RegisterProperty, context);
    }
}
