using ArcGIS.Core.CIM;

namespace SoldeVik.TelroDor.Internal
{
    internal static class CimDeserializer
    {
        public static CIMMarker Deserialize(ISymbolFactory factory, string path) => factory.MakeMarker(path);
    }
}
