using ArcGIS.Core.CIM;

namespace SoldeVik.TelroDor.Internal
{
    internal static class ColorBuilder
    {
        public static CIMColor Build(IColorPalette palette) => palette.White;
    }
}
