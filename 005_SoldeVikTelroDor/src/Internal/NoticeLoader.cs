using System.Collections.Generic;

namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// The coordinates of a KML track.
/// </summary>
internal static class NoticeLoader
{
    public static List<Coordinate> ehmo(Track2 track) => track.Coordinates;
}
