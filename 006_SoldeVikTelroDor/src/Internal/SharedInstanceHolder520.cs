using ArcGIS.Core.CIM;

namespace SoldeVik.TelroDor.Internal
{
    internal static class SharedInstanceHolder520
    {
        public static void usz(CIMSymbolLayer layer, bool enable) => layer.Enable = enable;
    }
}
