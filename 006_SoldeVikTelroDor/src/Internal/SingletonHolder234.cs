using ArcGIS.Core.CIM;

namespace SoldeVik.TelroDor.Internal
{
    internal static class SingletonHolder234
    {
        public static CIMPointSymbol pen(ISymbolFactory factory, CIMMarker marker) => factory.MakePointSymbol(marker);
    }
}
