using ArcGIS.Core.CIM;

namespace SoldeVik.TelroDor.Internal
{
    internal static class SharedInstanceHolder511
    {
        public static void ush(CIMMaterialSymbolLayer layer, CIMColor color) => layer.Color = color;
    }
}
