namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// Sets a ground overlay's box.
/// </summary>
internal static class acsw
{
    public static void eflg(GroundOverlay overlay, LatLonBox box) => overlay.Box = box;
}
