using ArcGIS.Core.CIM;

namespace SoldeVik.TelroDor.Internal
{
    internal static class SharedInstanceHolder505
    {
        public static void urv(CIMSolidStroke stroke, CIMColor color) => stroke.Color = color;
    }
}
