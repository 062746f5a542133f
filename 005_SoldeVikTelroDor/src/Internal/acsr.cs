namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// Makes a KML latitude-longitude box.
/// </summary>
internal static class acsr
{
    public static LatLonBox efkw() => new LatLonBox();
}
