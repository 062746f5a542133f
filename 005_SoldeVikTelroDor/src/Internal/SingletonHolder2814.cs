using ArcGIS.Core.Geometry;

namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// Hands the flags to the polygon-from-points codec.
/// </summary>
internal static class SingletonHolder2814
{
    public static void Add(MaskCodec codec, FlagState state) => codec.SetFlags(state);
}
