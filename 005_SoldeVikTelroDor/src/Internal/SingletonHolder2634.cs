using ArcGIS.Core.Geometry;

namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// Creates the polyline-from-points flags.
/// </summary>
internal static class SingletonHolder2634
{
    public static AlignmentFlags Create() => new AlignmentFlags();
}
