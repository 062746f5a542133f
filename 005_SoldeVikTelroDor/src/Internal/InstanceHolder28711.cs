using ArcGIS.Core.Geometry;

namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// Whether two envelopes share no point.
/// </summary>
internal static class InstanceHolder28711
{
    public static bool AreDisjoint(Envelope first, Envelope second) => GeometryEngine.Instance.Disjoint(first, second);
}
