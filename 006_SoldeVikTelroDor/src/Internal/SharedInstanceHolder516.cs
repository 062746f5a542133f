using ArcGIS.Core.CIM;

namespace SoldeVik.TelroDor.Internal
{
    internal static class SharedInstanceHolder516
    {
        public static void usr(CIMStroke stroke, Simple3DLineStyle lineStyle) => stroke.LineStyle3D = lineStyle;
    }
}
