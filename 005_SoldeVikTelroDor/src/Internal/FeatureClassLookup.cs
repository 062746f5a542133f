using ArcGIS.Core.Data;

namespace SoldeVik.TelroDor.Internal;

internal static class FeatureClassLookup
{
    public static Table GetTable(DataSource source) => source.GetTable();
}
