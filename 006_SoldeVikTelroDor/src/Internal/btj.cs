using ArcGIS.Core.CIM;

namespace SoldeVik.TelroDor.Internal
{
    internal static class btj
    {
        public static SymbolRenderer.SymbolSize qhs(SymbolRenderer renderer, CIMSymbol symbol, string path) => renderer.MeasureSymbol(symbol, path);
    }
}
