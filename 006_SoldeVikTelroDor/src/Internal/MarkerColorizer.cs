using ArcGIS.Core.CIM;

namespace SoldeVik.TelroDor.Internal
{
    internal static class MarkerColorizer
    {
        public static void Apply(CIMPictureMarker marker, CIMColor color) => marker.TintColor = color;
    }
}
