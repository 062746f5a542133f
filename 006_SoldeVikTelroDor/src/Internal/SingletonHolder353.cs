using ArcGIS.Core.CIM;

namespace SoldeVik.TelroDor.Internal
{
    internal static class SingletonHolder353
    {
        public static CIMSymbolReference pnr(CIMFeatureLayer layer) => layer.SelectionSymbol;
    }
}
