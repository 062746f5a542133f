using System;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Input;
using Microsoft.Win32;
using SoldeVik.TelroDor.MahApps.Metro.Controls;
using SoldeVik.TelroDor.MahApps.Metro.Controls.Dialogs;
using SoldeVik.TelroDor.Tools.Settings;
using SoldeVik.TelroDor.Tools.Statistics;
using SoldeVik.TelroDor.UI.Dialogs;
using SoldeVik.TelroDor.Utilities;
using MessageDialog = SoldeVik.TelroDor.MahApps.Metro.Controls.Dialogs.MessageDialog;
using ProgressDialog = SoldeVik.TelroDor.MahApps.Metro.Controls.Dialogs.ProgressDialog;
using ProgressDialogController = SoldeVik.TelroDor.MahApps.Metro.Controls.Dialogs.ProgressDialogController;

namespace SoldeVik.TelroDor.UI.Common.Dialogs;

/// <summary>
/// This is a class that allows you to easily show basic dialogs throughout your application.
/// This given object must be, in the end, a MahApps.Metro.Controls.MetroWindow or a
/// class/object that has a Parent DependencyObject that eventually has a Window as its (grand)parent.
/// For example, protected methods in a ViewModel can call this class and pass a View (which may be a UserControl, and
/// not a Window itself), as long as
/// this View is nested in a certain Window (for example your MainWindow).
/// </summary>
public class DialogCoordinator : IDialogCoordinator
{
    /// <summary>
    /// Default implementation of the IDialogCoordinator.
    /// 
    /// You can use this implementation to work with dialogs from your ViewModels.
    /// </summary>
    public static readonly IDialogCoordinator Instance = new DialogCoordinator();

    /// <summary>
    /// Shows a Microsoft.Win32.OpenFileDialog.
    /// </summary>
    /// <param name="context">any object that has something that eventually is a System.Windows.Window as a parent</param>
    /// <param name="title">The Title of the OpenFileDialog</param>
    /// <param name="settings">the settings of the dialog</param>
    /// <returns>A boolean value - whether the user selected a file</returns>
    public bool ShowOpenFileDialog(object context, string title, FileDialogSettings settings)
    {
        MetroWindow metroWindow = GetMetroWindow(context);
        if (settings == null)
        {
            return false;
        }

        Microsoft.Win32.OpenFileDialog openFileDialog = new Microsoft.Win32.OpenFileDialog();
        openFileDialog.Title = title;
        openFileDialog.Filter = settings.Filter;
        openFileDialog.InitialDirectory = settings.InitialDirectory;
        openFileDialog.AddExtension = true;
        openFileDialog.CheckPathExists = true;
        bool? dialogResult = openFileDialog.ShowDialog(metroWindow);
        if (dialogResult != true)
        {
            return false;
        }

        settings.FileName = openFileDialog.FileName;
        settings.FileNames = openFileDialog.FileNames;
        return true;
    }

    /// <summary>
    /// Wrapper method for the Microsoft.Win32.SaveFileDialog.
    /// </summary>
    /// <param name="context">any object that has something that eventually is a System.Windows.Window as a parent</param>
    /// <param name="title">The Title of the SaveFileDialog</param>
    /// <param name="settings">the settings of the dialog</param>
    /// <returns>A boolean value - whether the user selected a file</returns>
    public bool ShowSaveFileDialog(object context, string title, FileDialogSettings settings)
    {
        MetroWindow metroWindow = GetMetroWindow(context);
        Microsoft.Win32.SaveFileDialog saveFileDialog = new Microsoft.Win32.SaveFileDialog();
        saveFileDialog.Title = title;
        saveFileDialog.Filter = settings.Filter;
        saveFileDialog.InitialDirectory = settings.InitialDirectory;
        saveFileDialog.AddExtension = true;
        saveFileDialog.CheckPathExists = true;
        saveFileDialog.CreatePrompt = false;
        saveFileDialog.OverwritePrompt = false;
        saveFileDialog.ValidateNames = true;
        bool? dialogResult = saveFileDialog.ShowDialog(metroWindow);
        if (dialogResult != true)
        {
            return false;
        }

        settings.FileName = saveFileDialog.FileName;
        settings.FileNames = saveFileDialog.FileNames;
        return true;
    }

