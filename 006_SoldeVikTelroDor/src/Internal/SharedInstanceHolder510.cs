using ArcGIS.Core.CIM;

namespace SoldeVik.TelroDor.Internal
{
    internal static class SharedInstanceHolder510
    {
        public static void usf(CIMWaterFill fill, CIMColor color) => fill.Color = color;
    }
}
