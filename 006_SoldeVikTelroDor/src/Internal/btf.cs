using ArcGIS.Core.CIM;

namespace SoldeVik.TelroDor.Internal
{
    internal static class btf
    {
        public static CIMSymbolLayer[] qhk(CIMMultiLayerSymbol symbol) => symbol.SymbolLayers;
    }
}
