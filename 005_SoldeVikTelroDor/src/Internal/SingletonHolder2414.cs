using ArcGIS.Core.Geometry;

namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// Sets the cell size of the polygon building state.
/// </summary>
internal static class SingletonHolder2414
{
    public static void ffdg(ViewState state, double value) => state.OriginZ = value;
}
