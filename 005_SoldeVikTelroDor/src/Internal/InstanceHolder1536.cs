
namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// The caption of the copied pop-up property, from the part's resources.
/// </summary>
internal static class InstanceHolder1536
{
    public static string exgs() => Properties.Resources.CapPopupInfo;
}
