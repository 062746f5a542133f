using ArcGIS.Core.CIM;

namespace SoldeVik.TelroDor.Internal
{
    internal static class bvq
    {
        public static void qmg(CIMColor color, float blue) => ((CIMRGBColor)color).B = blue;
    }
}
