using ArcGIS.Core.CIM;
using ArcGIS.Desktop.Mapping;

namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// The colourizer of a raster layer.
/// </summary>
internal static class ColorizerAccessor
{
    public static CIMRasterColorizer ewsf(BasicRasterLayer layer) => layer.GetColorizer();
}
