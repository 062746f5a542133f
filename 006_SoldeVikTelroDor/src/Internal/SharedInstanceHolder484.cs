using ArcGIS.Core.CIM;

namespace SoldeVik.TelroDor.Internal
{
    internal static class SharedInstanceHolder484
    {
        public static CIMColor uqf(CIMglTFMarker3D marker) => marker.TintColor;
    }
}
