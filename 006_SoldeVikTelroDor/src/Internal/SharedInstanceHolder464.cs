using ArcGIS.Core.CIM;

namespace SoldeVik.TelroDor.Internal
{
    internal static class SharedInstanceHolder464
    {
        public static bool uor(CIMSymbolLayer layer) => layer.ColorLocked;
    }
}
