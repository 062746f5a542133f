using System.Windows;

namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// Creates the customize dialog.
/// </summary>
internal static class SingletonHolder31911
{
    public static Window CreateDialog() => new SoldeVik.TelroDor.UI.View.CustomizeDialog();
}
