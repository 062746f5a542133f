using SoldeVik.TelroDor.MahApps.Metro.Controls.Dialogs;

namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// Whether a metro dialog is shown.
/// </summary>
internal static class InstanceHolder4778
{
    public static bool deyh(BaseMetroDialog dialog) => dialog.IsVisible;
}
