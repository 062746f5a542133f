using ArcGIS.Core.Geometry;

namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// Hands the polygon building state to the codec.
/// </summary>
internal static class SingletonHolder2444
{
    public static void ffdm(ViewStateCodec codec, ViewState state) => codec.SetState(state);
}
