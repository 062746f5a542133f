using ArcGIS.Core.Data;

namespace SoldeVik.TelroDor.Internal;

internal static class SingletonHolder41211
{
    public static FeatureClass dyny(SplitPolygonsOperation operation) => operation.FeatureClass;
}
