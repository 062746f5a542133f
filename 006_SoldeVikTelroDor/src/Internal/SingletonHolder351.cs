using ArcGIS.Core.CIM;

namespace SoldeVik.TelroDor.Internal
{
    internal static class SingletonHolder351
    {
        public static bool pnn(CIMFeatureLayer layer) => layer.UseSelectionSymbol;
    }
}
