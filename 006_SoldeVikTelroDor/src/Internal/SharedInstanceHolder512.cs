using ArcGIS.Core.CIM;

namespace SoldeVik.TelroDor.Internal
{
    internal static class SharedInstanceHolder512
    {
        public static void usj(CIMSolidMeshEdge edge, CIMColor color) => edge.Color = color;
    }
}
