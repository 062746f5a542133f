using ArcGIS.Core.CIM;

namespace SoldeVik.TelroDor.Internal
{
    internal static class MarkerOffsetYSetter
    {
        public static void Set(CIMMarker marker, double offsetY) => marker.OffsetY = offsetY;
    }
}
