using System.Collections.Generic;
using ArcGIS.Core.Geometry;

namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// A new list of segments.
/// </summary>
internal static class SingletonHolder29312
{
    public static List<Segment> dyeu() => new List<Segment>();
}
