using System.Collections.Generic;

namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// The coordinates of a KML track.
/// </summary>
internal static class NoticeParser
{
    public static List<Coordinate> ehmw(Track2 track) => track.Coordinates;
}
