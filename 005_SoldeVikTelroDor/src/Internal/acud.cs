using ArcGIS.Core.CIM;

namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// Makes the altitude options of a raster layer from its 3D properties.
/// </summary>
internal static class acud
{
    public static AltitudeOptions efnu(CIMBaseLayer layer) => RasterKmlExporter.CreateDefaultAltitudeOptions(layer);
}
