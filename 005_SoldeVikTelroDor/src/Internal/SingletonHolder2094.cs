using ArcGIS.Core.Geometry;

namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// Creates the polyline components codec.
/// </summary>
internal static class SingletonHolder2094
{
    public static IndexSerializer ffau(ProgressCallbackOptional progress) => new IndexSerializer(progress);
}
