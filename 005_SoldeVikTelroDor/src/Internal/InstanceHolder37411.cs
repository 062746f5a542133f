using ArcGIS.Core.Data;
using ArcGIS.Core.Geometry;

namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// The extent of a source's features (its selection where asked), each shape simplified first where asked.
/// </summary>
internal static class InstanceHolder37411
{
    public static Envelope Invoke(FeatureSource source, bool useSelection, QueryFilter filter, bool simplify) => GetExtent(source, useSelection, filter, simplify);

    public static Envelope GetExtent(FeatureSource source, bool useSelection, QueryFilter filter, bool simplify)
    {
        var query = new FeatureQuery { Source = source, UseSelection = useSelection, Filter = filter };
        var builder = new EnvelopeBuilderEx(source.GetSpatialReference());
        using (RowCursor cursor = query.OpenCursor(null, out _))
        {
            while (cursor.MoveNext())
            {
                Geometry shape = ((Feature)cursor.Current).GetShape();
                if (shape == null || shape.IsEmpty)
                    continue;
                if (simplify)
                    shape = GeometryEngine.Instance.SimplifyAsFeature(shape, true);
                builder.Union(shape.Extent);
            }
        }
        return builder.ToGeometry();
    }
}
