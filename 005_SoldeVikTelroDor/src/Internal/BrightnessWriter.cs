using ArcGIS.Core.CIM;

namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// Sets the brightness of a raster colourizer.
/// </summary>
internal static class BrightnessWriter
{
    public static void ewsh(CIMRasterColorizer colorizer, int value) => colorizer.Brightness = value;
}
