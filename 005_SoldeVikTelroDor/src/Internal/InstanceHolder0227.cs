namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// The caption of the copied field visibility property, from the part's resources.
/// </summary>
internal static class InstanceHolder0227
{
    public static string ewwp() => Properties.Resources.CapFieldVisibility;
}
