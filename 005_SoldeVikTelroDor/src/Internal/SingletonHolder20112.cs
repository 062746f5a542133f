using ArcGIS.Core.Data;

namespace SoldeVik.TelroDor.Internal;

internal static class SingletonHolder20112
{
    public static FeatureClass GetTable(PolygonAlignmentOperation operation) => operation.FeatureClass;
}
