namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// Sets a KML overlay's draw order.
/// </summary>
internal static class acsq
{
    public static void efku(GroundOverlay overlay, int drawOrder) => overlay.DrawOrder = drawOrder;
}
