using ArcGIS.Core.Data;

namespace SoldeVik.TelroDor.Internal;

internal static class SelfHolder460
{
    public static void dvsk(ThiessenPolygonBuilder builder, FeatureClass featureClass) => builder.FeatureClass = featureClass;
    public static void SetTargetClass(FeatureQueryCursor cursor, FeatureClass featureClass) => cursor.Target = featureClass;
}
