namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// The text of a message dialog's affirmative (OK) button.
/// </summary>
internal static class OkButtonTextProvider
{
    public static string doxc() => SoldeVik.TelroDor.UI.Properties.Resources.OK;
}
