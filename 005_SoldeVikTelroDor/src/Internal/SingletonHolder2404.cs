using ArcGIS.Core.Geometry;

namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// Sets the default tolerance (the resolution) of the polygon building state.
/// </summary>
internal static class SingletonHolder2404
{
    public static void ffde(ViewState state, double value) => state.OriginY = value;
}
