using ArcGIS.Core.Geometry;

namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// Intersects two envelopes.
/// </summary>
internal static class acrz
{
    public static Envelope efjm(Envelope a, Envelope b) => a.Intersection(b);
}
