using System.Collections.Generic;
using ArcGIS.Core.Data;
using ArcGIS.Core.Geometry;

namespace SoldeVik.TelroDor.Internal;

internal static class SelfHolder0993
{
    public static Geometry dwdk(FeatureSource source, bool useSelection, QueryFilter filter)
    {
        var shapes = new List<Geometry>();
        var query = new FeatureQuery { Source = source, UseSelection = useSelection, Filter = filter };
        using (RowCursor cursor = query.OpenCursor(null, out _))
        {
            while (cursor.MoveNext())
            {
                Geometry shape = ((Feature)cursor.Current).GetShape();
                if (shape != null && !shape.IsEmpty)
                    shapes.Add(shape);
            }
        }
        return shapes.Count == 0 ? null : GeometryEngine.Instance.Union(shapes);
    }

    public static Geometry CreateGeometry(FeatureSource source, bool useSelection, QueryFilter filter) => dwdk(source, useSelection, filter);
}
