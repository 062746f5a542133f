using ArcGIS.Core.CIM;
using ArcGIS.Desktop.Mapping;

namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// Gives a raster layer its colourizer.
/// </summary>
internal static class ColorizerSetter
{
    public static void ewsj(BasicRasterLayer layer, CIMRasterColorizer colorizer) => layer.SetColorizer(colorizer);
}
