namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// Sets a ground overlay's altitude.
/// </summary>
internal static class acvw
{
    public static void efrg(GroundOverlay overlay, double altitude) => overlay.Altitude = altitude;
}
