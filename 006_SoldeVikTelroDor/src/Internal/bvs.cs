using ArcGIS.Core.CIM;

namespace SoldeVik.TelroDor.Internal
{
    internal static class bvs
    {
        public static void qmk(CIMColor color, float red) => ((CIMRGBColor)color).R = red;
    }
}
