namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// Sets a GPX point's x (its longitude).
/// </summary>
internal static class PointXSetter
{
    public static void SetX(GpxPointBase point, double x) => point.Longitude = x;
}
