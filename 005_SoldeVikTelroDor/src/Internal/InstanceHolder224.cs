using System.Collections.Generic;
using System.Linq;
using ArcGIS.Core.Geometry;

namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// The segments of a polyline or polygon, part after part.
/// </summary>
internal static class InstanceHolder224
{
    public static IEnumerable<Segment> GetSegments(Multipart multipart) => multipart.Parts.SelectMany(part => part);
}
