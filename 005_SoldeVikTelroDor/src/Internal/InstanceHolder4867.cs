using System.Threading.Tasks;
using SoldeVik.TelroDor.MahApps.Metro.Controls;
using SoldeVik.TelroDor.MahApps.Metro.Controls.Dialogs;

namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// Shows a message dialog in a metro window.
/// </summary>
internal static class InstanceHolder4867
{
    public static Task<MessageDialogResult> ShowMessageAsync(MetroWindow window, string title, string message, MessageDialogStyle style, MetroDialogSettings settings)
        => SoldeVik.TelroDor.UI.Common.Dialogs.DialogCoordinator.Instance.ShowMessageAsync(window, title, message, style, settings);
}
