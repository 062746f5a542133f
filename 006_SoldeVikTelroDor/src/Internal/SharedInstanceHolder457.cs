using ArcGIS.Core.CIM;

namespace SoldeVik.TelroDor.Internal
{
    internal static class SharedInstanceHolder457
    {
        public static DominantSizeAxis uod(CIMglTFMarker3D marker) => marker.DominantSizeAxis3D;
    }
}
