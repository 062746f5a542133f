using ArcGIS.Core.CIM;

namespace SoldeVik.TelroDor.Internal
{
    internal static class bvr
    {
        public static void qmi(CIMColor color, float green) => ((CIMRGBColor)color).G = green;
    }
}
