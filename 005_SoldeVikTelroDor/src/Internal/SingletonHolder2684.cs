using ArcGIS.Core.Geometry;

namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// Hands the flags to the polyline-from-points codec.
/// </summary>
internal static class SingletonHolder2684
{
    public static void Add(AlignmentSerializer serializer, AlignmentFlags flags) => serializer.SetOptions(flags);
}
