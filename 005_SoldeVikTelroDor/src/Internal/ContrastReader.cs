using ArcGIS.Core.CIM;

namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// The contrast of a raster colourizer.
/// </summary>
internal static class ContrastReader
{
    public static int ewsx(CIMRasterColorizer colorizer) => colorizer.Contrast;
}
