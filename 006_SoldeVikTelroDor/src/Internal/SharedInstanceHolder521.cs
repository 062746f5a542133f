using ArcGIS.Core.CIM;

namespace SoldeVik.TelroDor.Internal
{
    internal static class SharedInstanceHolder521
    {
        public static void utb(CIMglTFMarker3D marker, CIMColor color) => marker.TintColor = color;
    }
}
