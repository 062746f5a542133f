using ArcGIS.Core.Geometry;

namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// Reads the line the codec built.
/// </summary>
internal static class SingletonHolder2714
{
    public static Polygon2 GetResult(AlignmentSerializer serializer) => serializer.Deserialize();
}
