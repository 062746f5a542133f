namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// The text of a message dialog's negative (Cancel) button.
/// </summary>
internal static class InstanceHolder4838
{
    public static string deyt() => SoldeVik.TelroDor.UI.Properties.Resources.Cancel;
}
