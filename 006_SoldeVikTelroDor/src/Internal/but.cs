using ArcGIS.Core.CIM;

namespace SoldeVik.TelroDor.Internal
{
    internal static class but
    {
        public static bool qkm(CIMColor left, CIMColor right) => left == right;
    }
}
