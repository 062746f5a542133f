using ArcGIS.Core.CIM;

namespace SoldeVik.TelroDor.Internal
{
    internal static class bzd
    {
        public static double qtg(CIMMarker marker) => marker.Size;
    }
}
