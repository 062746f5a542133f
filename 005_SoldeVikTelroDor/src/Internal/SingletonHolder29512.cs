using System.Collections.Generic;
using ArcGIS.Core.Geometry;

namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// Empties a list of segments.
/// </summary>
internal static class SingletonHolder29512
{
    public static void dyey(List<Segment> segments) => segments.Clear();
}
