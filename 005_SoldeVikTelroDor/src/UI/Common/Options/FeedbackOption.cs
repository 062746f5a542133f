using System.Diagnostics;
using System.Windows.Input;
using ArcGIS.Desktop.Framework;

namespace SoldeVik.TelroDor.UI.Common.Options
{
    /// <summary>
    /// The option of the domain manager's window that opens the product's feedback page, as the About window's feedback button does.
    /// </summary>
    internal sealed class FeedbackOption : IOption
    {
        private ICommand _command;

        public string Name => Properties.Resources.About_Btn_Feedback;

        public string Description => Properties.Resources.About_Btn_Feedback;

        public ICommand Command => _command ??= new RelayCommand(() =>
            Process.Start(new ProcessStartInfo(SoldeVik.TelroDor.Properties.Settings.Default.TelroDor_FeedbackUrl) { UseShellExecute = true }));
    }
}
