using ArcGIS.Core.Geometry;

namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// Sets whether the polyline through the points is closed.
/// </summary>
internal static class SingletonHolder2654
{
    public static void SetIsClosed(AlignmentFlags flags, bool value) => flags.IsSnapEnabled = value;
}
