using ArcGIS.Core.CIM;

namespace SoldeVik.TelroDor.Internal
{
    internal static class SharedInstanceHolder519
    {
        public static void usx(CIMSymbolLayer layer, bool overprint) => layer.Overprint = overprint;
    }
}
