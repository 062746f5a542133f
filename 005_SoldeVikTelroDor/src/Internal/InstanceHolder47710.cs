using ArcGIS.Core.Geometry;

namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// The name of a horizontal and vertical datum transformation.
/// </summary>
internal static class InstanceHolder47710
{
    public static string dugy(HVDatumTransformation transformation) => transformation.Name;
}
