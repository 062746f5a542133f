using ArcGIS.Core.Data;

namespace SoldeVik.TelroDor.Internal;

internal static class zzs
{
    public static bool dzyy(FeatureClass featureClass) => featureClass.IsFileSystemDataset();
}
