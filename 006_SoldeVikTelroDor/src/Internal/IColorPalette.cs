using ArcGIS.Core.CIM;

namespace SoldeVik.TelroDor.Internal
{
    internal interface IColorPalette
    {
        CIMColor Black { get; }
        CIMColor White { get; }
        CIMRGBColor MakeRgb(double r, double g, double b, double alpha = 100);
    }
}
