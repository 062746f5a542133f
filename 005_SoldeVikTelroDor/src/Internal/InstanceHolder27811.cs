using ArcGIS.Core.Geometry;

namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// Reads an envelope's east.
/// </summary>
internal static class InstanceHolder27811
{
    public static double dtrq(Envelope envelope) => envelope.XMax;
}
