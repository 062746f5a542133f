using ArcGIS.Core.CIM;

namespace SoldeVik.TelroDor.Internal
{
    internal static class MarkerVisibilitySetter
    {
        public static void Set(CIMSymbolLayer layer, bool colorLocked) => layer.ColorLocked = colorLocked;
    }
}
