using ArcGIS.Core.Geometry;

namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// Creates the polyline-from-points codec.
/// </summary>
internal static class SingletonHolder2624
{
    public static AlignmentSerializer Create(ProgressCallbackOptional callback) => new AlignmentSerializer(callback);
}
