using SoldeVik.TelroDor.MahApps.Metro.Controls.Dialogs;

namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// Sets the colour scheme of a metro dialog's settings.
/// </summary>
internal static class InstanceHolder4688
{
    public static void SetColorScheme(MetroDialogSettings settings, MetroDialogColorScheme colorScheme) => settings.ColorScheme = colorScheme;
}
