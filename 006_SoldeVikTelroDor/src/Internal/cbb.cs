using ArcGIS.Core.CIM;

namespace SoldeVik.TelroDor.Internal
{
    internal static class cbb
    {
        public static CIMMarkerGraphic[] qxc(CIMVectorMarker marker) => marker.MarkerGraphics;
    }
}
