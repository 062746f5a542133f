using ArcGIS.Core.CIM;

namespace SoldeVik.TelroDor.Internal
{
    internal static class SharedInstanceHolder460
    {
        public static CIMMarkerPlacement uoj(CIMMarker marker) => marker.MarkerPlacement;
    }
}
