using ArcGIS.Core.Geometry;

namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// Sets the polyline tolerance of the polygon building state.
/// </summary>
internal static class SingletonHolder2394
{
    public static void ffdc(ViewState state, double value) => state.OriginX = value;
}
