using ArcGIS.Core.CIM;

namespace SoldeVik.TelroDor.Internal
{
    internal static class MarkerSizeSetter
    {
        public static void Set(CIMMarker marker, double size) => marker.Size = size;
    }
}
