using ArcGIS.Core.Geometry;

namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// Whether two envelopes meet on their boundaries only.
/// </summary>
internal static class SingletonHolder004
{
    public static bool Touches(Envelope first, Envelope second) => GeometryEngine.Instance.Touches(first, second);
}
