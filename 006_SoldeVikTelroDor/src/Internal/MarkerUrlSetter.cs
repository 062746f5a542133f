using ArcGIS.Core.CIM;

namespace SoldeVik.TelroDor.Internal
{
    internal static class MarkerUrlSetter
    {
        public static void Set(CIMSymbolLayer layer, string name) => layer.Name = name;
    }
}
