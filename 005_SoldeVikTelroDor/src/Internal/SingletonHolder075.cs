using ArcGIS.Core.Data;

namespace SoldeVik.TelroDor.Internal;

internal static class SingletonHolder075
{
    public static SpatialSelectionCursor eiao(FeatureSource source, bool useSelection, QueryFilter filter) => new SpatialSelectionCursor(source, useSelection, filter);
}
