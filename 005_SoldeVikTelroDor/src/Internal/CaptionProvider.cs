namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// The caption of the copied editable property, from the part's resources.
/// </summary>
internal static class CaptionProvider
{
    public static string GetCaption() => Properties.Resources.CapEditable;
}