    /// <summary>
    /// Shows a simple message, using the MessageDialog class of this library.
    /// May contain one or two buttons - one is called AffirmativeButton; the other is
    /// called NegativeButton.
    /// A MessageDialogResult value is returned to the caller. 
    /// </summary>
    /// <param name="context">any object that has something that eventually is a System.Windows.Window as a parent</param>
    /// <param name="title">the title of the dialog (e.g. "Error")</param>
    /// <param name="message">the message of the dialog (e.g. "You may not drag this item onto itself")</param>
    /// <param name="settings">a MetroDialogSettings object</param>
    /// <param name="style">the style of the dialog</param>
    /// <returns>
    /// A MessageDialogResult value is returned to the caller, showing which button
    /// was pressed.
    /// </returns>
    public async Task<MessageDialogResult> ShowMessageAsync(object context, string title, string message,
        MessageDialogStyle style = MessageDialogStyle.Affirmative, MetroDialogSettings settings = null)
    {
        MetroWindow metroWindow = GetMetroWindow(context);
        MessageDialog messageDialog = new MessageDialog(metroWindow, settings);
        messageDialog.Title = title;
        messageDialog.Message = message;
        messageDialog.ButtonStyle = style;
        MessageDialog dialog = messageDialog;
        await metroWindow.ShowMetroDialogAsync(dialog);
        MessageDialogResult result = await dialog.WaitForButtonPressAsync();
        await metroWindow.HideMetroDialogAsync(dialog);
        return result;
    }

    /// <summary>
    /// Shows a dialog with two buttons: mostly, you pass to the MessageDialog the AffirmativeButtonText
    /// "Yes" and the NegativeButtonText "No".
    /// The value of the pressed button is returned to the called (e.g. MessageDialogResult.Affirmative -
    /// if the button "Yes" was pressed, and so on).
    /// </summary>
    /// <param name="context">any object that has something that eventually is a System.Windows.Window as a parent</param>
    /// <param name="title">the Title (e.g. "Save File?")</param>
    /// <param name="confirmationSettings">a ConfirmationDialogSettings object (encapsulates a multitude of dialog settings)</param>
    /// <returns>the Dialog result (affirmative or negative button - normally Yes, No)</returns>
    public Task<MessageDialogResult> ShowConfirmationDialogAsync(object context, string title,
        ConfirmationDialogSettings confirmationSettings)
    {
        MetroWindow metroWindow = GetMetroWindow(context);
        MetroDialogSettings settings = new MetroDialogSettings();
        settings.ColorScheme = MetroDialogColorScheme.Accented;
        settings.AffirmativeButtonText = confirmationSettings.AffirmativeButtonText;
        settings.NegativeButtonText = confirmationSettings.NegativeButtonText;
        MetroDialogSettings metroDialogSettings = settings;
        return ShowMessageAsync(metroWindow, title, confirmationSettings.Question, MessageDialogStyle.AffirmativeAndNegative, metroDialogSettings);
    }

    /// <summary>
    /// Shows a cancelable progress dialog and returns a controller to update and close it.
    /// </summary>
    /// <param name="context">any object that has something that eventually is a System.Windows.Window as a parent</param>
    /// <param name="title">The title of the dialog</param>
    /// <param name="message">The content/message of the dialog</param>
    /// <returns>A controller for the shown progress dialog</returns>
    public async Task<ProgressDialogController> ShowProgressDialog(object context, string title,
        string message = null)
    {
        MetroWindow metroWindow = GetMetroWindow(context);
        ProgressDialog progressDialog = new ProgressDialog(metroWindow);
        progressDialog.Title = title;
        ProgressDialog progressDialog2 = progressDialog;
        string message2 = message;
        if (message2 == null)
        {
            message2 = string.Empty;
        }

        progressDialog2.Message = message2;
        progressDialog.IsCancelable = true;
        await metroWindow.ShowMetroDialogAsync(progressDialog);
        return new ProgressDialogController(progressDialog, () => metroWindow.HideMetroDialogAsync(progressDialog));
    }

