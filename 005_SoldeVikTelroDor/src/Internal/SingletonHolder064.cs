using ArcGIS.Core.Data;

namespace SoldeVik.TelroDor.Internal;

internal static class SingletonHolder064
{
    public static FeatureClass ehzs(FieldSyncJob job) => job.FeatureClass;
}
