namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// Creates the area labels overlay of the show-area tool.
/// </summary>
internal static class ServiceProviderHelper
{
    public static IMapOverlay Get() => new AreaLabelOverlay();
}
