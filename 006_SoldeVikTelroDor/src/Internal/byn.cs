using ArcGIS.Core.CIM;

namespace SoldeVik.TelroDor.Internal
{
    internal static class byn
    {
        public static string qsa(CIMPictureMarker marker) => marker.URL;
    }
}
