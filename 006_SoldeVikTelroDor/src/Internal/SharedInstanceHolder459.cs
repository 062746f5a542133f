using ArcGIS.Core.CIM;

namespace SoldeVik.TelroDor.Internal
{
    internal static class SharedInstanceHolder459
    {
        public static double uoh(CIMglTFMarker3D marker) => marker.Depth;
    }
}
