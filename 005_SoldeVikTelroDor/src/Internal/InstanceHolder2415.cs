
namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// The caption of the copied layer time property, from the part's resources.
/// </summary>
internal static class InstanceHolder2415
{
    public static string exnm() => Properties.Resources.CapTime;
}
