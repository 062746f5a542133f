/*
 * Declares the dialog operations a caller can request, and each takes a context object as its
 * first argument. The open and save file dialogs answer synchronously with a bool. The message,
 * confirmation, progress, tool-success and error dialogs are awaited through tasks.
 * HideMetroDialogAsync takes the same kind of context object.
 */
using System.Threading.Tasks;
using System.Windows.Input;
using SoldeVik.TelroDor.MahApps.Metro.Controls.Dialogs;
using SoldeVik.TelroDor.UI.Dialogs;

namespace SoldeVik.TelroDor.UI.Common.Dialogs
{
	public interface IDialogCoordinator
	{
		bool ShowOpenFileDialog
			(object context, string title, FileDialogSettings settings);

		bool ShowSaveFileDialog
			(object context, string title, FileDialogSettings settings);

		/// <summary>
		/// Callers that omit the last two arguments get MessageDialogStyle.Affirmative and null
		/// settings.
		/// </summary>
		Task<MessageDialogResult> ShowMessageAsync
			(object context,
			 string title,
			 string message,
			 MessageDialogStyle style = MessageDialogStyle.Affirmative,
			 MetroDialogSettings settings = null);

		Task<MessageDialogResult> ShowConfirmationDialogAsync
			(object context,
			 string title,
			 ConfirmationDialogSettings confirmationSettings);

		Task<ProgressDialogController> ShowProgressDialog
			(object context,
			 string title,
			 string message = null);

		Task ShowToolSuccessDialogAsync
			(object context,
			 string   toolName,
			 string   title,
			 string   message,
			 bool     requestOpenOutputFolder,
			 System.Func<Task> openAction);

		Task ShowErrorMessageAsync
			(object context,
			 string title,
			 string message,
			 ICommand command,
			 MetroDialogSettings settings = null);

		Task HideMetroDialogAsync(object context);
	}
}
