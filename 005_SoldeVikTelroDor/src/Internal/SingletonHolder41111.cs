using ArcGIS.Core.Data;

namespace SoldeVik.TelroDor.Internal;

internal static class SingletonHolder41111
{
    public static SplitPolygonsCursor dynw(FeatureSource source, bool useSelection, QueryFilter filter) => new SplitPolygonsCursor(source, useSelection, filter);
}
