using ArcGIS.Core.CIM;

namespace SoldeVik.TelroDor.Internal
{
    internal static class SharedInstanceHolder486
    {
        public static void uqj(CIMColor color, CIMColorSpace colorSpace) => color.ColorSpace = colorSpace;
    }
}
