using System.Collections.Generic;

namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// The tracks of a KML multi-track.
/// </summary>
internal static class CacheScanner
{
    public static List<Track2> egpe(MultiTrack multiTrack) => multiTrack.Tracks;
}
