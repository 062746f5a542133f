using ArcGIS.Core.Data;

namespace SoldeVik.TelroDor.Internal;

internal static class SingletonHolder47311
{
    public static FeatureClass dysq(FeatureQueryBase query) => query.FeatureClass;
}
