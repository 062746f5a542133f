namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// The coordinates of a KML line string.
/// </summary>
internal static class NoticeBuffer
{
    public static CoordinateList ehlw(LineString lineString) => lineString.Coordinates;
}
