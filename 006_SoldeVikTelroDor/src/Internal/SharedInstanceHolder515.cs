using ArcGIS.Core.CIM;

namespace SoldeVik.TelroDor.Internal
{
    internal static class SharedInstanceHolder515
    {
        public static void usp(CIMStroke stroke, bool closeCaps) => stroke.CloseCaps3D = closeCaps;
    }
}
