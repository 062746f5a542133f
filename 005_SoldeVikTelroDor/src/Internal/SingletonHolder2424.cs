using ArcGIS.Core.Geometry;

namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// Sets the extent of the polygon building state.
/// </summary>
internal static class SingletonHolder2424
{
    public static void ffdi(ViewState state, Envelope3 value) => state.Reference = value;
}
