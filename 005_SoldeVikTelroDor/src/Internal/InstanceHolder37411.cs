using ArcGIS.Core.Data;
using ArcGIS.Core.Geometry;

namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// Reads a layer's extent.
/// </summary>
internal static class InstanceHolder37411
{
    public static Envelope GetExtent(FeatureSource source, bool clip, QueryFilter filter, bool simplify) => source.GetExtent(clip, filter, simplify);
}
