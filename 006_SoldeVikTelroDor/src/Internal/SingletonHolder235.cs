using ArcGIS.Core.CIM;

namespace SoldeVik.TelroDor.Internal
{
    internal static class SingletonHolder235
    {
        public static CIMRGBColor pep(IColorPalette palette, double red, double green, double blue, double alpha) => palette.MakeRgb(red, green, blue, alpha);
    }
}
