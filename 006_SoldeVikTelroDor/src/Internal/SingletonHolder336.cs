using ArcGIS.Core.CIM;

namespace SoldeVik.TelroDor.Internal
{
    internal static class SingletonHolder336
    {
        public static void pmj(CIMTextSymbol symbol, CIMPolygonSymbol halo) => symbol.HaloSymbol = halo;
    }
}
