using ArcGIS.Core.CIM;

namespace SoldeVik.TelroDor.Internal
{
    internal static class bzk
    {
        public static CIMSymbol qtu(CIMMarkerGraphic graphic) => graphic.Symbol;
    }
}
