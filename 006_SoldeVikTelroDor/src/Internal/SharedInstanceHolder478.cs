using ArcGIS.Core.CIM;

namespace SoldeVik.TelroDor.Internal
{
    internal static class SharedInstanceHolder478
    {
        public static CIMColor upt(CIMWaterFill fill) => fill.Color;
    }
}
