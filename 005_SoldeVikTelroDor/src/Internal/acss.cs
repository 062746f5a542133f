namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// Sets a box's north.
/// </summary>
internal static class acss
{
    public static void efky(LatLonBox box, double north) => box.North = north;
}
