using ArcGIS.Core.Geometry;

namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// Reads the next polygon the codec built.
/// </summary>
internal static class SingletonHolder2474
{
    public static Polyline2 ffds(ViewStateCodec codec) => codec.Deserialize();
}
