namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// The caption of the copied contrast property, from the part's resources.
/// </summary>
internal static class ContrastCaptions
{
    public static string ewst() => Properties.Resources.CapContrast;
}
