using System.Collections.Generic;
using ArcGIS.Core.Geometry;

namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// Fills a collection with every segment of a polyline or polygon, part after part.
/// </summary>
internal static class InstanceHolder4436
{
    public static void fhfs(Multipart multipart, ref ICollection<Segment> segments)
    {
        segments ??= new List<Segment>();
        foreach (var part in multipart.Parts)
            foreach (var segment in part)
                segments.Add(segment);
    }
}
