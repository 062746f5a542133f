namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// Sets a box's east.
/// </summary>
internal static class acsu
{
    public static void eflc(LatLonBox box, double east) => box.East = east;
}
