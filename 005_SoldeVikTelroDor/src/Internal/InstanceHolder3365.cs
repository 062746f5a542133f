using ArcGIS.Core.CIM;

namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// Gets the attribute table definition of a raster layer (null when it has none).
/// </summary>
internal static class InstanceHolder3365
{
    public static CIMRasterTable exuu(CIMRasterLayer layer) => layer.AttributeTable;
}
