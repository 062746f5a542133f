using ArcGIS.Core.CIM;

namespace SoldeVik.TelroDor.Internal
{
    internal static class SingletonHolder361
    {
        public static CIMFeatureTable poh(CIMFeatureLayer layer) => layer.FeatureTable;
    }
}
