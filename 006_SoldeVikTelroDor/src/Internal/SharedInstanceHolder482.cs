using ArcGIS.Core.CIM;

namespace SoldeVik.TelroDor.Internal
{
    internal static class SharedInstanceHolder482
    {
        public static CIMColorSubstitution[] uqb(CIMPictureMarker marker) => marker.ColorSubstitutions;
    }
}
