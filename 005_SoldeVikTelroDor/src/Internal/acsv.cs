namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// Sets a box's west.
/// </summary>
internal static class acsv
{
    public static void efle(LatLonBox box, double west) => box.West = west;
}
