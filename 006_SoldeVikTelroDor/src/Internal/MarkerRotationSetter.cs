using ArcGIS.Core.CIM;

namespace SoldeVik.TelroDor.Internal
{
    internal static class MarkerRotationSetter
    {
        public static void Set(CIMMarker marker, double rotation) => marker.Rotation = rotation;
    }
}
