using ArcGIS.Core.CIM;

namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// The offset of an elevation surface.
/// </summary>
internal static class InstanceHolder511
{
    public static double eets(CIMLayerElevationSurface surface) => surface.OffsetZ;
}
