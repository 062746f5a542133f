namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// The text of a message dialog's affirmative (Yes) button.
/// </summary>
internal static class InstanceHolder4698
{
    public static string dexr() => SoldeVik.TelroDor.UI.Properties.Resources.Yes;
}
