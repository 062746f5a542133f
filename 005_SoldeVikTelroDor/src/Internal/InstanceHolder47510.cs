using ArcGIS.Core.Geometry;

namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// The name of a geographic transformation.
/// </summary>
internal static class InstanceHolder47510
{
    public static string dugu(GeographicTransformation transformation) => transformation.Name;
}
