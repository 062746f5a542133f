namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// Sets a KML overlay's icon.
/// </summary>
internal static class acsp
{
    public static void efks(GroundOverlay overlay, Icon icon) => overlay.Icon = icon;
}
