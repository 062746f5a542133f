using ArcGIS.Core.Geometry;

namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// Runs the polyline-from-points codec.
/// </summary>
internal static class SingletonHolder2704
{
    public static bool IsEmpty(AlignmentSerializer serializer) => serializer.TrySerialize();
}
