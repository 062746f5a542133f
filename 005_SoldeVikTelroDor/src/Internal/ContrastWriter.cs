using ArcGIS.Core.CIM;

namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// Sets the contrast of a raster colourizer.
/// </summary>
internal static class ContrastWriter
{
    public static void ewsv(CIMRasterColorizer colorizer, int value) => colorizer.Contrast = value;
}
