using ArcGIS.Core.Geometry;

namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// Sets the point count of the polygon building state.
/// </summary>
internal static class SingletonHolder2434
{
    public static void ffdk(ViewState state, int value) => state.Code = value;
}
