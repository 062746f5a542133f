using ArcGIS.Core.CIM;

namespace SoldeVik.TelroDor.Internal
{
    internal static class bzr
    {
        public static CIMColor qui(CIMSolidFill fill) => fill.Color;
    }
}
