using ArcGIS.Core.CIM;

namespace SoldeVik.TelroDor.Internal
{
    internal static class SharedInstanceHolder483
    {
        public static CIMColor uqd(CIMPictureMarker marker) => marker.TintColor;
    }
}
