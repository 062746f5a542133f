namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// Sets a GPX point's y (its latitude).
/// </summary>
internal static class PointYSetter
{
    public static void SetY(GpxPointBase point, double y) => point.Latitude = y;
}
