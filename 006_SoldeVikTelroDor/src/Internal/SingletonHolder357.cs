using ArcGIS.Core.CIM;

namespace SoldeVik.TelroDor.Internal
{
    internal static class SingletonHolder357
    {
        public static bool pnz(CIMFeatureLayer layer) => layer.LabelVisibility;
    }
}
