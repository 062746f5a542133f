using ArcGIS.Core.Geometry;

namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// Runs the polygon building codec.
/// </summary>
internal static class SingletonHolder2464
{
    public static bool ffdq(ViewStateCodec codec) => codec.TrySerialize();
}
