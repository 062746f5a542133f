namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// The caption of the copied field order property, from the part's resources.
/// </summary>
internal static class InstanceHolder0107
{
    public static string GetCaption() => Properties.Resources.CapFieldOrder;
}
