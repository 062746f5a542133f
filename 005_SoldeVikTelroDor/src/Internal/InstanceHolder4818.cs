namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// The text of a message dialog's negative (No) button.
/// </summary>
internal static class InstanceHolder4818
{
    public static string deyp() => SoldeVik.TelroDor.UI.Properties.Resources.No;
}
