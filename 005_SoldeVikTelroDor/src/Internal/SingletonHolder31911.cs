using SoldeVik.TelroDor.UI.View;

namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// Creates the customize dialog.
/// </summary>
internal static class SingletonHolder31911
{
    public static CustomizeDialog CreateDialog() => new CustomizeDialog();
}
