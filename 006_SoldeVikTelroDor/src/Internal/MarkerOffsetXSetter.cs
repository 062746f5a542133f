using ArcGIS.Core.CIM;

namespace SoldeVik.TelroDor.Internal
{
    internal static class MarkerOffsetXSetter
    {
        public static void Set(CIMMarker marker, double offsetX) => marker.OffsetX = offsetX;
    }
}
