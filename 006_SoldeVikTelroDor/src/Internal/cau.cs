using ArcGIS.Core.CIM;

namespace SoldeVik.TelroDor.Internal
{
    internal static class cau
    {
        public static CIMPolygonSymbol qwo(CIMCharacterMarker marker) => marker.Symbol;
    }
}
