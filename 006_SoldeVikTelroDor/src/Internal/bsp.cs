using ArcGIS.Core.CIM;

namespace SoldeVik.TelroDor.Internal
{
    internal static class bsp
    {
        public static bool qge(CIMColor left, CIMColor right) => left != right;
    }
}
