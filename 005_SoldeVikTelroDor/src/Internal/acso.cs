namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// Makes a KML ground overlay.
/// </summary>
internal static class acso
{
    public static GroundOverlay efkq() => new GroundOverlay();
}
