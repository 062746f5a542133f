using ArcGIS.Core.Geometry;

namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// Creates the polygon-from-points codec.
/// </summary>
internal static class SingletonHolder2774
{
    public static MaskCodec Create(ProgressCallbackOptional callback) => new MaskCodec(callback);
}
