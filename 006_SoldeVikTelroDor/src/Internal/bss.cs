using ArcGIS.Core.CIM;

namespace SoldeVik.TelroDor.Internal
{
    internal static class bss
    {
        public static void qgk(CIMSymbol symbol, CIMColor color) => symbol.SetColor(color);
    }
}