    /// <summary>
    /// Method to show a customized success dialog after a tool has been executed.
    /// </summary>
    /// <param name="context">Any object that has a single reference or a chain of references ending in a Window</param>
    /// <param name="toolName">The name of the tool which has been executed. It will be added to the statistics.</param>
    /// <param name="title">Title of the success dialog.</param>
    /// <param name="message">Message of the success dialog. It will show the number of features processed.</param>
    /// <param name="requestOpenOutputFolder">Flag indicating whether to show a yes/no dialog asking whether you want to open the output folder.
    /// In case of overwriting input data, set this param to false to avoid showing a superfluous dialog.</param>
    /// <param name="openAction">Optional action to execute in case an open folder action is requested.</param>
    /// <returns>A task that completes when the dialog has been closed.</returns>
    public async Task ShowToolSuccessDialogAsync(object context, string toolName, string title, string message,
        bool requestOpenOutputFolder, Func<Task> openAction)
    {
        MetroWindow metroWindow = GetMetroWindow(context);
        BehaviorSettings behaviorSettings = XtSingleton<BehaviorSettings>.Instance;
        ToolSuccessDialog toolSuccessDialog = new ToolSuccessDialog(metroWindow, null);
        toolSuccessDialog.Title = title;
        toolSuccessDialog.Message = message;
        toolSuccessDialog.OpenOutputFolderVisibility = (requestOpenOutputFolder ? Visibility.Visible : Visibility.Collapsed);
        ToolSuccessDialog dialog = toolSuccessDialog;
        switch (behaviorSettings.OpenOutputFolderOption)
        {
            case OpenOutputFolderOption.Save:
                dialog.OpenOutputFolder = behaviorSettings.OpenOutputFolder;
                break;
            case OpenOutputFolderOption.AlwaysOn:
                dialog.OpenOutputFolder = true;
                break;
            case OpenOutputFolderOption.AlwaysOff:
                dialog.OpenOutputFolder = false;
                break;
            default:
                throw new ArgumentOutOfRangeException();
        }

        await metroWindow.ShowMetroDialogAsync(dialog);
        MessageDialogResult result = await dialog.WaitForButtonPressAsync();
        if (requestOpenOutputFolder && result == MessageDialogResult.Affirmative)
        {
            bool showOpenOutputFolder = dialog.OpenOutputFolder;
            StatisticsManager.SetValue(toolName, StatisticsPropertyType.OpenOutputFolder, showOpenOutputFolder);
            if (showOpenOutputFolder && openAction != null)
            {
                await openAction();
            }

            behaviorSettings.OpenOutputFolder = showOpenOutputFolder;
        }

        await metroWindow.HideMetroDialogAsync(dialog);
    }

    /// <summary>
    /// Shows an error message.
    /// When you pass a command as the parameter, the dialog shows the OK button
    /// with that specific command, otherwise a standard command that closes
    /// the error dialog.
    /// </summary>
    /// <param name="context">must inherit from DependencyObject</param>
    /// <param name="title">The title of the error message (e.g. "Error")</param>
    /// <param name="message">The error message itself (e.g. "You may not drag this element onto a descendant of its own")</param>
    /// <param name="command">The ICommand bound to the OK button</param>
    /// <param name="settings">a MetroDialogSettings object that can encapsulates a few MessageDialog settings</param>
    /// <returns></returns>
    public Task ShowErrorMessageAsync(object context, string title, string message,
        ICommand command, MetroDialogSettings settings = null)
    {
        MetroWindow metroWindow = GetMetroWindow(context);
        ErrorDialog errorDialog = new ErrorDialog(metroWindow, settings);
        errorDialog.Title = title;
        errorDialog.Message = message;
        errorDialog.ReportCommand = command;
        ErrorDialog dialog = errorDialog;
        return metroWindow.ShowMetroDialogAsync(dialog);
    }

    /// <summary>
    /// A neat function to hide a MetroDialog that is currently shown. Does nothing
    /// if no dialog is shown.
    /// </summary>
    /// <param name="context">must inherit from DependencyObject</param>
    /// <returns></returns>
    public async Task HideMetroDialogAsync(object context)
    {
        MetroWindow metroWindow = GetMetroWindow(context);
        BaseMetroDialog dialog = await DialogManager.GetCurrentDialogAsync<BaseMetroDialog>(metroWindow);
        if (dialog != null)
        {
            await metroWindow.Invoke(() => metroWindow.HideMetroDialogAsync(dialog));
        }
    }

    /// <summary>
    /// Very important protected method.
    /// Returns the MetroWindow, when the context (which must be and object) is:
    ///     A) in the end a MetroWindow itself (e.g. MainWindow)
    ///     B) has a parent property that returns a System.Windows.Window - which can be
    ///         of any kind, but must be a MetroWindow in order to get the window
    /// </summary>
    /// <param name="context">
    /// Can be:
    /// 1. In the end a MetroWindow itself (e.g. MainWindow)
    /// 2. must implement or be derived from DependencyObject
    /// </param>
    /// <returns>a MetroWindow object</returns>
    protected static MetroWindow GetMetroWindow(object context)
    {
        if (context == null)
        {
            throw new ArgumentNullException("context");
        }

        if (!(context is DependencyObject))
        {
            throw new ArgumentException("context must be a DependencyObject");
        }

        DependencyObject target = context as DependencyObject;
        MetroWindow metroWindow = target.Invoke(() => Window.GetWindow(target) as MetroWindow);
        if (metroWindow == null)
        {
            throw new ArgumentException("context must be a MetroWindow or have a Parent this returns a MetroWindow View");
        }

        return metroWindow;
    }
}
