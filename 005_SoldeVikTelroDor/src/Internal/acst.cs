namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// Sets a box's south.
/// </summary>
internal static class acst
{
    public static void efla(LatLonBox box, double south) => box.South = south;
}
