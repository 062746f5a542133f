using ArcGIS.Core.CIM;

namespace SoldeVik.TelroDor.Internal
{
    internal static class SharedInstanceHolder502
    {
        public static void urp(CIMMultiLayerSymbol symbol, CIMSymbolLayer[] layers) => symbol.SymbolLayers = layers;
    }
}
