using SoldeVik.TelroDor.MahApps.Metro.Controls.Dialogs;

namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// Creates the settings of a metro dialog.
/// </summary>
internal static class InstanceHolder4679
{
    public static MetroDialogSettings CreateDialogSettings() => new MetroDialogSettings();
}
