using ArcGIS.Core.CIM;

namespace SoldeVik.TelroDor.Internal
{
    internal static class SharedInstanceHolder458
    {
        public static double uof(CIMglTFMarker3D marker) => marker.Width;
    }
}
