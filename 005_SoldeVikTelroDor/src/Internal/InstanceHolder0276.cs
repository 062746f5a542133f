
namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// The caption of the copied labels property, from the part's resources.
/// </summary>
internal static class InstanceHolder0276
{
    public static string ewwz() => Properties.Resources.CapLabeling;
}
