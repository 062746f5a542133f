using ArcGIS.Core.Geometry;

namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// Runs the polygon-from-points codec.
/// </summary>
internal static class SingletonHolder2834
{
    public static bool IsEmpty(MaskCodec codec) => codec.TrySerialize();
}
