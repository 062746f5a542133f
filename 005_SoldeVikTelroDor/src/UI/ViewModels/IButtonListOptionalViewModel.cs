/*
 * Describes a view model that raises property change notifications. It reports help, save and
 * screenshot availability, a save command, a video identifier and two component event argument
 * values.
 */
using System.Windows.Input;

namespace SoldeVik.TelroDor.UI.ViewModels
{
    public interface IButtonListOptionalViewModel: System.ComponentModel.INotifyPropertyChanged
    {
        string HelpName { get; }
        void ShowHelp();
        bool CanSave { get; }
        bool CanScreenshot { get; }
        bool IsCustomizable { get; }
        bool IsScreenshotEnabled { get; }
        bool IsSaveEnabled { get; }
        string VideoId { get; }
        ICommand SaveCommand { get; }
        ComponentEventArgs ReportParameters { get; }
        ComponentEventArgs CustomTool { get; }
    }
}
