using ArcGIS.Core.CIM;

namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// The brightness of a raster colourizer.
/// </summary>
internal static class BrightnessReader
{
    public static int ewsl(CIMRasterColorizer colorizer) => colorizer.Brightness;
}
