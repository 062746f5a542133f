using ArcGIS.Core.CIM;

namespace SoldeVik.TelroDor.Internal
{
    internal static class SharedInstanceHolder469
    {
        public static CIMColor upb(CIMMaterialSymbolLayer layer) => layer.Color;
    }
}
