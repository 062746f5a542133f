
namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// The caption of the copied refresh-rate property, from the part's resources.
/// </summary>
internal static class InstanceHolder1596
{
    public static string exhe() => Properties.Resources.CapRefreshRate;
}
