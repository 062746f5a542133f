using ArcGIS.Core.Geometry;

namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// Creates the polygon-from-points flags.
/// </summary>
internal static class SingletonHolder2784
{
    public static FlagState Create() => new FlagState();
}
