using ArcGIS.Core.Geometry;

namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// Reads the polygon the codec built.
/// </summary>
internal static class SingletonHolder2844
{
    public static Polyline2 GetResult(MaskCodec codec) => codec.Deserialize();
}
