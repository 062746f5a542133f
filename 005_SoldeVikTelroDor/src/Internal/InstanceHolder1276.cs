namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// The caption of the copied layer name property, from the part's resources.
/// </summary>
internal static class InstanceHolder1276
{
    public static string exes() => Properties.Resources.CapLayerName;
}
