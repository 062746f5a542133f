using ArcGIS.Core.Geometry;

namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// Creates the centre line codec.
/// </summary>
internal static class SingletonHolder2744
{
    public static SingleItemCodec Create(ProgressCallbackOptional callback) => new SingleItemCodec(callback);
}
