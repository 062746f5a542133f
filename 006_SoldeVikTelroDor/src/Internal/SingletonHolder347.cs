using ArcGIS.Core.CIM;

namespace SoldeVik.TelroDor.Internal
{
    internal static class SingletonHolder347
    {
        public static double pnf(CIMFeatureLayer layer) => layer.Transparency;
    }
}
