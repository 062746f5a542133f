using ArcGIS.Core.CIM;
using ArcGIS.Core.Geometry;

namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// The datum transformation a map's definition names.
/// </summary>
internal static class InstanceHolder47010
{
    public static DatumTransformation dugk(CIMDatumTransform transform) => transform.GeoTransformation;
}
