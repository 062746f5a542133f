namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// The caption of the copied brightness property, from the part's resources.
/// </summary>
internal static class BrightnessCaptions
{
    public static string ewsb() => Properties.Resources.CapBrightness;
}
